/*
 * Keeps the dealer list, each dealer's free flag and purchase id in three parallel arrays indexed
 * by dealer position. Awake restores them from PlayerPrefs when an earlier icon download finished.
 * Start then reads an XML config; when its dataVersion is above the stored one, it fills the
 * arrays from the config and runs DownloadDataClass.DownloadIcons over the names. Success arrives
 * through the DownloadedData event in IconsDownloaded, which saves flag, version and arrays.
 * Failure lands in DownloadDataError, which unhooks both handlers. WraperXML is the XmlSerializer
 * shape of that config.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Collections.Generic;

public class DataManagerTest : MonoBehaviour {

	public static DataManagerTest instance;
	
	/// <summary>
	/// curVer is the version of the last fully downloaded data; newVer holds the fetched version
	/// until IconsDownloaded commits it.
	/// </summary>
	private int curVer;
	private int newVer;
    private bool isIconsLoaded;
	
	public bool IsIconsLoaded { get { return isIconsLoaded;  } }

    //Dealers data
    public string[] DealerNames;
    /// <summary>
    /// DealersFree and DealersIapIds line up with DealerNames: index i in each array refers to the
    /// same dealer.
    /// </summary>
    public bool[] DealersFree;
    public string[] DealersIapIds;


 
	void Awake () {
        instance = this;
        // Saved arrays are restored only when the icons flag was stored as 1; otherwise they stay
        // null until the config is read.
        isIconsLoaded = PlayerPrefs.GetInt("isIconsLoaded",0) == 1;
		curVer = PlayerPrefs.GetInt("configVer",0);
        if (isIconsLoaded)
            LoadDealersData();
	}

	
	// Use this for initialization
	void Start () {
		StartCoroutine (ReadURLSettings ());
	}
	
	public void RestartDownload(){
		StartCoroutine (ReadURLSettings ());
	}


   
	private IEnumerator ReadURLSettings( )
	{
		Caching.CleanCache ();

        WWW www = new WWW("https://content.example/Dealers%20NonNude/dealers_lite.xml");
        yield return www;
		
		// A failed request goes to DownloadDataError, which shows the retry panel only when no
		// icons were ever saved.
		if (!string.IsNullOrEmpty( www.error ) ) {
			DownloadDataError();
			Debug.Log( www.error );
			yield break;
		}
		
		Debug.Log (www.text);
		string st = www.text;
		Debug.Log (st);
        WraperXML wrapXML = WraperXML.LoadFromText(st);
        Debug.Log(wrapXML.dataVersion);

        // Only a strictly greater version triggers a refresh; with equal versions the arrays
        // restored in Awake stay in use and nothing is downloaded.
        if (wrapXML.dataVersion > curVer)
        {
            // curVer is left alone here, so a failed pass keeps the old version stored and the
            // next start fetches again.
            newVer = wrapXML.dataVersion;
            DealerNames = wrapXML.GetDealerNames();
            DealersFree = wrapXML.GetDealersFree();
            DealersIapIds = wrapXML.GetIapIds();
            // Both handlers are removed again in IconsDownloaded, or in DownloadDataError when the
            // pass fails.
            DownloadDataClass.DownloadedData += IconsDownloaded;
            DownloadDataClass.DownloadedFile += UpdateLoadingBar;
            DealerSelectController.instance.ShowButtonsGroup(false);
            DealerSelectController.instance.ShowLoadingBar(true);
            Debug.Log("st");
            // Waits for the whole icon pass; success is reported through DownloadedData, not by
            // this coroutine ending.
            yield return StartCoroutine(DownloadDataClass.instance.DownloadIcons(DealerNames));
            Debug.Log("fn");
        }

    }

	/// <summary>
	/// Linear search by name; the first match wins and an unknown name counts as not free.
	/// </summary>
	public bool IsDealerFree(string dName){
		for(int i = 0;i<DealerNames.Length;i++){
			if(DealerNames[i] == dName)
				return DealersFree[i];
		}
		return false;

	}

	/// <summary>
	/// Same search as IsDealerFree; an unknown name returns an empty string.
	/// </summary>
	public string GetDealerIapId(string dName){
		for(int i = 0;i<DealerNames.Length;i++){
			if(DealerNames[i] == dName)
				return DealersIapIds[i];
		}
		return string.Empty;
	}

    /// <summary>
    /// Commits the version only after every icon arrived, then saves the arrays so Awake can
    /// restore them without the network.
    /// </summary>
    private void IconsDownloaded()
    {
        isIconsLoaded = true;
        PlayerPrefs.SetInt("isIconsLoaded", isIconsLoaded ? 1 : 0);
        curVer = newVer;
        PlayerPrefs.SetInt("configVer", curVer);
        DealerSelectController.instance.ShowButtonsGroup(true);
        DealerSelectController.instance.ShowLoadingBar(false);
        SaveDealersData();
        DownloadDataClass.DownloadedData -= IconsDownloaded;
        DownloadDataClass.DownloadedFile -= UpdateLoadingBar;
    }

    private void UpdateLoadingBar()
    {
        // CurrentFolderIndex is the index of the folder just finished, so one more than it are
        // done: with 4 dealers the bar reads 0.25, 0.5, 0.75 and 1.0.
        DealerSelectController.instance.UpdateLoadingBar((float)(DownloadDataClass.instance.CurrentFolderIndex + 1) / DealerNames.Length);
    }

	public void DownloadDataError(){
		DownloadDataClass.DownloadedData -= IconsDownloaded;
		DownloadDataClass.DownloadedFile -= UpdateLoadingBar;
		if(!isIconsLoaded)
            DownloadErrorPanel.Instance.ShowPanel("Please connect to the Internet to download dealers data.", true);
	}

    

    /// <summary>
    /// Names and ids are joined with '|', so names A, B, C become "A|B|C"; free flags are one
    /// character per dealer with no separator, so true, false, true becomes "101".
    /// </summary>
    private void SaveDealersData()
    {
        string data = string.Empty;
        for (int i = 0; i < DealerNames.Length; i++)
        {
            data += DealerNames[i];
            if (i < DealerNames.Length - 1)
                data += "|";
        }
        PlayerPrefs.SetString("DealerNames",data);

        data = string.Empty;
        for (int i = 0; i < DealersIapIds.Length; i++)
        {
            data += DealersIapIds[i];
            if (i < DealersIapIds.Length - 1)
                data += "|";
        }
        PlayerPrefs.SetString("DealersIapIds", data);

        data = string.Empty;
        for (int i = 0; i < DealersFree.Length; i++)
        {
            data += DealersFree[i] ? "1" : "0";
        }
        PlayerPrefs.SetString("DealersFree", data);
        PlayerPrefs.Save();
    }

    private void LoadDealersData()
    {

        // Names and ids are replaced only when their key exists. DealersFree is always rebuilt,
        // and a missing key reads as empty, giving a zero-length array.
        string data = PlayerPrefs.GetString("DealerNames",string.Empty);
        if (PlayerPrefs.HasKey("DealerNames"))
            DealerNames = data.Split('|');

        data = PlayerPrefs.GetString("DealersIapIds", string.Empty);
        if (PlayerPrefs.HasKey("DealersIapIds"))
            DealersIapIds = data.Split('|');

        // Each character maps back to one flag, '1' meaning free, so "101" gives true, false,
        // true.
        data = PlayerPrefs.GetString("DealersFree", string.Empty);
        DealersFree = new bool[data.Length];
        for (int i = 0; i < data.Length; i++)
            DealersFree[i] = data[i] == '1';

    }
	
}


/// <summary>
/// A SETTINGS root holding a dataVersion element and a DealersData list of Dealer items.
/// </summary>
[System.Xml.Serialization.XmlRootAttribute("SETTINGS")]
	public class WraperXML
	{
        [System.Xml.Serialization.XmlElement("dataVersion")]
		public int dataVersion;

		[System.Xml.Serialization.XmlArray("DealersData"), System.Xml.Serialization.XmlArrayItem("Dealer")]
        public DealerData[] dealersData;

		public void Save( string path )
		{
			var serializer = new System.Xml.Serialization.XmlSerializer( typeof( WraperXML ) );
			using( var stream = new FileStream( path, FileMode.Create ) )
			{
				serializer.Serialize( stream, this );
			}
		}

		public static WraperXML Load( string path )
		{
			var serializer = new System.Xml.Serialization.XmlSerializer( typeof( WraperXML ) );
			using( var stream = new FileStream( path, FileMode.Open ) )
			{
				return serializer.Deserialize( stream ) as WraperXML;
			}
		}
		
		public static WraperXML LoadFromText( string text )
		{
			var serializer = new System.Xml.Serialization.XmlSerializer( typeof( WraperXML ) );
			var settings = new XmlReaderSettings();
			// With no resolver, the reader does not fetch external resources named in the
			// document.
			settings.XmlResolver = null;
			
				return serializer.Deserialize( XmlReader.Create( new StringReader(text), settings ) ) as WraperXML;
			
		}

        /// <summary>
        /// The three getters walk dealersData in the same order, which keeps DataManagerTest's
        /// parallel arrays aligned.
        /// </summary>
        public string[] GetDealerNames()
        {
            string[] dealerNames = new string[dealersData.Length];
			
			for(int i=0;i<dealersData.Length;i++){
				dealerNames[i] = dealersData[i].name;
			}
			
            return dealerNames;
        }

        public bool[] GetDealersFree()
        {
            bool[] dealersFree = new bool[dealersData.Length];

            for (int i = 0; i < dealersData.Length; i++)
            {
                // A Dealer with no iapId element keeps the empty default and counts as free.
                dealersFree[i] = string.IsNullOrEmpty(dealersData[i].iapId);
            }

            return dealersFree;
        }

        public string[] GetIapIds()
        {
            string[] iapIds = new string[dealersData.Length];

            for (int i = 0; i < dealersData.Length; i++)
            {
                iapIds[i] = dealersData[i].iapId;
            }

            return iapIds;
        }

        public class DealerData
        {
            [System.Xml.Serialization.XmlAttribute]
            public string id;//for copy purposes
            public string name;
            public string iapId = string.Empty;
        }


	}
