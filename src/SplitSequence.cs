/*
 * Splits the current hand in two while keeping the parallel per-hand lists aligned. It charges one
 * more base bet, deals one card to each of the two hands and then offers options for the first of
 * them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SplitSequence : IBaseSequence {

    public IEnumerator DoSequence() {

        TableController table = TableController.Get();
        DealerController dealer = DealerController.Get();

        dealer.StartCoroutine(dealer.PlayAnimation("split"));

        // The current hand needs at least two cards. Its second card becomes a new hand inserted
        // right after it, so [A, A] at index 0 becomes [[A], [A]].
        GameObject cardObj = table.playerCards[table.playerHandIndex][1];
        table.playerCards[table.playerHandIndex].Remove(cardObj);
        table.playerCards.Insert(table.playerHandIndex + 1, new List<GameObject>() {
            cardObj
        });

        // Both halves share the raised level, so levels [0] become [1, 1].
        table.playerSplitLevels[table.playerHandIndex]++;
        table.playerSplitLevels.Insert(table.playerHandIndex + 1, table.playerSplitLevels[table.playerHandIndex]);

        // A first split starts a new lineage marked false, and later splits inherit the parent
        // hand's flag.
        if (table.playerSplitLevels[table.playerHandIndex] == 1) {
            table.isPartOfFirstHand.Insert(table.playerHandIndex + 1, false);
        } else {
            table.isPartOfFirstHand.Insert(table.playerHandIndex + 1, table.isPartOfFirstHand[table.playerHandIndex]);
        }
        table.isDoubledDown.Insert(table.playerHandIndex + 1, false);

        GameObject angledCardObj = table.playerAngleCards[table.playerHandIndex][1];
        table.playerAngleCards[table.playerHandIndex].Remove(angledCardObj);
        table.playerAngleCards.Insert(table.playerHandIndex + 1, new List<GameObject>() {
            angledCardObj
        });
        table.ReorderPlayerCards();
        table.bankNum -= table.firstBetNum;
        table.betNum += table.firstBetNum;

        // playerHandIndex is advanced so the second hand gets its card, then restored so play
        // resumes on the first hand.
        int tempIndex = table.playerHandIndex;
        yield return new WaitForSeconds(0.1f);
        table.DealPlayerCard(true);
        yield return new WaitForSeconds(0.9f);
        table.playerHandIndex++;
        table.DealPlayerCard(true);
        yield return new WaitForSeconds(1.5f);
        table.playerHandIndex = tempIndex;
        table.GetPlayerValue(table.playerHandIndex);

        var options = new List<OptionType> { OptionType.Hit, OptionType.Stay };
        if (table.bankNum >= table.firstBetNum && table.CanPlayerSplit()) {
            options.Add(OptionType.Split);
        }
        table.ShowHandOptions(options);

        yield return 0;
    }
}
