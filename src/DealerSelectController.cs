using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dealer select screen: one button per dealer in the downloaded list, and the loading bar.
/// </summary>
public class DealerSelectController : MonoBehaviour
{
	public static DealerSelectController instance;

	public GameObject buttonsGroup;
	public GameObject dealerBtnTemplate;
	public UISlider loadingBar;
	public GameObject tableScreen;
	public DealerController dealerController;

	/// <summary>
	/// The dealer whose download was started last, for a retry.
	/// </summary>
	public string selectedDealer;

	private List<DealerSelectBtn> buttons = new List<DealerSelectBtn>();

	void Awake() {
		instance = this;
	}

	void Start() {
		DealerController.isDealerSelectShown = true;
		ShowButtonsGroup(DataManagerTest.instance.IsIconsLoaded);
	}

	public void ShowButtonsGroup(bool show) {
		buttonsGroup.SetActive(show);
		if (!show)
			return;

		foreach (DealerSelectBtn btn in buttons)
			Destroy(btn.gameObject);
		buttons.Clear();
		foreach (string dealerName in DataManagerTest.instance.DealerNames) {
			GameObject obj = NGUITools.AddChild(buttonsGroup, dealerBtnTemplate);
			obj.name = dealerName;
			obj.transform.localPosition = new Vector3(0, -120 * buttons.Count, 0);
			obj.SetActive(true);
			buttons.Add(obj.GetComponent<DealerSelectBtn>());
		}
		TutorialManager.Instance.ShowTutorial(0, buttons[0].GetComponent<UIButton>());
	}

	public void ShowLoadingBar(bool show) {
		loadingBar.value = 0;
		loadingBar.gameObject.SetActive(show);
	}

	public void UpdateLoadingBar(float value) {
		loadingBar.value = value;
	}

	public void ReloadDealerData() {
		foreach (DealerSelectBtn btn in buttons) {
			if (btn.name == selectedDealer)
				btn.Download();
		}
	}

	/// <summary>
	/// Leaves this screen for the table with a downloaded dealer.
	/// </summary>
	public void StartGame(DealerConfig config) {
		gameObject.SetActive(false);
		tableScreen.SetActive(true);
		dealerController.StartGame(config);
	}
}
