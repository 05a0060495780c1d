/*
 * Plays the double_down animation, then moves firstBetNum from bank to bet. For example, bank 500
 * with a 50 bet becomes bank 450 with a 100 bet. It marks the hand doubled, deals one card and
 * ends the hand as if Stay were chosen.
 */
using System.Collections;
using UnityEngine;

public class DoubleDownSequence : IBaseSequence
{
    public IEnumerator DoSequence()
    {
		TableController table = TableController.Get();
		DealerController dealer = DealerController.Get();
		
		dealer.StartCoroutine(dealer.PlayAnimation("double_down"));
		yield return new WaitForSeconds(1.0f);
		
		table.bankNum -= table.firstBetNum;
		table.betNum += table.firstBetNum;
		table.isDoubledDown[table.playerHandIndex] = true;
		
		table.DealPlayerCard(true);
		yield return new WaitForSeconds(1.2f);
		
		table.HandleHandOption(OptionType.Stay);
    }
}
