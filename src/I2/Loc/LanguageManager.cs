/*
 * Connects Lua scripts to the I2 localization system. It converts between the underscore codes
 * used on the Lua side and the hyphen codes stored in LocalizationManager, looks up and formats
 * translated terms, and returns language lists as 1-based Lua tables. SetLanguage stores the new
 * code and then fires the shared LangHandler event, so Lua subscribers can redraw.
 * RefreshGoogleLan starts one coroutine per source that waits for a web response, caches it in
 * PlayerPrefs, imports it and relocalizes. RefreshLocalLan does the same from a CSV file passed
 * through API.EncryptAll. A small event-args class carries a name, an exception and a continue
 * flag for scan failures.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using SLua;
using LuaInterface;


namespace I2.Loc
{
    [CustomLuaClass]
    public static class LanguageManager
    {
        #region Language Manager static function
        /// <summary>
        /// The one shared event holder: AddHandler and RemoveHandler change its subscribers, and
        /// SetLanguage fires it.
        /// </summary>
        static LangHandler langHandler = new LangHandler();

        public static void SetLanguage( string LangCode)
        {
            // Lua passes codes such as "en_US", and they are stored as "en-US". CurrentLanguage
            // converts them back.
            LangCode = LangCode.Replace("_", "-");

            LocalizationManager.CurrentLanguageCode = LangCode;
            // Handlers run only after the code is stored, so a handler that reads CurrentLanguage
            // already sees the new language.
            langHandler.Handle();
        }

        /// <summary>
        /// Returns name code of the current language (e.g.   "en_US")
        /// </summary>
        public static string CurrentLanguage
        {
            get {
                string ls =LocalizationManager.CurrentLanguageCode;
                ls= ls.Replace("-", "_");
                return ls;
            }
           
        }
		
		/// <summary>
		/// Returns name of the current language (e.g.   "English")
		/// </summary>
		public static string CurrentLanguageName
		{
			// Gives the display name, not the code. GetAllLangExceptCurr compares against this
			// form.
			get { return LocalizationManager.CurrentLanguage; } 
		}
		
		
		
		#endregion
		#region Language Manager static function
		public static void AddHandler(LangHandler.LangChangeHandler handler)
		{
			langHandler.handler += handler;
		}

		public static void RemoveHandler(LangHandler.LangChangeHandler handler)
		{
			langHandler.handler -= handler;
		}

		public static string GetLang (string key, params object[] args)
		{
			string translation = LocalizationManager.GetTermTranslation(key);
			// Format runs only when arguments are given, so braces in a translation looked up
			// without arguments are left alone.
			if(args.Length > 0)
			{
				translation = string.Format(translation ,args);
			}
			// Turns the two-character sequence backslash-n from the term data into a real line
			// break.
			translation = translation.Replace(@"\n", "\n");
			return translation;
		}
		
		public static string GetCodeFromLang(string lang)
		{
			string s = LocalizationManager.GetLanguageCode(lang);
			// Gives the hyphen form that SetLanguage stores, so a result can be passed back to
			// SetLanguage.
			s = s.Replace("_", "-");
			return s;
		}

        public static LuaTable GetAllLangExceptCurr( )
        {
            string curr = LocalizationManager.CurrentLanguage;
            List<string> lan = LocalizationManager.GetAllLanguages();
            LuaTable converter = new LuaTable(Lua.main);
            // The counter moves only when an entry is added, so the table has no gaps. For
            // English, French and German with French current, the table is {1=English, 2=German}.
            int idx = 1;
            for (int i = 0; i < lan.Count; i++)
            {
                string s = lan[i];
                if (s != curr)
                {
                    converter[idx] = s;
                    idx++; 

                }
            }
            return converter;
        }

        /// <summary>
        /// Same 1-based table as GetAllLangExceptCurr, but without leaving out the current
        /// language.
        /// </summary>
        public static LuaTable GetAllLang()
        {
            List<string> lan = LocalizationManager.GetAllLanguages();
            LuaTable converter = new LuaTable(Lua.main);
            int idx = 1;
            for (int i = 0; i < lan.Count; i++)
            {
                string s = lan[i];
                converter[idx] = s;
                idx ++;
            }
            return converter;
        }

		public static List<string>  GetAllLanguages(  )
		{
			List<string> lan = LocalizationManager.GetAllLanguages ();
			List<string> converter = new List<string>();
			for(int i =0 , Count = lan.Count ; i < Count ; ++i)
			{
				// Gives codes rather than names, in the form GetLanguageCode returns, without
				// separator conversion.
				converter.Add(LocalizationManager.GetLanguageCode(lan[i]));
			}
			return converter;
		}

        public static void RefreshGoogleLan()
        {
            
            string LanCode = LocalizationManager.CurrentLanguage;

            List<LanguageSource> sources = LocalizationManager.Sources;
            if (sources != null)
            {
                for (int i = 0, imax = sources.Count; i < imax; ++i)
                {
                    LanguageSource source = sources[i];
                    // Unity object truthiness, so destroyed sources are skipped.
                    if (source)
                    {
                        var www = source.Import_Google_CreateWWWcall(true);

                        // Each source gets its own coroutine on the shared CoroutineManager, so
                        // requests run side by side.
                        CoroutineManager.pInstance.StartCoroutine(Import_Google_Coroutine(source, www));
                    }
                }
            }
            
        }

        static System.Collections.IEnumerator Import_Google_Coroutine(LanguageSource source, WWW www)
        {
            if (www == null) yield break;

            while (!www.isDone) yield return null;

            Debug.LogError("Google Result: " + www.text);

            // A body of only two double-quote characters counts as no new data, the same as a
            // request error.
            if (string.IsNullOrEmpty(www.error) && www.text != "\"\"")
            {
                // Caches the raw response under a key built from the source's spreadsheet key and
                // saves it at once, before importing.
                PlayerPrefs.SetString("I2Source_" + source.Google_SpreadsheetKey, www.text);
                PlayerPrefs.Save();
                source.Import_Google_Result(www.text, eSpreadsheetUpdateMode.Replace);
                // Relocalizes after each source's import completes, since the coroutines finish at
                // different times.
                LocalizationManager.LocalizeAll(false);
                Debug.Log("Done Google Sync '" + www.text + "'");
            }
            else
            {
                Debug.Log("Language Source was up-to-date with Google Spreadsheet");
            }
        }
       
        public static void RefreshLocalLan(string FileName ="")
        {

            string LanCode = LocalizationManager.CurrentLanguage;
            string path = null;
            // Path choice: an empty name reads Localization.txt from Util.GetDataPath(). In the
            // macOS editor with API.usingDebug set, the name is taken under the project's Data
            // folder. Otherwise a relative name is joined to Util.GetDataPath().
            if(string.IsNullOrEmpty(FileName))
            {
                path = Util.GetDataPath() + "Localization.txt";
            }else if (Application.platform == RuntimePlatform.OSXEditor && API.usingDebug)
            {
                path = Application.dataPath + "/Data/" + FileName;
            }
            else if (!System.IO.Path.IsPathRooted(FileName))
            {
                path = Util.GetDataPath() +string.Empty+ FileName;
            }

            if (!System.IO.File.Exists(path))
            {
                // If no file exists at the chosen path, the same name (or Localization.txt) is
                // read from StreamingAssets.
                path = Application.streamingAssetsPath + "/" + (string.IsNullOrEmpty(FileName) ? "Localization.txt" : FileName);
            }
            byte[] bts = null;
            bts = System.IO.File.ReadAllBytes(path);
            // The bytes are changed in place before being decoded as UTF-8.
            API.EncryptAll(ref bts);
            string CSVstring = Encoding.UTF8.GetString(bts);
            Debug.Log("CSVstring==>" + CSVstring);

            List<LanguageSource> sources = LocalizationManager.Sources;
            Debug.Log("LocalizationManager.Sources-->" + sources.Count);
            if (sources != null)
            {
                for (int i = 0, imax = sources.Count; i < imax; ++i)
                {
                    LanguageSource source = sources[i];
                    // The same CSV text replaces the terms of each source, split on commas. An
                    // error is logged and the loop moves on to the next source.
                    string err = source.Import_CSV(string.Empty, CSVstring, eSpreadsheetUpdateMode.Replace, ',');
                    if (!string.IsNullOrEmpty(err))
                    {
                        Debug.LogError(err);
                    }
                }
            }

            // Runs once, after all sources have been imported.
            LocalizationManager.LocalizeAll(false);
        }
        #endregion
    }
}

namespace I2.Loc
{
	public class LangHandler
	{
		#region Delegates
		public delegate void LangChangeHandler();
		#endregion
		public LangHandler
			()
		{
		}
		public event    LangChangeHandler handler;
		public void Handle()
		{
			// The event is null when nothing is subscribed. Without this check, the call would
			// throw.
			if( handler == null )
				return;
			
			handler();
			
		}
	}
}




//--------------------------

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Event arguments for scanning.
	/// </summary>
	public class ScanFailureEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initialise a new instance of <see cref="ScanFailureEventArgs"/>
		/// </summary>
		/// <param name="name">The name to apply.</param>
		/// <param name="e">The exception to use.</param>
		public ScanFailureEventArgs(string name, Exception e)
		{
			name_ = name;
			exception_ = e;
			// Starts true, so scanning goes on unless a handler clears ContinueRunning.
			continueRunning_ = true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// The applicable name.
		/// </summary>
		public string Name
		{
			get { return name_; }
		}

		/// <summary>
		/// The applicable exception.
		/// </summary>
		public Exception Exception
		{
			get { return exception_; }
		}
		
		/// <summary>
		/// Get / set a value indicating wether scanning should continue.
		/// </summary>
		public bool ContinueRunning
		{
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}
		#endregion

		#region Instance Fields
		string name_;
		Exception exception_;
		bool continueRunning_;
		#endregion
	}
}
