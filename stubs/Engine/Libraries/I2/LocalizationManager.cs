// Stand-in for I2 Localization's manager: keeps the current language code and answers translations
// from the terms its sources imported.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static List<LanguageSource> Sources = new List<LanguageSource>();

        /// <summary>
        /// Setting it only stores the code; I2's setter also switches the current language and
        /// refreshes localized objects.
        /// </summary>
        public static string CurrentLanguageCode { get; set; } = string.Empty;

        public static string CurrentLanguage
        {
            get
            {
                foreach (LanguageSource source in Sources)
                {
                    int i = source.languageCodes.IndexOf(CurrentLanguageCode);
                    if (i >= 0)
                    {
                        return source.languageNames[i];
                    }
                }
                return string.Empty;
            }
        }

        public static List<string> GetAllLanguages()
        {
            List<string> names = new List<string>();
            foreach (LanguageSource source in Sources)
            {
                foreach (string name in source.languageNames)
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }
            return names;
        }

        public static string GetLanguageCode(string language)
        {
            foreach (LanguageSource source in Sources)
            {
                int i = source.languageNames.IndexOf(language);
                if (i >= 0)
                {
                    return source.languageCodes[i];
                }
            }
            return string.Empty;
        }

        public static string GetTermTranslation(string Term)
        {
            foreach (LanguageSource source in Sources)
            {
                string[] row;
                int i = source.languageCodes.IndexOf(CurrentLanguageCode);
                if (i >= 0 && source.terms.TryGetValue(Term, out row))
                {
                    return row[i];
                }
            }
            return string.Empty;
        }

        // Nothing in the scene carries a Localize component here, so there is nothing to refresh.
        public static void LocalizeAll(bool Force)
        {
        }
    }

    /// <summary>
    /// I2's enum has more modes, such as Merge and AddNewTerms; only Replace exists here.
    /// </summary>
    public enum eSpreadsheetUpdateMode
    {
        Replace,
    }
}
