// Stand-in for the Smart Localization plug-in's LanguageManager (namespace SmartLocalization): a small working replacement that loads the chosen language's strings from the text resource Localization/Language.<code> (resx-style XML: <data name="key"><value>text</value></data>) shipped in the program's Resources folder; a key it lacks answers null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		private const string DefaultLanguage = "en";
		private const string LanguageResourceFormat = "Localization/Language.{0}";

		private static LanguageManager s_Instance;

		private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

		/// <summary>Made on first use, with the default language (English) loaded.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new LanguageManager();
				}
				return s_Instance;
			}
		}

		private LanguageManager()
		{
			LoadedLanguage = DefaultLanguage;
			Dictionary<string, string> texts = LoadLanguage(DefaultLanguage);
			if (texts != null)
			{
				m_Texts = texts;
			}
		}

		/// <summary>The code of the language in use, such as "en".</summary>
		public string LoadedLanguage { get; private set; }

		/// <summary>The text for key in the loaded language, or null when it has none.</summary>
		public string GetTextValue(string key)
		{
			string value;
			if (key != null && m_Texts.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>True when a language file ships for this code.</summary>
		public bool IsLanguageSupported(string languageCode)
		{
			return !string.IsNullOrEmpty(languageCode) && Resources.Load<TextAsset>(string.Format(LanguageResourceFormat, languageCode)) != null;
		}

		/// <summary>Loads the language's strings; an unsupported code leaves the current language in place.</summary>
		public void ChangeLanguage(string languageCode)
		{
			if (string.IsNullOrEmpty(languageCode))
			{
				return;
			}
			Dictionary<string, string> texts = LoadLanguage(languageCode);
			if (texts == null)
			{
				Debug.LogWarning("SmartLocalization: no language file for " + languageCode);
				return;
			}
			m_Texts = texts;
			LoadedLanguage = languageCode;
		}

		/// <summary>The English name of the system's language, such as "English" or "Chinese"; "Unknown" when the system names none.</summary>
		public string GetSystemLanguageEnglishName()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			while (culture != null && !culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture))
			{
				culture = culture.Parent;
			}
			if (culture == null || culture.Equals(CultureInfo.InvariantCulture))
			{
				return "Unknown";
			}
			string name = culture.EnglishName;
			int bracket = name.IndexOf(" (", StringComparison.Ordinal);
			return bracket > 0 ? name.Substring(0, bracket) : name;
		}

		private static Dictionary<string, string> LoadLanguage(string languageCode)
		{
			TextAsset asset = Resources.Load<TextAsset>(string.Format(LanguageResourceFormat, languageCode));
			if (asset == null)
			{
				return null;
			}
			Dictionary<string, string> texts = new Dictionary<string, string>();
			try
			{
				XDocument document = XDocument.Parse(asset.text);
				foreach (XElement data in document.Descendants("data"))
				{
					XAttribute name = data.Attribute("name");
					XElement value = data.Element("value");
					if (name != null && value != null)
					{
						texts[name.Value] = value.Value;
					}
				}
			}
			catch (XmlException exception)
			{
				Debug.LogError("SmartLocalization: language file for " + languageCode + " does not parse: " + exception.Message);
				return null;
			}
			return texts;
		}
	}
}
