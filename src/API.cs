using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using LuaInterface;

/// <summary>
/// What the host shares with its scripts: where the unpacked assets are, the loaded bundles and
/// the Lua state.
/// </summary>
public class API
{
    private const string SCDLL = "sc_core";

    public static bool usingDebug = false;

    // Bundles by name, as the scripts load them.
    public static Hashtable BundleTable = new Hashtable();

    public static LuaState env
    {
        get { return Lua.main; }
    }

    public static string AssetRoot
    {
        get { return Util.GetDataPath(); }
    }

    // Bundles are built per platform and carry its name in their path.
    public static string GetTargetPlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return "pc";
            }
        }
    }

    /// <summary>
    /// Data files are ciphered by the host's native library, the one SC_API.RC4 calls; the cipher
    /// is its own inverse, so the same call reads and writes them.
    /// </summary>
    public static void EncryptAll(ref byte[] data)
    {
        rc4(data, data.Length);
    }

    [DllImport(SCDLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern int rc4([In, Out] byte[] filestr, int filelen);
}
