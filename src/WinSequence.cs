/*
 * Pays out a won hand. For the last hand it also ends the round, running the strip step and
 * starting betting again only while the bank is under the top strip level.
 */
using System.Collections;
using UnityEngine;

public class WinSequence : IBaseSequence {

    private float m_bonus;
    private int m_handIndex;
    private bool m_blackjack;

    public WinSequence(float bonus, int handIndex, bool blackjack) {
        m_bonus = bonus;
        m_handIndex = handIndex;
        m_blackjack = blackjack;
    }

    public IEnumerator DoSequence() {

        TableController table = TableController.Get();
        DealerController dealer = DealerController.Get();

        // The bonus is rounded up per base bet. A base of 15 at 1.5 gives 23, so the bank gains
        // 38, or 76 if doubled, while 15 or 30 leaves the bet.
        float winAmount = table.firstBetNum * m_bonus;
        winAmount = Mathf.Ceil(winAmount);

        // Blackjacks leave the win streak unchanged.
        if (!m_blackjack) {
            table.winSequenceAmount++;
        }

        table.bankNum += (table.firstBetNum + (int)winAmount) * (table.isDoubledDown[m_handIndex] ? 2 : 1);
        table.betNum -= table.firstBetNum * (table.isDoubledDown[m_handIndex] ? 2 : 1);

        if (m_handIndex == table.playerCards.Count - 1) {
            yield return table.StartCoroutine(table.DetermineAnimation(m_blackjack, false, false));
            yield return new WaitForSeconds(0.5f);
            table.ClearTable();
            table.HideBusted();
            yield return new WaitForSeconds(0.5f);
            yield return dealer.StartCoroutine(dealer.HandleStripSequence());
            if (table.bankNum < DealerConfig.maxStripLevel * 100) {
                table.HandleSequence(new BetSequence());
            }
        }
    }
}
