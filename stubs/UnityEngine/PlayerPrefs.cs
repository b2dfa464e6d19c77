// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in a file, a line a key, so that best scores
// and settings last from one run to the next; the host loads it at start and saves it at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Basketball", "prefs");
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(file))
				return;
			foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
				values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : line[2];
		}
	}
}
