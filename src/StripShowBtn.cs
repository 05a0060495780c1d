/*
 * Enabled only while menu buttons are allowed and the bank has reached maxStripLevel*100, the
 * opposite of SaveBtn's test; clicking hides the parent and starts PlayStripShow.
 */
using UnityEngine;

public class StripShowBtn : MonoBehaviour {

	public TableController tableControl;
	public DealerController dealerControl;

	void Update(){
		GetComponent<UIButton>().isEnabled = tableControl.canShowMenuBtns && tableControl.bankNum >= DealerConfig.maxStripLevel*100;
	}

    void OnClick()
    {
		transform.parent.gameObject.SetActive(false);
		dealerControl.StartCoroutine(dealerControl.PlayStripShow());
    }
}
