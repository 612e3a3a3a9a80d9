// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int values in PlayerPrefs.json in persistentDataPath, written on each set.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> s_Values;
		private static string s_File;

		// Read again when the data folder changes (the host sets it at start).
		private static Dictionary<string, int> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (s_Values == null || file != s_File)
				{
					s_File = file;
					s_Values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
				}
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			Dictionary<string, int> values = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, JsonConvert.SerializeObject(values, Formatting.Indented));
		}
	}
}
