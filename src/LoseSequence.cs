/*
 * Settles a lost hand and moves play on. An earlier split hand is cleared and the next hand is
 * offered options. The last hand either ends the round through the strip and betting steps or,
 * after a split, is cleared before StaySequence resolves the hands still on the table. The win
 * streak counter that WinSequence raises is reset.
 */
using System.Collections;
using UnityEngine;

public class LoseSequence : IBaseSequence {

    private int m_handIndex;
    private bool m_blackjack;
    private bool m_busted;
    private bool m_passthrough;

    /// <summary>
    /// Passthrough is true when StaySequence settles every hand at the end, and it skips clearing
    /// the hand and re-offering options. Busted only adds the busted banner.
    /// </summary>
    public LoseSequence(int handIndex, bool blackjack, bool busted, bool passthrough) {
        m_handIndex = handIndex;
        m_blackjack = blackjack;
        m_busted = busted;
        m_passthrough = passthrough;
    }

    public IEnumerator DoSequence() {

        TableController table = TableController.Get();
        DealerController dealer = DealerController.Get();

        table.winSequenceAmount = 0;

        // An index past the last hand matches neither branch, so only the streak reset takes
        // effect.
        if (m_handIndex < table.playerCards.Count - 1) {

            // The lost stake leaves the bet and is not returned to the bank. A doubled hand drops
            // two base bets.
            table.betNum -= table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);

            if (m_busted) {
                yield return new WaitForSeconds(0.5f);
                table.ShowBusted();
            }

            if (!m_passthrough) {
                yield return new WaitForSeconds(0.5f);
                table.ClearHand(m_handIndex);
                yield return new WaitForSeconds(1.5f);
                table.ReorderPlayerCards();
                var options = new System.Collections.Generic.List<OptionType> { OptionType.Hit, OptionType.Stay };
                if (table.bankNum >= table.firstBetNum && table.CanPlayerSplit()) {
                    options.Add(OptionType.Split);
                }
                table.ShowHandOptions(options);
            }
            table.HideBusted();

        } else if (m_handIndex == table.playerCards.Count - 1) {

            if (m_busted) {
                yield return new WaitForSeconds(0.5f);
                table.ShowBusted();
            }

            if (m_passthrough || table.playerCards.Count == 1) {

                table.betNum -= table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);

                // Strip level is the bank in whole hundreds. A bank of 250 gives 2, so against a
                // dealer at level 3 the first branch runs, while a bank under 100 gives 0 and
                // takes the other branch.
                int newStripLevel = table.bankNum / 100;
                if (newStripLevel < dealer.stripControl.stripLevel && newStripLevel != 0) {
                    yield return table.StartCoroutine(table.DetermineAnimation(m_blackjack, m_busted, false));
                    yield return new WaitForSeconds(1.0f);
                    yield return dealer.StartCoroutine(dealer.HandleStripSequence());
                } else {
                    yield return table.StartCoroutine(table.DetermineAnimation(m_blackjack, m_busted, false));
                    yield return new WaitForSeconds(1.0f);
                    table.ClearTable();
                    table.HideBusted();
                    yield return new WaitForSeconds(1.0f);
                    yield return dealer.StartCoroutine(dealer.HandleStripSequence());
                }

                table.HandleSequence(new BetSequence());

            } else {

                yield return new WaitForSeconds(0.5f);
                table.ClearHand(m_handIndex);
                yield return new WaitForSeconds(1.5f);

                table.ReorderPlayerCards();
                table.HideBusted();

                // Jumps to the last hand so that StaySequence takes its dealer-play and resolution
                // path.
                table.playerHandIndex = table.playerCards.Count - 1;
                table.GetPlayerValue(table.playerHandIndex);
                table.HandleSequence(new StaySequence());
            }
        }
    }
}
