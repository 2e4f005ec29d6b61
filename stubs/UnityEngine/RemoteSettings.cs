// Stand-in for Unity's remote configuration service: the operator's values are a key=value text
// file, one a line, whose path the host sets in SettingsPath.
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace UnityEngine {
	public static class RemoteSettings {
		public delegate void UpdatedEventHandler ();

		public static event UpdatedEventHandler Updated;

		/// <summary>The operator's file; with none, every value is the default its caller passes.</summary>
		public static string SettingsPath;

		static Dictionary<string, string> values = new Dictionary<string, string> ();

		/// <summary>Reads the file now and raises Updated on the next frame.</summary>
		public static void ForceUpdate () {
			values = new Dictionary<string, string> ();
			if (SettingsPath != null) {
				foreach (string line in File.ReadAllLines (SettingsPath)) {
					string[] pair = line.Split ('=', 2);
					if (pair.Length == 2) {
						values [pair [0].Trim ()] = pair [1].Trim ();
					}
				}
			}
			PlayerLoop.OnNextFrame (() => Updated?.Invoke ());
		}

		public static bool GetBool (string key, bool defaultValue) {
			return values.TryGetValue (key, out string v) && bool.TryParse (v, out bool b) ? b : defaultValue;
		}

		public static int GetInt (string key, int defaultValue) {
			return values.TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue) {
			return values.TryGetValue (key, out string v) && float.TryParse (v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString (string key, string defaultValue) {
			return values.TryGetValue (key, out string v) ? v : defaultValue;
		}
	}
}
