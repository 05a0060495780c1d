/*
 * Settles a tied hand by moving its stake from the bet back to the bank. Only the last hand also
 * plays the result animation, clears the table and starts a new betting round.
 */
using System.Collections;
using UnityEngine;

public class PushSequence : IBaseSequence {

    private int m_handIndex;
    private bool m_blackjack;

    public PushSequence(int handIndex, bool blackjack) {
        m_handIndex = handIndex;
        m_blackjack = blackjack;
    }

    public IEnumerator DoSequence() {

        TableController table = TableController.Get();
        DealerController dealer = DealerController.Get();

        if (m_handIndex < table.playerCards.Count - 1) {
            // A doubled hand with a base bet of 10 moves 20 back to the bank, and the next branch
            // does the same before ending the round.
            table.bankNum += table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);
            table.betNum -= table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);
        }

        if (m_handIndex == table.playerCards.Count - 1) {
            table.bankNum += table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);
            table.betNum -= table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);
            yield return table.StartCoroutine(table.DetermineAnimation(m_blackjack, false, false));
            yield return new WaitForSeconds(0.5f);
            table.ClearTable();
            yield return new WaitForSeconds(0.5f);
            table.HandleSequence(new BetSequence());
        }
    }
}
