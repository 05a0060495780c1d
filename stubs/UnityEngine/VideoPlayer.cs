// Stand-in for Unity's VideoPlayer: Play logs the clip file and its volume and "plays" for one second of
// game time; a missing file logs an error and does not play.
using System.Globalization;
using System.IO;

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		float volume = 1f;
		float playingUntil = -1f;

		public string url { get; set; }
		public bool isPlaying => Time.time < playingUntil - 1e-4f;

		public void SetDirectAudioVolume(ushort trackIndex, float volume) { this.volume = volume; }

		public void Play()
		{
			if (url != null && File.Exists(url))
			{
				Debug.Log($"VideoPlayer: playing {url} at volume {volume.ToString(CultureInfo.InvariantCulture)}");
				playingUntil = Time.time + 1f;
			}
			else
			{
				Debug.LogError("VideoPlayer: missing " + url);
				playingUntil = -1f;
			}
		}
	}
}
