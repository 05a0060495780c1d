// Stand-in for Unity's WWW: a real, synchronous HTTP GET, done when constructed. WWW_HOST (such as
// http://127.0.0.1:8765) replaces the scheme and host of every URL.
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];
		public int bytesDownloaded { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			var host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (!string.IsNullOrEmpty(host)) url = Regex.Replace(url, "^[a-zA-Z]+://[^/]+", m => host.TrimEnd('/'));
			try
			{
				using (var resp = client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
				{
					if (resp.IsSuccessStatusCode)
					{
						bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						text = Encoding.UTF8.GetString(bytes);
						bytesDownloaded = bytes.Length;
					}
					else error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception ex) { error = ex.Message; }
			isDone = true;
		}
	}
}
