// Stand-in for the maker's Zenlefen.Patcher library (Translator), which can't be had. A table is
// Languages/<language>.txt beside the program, a line "English text<TAB>translation" each.
using System;
using System.Collections.Generic;
using System.IO;
using Zenlefen.Utilities;

namespace Zenlefen.Patcher
{
	/// <summary>
	/// Translation table for UI strings.
	/// </summary>
	public class Translator
	{
		private string Language;
		private Dictionary<string, string> Table = new Dictionary<string, string>();

		/// <summary>Loads the table of a language; a missing table translates nothing.</summary>
		public Translator(string language)
		{
			Language = language;
			string file = Path.Combine(Path.Combine(ZenlefenUtils.GetExecutingPath(), "Languages"), language + ".txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2)
					{
						Table[parts[0]] = parts[1];
					}
				}
			}
		}

		/// <summary>The translation, or the text itself when the table lacks it.</summary>
		public string this[string text]
		{
			get
			{
				string translated;
				return Table.TryGetValue(text, out translated) ? translated : text;
			}
		}

		/// <summary>True for English.</summary>
		public bool IsEnglish
		{
			get { return Language == "English"; }
		}
	}
}
