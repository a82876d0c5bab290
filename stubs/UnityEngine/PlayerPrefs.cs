// Stand-in for the Unity engine's PlayerPrefs: string, int and float values kept in the file the UNITY_PLAYERPREFS environment variable names (./playerprefs.txt by default), written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		// Each value with its kind: 's', 'i' or 'f'.
		static Dictionary<string, KeyValuePair<char, string>> values;
		static string file;

		// Read on first use, and again after the host resets.
		static Dictionary<string, KeyValuePair<char, string>> Values {
			get {
				if (values == null)
					Read ();
				return values;
			}
		}

		static void Read () {
			file = Environment.GetEnvironmentVariable ("UNITY_PLAYERPREFS");
			if (string.IsNullOrEmpty (file))
				file = "playerprefs.txt";
			values = new Dictionary<string, KeyValuePair<char, string>> ();
			if (!File.Exists (file))
				return;
			foreach (string line in File.ReadAllLines (file)) {
				string[] parts = line.Split ('\t');
				if (parts.Length == 3 && parts[0].Length == 1)
					values[Unescape (parts[1])] = new KeyValuePair<char, string> (parts[0][0], Unescape (parts[2]));
			}
		}

		static void Write () {
			StringBuilder text = new StringBuilder ();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> entry in values)
				text.Append (entry.Value.Key).Append ('\t').Append (Escape (entry.Key)).Append ('\t').Append (Escape (entry.Value.Value)).Append ('\n');
			File.WriteAllText (file, text.ToString ());
		}

		static string Escape (string s) {
			return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n").Replace ("\r", "\\r");
		}

		static string Unescape (string s) {
			StringBuilder text = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) {
					text.Append (s[i]);
					continue;
				}
				char next = s[++i];
				text.Append (next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
			}
			return text.ToString ();
		}

		static void Set (string key, char kind, string value) {
			Values[key] = new KeyValuePair<char, string> (kind, value ?? "");
			// Every change goes to the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save is called or the application quits.
			Write ();
		}

		// A value of another kind reads as the default.
		static string Get (string key, char kind) {
			KeyValuePair<char, string> entry;
			return Values.TryGetValue (key, out entry) && entry.Key == kind ? entry.Value : null;
		}

		public static void SetString (string key, string value) { Set (key, 's', value); }
		public static void SetInt (string key, int value) { Set (key, 'i', value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set (key, 'f', value.ToString ("R", CultureInfo.InvariantCulture)); }

		public static string GetString (string key, string defaultValue = "") { return Get (key, 's') ?? defaultValue; }

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return int.TryParse (Get (key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0f) {
			float value;
			return float.TryParse (Get (key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }

		public static void DeleteKey (string key) {
			if (Values.Remove (key))
				Write ();
		}

		public static void DeleteAll () {
			Values.Clear ();
			Write ();
		}

		internal static void ResetState () { values = null; }
	}
}
