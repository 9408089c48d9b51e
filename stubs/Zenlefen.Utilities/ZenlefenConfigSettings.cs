// Stand-in for the maker's Zenlefen.Utilities library (ZenlefenConfigSettings), which can't be had.
// Settings are plain "key=value" lines in a file in the program's application-data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenlefen.Utilities
{
	/// <summary>
	/// Application-data folders and settings files of the ZenleFen programs.
	/// </summary>
	public static class ZenlefenConfigSettings
	{
		/// <summary>The common application-data folder of a program, created when missing.</summary>
		/// <param name="name">Program name</param>
		public static string GetAppDataPath(string name)
		{
			string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZenleFen Studios"), name);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>The settings file of a program.</summary>
		/// <param name="name">Program name</param>
		public static string GetConfigFilePath(string name)
		{
			return Path.Combine(GetAppDataPath(name), "settings.txt");
		}

		/// <summary>Reads a setting.</summary>
		/// <returns>The value, or null when the file or the key is missing.</returns>
		public static object ReadSetting(string file, string key)
		{
			string value;
			return ReadAll(file).TryGetValue(key, out value) ? value : null;
		}

		/// <summary>Writes a setting, keeping the others.</summary>
		public static void WriteSetting(string file, string key, object value)
		{
			lock (typeof(ZenlefenConfigSettings))
			{
				Dictionary<string, string> all = ReadAll(file);
				all[key] = Convert.ToString(value);
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in all)
				{
					lines.Add(pair.Key + "=" + pair.Value);
				}
				File.WriteAllLines(file, lines.ToArray());
			}
		}

		private static Dictionary<string, string> ReadAll(string file)
		{
			Dictionary<string, string> all = new Dictionary<string, string>();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
					{
						all[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				}
			}
			return all;
		}
	}
}
