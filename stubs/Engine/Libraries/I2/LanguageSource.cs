// Stand-in for I2 Localization's language source: terms read from CSV text (a header of Key, Type,
// Desc and one column per language named "Name [code]"), one translation per language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public string Google_SpreadsheetKey = string.Empty;

        internal readonly List<string> languageNames = new List<string>();
        internal readonly List<string> languageCodes = new List<string>();
        internal readonly Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        void Awake()
        {
            LocalizationManager.Sources.Add(this);
        }

        void OnDestroy()
        {
            LocalizationManager.Sources.Remove(this);
        }

        // No spreadsheet service is reachable from here, so there is never a request to make.
        public WWW Import_Google_CreateWWWcall(bool ForceUpdate)
        {
            return null;
        }

        /// <summary>
        /// Ignores its arguments and imports nothing, giving empty as on success; I2 reads the
        /// spreadsheet JSON into its terms and gives an error text when that fails.
        /// </summary>
        public string Import_Google_Result(string JsonString, eSpreadsheetUpdateMode UpdateMode)
        {
            return string.Empty;
        }

        // Gives an error text, or empty when the CSV was read.
        public string Import_CSV(string Category, string CSVstring, eSpreadsheetUpdateMode UpdateMode, char Separator)
        {
            List<string[]> rows = ReadCSV(CSVstring, Separator);
            if (rows.Count == 0 || rows[0].Length < 4)
            {
                return "Bad Spreadsheet Format.\nFirst columns should be 'Key', 'Type' and 'Desc'";
            }
            languageNames.Clear();
            languageCodes.Clear();
            terms.Clear();
            for (int c = 3; c < rows[0].Length; c++)
            {
                string header = rows[0][c].Trim();
                int open = header.IndexOf('[');
                int close = header.IndexOf(']');
                if (open >= 0 && close > open)
                {
                    languageNames.Add(header.Substring(0, open).Trim());
                    languageCodes.Add(header.Substring(open + 1, close - open - 1).Trim());
                }
                else
                {
                    languageNames.Add(header);
                    languageCodes.Add(header);
                }
            }
            for (int r = 1; r < rows.Count; r++)
            {
                string[] row = rows[r];
                if (row.Length == 0 || string.IsNullOrEmpty(row[0]))
                {
                    continue;
                }
                string[] translations = new string[languageNames.Count];
                for (int c = 0; c < translations.Length; c++)
                {
                    // Only the language columns are kept: Type and Desc are dropped, while I2
                    // keeps a term's type and description.
                    translations[c] = c + 3 < row.Length ? row[c + 3] : string.Empty;
                }
                terms[row[0]] = translations;
            }
            return string.Empty;
        }

        // Fields may be quoted, with "" for a quote and line breaks inside the quotes.
        static List<string[]> ReadCSV(string text, char separator)
        {
            List<string[]> rows = new List<string[]>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (ch == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(ch);
                    }
                }
                else if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == separator)
                {
                    row.Add(field.ToString());
                    field.Length = 0;
                }
                else if (ch == '\n')
                {
                    row.Add(field.ToString());
                    field.Length = 0;
                    rows.Add(row.ToArray());
                    row.Clear();
                }
                else if (ch != '\r')
                {
                    field.Append(ch);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row.ToArray());
            }
            return rows;
        }
    }
}
