// stand-in for the engine's saved preferences, kept in a text file (one "type<TAB>key<TAB>value" a line) written by Save, as the app does on quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("RUNNER_PREFS") ?? "playerprefs.txt";
		static Dictionary<string, object> prefs;

		/// <summary>
		/// Unity's PlayerPrefs has no such member. Here it names the backing file, and setting it
		/// drops the cached values so that the next access reloads them from the new file.
		/// </summary>
		public static string path
		{
			get { return file; }
			set { file = value; prefs = null; }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(file)) return prefs;
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else prefs[key] = v;
				}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in Prefs)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(file, b.ToString(), new UTF8Encoding(false));
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
		}
	}
}
