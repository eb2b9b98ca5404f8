// Stand-in for Unity's PlayerPrefs: kept in memory and in PlayerPrefs.json in the working folder, which Save
// (and quitting) writes and the next start reads.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.json";

		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName)) : new Store();
				return store;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Forget(key); Data.ints[key] = value; }
		public static void SetFloat(string key, float value) { Forget(key); Data.floats[key] = value; }
		public static void SetString(string key, string value) { Forget(key); Data.strings[key] = value; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		static void Forget(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
		public static void DeleteAll() { store = new Store(); }

		public static void Save()
		{
			File.WriteAllText(FileName, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>For the host only, not Unity's: forgets what is in memory, so the next read comes from the file, as at a new start.</summary>
		public static void Reload() { store = null; }
	}
}
