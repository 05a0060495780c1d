using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One dealer's clips and download progress; the progress is kept in PlayerPrefs so an
/// interrupted download resumes.
/// </summary>
public class DealerConfig
{
	public static int maxStripLevel = 5;

	public string name;

	/// <summary>
	/// Downloaded in this order; a resumed download skips the first FilesDownloaded entries.
	/// </summary>
	public List<string> clips = new List<string>() {
		"first_deal.mp4", "hit.mp4", "split.mp4", "double_down.mp4", "dealer_flip.mp4",
		"win_blackjack.mp4", "win.mp4", "lose.mp4", "push.mp4", "bust.mp4",
		"strip_0.mp4", "strip_1.mp4", "strip_2.mp4", "strip_3.mp4", "strip_4.mp4", "strip_5.mp4",
		"strip_show.mp4"
	};

	public DealerConfig(string dealerName)
	{
		name = dealerName;
	}

	/// <summary>
	/// Where the dealer's icon and Videos folder are downloaded to.
	/// </summary>
	public string DataPath {
		get { return Path.Combine(Application.persistentDataPath, name.Replace(" ", string.Empty)); }
	}

	public int FilesDownloaded {
		get { return PlayerPrefs.GetInt(name + "_filesDownloaded", 0); }
		set { PlayerPrefs.SetInt(name + "_filesDownloaded", value); }
	}

	public bool IsDownloaded {
		get { return FilesDownloaded >= clips.Count; }
	}
}
