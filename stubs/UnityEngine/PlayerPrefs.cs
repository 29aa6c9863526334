// Stand-in for the Unity engine (not Unity's code): saved settings, kept in memory and written by Save to a plain text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The file has one "key TAB type TAB value" line per setting (type int or string; backslash, tab and
	/// line breaks escaped with a backslash). It is read at first use, or when the host names another file.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string path = "playerprefs.txt";
		private static bool loaded;

		public static int GetInt(string key, int defaultValue)
		{
			Load();
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			Load();
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static void SetString(string key, string value)
		{
			Load();
			values[key] = value ?? "";
		}

		public static void Save()
		{
			Load();
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string value = pair.Value is int ? ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : (string)pair.Value;
				text.Append(Escape(pair.Key)).Append('\t').Append(pair.Value is int ? "int" : "string").Append('\t').Append(Escape(value)).Append('\n');
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			File.WriteAllText(path, text.ToString());
		}

		/// <summary>Host: use this file from now on; forgets the settings in memory and reads the file if it exists.</summary>
		internal static void UseFile(string filePath)
		{
			path = filePath;
			loaded = true;
			values.Clear();
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				int number;
				if (parts[1] == "int" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				{
					values[Unescape(parts[0])] = number;
				}
				else if (parts[1] == "string")
				{
					values[Unescape(parts[0])] = Unescape(parts[2]);
				}
			}
		}

		private static void Load()
		{
			if (!loaded)
			{
				UseFile(path);
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					text.Append(s[i]);
					continue;
				}
				char c = s[++i];
				text.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return text.ToString();
		}
	}
}
