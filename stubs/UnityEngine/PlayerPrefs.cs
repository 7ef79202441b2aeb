// Stand-in for Unity's PlayerPrefs: typed values kept in a plain text file, one "type<TAB>key<TAB>value"
// line each, at the path in the environment variable PLAYERPREFS_FILE (default ~/.aircraft-playerprefs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, object> values;

		private static string path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aircraft-playerprefs"); }
		}

		private static Dictionary<string, object> load() {
			if (values == null) {
				values = new Dictionary<string, object>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
					string[] parts = line.Split('\t', 3);
					values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
				}
			}
			return values;
		}

		/// <summary>A key that holds another type reads as the default.</summary>
		private static T get<T>(string key, T defaultValue) {
			return load().TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "") {
			return get(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			load()[key] = value;
		}

		public static void SetFloat(string key, float value) {
			load()[key] = value;
		}

		public static void SetString(string key, string value) {
			load()[key] = value;
		}

		public static void DeleteKey(string key) {
			load().Remove(key);
		}

		public static void DeleteAll() {
			load().Clear();
		}

		/// <summary>Writes the values to the file; Unity does this on quit too.</summary>
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in load()) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}
}
