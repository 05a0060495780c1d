/*
 * Downloads lists of files from DownloadConstData.DownloadUrl into folders under
 * persistentDataPath, one file at a time. DownloadVideos and DownloadIcons fill the shared fields
 * (file list, path, folder, dealer) and then run Downloading, which calls LoadData for each file.
 * LoadData reports through errorCode: 0 for success, 1 for a network failure, 2 for a failed
 * write. Static events announce each saved file, a finished pass and a video failure. The fields
 * hold one pass at a time, so starting another pass replaces them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DownloadDataClass : MonoBehaviour
{
    public static DownloadDataClass instance;

	public delegate void DownloadEvent();
	public static event DownloadEvent DownloadedData;
	public static event DownloadEvent DownloadedFile;
	public static event DownloadEvent DownloadError;



    private List<string> filesToDownload;
    private string downloadPath;
    private string folderName;
	
    private int numOfFilesDownloaded;
	/// <summary>
	/// Downloading does not shorten the list, so this is the full count for the current pass.
	/// </summary>
	public int NumOfFilesTotal{
		get{return filesToDownload.Count;}
	}
	public int NumOfFilesDownloaded{get{return numOfFilesDownloaded;}}
	/// <summary>
	/// The index of the icon folder in progress.
	/// </summary>
	public int CurrentFolderIndex;

    private DealerConfig currentDealer;

    private int errorCode;
    private int bytesDownloaded;
    #region System

    void Awake()
    {
        instance = this;
    }


    #region Downloading

    public IEnumerator DownloadVideos(string path, string fName, List<string> dFiles, DealerConfig dealer)
    {
        currentDealer = dealer;
        filesToDownload = dFiles;
		downloadPath = path;
		folderName = fName;

        // Keeps the screen awake during the pass; the setting is restored before the error check,
        // so it is reset on failure too.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        yield return StartCoroutine(Downloading());

        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        if (errorCode != 0)
        {
            ShowDownloadErrorPanel(errorCode);
            yield break;
        }

        // Fires only when every remaining file was saved.
        if (DownloadedData != null) DownloadedData();

        Debug.Log("Download Completed");
    }

	public IEnumerator DownloadIcons(string[] names){
        Debug.Log("DOWNLOAD ICONS");
        currentDealer = null;
	    // Each dealer folder gets the single file icon.png. With downloadPath empty, folder "A B"
	    // is saved as persistentDataPath/AB/icon.png.
	    filesToDownload = new List<string>(){"icon.png"};
		for(int i = 0; i<names.Length;i++){
		    downloadPath = string.Empty;
			folderName = names[i];
			// Set before the pass so DownloadedFile handlers can read which folder is being
			// fetched.
			CurrentFolderIndex = i;
			yield return StartCoroutine(Downloading());
			// Icon failures go to DataManagerTest.DownloadDataError rather than the error panel,
			// and DownloadError is not raised; with no names, DownloadedData fires at once.
			if(errorCode != 0){
                DataManagerTest.instance.DownloadDataError();
				yield break;
			}
		}
		
		if (DownloadedData != null)
			DownloadedData();
		
		Debug.Log("Download Completed");
	}



    bool NextFileInList()
    {
        bool dFilesLeft = false;
        if (filesToDownload.Count > 0)
        {
            filesToDownload.RemoveAt(filesToDownload.Count - 1);
            dFilesLeft = true;
        }

        return dFilesLeft;
    }

    void CreateFolder(string path, string folder)
    {
        if (folder != string.Empty)
        {
            // Spaces are stripped from both parts, matching the local path that Downloading writes
            // to; an empty folder name creates nothing.
            string gamepath = Path.Combine(Application.persistentDataPath, path.Replace(" ", string.Empty));
            gamepath = Path.Combine(gamepath, folder.Replace(" ", string.Empty));
            DirectoryInfo dirInfo = new DirectoryInfo(gamepath);
            if (!dirInfo.Exists)
            {
                Debug.Log("Creating subdirectory");
                dirInfo.Create();
            }
        }
    }



	IEnumerator LoadData (string url, string filePath)
    {
        errorCode = 0;
        bytesDownloaded = 0;
        // The counter resets whenever new bytes arrive and drops by one at each one-second check,
        // so about 15 seconds without progress ends the file with error 1.
        int timeOutCounter = 15;

        url = url.Replace("///","/");
        url = url.Replace("//", "/");
        url = url.Replace(":/", "://");
        Debug.Log(url);
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            if (www.bytesDownloaded > bytesDownloaded)
            {
                bytesDownloaded = www.bytesDownloaded;
                timeOutCounter = 15;
            }
            else
            {
                timeOutCounter--;
                if (timeOutCounter <= 0)
                {
                    errorCode = 1;
                    Debug.Log("Connection lost");
                    yield break;
                }
            }

            yield return new WaitForSeconds(1);
        }
			
    		if (!string.IsNullOrEmpty( www.error ) )
    		{
                    errorCode = 1;
    		    Debug.Log("Failed to download");
                yield break;
    		}


        try
        {
            File.WriteAllBytes(filePath, www.bytes);
        }
        catch
        {
            errorCode = 2;
            Debug.Log("Failed to write file : " + filePath);
            yield break;
        }

        Debug.Log(filePath);
    }

	
	IEnumerator Downloading(){

		CreateFolder(downloadPath, folderName);

        if (currentDealer != null) //null if downloading icons
        {
            // Videos resume at the dealer's saved count, so the first FilesDownloaded entries are
            // skipped; icons always start at 0.
            numOfFilesDownloaded = currentDealer.FilesDownloaded; //Skip download for files already downloaded
        }
        else
        {
            numOfFilesDownloaded = 0;
        }
        
        string urlFrom = string.Empty;
        string urlTo = string.Empty;

        for (int i = numOfFilesDownloaded; i < filesToDownload.Count; i++) {
				// Spaces become %20 in the URL but are removed in the local path.
				urlFrom = DownloadConstData.DownloadUrl  + "/"  + downloadPath.Replace(" ", "%20") + "/" + folderName.Replace(" ", "%20") + "/" + filesToDownload[i];
				
       			 urlTo = Path.Combine(Application.persistentDataPath, downloadPath.Replace(" ", string.Empty));
       			 urlTo = Path.Combine(urlTo, folderName.Replace(" ", string.Empty));
        		 urlTo = Path.Combine(urlTo, filesToDownload[i]);
       			 yield return StartCoroutine(LoadData(urlFrom, urlTo));

                 if (errorCode != 0)
                     yield break;

                    // The count is stored in the dealer after each file, so an interrupted pass
                    // resumes after the last saved file.
                    numOfFilesDownloaded++;
                    if(currentDealer != null)
                        currentDealer.FilesDownloaded = numOfFilesDownloaded;

                    Debug.Log("FILE DOWNLOADED");
                    if (DownloadedFile != null) DownloadedFile();

                    yield return new WaitForFixedUpdate();
				}
			
	}

    void ShowDownloadErrorPanel(int code)
    {
        // Any code other than 1 or 2 shows the panel with empty text.
        if (code == 0)
            return;

        string text = string.Empty;
        switch (code)
        {
            
            case 1:
                text = "Internet connection lost";
                break;
            case 2:
                text = "Unable to write video on disk.\nPlease check available disk space";
                break;
            default:
                break;
        }
        DownloadErrorPanel.Instance.ShowPanel(text);


        if (DownloadError != null) DownloadError();
    }


    #endregion

    #endregion
}
