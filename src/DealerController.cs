using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The dealer at the table: plays her clips and follows the player's bank with her strip level.
/// </summary>
public class DealerController : MonoBehaviour
{
	private static DealerController instance;

	public static DealerController Get() {
		return instance;
	}

	public static bool isDealerSelectShown = true;

	public DealerConfig dealerConfig;
	public StripControl stripControl;
	public VideoPlayer videoPlayer;
	public GameObject dealerSelectScreen;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Sits down at the table with this dealer: the bank saved for her, else the starting bank.
	/// </summary>
	public void StartGame(DealerConfig config) {
		TableController table = TableController.Get();
		dealerConfig = config;
		table.bankNum = PlayerPrefs.GetInt(config.name, 100);
		table.betNum = 0;
		stripControl.stripLevel = StripLevel(table.bankNum);
		isDealerSelectShown = false;
		table.HandleSequence(new BetSequence());
	}

	public IEnumerator PlayAnimation(string clip) {
		videoPlayer.url = Path.Combine(Path.Combine(dealerConfig.DataPath, "Videos"), clip + ".mp4");
		videoPlayer.SetDirectAudioVolume(0, TableController.voiceVol);
		videoPlayer.Play();
		while (videoPlayer.isPlaying)
			yield return null;
	}

	/// <summary>
	/// One strip level per 100 chips in the bank, up to the maximum.
	/// </summary>
	private int StripLevel(int bank) {
		return Mathf.Min(bank / 100, DealerConfig.maxStripLevel);
	}

	/// <summary>
	/// Follows the bank with the strip level; a change plays its clip.
	/// </summary>
	public IEnumerator HandleStripSequence() {
		TableController table = TableController.Get();
		int newStripLevel = StripLevel(table.bankNum);
		if (newStripLevel != stripControl.stripLevel) {
			stripControl.stripLevel = newStripLevel;
			yield return StartCoroutine(PlayAnimation("strip_" + newStripLevel));
		}
		table.canShowMenuBtns = true;
	}

	/// <summary>
	/// The show at the top level, then back to the dealer select screen.
	/// </summary>
	public IEnumerator PlayStripShow() {
		yield return StartCoroutine(PlayAnimation("strip_show"));
		isDealerSelectShown = true;
		dealerSelectScreen.SetActive(true);
		TableController.Get().gameObject.SetActive(false);
	}
}
