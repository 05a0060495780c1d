// Stand-in for Unity's PlayerPrefs: ints and strings kept in PlayerPrefs.json in Application.persistentDataPath,
// written on every change so a later launch reads them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal sealed class Data
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Data data;
		static string file;

		static Data D
		{
			get
			{
				if (data != null) return data;
				file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file)) : new Data();
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => D.Ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.Strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static bool HasKey(string key) => D.Ints.ContainsKey(key) || D.Strings.ContainsKey(key);
		/// <summary>
		/// Every setter writes the file at once, whereas Unity writes PlayerPrefs to disk on Save
		/// or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { D.Strings.Remove(key); D.Ints[key] = value; Save(); }
		public static void SetString(string key, string value) { D.Ints.Remove(key); D.Strings[key] = value; Save(); }
		public static void DeleteKey(string key) { D.Ints.Remove(key); D.Strings.Remove(key); Save(); }

		public static void Save()
		{
			var d = D;
			File.WriteAllText(file, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
		}

		// A fresh launch reads the file again.
		internal static void Forget() { data = null; file = null; }
	}
}
