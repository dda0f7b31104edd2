/*
 * Wraps the SmartLocalization LanguageManager singleton behind a lazily created shared instance.
 * Text lookups, language checks, the loaded language and language changes are all forwarded to it.
 * Text lookups fall back to the key itself when no translation comes back.
 */
using UnityEngine;

namespace MelriRia
{
    public class LocalizationManager
    {
        #region properties
        static LocalizationManager instance;
        #endregion

        #region initializers

        /// <summary>
        /// Private, so the only instance is the one sharedManager creates.
        /// </summary>
        LocalizationManager() { }

        public static LocalizationManager sharedManager
        {
            get 
			{
                if (LocalizationManager.instance == null) 
				{
                    LocalizationManager.instance = new LocalizationManager();
                }
                return LocalizationManager.instance;
            }
        }
        #endregion

        #region SmartLocalization external calls

        /// <summary>
        /// Returns the translation for the key, or the key unchanged when the lookup yields null.
        /// An empty string from the lookup is returned as it is, not replaced by the key.
        /// </summary>
        public string GetTextValue(string rootLanguageText)
		{	
			string returnedString = SmartLocalization.LanguageManager.Instance.GetTextValue(rootLanguageText);

			if (returnedString != null) 
			{
				return returnedString;
			}
			return rootLanguageText;
		}

		public bool IsLanguageSupported(string LanguageCode)
		{
			return SmartLocalization.LanguageManager.Instance.IsLanguageSupported(LanguageCode);
		}

		public string LoadedLanguage
        {
            get
            {
				return SmartLocalization.LanguageManager.Instance.LoadedLanguage;

            }
        }

        public void ChangeLanguage(string LanguageCode)
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage(LanguageCode);
        }

		public string GetSystemLanguageEnglishName()
		{
			return SmartLocalization.LanguageManager.Instance.GetSystemLanguageEnglishName ();
		}



        #endregion


    }
}
