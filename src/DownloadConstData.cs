/// <summary>
/// The content server folder that holds dealers_lite.xml and one folder per dealer.
/// </summary>
public static class DownloadConstData
{
	public const string DownloadUrl = "https://content.example/Dealers%20NonNude";
}
