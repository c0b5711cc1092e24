using System.IO;
using UnityEngine;
using LuaInterface;
using I2.Loc;

/// <summary>
/// A MonoBehaviour whose logic is in a Lua script. The script returns a table, and CallMethod
/// calls the functions in it.
/// </summary>
public class SC_LuaBehaviour : MonoBehaviour
{
    private LuaTable luaTable;

    void Awake()
    {
        LanguageManager.AddHandler(LangChange);
    }

    void OnDestroy()
    {
        LanguageManager.RemoveHandler(LangChange);
    }

    /// <summary>
    /// luaPath is relative to the script folder and ends in ".lua". A missing script is logged and
    /// skipped, so the object keeps running without it.
    /// </summary>
    public void DoFile(string luaPath)
    {
        string file = SC_LuaDefine.getLuaPath(luaPath, false);
        if (!File.Exists(file))
        {
            Debug.LogWarning("lua file not found: " + file);
            return;
        }
        luaTable = Lua.main.DoFile(file) as LuaTable;
    }

    /// <summary>
    /// Does nothing when no script was loaded or the script has no function of that name.
    /// </summary>
    public void CallMethod(string name, params object[] args)
    {
        if (luaTable == null)
        {
            return;
        }
        LuaFunction func = luaTable[name] as LuaFunction;
        if (func != null)
        {
            func.Call(args);
        }
    }

    protected virtual void LangChange()
    {
        CallMethod("LangChange");
    }
}
