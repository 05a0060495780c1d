/*
 * Waits for the dealer's hit animation, then deals one player card. When the hand reaches or
 * passes 21, it ends the hand through the Stay option; otherwise it offers Hit and Stay again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitSequence : IBaseSequence
{
    public IEnumerator DoSequence()
    {
		TableController table = TableController.Get();
		DealerController dealer = DealerController.Get();
		
		// deal the card
		yield return dealer.StartCoroutine(dealer.PlayAnimation("hit"));
		table.DealPlayerCard(true);
		
		// check hand value
		int playerValue = table.GetPlayerValue(table.playerHandIndex);
		
		if(playerValue > 21){
			
			// stop play
			table.HandleHandOption(OptionType.Stay);
			
			
		} else if(playerValue==21){
			
			table.HandleHandOption(OptionType.Stay);
			
		} else {
			
			// Double down and split are not offered here, unlike after the opening deal.
			List<OptionType> options = new List<OptionType>()
			                         {
				OptionType.Hit,
				OptionType.Stay
			};
			
			table.ShowHandOptions(options);
		}
    }
}
