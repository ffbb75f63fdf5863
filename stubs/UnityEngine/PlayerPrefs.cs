// Stand-in for Unity's PlayerPrefs (UnityEngine): keys kept in persistentDataPath/PlayerPrefs.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.xml"); }
		}

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) prefs = Read ();
				return prefs;
			}
		}

		static Dictionary<string, object> Read () {
			Dictionary<string, object> d = new Dictionary<string, object> ();
			string path = FilePath;
			if (!File.Exists (path)) return d;
			// A file that fails to load or parse keeps the keys read before the failure and drops
			// the rest, and no error is logged.
			try {
				foreach (XElement e in XDocument.Load (path).Root.Elements ("pref")) {
					string key = (string)e.Attribute ("key");
					string type = (string)e.Attribute ("type");
					if (type == "int") d[key] = int.Parse (e.Value, CultureInfo.InvariantCulture);
					else if (type == "float") d[key] = float.Parse (e.Value, CultureInfo.InvariantCulture);
					else d[key] = e.Value;
				}
			} catch (Exception) {
			}
			return d;
		}

		/// <summary>
		/// Not a Unity API: drops the loaded keys without saving them, so the next access reads the
		/// file again.
		/// </summary>
		internal static void Reset () {
			prefs = null;
		}

		public static void Save () {
			if (prefs == null) return;
			XElement root = new XElement ("PlayerPrefs");
			foreach (KeyValuePair<string, object> p in prefs) {
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				string value = p.Value is float ? ((float)p.Value).ToString ("R", CultureInfo.InvariantCulture) : Convert.ToString (p.Value, CultureInfo.InvariantCulture);
				root.Add (new XElement ("pref", new XAttribute ("key", p.Key), new XAttribute ("type", type), value));
			}
			new XDocument (root).Save (FilePath);
		}

		public static bool HasKey (string key) {
			return Prefs.ContainsKey (key);
		}

		public static void DeleteKey (string key) {
			Prefs.Remove (key);
		}

		public static void DeleteAll () {
			Prefs.Clear ();
		}

		public static void SetInt (string key, int value) {
			Prefs[key] = value;
		}

		public static void SetFloat (string key, float value) {
			Prefs[key] = value;
		}

		public static void SetString (string key, string value) {
			Prefs[key] = value ?? "";
		}

		public static int GetInt (string key) {
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue) {
			object v;
			return Prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat (string key) {
			return GetFloat (key, 0f);
		}

		public static float GetFloat (string key, float defaultValue) {
			object v;
			return Prefs.TryGetValue (key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString (string key) {
			return GetString (key, "");
		}

		public static string GetString (string key, string defaultValue) {
			object v;
			return Prefs.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}
	}
}
