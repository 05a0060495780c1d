using UnityEngine;

public class DealBtn : MonoBehaviour {

	/// <summary>
	/// Deals the round whose bet is placed; the menu buttons stay off until it settles.
	/// </summary>
	private void OnClick () {
		gameObject.SetActive(false);
		TableController.Get().canShowMenuBtns = false;
		TableController.Get().HandleSequence(new DealSequence());
	}
}
