using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Deals two cards each, settles blackjacks at once, otherwise shows the player's choices.
/// </summary>
public class DealSequence : IBaseSequence
{

    public IEnumerator DoSequence()
    {
		TableController table = TableController.Get();
		DealerController dealer = DealerController.Get();
		
		dealer.StartCoroutine(dealer.PlayAnimation("first_deal"));
		// Resets to the first hand with no splits before any card is dealt.
		table.playerHandIndex = 0;
		table.splitLevel = 0;
		yield return new WaitForSeconds(1.0f);
		
		
		
		// deal
		table.DealPlayerCard(true);
		yield return new WaitForSeconds(1.5f);
		
		table.DealDealerCard(true);
		yield return new WaitForSeconds(1.2f);
		
		table.DealPlayerCard(true);
		yield return new WaitForSeconds(1.8f);
		
		// false deals the dealer's second card face down; the dealer value read next includes it.
		table.DealDealerCard(false);
		yield return new WaitForSeconds(1.5f);
		
		
		// check if blackjack
		int dealerValue = table.GetDealerValue();
		int playerValue = table.GetPlayerValue(table.playerHandIndex);
		
		// The blackjack sound and animation run before the result whatever the dealer holds.
		if(playerValue==21){
			NGUITools.PlaySound(table.blackjackSound,TableController.musicVol);
			yield return new WaitForSeconds(0.5f);
			yield return dealer.StartCoroutine(dealer.PlayAnimation("win_blackjack"));
			yield return new WaitForSeconds(0.1f);
		} 
		
		
		
		// player hits blackjack, dealer doesn't have 10 as first card and hasn't 21 either
		if(playerValue==21 && !table.IsDealerFirstCard_10_or_Face() && dealerValue!=21){
			yield return new WaitForSeconds(0.1f);
			table.HandleWin(1.5f, true);
		} else
			// player hits blackjack and dealer has J Q K or 10 first, or 21 with an ace first
			if(playerValue==21){
			
			
			// Both at 21 is a push; otherwise the player's blackjack pays 1.5 after the reveal.
			if(dealerValue==21){
				// check dealer first card showcase
				dealer.StartCoroutine(dealer.PlayAnimation("dealer_flip"));
				yield return new WaitForSeconds(0.6f);
				
				// reveal card
				table.FlipAllCardsFaceUp();
				
				// let sound play fully
				yield return new WaitForSeconds(0.8f);
				
				// handle result
				table.HandlePush(true);
			} else {
				// check dealer first card showcase
				dealer.StartCoroutine(dealer.PlayAnimation("dealer_flip"));
				yield return new WaitForSeconds(0.6f);
				
				// reveal card
				table.FlipAllCardsFaceUp();
				
				// let sound play fully
				yield return new WaitForSeconds(0.8f);
				
				// handle result
				table.HandleWin(1.5f, true);
			}
				
			} else
				// dealer has a blackjack but player doesnt
				if(playerValue!=21 && dealerValue==21){
			
			// check dealer first card showcase
			dealer.StartCoroutine(dealer.PlayAnimation("dealer_flip"));
			yield return new WaitForSeconds(0.6f);
			
			// reveal card
			table.FlipAllCardsFaceUp();
			
			// let sound play fully
			yield return new WaitForSeconds(0.8f);
			
			// handle result
			table.HandleLose(true);
		} else {
			// neither blackjack
			// enable Hit and Stand buttons
			List<OptionType> options = new List<OptionType>(){OptionType.Hit, OptionType.Stay};
			// Double down and split each need the bank to cover another bet of the same size.
			if(table.CanPlayerDoubleDown() && table.bankNum >= table.betNum)
				options.Add(OptionType.DoubleDown);
			if(table.CanPlayerSplit() && table.bankNum >= table.betNum)
				options.Add(OptionType.Split);
			
			table.ShowHandOptions(options);
		}

        yield return 0;
    }
}
