/*
 * Enabled only while menu buttons are allowed and the bank is below maxStripLevel*100; clicking
 * saves the money and closes the menu.
 */
using UnityEngine;

public class SaveBtn : MonoBehaviour
{
	public GameObject menu;
	public DealerController dealerControl;
	public TableController tableControl;

	void Update(){
		GetComponent<UIButton>().isEnabled = tableControl.canShowMenuBtns && tableControl.bankNum < DealerConfig.maxStripLevel*100;
	}

    void OnClick()
    {
        if (dealerControl.dealerConfig != null)
        {
            // Stores bank plus bet under the dealer config's name, so 900 banked with 100 bet
            // saves 1000.
            PlayerPrefs.SetInt(dealerControl.dealerConfig.name, tableControl.bankNum + tableControl.betNum);
            menu.SetActive(false);
        }
    }



}
