using System.Collections;
using UnityEngine;

/// <summary>
/// Clears the table and takes the next bet from the bank, then waits for the Deal button.
/// </summary>
public class BetSequence : IBaseSequence
{
	public IEnumerator DoSequence()
	{
		TableController table = TableController.Get();

		table.ClearTable();
		table.HideBusted();
		table.dealerBusted.SetActive(false);

		// A bankrupt player starts over with the starting bank.
		if (table.bankNum == 0)
			table.bankNum = 100;

		table.betNum = table.isNormalMode ? 25 : 50;
		if (table.betNum > table.bankNum)
			table.betNum = table.bankNum;
		table.bankNum -= table.betNum;
		table.firstBetNum = table.betNum;

		table.dealBtn.SetActive(true);
		table.canShowMenuBtns = true;
		yield return 0;
	}
}
