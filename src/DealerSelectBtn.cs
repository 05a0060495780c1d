using System.IO;
using UnityEngine;

/// <summary>
/// One dealer's button, its object named after the dealer: plays a downloaded dealer, downloads a
/// free or bought one and offers a locked one for purchase.
/// </summary>
public class DealerSelectBtn : MonoBehaviour
{
	public UILabel nameLabel;
	public UITexture icon;
	public GameObject lockObj;
	public GameObject deleteBtn;

	private DealerConfig config;

	void Awake() {
		config = new DealerConfig(name);
		nameLabel.text = name;
		string iconPath = Path.Combine(config.DataPath, "icon.png");
		Texture2D texture = new Texture2D(2, 2);
		if (File.Exists(iconPath) && texture.LoadImage(File.ReadAllBytes(iconPath)))
			icon.mainTexture = texture;
		lockObj.SetActive(!IsUnlocked());
		deleteBtn.SetActive(config.IsDownloaded);
	}

	private bool IsUnlocked() {
		return DataManagerTest.instance.IsDealerFree(name) || PlayerPrefs.GetInt(DataManagerTest.instance.GetDealerIapId(name), 0) == 1;
	}

	/// <summary>
	/// The button's onClick handler.
	/// </summary>
	public void Clicked() {
		if (config.IsDownloaded)
			DealerSelectController.instance.StartGame(config);
		else if (IsUnlocked())
			Download();
		else
			Store.Purchase(DataManagerTest.instance.GetDealerIapId(name), Purchased);
	}

	private void Purchased(bool success) {
		if (!success)
			return;
		PlayerPrefs.SetInt(DataManagerTest.instance.GetDealerIapId(name), 1);
		lockObj.SetActive(false);
		Download();
	}

	/// <summary>
	/// Downloads the dealer's clips, resuming after the files already saved.
	/// </summary>
	public void Download() {
		DealerSelectController.instance.selectedDealer = name;
		DownloadDataClass.DownloadedFile += UpdateLoadingBar;
		DownloadDataClass.DownloadedData += Downloaded;
		DownloadDataClass.DownloadError += StopListening;
		DealerSelectController.instance.ShowButtonsGroup(false);
		DealerSelectController.instance.ShowLoadingBar(true);
		DownloadDataClass.instance.StartCoroutine(DownloadDataClass.instance.DownloadVideos(name, "Videos", config.clips, config));
	}

	private void UpdateLoadingBar() {
		DealerSelectController.instance.UpdateLoadingBar((float)DownloadDataClass.instance.NumOfFilesDownloaded / DownloadDataClass.instance.NumOfFilesTotal);
	}

	/// <summary>
	/// Ends a download, done or failed: the buttons come back.
	/// </summary>
	private void StopListening() {
		DownloadDataClass.DownloadedFile -= UpdateLoadingBar;
		DownloadDataClass.DownloadedData -= Downloaded;
		DownloadDataClass.DownloadError -= StopListening;
		DealerSelectController.instance.ShowLoadingBar(false);
		DealerSelectController.instance.ShowButtonsGroup(true);
	}

	private void Downloaded() {
		StopListening();
		TutorialManager.Instance.ShowTutorial(1, deleteBtn.GetComponent<UIButton>(), true);
	}

	/// <summary>
	/// The Delete button's onClick handler.
	/// </summary>
	public void DeleteClicked() {
		DeleteConfirmPanel.Instance.ShowPanel(this);
	}

	public void DeleteDealerData() {
		string videos = Path.Combine(config.DataPath, "Videos");
		if (Directory.Exists(videos))
			Directory.Delete(videos, true);
		config.FilesDownloaded = 0;
		deleteBtn.SetActive(false);
	}
}
