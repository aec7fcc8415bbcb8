// Replacement for Lean Localization: phrase lookup in the current language, from Localization/phrases.json next to the running assembly.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Lean
{
	public class LeanTranslation
	{
		public string Text;
	}

	public static class LeanLocalization
	{
		private static Dictionary<string, Dictionary<string, string>> phrases;

		/// <summary>
		/// Language name -> (phrase key -> text), read once from
		/// AppContext.BaseDirectory/Localization/phrases.json ({"English": {"Key": "Text"}}).
		/// </summary>
		internal static Dictionary<string, Dictionary<string, string>> Phrases
		{
			get
			{
				if (phrases == null)
				{
					phrases = new Dictionary<string, Dictionary<string, string>>();
					string path = Path.Combine(AppContext.BaseDirectory, "Localization", "phrases.json");
					if (File.Exists(path))
					{
						foreach (var language in JObject.Parse(File.ReadAllText(path)).Properties())
						{
							if (LocalizationInfo.FirstLanguage == null)
							{
								LocalizationInfo.FirstLanguage = language.Name;
							}
							phrases[language.Name] = language.Value.ToObject<Dictionary<string, string>>();
						}
					}
				}
				return phrases;
			}
		}

		/// <summary>
		/// The phrase in the current language, or null when it has none (as the library).
		/// </summary>
		public static LeanTranslation GetTranslation(string phraseName)
		{
			Dictionary<string, string> language;
			string text;
			if (Phrases.TryGetValue(LocalizationInfo.CurrentCulture, out language) && language.TryGetValue(phraseName, out text))
			{
				return new LeanTranslation { Text = text };
			}
			return null;
		}

		/// <summary>
		/// The phrase's text in the current language; a missing phrase gives its key.
		/// </summary>
		public static string GetTranslationText(string phraseName)
		{
			var translation = GetTranslation(phraseName);
			return translation != null ? translation.Text : phraseName;
		}
	}

	public static class LocalizationInfo
	{
		internal static string FirstLanguage;
		private static string currentCulture;

		/// <summary>
		/// The current language; by default the first language of the phrases file, else "English".
		/// </summary>
		public static string CurrentCulture
		{
			get
			{
				if (currentCulture == null)
				{
					var unused = LeanLocalization.Phrases;
					currentCulture = FirstLanguage ?? "English";
				}
				return currentCulture;
			}
			set { currentCulture = value; }
		}
	}
}
