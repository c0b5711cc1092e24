/// <summary>
/// Where the scripts and bundles sit under API.AssetRoot.
/// </summary>
public static class SC_LuaDefine
{
    public static string mainLua;

    public static string getLuaSubPath
    {
        get { return "lua/"; }
    }

    public static string getAssetSubPath
    {
        get { return "assets/" + API.GetTargetPlatform + "/"; }
    }

    /// <summary>
    /// The full path of a script given without its extension; with isLua false the name is taken
    /// as it is (marker files, names that already end in ".lua").
    /// </summary>
    public static string getLuaPath(string name, bool isLua = true)
    {
        return API.AssetRoot + getLuaSubPath + (isLua ? name + ".lua" : name);
    }
}
