/*
 * Holds the state of a blackjack round and the operations that sequences call on it. Sequences
 * such as BetSequence are coroutines started through HandleSequence; they change bankNum, betNum
 * and the per-hand lists. HandleHandOption maps a chosen OptionType to its sequence. Cards come
 * from a shoe that is refilled with a shuffled 52-card deck whenever it is empty. Each player card
 * is made twice, once flat and once angled, and each dealer card once; hand values are counted
 * from the Card components. The single instance is set in Awake and reached through Get.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blackjack table: the shoe, the player's hands and the dealer's, the bank and the bet, and
/// the option buttons the sequences show.
/// </summary>
public class TableController : MonoBehaviour
{
	private static TableController instance;

	/// <summary>
	/// Returns null until Awake has run on the table object.
	/// </summary>
	public static TableController Get() {
		return instance;
	}

	public static float musicVol = 0.25f;
	/// <summary>
	/// DealerController.PlayAnimation applies voiceVol to each clip's audio.
	/// </summary>
	public static float voiceVol = 1.0f;

	/// <summary>
	/// BetSequence takes the bet out of the bank; DealerController sets the strip level to bankNum
	/// / 100, capped at 5, so a bank of 250 gives level 2.
	/// </summary>
	public int bankNum;
	public int betNum;
	/// <summary>
	/// BetSequence records the round's opening bet here.
	/// </summary>
	public int firstBetNum;
	/// <summary>
	/// Index into every per-hand list; DealPlayerCard, CanPlayerSplit and the Handle* result
	/// methods act on this hand.
	/// </summary>
	public int playerHandIndex;
	public int splitLevel;
	public int winSequenceAmount;
	/// <summary>
	/// BetSequence bets 25 in normal mode and 50 otherwise, capped at the bank.
	/// </summary>
	public bool isNormalMode = true;
	/// <summary>
	/// DealBtn clears this flag; BetSequence and HandleStripSequence set it again.
	/// </summary>
	public bool canShowMenuBtns;

	// One entry per hand, kept aligned by index.
	public List<List<GameObject>> playerCards = new List<List<GameObject>>();
	public List<List<GameObject>> playerAngleCards = new List<List<GameObject>>();
	/// <summary>
	/// CanPlayerSplit allows another split only while a hand's level is below 3.
	/// </summary>
	public List<int> playerSplitLevels = new List<int>();
	public List<bool> isPartOfFirstHand = new List<bool>();
	public List<bool> isDoubledDown = new List<bool>();
	/// <summary>
	/// The dealer has one hand; index 0 is the first card dealt, which IsDealerFirstCard_10_or_Face
	/// reads.
	/// </summary>
	public List<GameObject> dealerCards = new List<GameObject>();

	/// <summary>
	/// Cards still to deal, the next one first; each is suit * 13 + rank - 1 (rank 1 is the ace,
	/// 11 to 13 the faces).
	/// </summary>
	public List<int> shoe = new List<int>();

	public GameObject cardTemplate;
	public GameObject playerHand;
	public GameObject playerAngleHand;
	public GameObject dealerHand;
	public UILabel bankLabel;
	public UILabel betLabel;
	public UILabel playerValueLabel;
	public OptionBtn[] optionBtns;
	public GameObject dealBtn;
	public GameObject busted;
	public GameObject dealerBusted;
	public AudioClip blackjackSound;

	void Awake() {
		instance = this;
		// Clearing here creates the first empty hand, so playerCards[0] exists before any deal.
		ClearTable();
	}

	/// <summary>
	/// The labels are refreshed every frame, so sequences only need to change the numbers.
	/// </summary>
	void Update() {
		bankLabel.text = bankNum.ToString();
		betLabel.text = betNum.ToString();
	}

	private GameObject MakeCard(GameObject parent, int id, bool faceUp) {
		GameObject obj = NGUITools.AddChild(parent, cardTemplate);
		obj.SetActive(true);
		Card card = obj.GetComponent<Card>();
		// Card id 37 gives suit 37 / 13 = 2 and rank 37 % 13 + 1 = 12, so the face is (Face)2 and
		// the value is 10; id 13 gives suit 1 and rank 1, an ace worth 1.
		card.suit = (Suit)(id / 13);
		int rank = id % 13 + 1;
		card.face = rank > 10 ? (Face)(rank - 10) : Face.None;
		card.value = rank > 10 ? 10 : rank;
		SetFaceUp(obj, faceUp);
		return obj;
	}

	private void SetFaceUp(GameObject obj, bool faceUp) {
		Card card = obj.GetComponent<Card>();
		card.faceUp = faceUp;
		string rank = card.face != Face.None ? card.face.ToString() : (card.value == 1 ? "Ace" : card.value.ToString());
		// A face-down card shows "back"; a face-up 7 shows its suit name followed by " 7", and a
		// face-up ace shows its suit name followed by " Ace".
		obj.GetComponent<UISprite>().spriteName = faceUp ? card.suit + " " + rank : "back";
	}

	private int NextCard() {
		if (shoe.Count == 0) {
			for (int i = 0; i < 52; i++)
				shoe.Insert(Random.Range(0, shoe.Count + 1), i);
		}
		int id = shoe[0];
		shoe.RemoveAt(0);
		return id;
	}

	public void DealPlayerCard(bool faceUp) {
		int id = NextCard();
		// The same id feeds both copies, so the flat and angled cards always match.
		playerCards[playerHandIndex].Add(MakeCard(playerHand, id, faceUp));
		playerAngleCards[playerHandIndex].Add(MakeCard(playerAngleHand, id, faceUp));
		ReorderPlayerCards();
	}

	public void DealDealerCard(bool faceUp) {
		GameObject obj = MakeCard(dealerHand, NextCard(), faceUp);
		obj.name = "Dealer card";
		// Each dealer card sits 40 units right of the one before, so the third card is at x = 80.
		obj.transform.localPosition = new Vector3(dealerCards.Count * 40, 0, 0);
		dealerCards.Add(obj);
	}

	/// <summary>
	/// The total with every ace counted 1; hasAce tells whether one is among them.
	/// </summary>
	private int HardValue(List<GameObject> cards, out bool hasAce) {
		int value = 0;
		hasAce = false;
		foreach (GameObject obj in cards) {
			value += obj.GetComponent<Card>().value;
			// Faces count 10 and aces count 1 here, so A+K is a hard 11.
			hasAce |= obj.GetComponent<Card>().value == 1;
		}
		return value;
	}

	/// <summary>
	/// The best blackjack total: one ace counts 11 unless that busts.
	/// </summary>
	private int HandValue(List<GameObject> cards) {
		bool hasAce;
		int value = HardValue(cards, out hasAce);
		// Only one ace can count as 11, since two would make 22. A+6 is hard 7 and returns 17;
		// A+6+9 is hard 16, 26 would bust, so it returns 16.
		return hasAce && value + 10 <= 21 ? value + 10 : value;
	}

	public int GetPlayerValue(int hand) {
		int value = HandValue(playerCards[hand]);
		// This also writes the player value label, which ClearTable blanks.
		playerValueLabel.text = value.ToString();
		return value;
	}

	public int GetDealerValue() {
		return HandValue(dealerCards);
	}

	public bool IsDealerFirstCard_10_or_Face() {
		// Faces have value 10 too, so this is true for a 10, J, Q or K.
		return dealerCards[0].GetComponent<Card>().value == 10;
	}

	public bool DoesDealerHaveSoftSeventeen() {
		bool hasAce;
		// A hard 7 with an ace, such as A+6 or A+A+5, is what HandValue reads as 17.
		return HardValue(dealerCards, out hasAce) == 7 && hasAce;
	}

	public bool CanPlayerDoubleDown() {
		return playerCards[playerHandIndex].Count == 2;
	}

	public bool CanPlayerSplit() {
		List<GameObject> cards = playerCards[playerHandIndex];
		// The check compares values, so K and 10 can split because both are worth 10.
		return cards.Count == 2 && playerSplitLevels[playerHandIndex] < 3
			&& cards[0].GetComponent<Card>().value == cards[1].GetComponent<Card>().value;
	}

	/// <summary>
	/// Turns up the dealer's cards only; player cards are left as they are.
	/// </summary>
	public void FlipAllCardsFaceUp() {
		foreach (GameObject obj in dealerCards)
			SetFaceUp(obj, true);
	}

	public void ShowHandOptions(List<OptionType> options) {
		foreach (OptionBtn btn in optionBtns) {
			btn.gameObject.SetActive(options.Contains(btn.option));
			// Buttons not listed are both hidden and disabled, and UICamera.Click ignores hidden
			// objects and disabled buttons.
			btn.GetComponent<UIButton>().isEnabled = options.Contains(btn.option);
		}
	}

	public void HandleHandOption(OptionType option) {
		// All option buttons are hidden before the sequence starts, so no second choice can be
		// made while it runs.
		foreach (OptionBtn btn in optionBtns)
			btn.gameObject.SetActive(false);

		switch (option) {
		case OptionType.Hit:
			HandleSequence(new HitSequence());
			break;
		case OptionType.Stay:
			HandleSequence(new StaySequence());
			break;
		case OptionType.DoubleDown:
			HandleSequence(new DoubleDownSequence());
			break;
		case OptionType.Split:
			HandleSequence(new SplitSequence());
			break;
		}
	}

	public void HandleSequence(IBaseSequence sequence) {
		// Returns at once; the sequence runs as a coroutine on this behaviour.
		StartCoroutine(sequence.DoSequence());
	}

	public void HandleWin(float bonus, bool blackjack = false) {
		// The hand index is copied when the sequence is created, so later changes to
		// playerHandIndex don't change which hand is settled.
		HandleSequence(new WinSequence(bonus, playerHandIndex, blackjack));
	}

	public void HandleLose(bool blackjack, bool busted = false, bool passthrough = false) {
		HandleSequence(new LoseSequence(playerHandIndex, blackjack, busted, passthrough));
	}

	public void HandlePush(bool blackjack) {
		HandleSequence(new PushSequence(playerHandIndex, blackjack));
	}

	/// <summary>
	/// Lays out each hand side by side, its cards overlapping, and names them after their hand.
	/// </summary>
	public void ReorderPlayerCards() {
		for (int hand = 0; hand < playerCards.Count; hand++) {
			for (int i = 0; i < playerCards[hand].Count; i++) {
				// The flat and angled copies of a card share the name "Hand N", so a command such
				// as "click Hand 2" finds a card of the second hand.
				playerCards[hand][i].name = playerAngleCards[hand][i].name = "Hand " + (hand + 1);
				// Hand 1's third card sits at x = 300 + 2 * 40 = 380.
				playerCards[hand][i].transform.localPosition = new Vector3(hand * 300 + i * 40, 0, 0);
				playerAngleCards[hand][i].transform.localPosition = new Vector3(hand * 300 + i * 40, 0, 0);
			}
		}
	}

	public void ClearHand(int hand) {
		foreach (GameObject obj in playerCards[hand])
			Destroy(obj);
		foreach (GameObject obj in playerAngleCards[hand])
			Destroy(obj);
		// Removing the hand from all five lists keeps them aligned; later hands shift down one
		// index.
		playerCards.RemoveAt(hand);
		playerAngleCards.RemoveAt(hand);
		playerSplitLevels.RemoveAt(hand);
		isPartOfFirstHand.RemoveAt(hand);
		isDoubledDown.RemoveAt(hand);
	}

	/// <summary>
	/// Removes every card and leaves one empty, unsplit hand.
	/// </summary>
	public void ClearTable() {
		// Repeated ClearHand(0) empties the lists before one fresh hand is added at level 0.
		while (playerCards.Count > 0)
			ClearHand(0);
		foreach (GameObject obj in dealerCards)
			Destroy(obj);
		dealerCards.Clear();

		playerCards.Add(new List<GameObject>());
		playerAngleCards.Add(new List<GameObject>());
		playerSplitLevels.Add(0);
		isPartOfFirstHand.Add(true);
		isDoubledDown.Add(false);
		playerValueLabel.text = string.Empty;
	}

	public void ShowBusted() {
		busted.SetActive(true);
	}

	public void HideBusted() {
		busted.SetActive(false);
	}

	public void ShowDealerBusted() {
		dealerBusted.SetActive(true);
	}

	/// <summary>
	/// Plays the current hand's result clip and waits for it: "bust" for a busted hand, else the
	/// hand against the dealer.
	/// </summary>
	public IEnumerator DetermineAnimation(bool blackjack, bool busted, bool passthrough) {
		// The hand is checked on its best total with no bust test of its own; only the busted flag
		// picks "bust".
		int playerValue = HandValue(playerCards[playerHandIndex]);
		int dealerValue = GetDealerValue();
		string clip = "lose";
		if (busted)
			clip = "bust";
		else if (dealerValue > 21 || dealerValue < playerValue)
			clip = "win";
		else if (dealerValue == playerValue)
			clip = "push";

		DealerController dealer = DealerController.Get();
		// Yielding the dealer's coroutine makes the caller wait until the clip stops playing.
		yield return dealer.StartCoroutine(dealer.PlayAnimation(clip));
	}
}
