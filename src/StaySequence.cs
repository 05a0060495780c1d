/*
 * Ends the current hand. A bust settles it as a loss, and an earlier hand passes play to the next
 * one. The last hand triggers the dealer's reveal and draws, and then every hand is settled
 * against the dealer's total.
 */
using System.Collections;
using UnityEngine;

public class StaySequence : IBaseSequence {

    public IEnumerator DoSequence() {

        TableController table = TableController.Get();
        DealerController dealer = DealerController.Get();

        // A bust is settled at once with passthrough off, which lets LoseSequence clear the hand
        // and move play on.
        int playerBustCheck = table.GetPlayerValue(table.playerHandIndex);
        if (playerBustCheck > 21) {
            table.HandleLose(false, true, false);
            yield break;
        }

        if (table.playerHandIndex == table.playerCards.Count - 1) {
            dealer.StartCoroutine(dealer.PlayAnimation("dealer_flip"));
            yield return new WaitForSeconds(.6f);
            table.FlipAllCardsFaceUp();
            yield return new WaitForSeconds(.8f);

            // Dealer draws while under 17 or on a soft 17.
            while (table.GetDealerValue() < 17 || table.DoesDealerHaveSoftSeventeen()) {
                dealer.StartCoroutine(dealer.PlayAnimation("hit"));
                yield return new WaitForSeconds(.5f);
                table.DealDealerCard(true);
                yield return new WaitForSeconds(.5f);
            }

            int dealerValue = table.GetDealerValue();
            // Each hand is settled in order with playerHandIndex set to it. Dealer 23 against
            // player 18 wins, 19 against 19 pushes, and a player 22 loses as busted with
            // passthrough on.
            for (int i = 0; i < table.playerCards.Count; i++) {
                table.playerHandIndex = i;
                int playerValue = table.GetPlayerValue(i);
                if (dealerValue > 21 && playerValue <= 21) {
                    table.ShowDealerBusted();
                    table.HandleWin(1);
                } else if (playerValue > dealerValue && playerValue <= 21) {
                    table.HandleWin(1);
                } else if (dealerValue == playerValue && playerValue < 22) {
                    table.HandlePush(false);
                } else {
                    table.HandleLose(false, playerValue > 21, true);
                }
                yield return new WaitForSeconds(.1f);
            }
        }

        // For an earlier hand, play moves one hand right and its options are offered, with Split
        // only when the bank covers another base bet.
        if (table.playerHandIndex < table.playerCards.Count - 1) {
            table.playerHandIndex++;
            table.GetPlayerValue(table.playerHandIndex);
            var options = new System.Collections.Generic.List<OptionType> { OptionType.Hit, OptionType.Stay };
            if (table.bankNum >= table.firstBetNum && table.CanPlayerSplit()) {
                options.Add(OptionType.Split);
            }
            table.ShowHandOptions(options);
        }
    }
}
