/*
 * Confirmation panel: ShowPanel remembers which DealerSelectBtn asked and shows itself; confirming
 * calls that button's DeleteDealerData, and both buttons hide the panel.
 */
using UnityEngine;

public class DeleteConfirmPanel : MonoBehaviour {

	public static DeleteConfirmPanel Instance;
	
	private DealerSelectBtn dsBtn;

	// Use this for initialization
	void Awake () {
	    Instance = this;
        gameObject.SetActive(false);
	}
	
	public void ShowPanel (DealerSelectBtn ds) {
	    dsBtn = ds;
	    gameObject.SetActive(true);
	}

    public void DeleteBtnClicked()
    {
        // Requires an earlier ShowPanel call, which sets dsBtn.
        dsBtn.DeleteDealerData();
        gameObject.SetActive(false);
    }

    public void CloseBtnClicked()
    {
        gameObject.SetActive(false);
    }
}
