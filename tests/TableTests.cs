/*
 * Plays blackjack rounds at a dealer's table via Game.Play, which launches, downloads the dealer
 * and seats the player. Stack fixes the next cards so each outcome is known in advance. Clicks on
 * Deal, Hit, Stay, DoubleDown, Split and the menu drive the round. Asserts read the bank, bet and
 * labels, the log's sound and clip lines, and PlayerPrefs. A round starts from a bank of 75 with
 * the bet of 25 already taken out, and each settlement ends by taking the next bet.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TableTests : Game
{
	[Fact]
	public void ARoundOfDealHitAndStayIsWonAgainstADealerWhoDraws()
	{
		TableController table = Play();
		Assert.Equal(75, table.bankNum);
		Assert.Equal(25, table.betNum);
		// The asserts fit dealing in the order player, dealer, player, dealer, then draws. The
		// player has 5 and 6, the dealer 10 and 6, the hit 8 makes 19, and the dealer's 2 gives
		// 18.
		Stack(table, 5, 10, 6, 6, 8, 2);
		Click("Deal");
		Assert.True(Shown("Hit") && Shown("Stay") && Shown("DoubleDown") && !Shown("Split"));
		Click("Hit");
		Assert.Equal("19", table.playerValueLabel.text);
		Assert.True(Shown("Hit") && !Shown("DoubleDown"));
		Click("Stay");

		Assert.True(Played("win"));
		Assert.Equal(100, table.bankNum);
		Assert.Equal(25, table.betNum);
		Assert.True(Shown("Deal"));
	}

	[Fact]
	public void ANaturalBlackjackPaysThreeToTwoRoundedUp()
	{
		TableController table = Play();
		// Ace and king against 9 and 7: 3:2 on 25 is 37.5, rounded up to 38.
		Stack(table, 1, 9, 13, 7);
		Click("Deal");
		// 75 + 25 + 38, then the next bet of 25.
		Assert.Equal(113, table.bankNum);
		Assert.Contains("Sound: blackjack", log.ToString());
	}

	[Fact]
	public void DealerBlackjackLosesAndTwoBlackjacksPush()
	{
		TableController table = Play();
		// The player's 17 against queen and ace loses the 25, and the next bet takes 75 down to
		// 50.
		Stack(table, 10, 12, 7, 1);
		Click("Deal");
		Assert.Equal(50, table.bankNum);
		Assert.True(Played("strip_0"));

		// Ace and queen against king and ace: the push returns 25, which the next bet takes again,
		// leaving 50.
		Stack(table, 1, 13, 12, 1);
		Click("Deal");
		Assert.Equal(50, table.bankNum);
		Assert.Equal(25, table.betNum);
		Assert.True(Played("push"));

		// The dealer's ace up and a king face down: still two blackjacks.
		Stack(table, 10, 1, 1, 13);
		Click("Deal");
		Assert.Equal(50, table.bankNum);
	}

	[Fact]
	public void DoubleDownDoublesTheStakeAndDealsOneCard()
	{
		TableController table = Play();
		// The player's 5 and 6 make 11, and the single double-down card 10 gives 21; the dealer's
		// 9 and 7 draw 2 for 18.
		Stack(table, 5, 9, 6, 7, 10, 2);
		Click("Deal");
		Click("DoubleDown");
		// 50 left after doubling, 100 back for the doubled win, then the next bet.
		Assert.Equal(125, table.bankNum);
	}

	[Fact]
	public void ASplitIsPlayedHandByHandAndABustedEarlierHandIsCleared()
	{
		TableController table = Play();
		Stack(table, 8, 10, 8, 7, 10, 3, 10, 10);
		Click("Deal");
		Click("Split");
		Assert.Equal(2, table.playerCards.Count);
		// Splitting stakes a second 25, so the bank drops from 75 to 50.
		Assert.Equal(50, table.bankNum);
		Click("Hit");
		// After the first Hit only one hand is left, worth 11, with one bet of 25: the busted hand
		// and its stake are gone.
		Assert.Single(table.playerCards);
		Assert.Equal(11, table.GetPlayerValue(0));
		Assert.Equal(25, table.betNum);
		Click("Hit");
		// The second hand's 21 beats the dealer's 17: 50 + 50, then the next bet.
		Assert.Equal(75, table.bankNum);
		Assert.Equal(25, table.betNum);
	}

	[Fact]
	public void TheDealerHitsASoftSeventeenUntilSheStands()
	{
		TableController table = Play();
		// The player has 10 and 8 for 18. The dealer's ace and 6 make a soft 17, the 5 brings her
		// to 12, and the 6 to 18: a push that leaves 75 after the next bet.
		Stack(table, 10, 1, 8, 6, 5, 6);
		Click("Deal");
		Click("Stay");
		Assert.True(Played("push"));
		Assert.Equal(75, table.bankNum);
	}

	[Fact]
	public void TheTopStripLevelLeadsThroughTheMenuToTheStripShow()
	{
		Launch();
		// The key named after the dealer holds her saved bank, from which Play's launch takes the
		// bet; SaveKeepsBankAndBetForTheNextStart shows 250 becoming 225.
		PlayerPrefs.SetInt("Anna", 475);
		TableController table = Play();
		// The player's 20 beats the dealer's 19, raising the strip level to 5. At that level no
		// Deal button is offered and Save is disabled.
		Stack(table, 10, 10, 10, 9);
		Click("Deal");
		Click("Stay");
		Assert.Equal(5, DealerController.Get().stripControl.stripLevel);
		Assert.True(Played("strip_5"));
		Assert.False(Shown("Deal"));

		Click("Menu");
		Assert.False(GameObject.Find("Save").GetComponent<UIButton>().isEnabled);
		Click("StripShow");
		Assert.True(Played("strip_show"));
		Assert.True(Shown("DealerSelect") && !Shown("Table"));
		Assert.True(DealerController.isDealerSelectShown);
	}

	[Fact]
	public void SaveKeepsBankAndBetForTheNextStart()
	{
		Play();
		Click("Menu");
		Click("Save");
		Assert.False(Shown("MenuPanel"));
		TableController table = Play();
		Assert.Equal(75, table.bankNum);
		PlayerPrefs.SetInt("Anna", 250);
		table = Play();
		Assert.Equal(225, table.bankNum);
		Assert.Equal(2, DealerController.Get().stripControl.stripLevel);
	}

	[Fact]
	public void HardModeBetsFiftyAndVoiceOffMutesTheDealer()
	{
		TableController table = Play();
		Click("Menu");
		Click("Hard");
		Click("VoiceOff");
		Click("Close");
		// The player's 17 loses to 18. With the hard bet of 50 taken next, the bank falls from 75
		// to 25, and the muted clip logs volume 0.
		Stack(table, 10, 10, 7, 8);
		Click("Deal");
		Click("Stay");
		Assert.Contains("lose.mp4 at volume 0", log.ToString());
		Assert.Equal(25, table.bankNum);
		Assert.Equal(50, table.betNum);
	}

	[Fact]
	public void EscapeTogglesTheMenuOnlyAtTheTable()
	{
		Play();
		// The key counts as down only during the next frame, and RunUntilIdle always runs at least
		// one.
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunUntilIdle();
		Assert.True(Shown("MenuPanel"));
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunUntilIdle();
		Assert.False(Shown("MenuPanel"));

		// With the flag set as if the select screen were shown, Escape must leave the menu closed.
		DealerController.isDealerSelectShown = true;
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunUntilIdle();
		Assert.False(Shown("MenuPanel"));
	}
}
