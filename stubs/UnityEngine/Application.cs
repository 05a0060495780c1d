// Stand-ins for Unity's small static services: Application, Screen, SleepTimeout, Caching, Time, Input,
// KeyCode and Debug (which writes to the console).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// PERSISTENT_DATA_PATH if set, else ~/.local/share/strip-blackjack; created if missing.
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/strip-blackjack");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			EngineLoop.QuitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}

	// Game time, advanced by EngineLoop.Frame.
	public static class Time
	{
		public static float time => EngineLoop.time;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// True only during the frame after EngineLoop.PressKey(key).
		public static bool GetKeyDown(KeyCode key) => EngineLoop.IsDown(key);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}
}
