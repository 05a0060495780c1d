/*
 * Drives the dealer selection screen end to end through Game. Each test launches against its own
 * local content server, sometimes first renaming or trimming the served files or pointing WWW_HOST
 * at a port expected to fail. It then clicks objects by name and runs frames until idle. Results
 * are read through GameObject.Find, the captured console log, clip folders under dataPath,
 * DealerConfig counts and PlayerPrefs. Because the log and data folder outlive a Launch, a second
 * launch can check what the first one left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DealerSelectTests : Game
{
	/// <summary>
	/// A dealer's clips folder is her name with spaces removed, under the data folder, so "Lily
	/// Rose" maps to dataPath/LilyRose/Videos.
	/// </summary>
	private string Videos(string dealer)
	{
		return Path.Combine(dataPath, dealer.Replace(" ", string.Empty), "Videos");
	}

	[Fact]
	public void TheFirstLaunchDownloadsTheDealersAndALaterOneReusesThem()
	{
		// Without RunUntilIdle, the loop below steps single frames so it can sample the loading
		// bar while it fills. It stops after 100 frames or once Anna shows, and the peak sample
		// must reach 1.
		Launch(false);
		float bar = 0;
		for (int i = 0; i < 100 && !Shown("Anna"); i++) {
			EngineLoop.Frame();
			bar = Math.Max(bar, DealerSelectController.instance.loadingBar.value);
		}
		Assert.Equal(1, bar);
		Assert.True(Shown("Anna") && Shown("Lily Rose") && Shown("Vera"));
		Assert.Equal(1, GameObject.Find("Anna/Icon").GetComponent<UITexture>().mainTexture.width);
		Assert.True(Shown("Vera/Lock") && !Shown("Anna/Lock"));
		Assert.False(Shown("LoadingBar"));

		// Splitting the log on DOWNLOAD ICONS gives 2 pieces only if the line appears once across
		// both launches.
		Launch();
		Assert.True(Shown("Anna") && Shown("Vera"));
		Assert.Equal(2, log.ToString().Split("DOWNLOAD ICONS").Length);
	}

	[Fact]
	public void ASingleDealerListIsRestoredOnTheNextLaunch()
	{
		// Keeps the served list up to the second dealer's entry and closes the root tags, so only
		// Anna remains.
		string list = Path.Combine(content, "Dealers NonNude", "dealers_lite.xml");
		string xml = File.ReadAllText(list);
		File.WriteAllText(list, xml.Substring(0, xml.IndexOf("<Dealer id=\"2\">")) + "</DealersData></SETTINGS>");
		Launch();
		Launch();
		Assert.True(Shown("Anna") && !Shown("Vera"));
	}

	[Fact]
	public void AnUnreachableListAsksToRetryOnlyUntilTheDealersWereLoaded()
	{
		// Sends every WWW request to port 1 on loopback, where the list download is expected to
		// fail and offer Retry.
		Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:1");
		Launch();
		Assert.True(Shown("Retry") && !Shown("Ok") && !Shown("Anna"));

		Environment.SetEnvironmentVariable("WWW_HOST", host);
		Click("Retry");
		Assert.True(Shown("Anna") && !Shown("DownloadErrorPanel"));

		// With the dealers already loaded, the failing host on a fresh launch must show them and
		// no error panel.
		Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:1");
		Launch();
		Assert.True(Shown("Anna") && !Shown("DownloadErrorPanel"));
	}

	[Fact]
	public void ACutDownloadShowsTheErrorAndRetryResumesIt()
	{
		// Renames one of her clips on the server so her download stops partway and reports an
		// error.
		string missing = Path.Combine(content, "Dealers NonNude", "Lily Rose", "Videos", "push.mp4");
		File.Move(missing, missing + ".away");
		Launch();
		UICamera.Click(GameObject.Find("Lily Rose"));
		var bar = new List<float>();
		// Samples the bar each frame while it shows, up to 100 samples. The assert then needs more
		// than 5 samples and a rising value.
		while (Shown("LoadingBar") && bar.Count < 100) {
			bar.Add(DealerSelectController.instance.loadingBar.value);
			EngineLoop.Frame();
		}
		Assert.True(bar.Count > 5 && bar[bar.Count - 1] > bar[0]);
		Assert.True(Shown("Ok") && Shown("RetryDealer") && Shown("Lily Rose"));
		Assert.Equal(8, new DealerConfig("Lily Rose").FilesDownloaded);

		File.Move(missing + ".away", missing);
		// Splitting on ".mp4\n" gives one more piece per matching log line, so RetryDealer must
		// add 2 * 9 = 18 such lines.
		int before = log.ToString().Split(".mp4\n").Length;
		Click("RetryDealer");
		Assert.Equal(before + 2 * 9, log.ToString().Split(".mp4\n").Length);
		Assert.Equal(17, Directory.GetFiles(Videos("Lily Rose")).Length);
		Assert.True(Shown("Lily Rose/DeleteData"));
	}

	[Fact]
	public void TheLockedDealerIsNotSoldAndNotDownloaded()
	{
		Launch();
		// A locked dealer must log "refused", keep her lock and get no clips folder.
		Click("Vera");
		Assert.Contains("refused", log.ToString());
		Assert.True(Shown("Vera/Lock"));
		Assert.False(Directory.Exists(Videos("Vera")));
	}

	[Fact]
	public void DeleteAsksThenRemovesTheClips()
	{
		Launch();
		Click("Anna");
		// Deletion takes two steps: DeleteData leaves the folder in place, and only confirming
		// with Delete removes it and resets her count to 0.
		Click("Anna/DeleteData");
		Assert.True(Directory.Exists(Videos("Anna")));
		Click("Delete");
		Assert.False(Directory.Exists(Videos("Anna")));
		Assert.False(Shown("Anna/DeleteData") || Shown("DeleteConfirmPanel"));
		Assert.Equal(0, new DealerConfig("Anna").FilesDownloaded);
	}

	[Fact]
	public void TheTutorialLeadsToTheFirstDownloadAndItsDeleteButton()
	{
		Launch();
		Assert.Equal("Tap to download dealer.", GameObject.Find("TutorialText").GetComponent<UILabel>().text);
		// The tutorial step in PlayerPrefs goes to 1 after the tutorial click and to 2 after OK.
		Click("TutorialClick");
		Assert.True(Shown("Anna/DeleteData") && Shown("OK"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialStep"));
		Click("OK");
		Assert.False(Shown("TutorialObjects"));
		Assert.Equal(2, PlayerPrefs.GetInt("tutorialStep"));
	}
}
