/*
 * Toggles a menu object on click or on Escape; CloseMenu and ShowMenu force it closed or open.
 */
using UnityEngine;

public class MenuBtn : MonoBehaviour {

	public GameObject menu;


	public void OnClick () {
		menu.SetActive(!menu.activeSelf);
	}

	public void CloseMenu(){
		menu.SetActive(false);
	}

	public void ShowMenu(){
		menu.SetActive(true);
	}



	void Update () {
		// Escape is ignored while DealerController.isDealerSelectShown is set.
		if (!DealerController.isDealerSelectShown) {
			if (Input.GetKeyDown (KeyCode.Escape))
				OnClick();
		}
	}
}
