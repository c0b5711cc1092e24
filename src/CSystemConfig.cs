/*
 * Loads the "tDictClientConfig" asset as a JSON object whose values are arrays, and stores each
 * key with its values as strings. Keys are trimmed and lower-cased both when stored and when
 * looked up, so lookups ignore case and surrounding spaces. getString returns the first value or
 * the default. getStrings returns all values. getInt converts the first value. Missing keys are
 * logged through DebugProcess.
 */
using System;
using UnityEngine;

using System.Collections.Generic;

public class CSystemConfig
{
    /// <summary>
    /// Keys are kept trimmed and lower-case by addItem.
    /// </summary>
    private Dictionary<string, ConfigItem> _dictConfig = new Dictionary<string, ConfigItem>();

    public void init()
    {
        readConfig();
    }

    public string getString(string key, string defaultValue = "")
    {
        if (string.IsNullOrEmpty(key))
        {
            return defaultValue;
        }

        // Normalising here matches addItem, so " Game_Server" finds the entry stored as
        // "game_server".
        key = key.Trim();
        key = key.ToLower();

        if (_dictConfig.ContainsKey (key))
        {
            ConfigItem item = _dictConfig[key];
            // A key whose array is empty reads as the default.
            if (item.valueList.Count == 0)
            {
                return defaultValue;
            }
            else
            {
                return item.valueList[0];
            }
        }
        else
        {
            DebugProcess.addError("cant find config key:" + key);
        }

        return defaultValue;
    }

    public string[] getStrings(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }

        key = key.Trim();
        key = key.ToLower();

        if (_dictConfig.ContainsKey(key))
        {
            ConfigItem item = _dictConfig[key];
            // Returns a new array, so callers cannot change the stored list through it.
            return item.valueList.ToArray();
        }
        else
        {
            DebugProcess.addError("cant find config key:" + key);
        }

        return null;
    }

    public bool getInt(string key, ref int result, int defaultValue = 0)
    {
        string value = getString(key, string.Empty);
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        // Convert.ToInt32 throws a FormatException on a non-numeric value, for example "abc".
        result = Convert.ToInt32(value);
        return true;
    }

    public bool readConfig()
    {
        TextAsset fileText = DataManager.getAsset("tDictClientConfig");
        if (fileText == null)
        {
            return false;
        }

        // The clear happens only after the asset is found, so a failed lookup keeps the previously
        // loaded values.
        _dictConfig.Clear();

        return loadFile(fileText);
    }

    private bool loadFile(TextAsset fileText)
    {
        if (fileText == null)
        {
            return false;
        }

        LitJson.JsonData jdParse = LitJson.JsonMapper.ToObject(fileText.text);
        // Each top-level JSON key is mapped to its value. Every value is then read by index as an
        // array.
        IDictionary<string, LitJson.JsonData> dic = System.Linq.Enumerable.ToDictionary(jdParse.Keys, k => k, k => jdParse[k]);



        foreach (KeyValuePair<string, LitJson.JsonData> pair in dic)
        {
            ConfigItem item = new ConfigItem();

            LitJson.JsonData jarrayValue = pair.Value;

            int nMax = jarrayValue.Count;
            for (int j = 0; j < jarrayValue.Count; ++j)
            {
                item.valueList.Add(jarrayValue[j].ToString());
            }

            addItem(pair.Key, item);
        }


        jdParse.Clear();

        return true;
    }

    private void addItem(string key, ConfigItem item)
    {
        if (string.IsNullOrEmpty(key) || null == item)
        {
            return;
        }

        key = key.Trim();
        key = key.ToLower();

        // Keys that differ only in case or surrounding spaces collapse into one entry, and the
        // last one read wins.
        _dictConfig[key] = item;

    }

    public class ConfigItem
    {
        public List<string> valueList = new List<string>();
    }
}
