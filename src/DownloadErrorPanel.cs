/*
 * Singleton error panel: ShowPanel sets the message and shows either the OK or the Retry button.
 * Each retry handler hides the panel and restarts a download: the dealer list through
 * DataManagerTest, or one dealer's data through DealerSelectController.
 */
using UnityEngine;

public class DownloadErrorPanel : MonoBehaviour {

    public static DownloadErrorPanel Instance;

	[SerializeField]
	private UILabel descriptionLabel;
	[SerializeField]
	private GameObject okBtn;
	[SerializeField]
	private GameObject retryBtn;



    void Awake()
    {
        Instance = this;
        // Awake runs only while the object is active; hiding it here keeps Instance set for later
        // ShowPanel calls.
        gameObject.SetActive(false);
    }

	public void ShowPanel(string text, bool retry = false){
		if (retry) {
			okBtn.SetActive (false);
			retryBtn.SetActive (true);
		} else {
			okBtn.SetActive (true);
			retryBtn.SetActive (false);
		}
		descriptionLabel.text = text;
		gameObject.SetActive(true);
	}

	public void RetryBtnClicked(){
		gameObject.SetActive (false);
        DataManagerTest.instance.RestartDownload();
        //Restart download
	}

    public void RetryDealerDownloadClicked()
    {
        gameObject.SetActive(false);
        DealerSelectController.instance.ReloadDealerData();
        //Restart download
    }


	public void CloseBtnClicked(){
		gameObject.SetActive (false);
	}
}
