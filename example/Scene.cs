// The game's scene, built in code as Unity would load it: the game's classes on their objects,
// their fields wired as in the inspector. The tests build the same scene.
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Build only creates objects and sets their fields; Program calls it before EngineLoop.Load and
/// the first RunUntilIdle, and every cross-reference between screens is set here.
/// </summary>
public static class Scene
{
	/// <summary>
	/// A null parent leaves the object at the root, where UICamera.Describe starts its walk, so an
	/// inactive root such as Table hides its whole subtree from the printed screen.
	/// </summary>
	static GameObject Add(string name, GameObject parent, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.SetParent(parent.transform);
		obj.SetActive(active);
		return obj;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		// UILabel.text starts as an empty string, so callers passing "" get the same blank label
		// until a behaviour writes to it.
		UILabel label = Add(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, GameObject parent, MonoBehaviour target = null, string method = null)
	{
		GameObject obj = Add(name, parent);
		// The collider and UIButton make the object clickable; with a target, the click calls the
		// target's method found by name when clicked, and if no such method is found,
		// EventDelegate.Execute returns false and the click does nothing.
		obj.AddComponent<BoxCollider>().size = new Vector3(100, 40, 0);
		UIButton button = obj.AddComponent<UIButton>();
		if (target != null)
			button.onClick.Add(new EventDelegate(target, method));
		return obj;
	}

	static T Button<T>(string name, GameObject parent) where T : MonoBehaviour, new()
	{
		// This overload adds no onClick delegate, so the click can reach T only through the
		// OnClick message that UICamera.Click sends to the object.
		return Button(name, parent).AddComponent<T>();
	}

	public static void Build()
	{
		// The dealer select screen.
		GameObject select = Add("DealerSelect", null);
		DealerSelectController selectControl = select.AddComponent<DealerSelectController>();
		selectControl.buttonsGroup = Add("Buttons", select);
		GameObject template = Button("DealerTemplate", select);
		// The template is deactivated at once; ShowButtonsGroup clones it, names each clone after
		// a dealer and only then activates it, and DealerSelectBtn.Awake takes the dealer from the
		// object's name.
		template.SetActive(false);
		DealerSelectBtn dealerBtn = template.AddComponent<DealerSelectBtn>();
		// This delegate is added after the component exists because the Button overload needs its
		// target already created.
		template.GetComponent<UIButton>().onClick.Add(new EventDelegate(dealerBtn, "Clicked"));
		dealerBtn.nameLabel = Label("Name", template, "");
		dealerBtn.icon = Add("Icon", template).AddComponent<UITexture>();
		dealerBtn.lockObj = Add("Lock", template);
		dealerBtn.lockObj.AddComponent<UISprite>().spriteName = "lock";
		dealerBtn.deleteBtn = Button("DeleteData", template, dealerBtn, "DeleteClicked");
		selectControl.dealerBtnTemplate = template;
		// The bar starts hidden and is shown only while DealerSelectBtn.Download runs, through
		// ShowLoadingBar.
		selectControl.loadingBar = Add("LoadingBar", select, false).AddComponent<UISlider>();

		// DealerSelectBtn and DealerSelectController read DataManagerTest.instance, so this object
		// must exist alongside the select screen.
		GameObject data = Add("Data", null);
		data.AddComponent<DataManagerTest>();
		data.AddComponent<DownloadDataClass>();

		// The panels hide themselves in Awake.
		GameObject errorObj = Add("DownloadErrorPanel", null);
		DownloadErrorPanel errorPanel = errorObj.AddComponent<DownloadErrorPanel>();
		GameObject okObj = Add("OkButtons", errorObj);
		Button("Ok", okObj, errorPanel, "CloseBtnClicked");
		Button("RetryDealer", okObj, errorPanel, "RetryDealerDownloadClicked");
		Wire(errorPanel, "descriptionLabel", Label("Description", errorObj, ""));
		// okBtn is the group holding both Ok and RetryDealer, so the panel shows or hides the pair
		// together.
		Wire(errorPanel, "okBtn", okObj);
		Wire(errorPanel, "retryBtn", Button("Retry", errorObj, errorPanel, "RetryBtnClicked"));

		GameObject deleteObj = Add("DeleteConfirmPanel", null);
		DeleteConfirmPanel deletePanel = deleteObj.AddComponent<DeleteConfirmPanel>();
		Label("Question", deleteObj, "Delete this dealer's downloaded clips?");
		Button("Delete", deleteObj, deletePanel, "DeleteBtnClicked");
		Button("Cancel", deleteObj, deletePanel, "CloseBtnClicked");

		GameObject tutorialObj = Add("Tutorial", null);
		TutorialManager tutorial = tutorialObj.AddComponent<TutorialManager>();
		// Created inactive, so the arrow, text and both tutorial buttons under it stay hidden
		// until TutorialManager activates this group.
		GameObject tutorialObjects = Add("TutorialObjects", tutorialObj, false);
		Wire(tutorial, "tutorialObjects", tutorialObjects);
		UISprite arrow = Add("Arrow", tutorialObjects).AddComponent<UISprite>();
		arrow.spriteName = "arrow";
		Wire(tutorial, "arrow", arrow);
		Wire(tutorial, "description", Label("TutorialText", tutorialObjects, ""));
		Wire(tutorial, "boxCollider", Button("TutorialClick", tutorialObjects, tutorial, "OnButtonClicked").GetComponent<BoxCollider>());
		Wire(tutorial, "okButton", Button("OK", tutorialObjects, tutorial, "HideTutorial").GetComponent<UIButton>());

		// The table screen, shown when a dealer starts.
		GameObject tableObj = Add("Table", null, false);
		TableController table = tableObj.AddComponent<TableController>();
		table.bankLabel = Label("Bank", tableObj, "");
		table.betLabel = Label("Bet", tableObj, "");
		table.playerValueLabel = Label("HandValue", tableObj, "");
		// MakeCard clones this template and reads both Card and UISprite from each clone, so both
		// components are required here.
		table.cardTemplate = Add("Card", tableObj, false);
		table.cardTemplate.AddComponent<Card>();
		table.cardTemplate.AddComponent<UISprite>();
		table.dealerHand = Add("DealerCards", tableObj);
		table.playerHand = Add("PlayerCards", tableObj);
		table.playerAngleHand = Add("PlayerAngleCards", tableObj);
		// The angled copy of each player card is laid out under this 15-degree z rotation;
		// DealPlayerCard makes every player card twice, once here and once under PlayerCards.
		table.playerAngleHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 15));
		// ShowHandOptions matches buttons by their option field, not by their position in this
		// array.
		table.optionBtns = new OptionBtn[] {
			Option("Hit", tableObj, OptionType.Hit), Option("Stay", tableObj, OptionType.Stay),
			Option("DoubleDown", tableObj, OptionType.DoubleDown), Option("Split", tableObj, OptionType.Split)
		};
		table.dealBtn = Button("Deal", tableObj);
		table.dealBtn.AddComponent<DealBtn>();
		// BetSequence shows the Deal button after taking the bet, and DealBtn hides it again when
		// clicked.
		table.dealBtn.SetActive(false);
		table.busted = Label("Busted", tableObj, "Busted").gameObject;
		table.busted.SetActive(false);
		table.dealerBusted = Label("DealerBusted", tableObj, "Dealer busted").gameObject;
		table.dealerBusted.SetActive(false);
		table.blackjackSound = new AudioClip { name = "blackjack" };

		GameObject dealerObj = Add("Dealer", tableObj);
		DealerController dealer = dealerObj.AddComponent<DealerController>();
		dealer.stripControl = dealerObj.AddComponent<StripControl>();
		dealer.videoPlayer = dealerObj.AddComponent<VideoPlayer>();
		// PlayStripShow reactivates this screen and deactivates the table when the show ends.
		dealer.dealerSelectScreen = select;
		selectControl.tableScreen = tableObj;
		selectControl.dealerController = dealer;

		MenuBtn menuBtn = Button<MenuBtn>("Menu", tableObj);
		GameObject menu = Add("MenuPanel", tableObj, false);
		menuBtn.menu = menu;
		SaveBtn save = Button<SaveBtn>("Save", menu);
		save.menu = menu;
		save.dealerControl = dealer;
		save.tableControl = table;
		StripShowBtn stripShow = Button<StripShowBtn>("StripShow", menu);
		stripShow.dealerControl = dealer;
		stripShow.tableControl = table;
		Button<ExitBtn>("Exit", menu);
		GameInfoBtn info = Button<GameInfoBtn>("Info", menu);
		// The dialog is parented to the table, not the menu, so closing the menu leaves an open
		// dialog shown.
		info.dlg = Add("InfoDialog", tableObj, false);
		Label("Rules", info.dlg, "Blackjack pays 3 to 2. The dealer draws to 17 and hits a soft 17.\nEvery 100 chips in your bank is one strip level.");
		Button("CloseInfo", info.dlg, info, "CloseDlg");
		Sound("MusicOn", menu, true, true);
		Sound("MusicOff", menu, false, true);
		Sound("VoiceOn", menu, true, false);
		Sound("VoiceOff", menu, false, false);
		Button<DifficultyBtn>("Normal", menu).isNormal = true;
		Button<DifficultyBtn>("Hard", menu).isNormal = false;
		Button("Close", menu, menuBtn, "CloseMenu");
	}

	static OptionBtn Option(string name, GameObject parent, OptionType option)
	{
		OptionBtn btn = Button<OptionBtn>(name, parent);
		btn.option = option;
		// Every option button gets its own clip object named "click".
		btn.clip = new AudioClip { name = "click" };
		btn.gameObject.SetActive(false);
		return btn;
	}

	static void Sound(string name, GameObject parent, bool isOn, bool isMusic)
	{
		SoundBtn btn = Button<SoundBtn>(name, parent);
		btn.isOn = isOn;
		btn.isMusic = isMusic;
	}

	// Sets a private [SerializeField] field, as the inspector does.
	static void Wire(object target, string field, object value)
	{
		// Only non-public instance fields are searched; a name that matches no such field makes
		// GetField return null and SetValue throw, which stops Build.
		target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
	}
}
