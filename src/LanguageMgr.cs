/*
 * Integer-keyed text lookup. readIni loads a JSON text asset of key/value pairs into _dictLang,
 * and the static getValue calls read from it. setReturnType can switch every lookup to return the
 * key itself or an empty string instead.
 */
using LitJson;
using System.Collections.Generic;
using System;
using UnityEngine;

public class LanguageMgr : Singleton<LanguageMgr>
{
    public enum RETURN_TYPE
    {
        KEY,
        VALUE,
        EMPTY,
    }
    bool _init;
    Dictionary<int, string> _dictLang = new Dictionary<int, string>();
    RETURN_TYPE _type = RETURN_TYPE.VALUE;

    protected override void init()
    {
    }

    public void setReturnType(RETURN_TYPE type = RETURN_TYPE.VALUE)
    {
        _type = type;
    }

    public static string getValue(string key)
    {
        int iKey;
        if (!int.TryParse(key, out iKey))
            return string.Empty;

        return Singleton<LanguageMgr>.instance.getString(iKey);
    }

    public static string getValue(int key)
    {
        return Singleton<LanguageMgr>.instance.getString(key);
    }

    string getString(int key)
    {
        // Keys below 1 give an empty string in every mode.
        if (key < 1)
            return string.Empty;
        if (_type == RETURN_TYPE.KEY)
            return key.ToString();
        else if (_type == RETURN_TYPE.EMPTY)
            return string.Empty;

        if (!_init)
            init();

        if (_dictLang.ContainsKey(key))
        {
            return _dictLang[key];
        }
        return string.Empty;
    }

    public void resetDictLanguage(string langName = null)
    {
        readIni(langName);
    }

    bool readIni(string langName = null)
    {
        string _path = "tDictLanguage";
        if (langName != null)
            _path = langName;
        // If the asset can't be found, the old table is kept, because clearing happens only after
        // the asset has loaded.
        TextAsset oj = DataManager.getAsset(_path);
        if (oj == null)
            return false;

        _dictLang.Clear();

        loadFile(oj);
        _init = true;
        return true;
    }

    bool loadFile(TextAsset fileText)
    {
        if (fileText == null)
            return false;

        // Each entry is expected to be an array whose first two elements are the key and the
        // value.
        JsonData data = JsonMapper.ToObject(fileText.text);
        for (int i = 0; i < data.Count; ++i)
        {
            addItem(data[i][0].ToString(), data[i][1].ToString());
        }
        data.Clear();
        return true;
    }


    void addItem(string key, string value)
    {
        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
            return;

        // Only the key is trimmed. Non-numeric keys are dropped, and a repeated key keeps the last
        // value read.
        key = key.Trim();
        int cKey;
        if (!int.TryParse(key, out cKey))
            return;
        _dictLang[cKey] = value;

        return;
    }
}
