/*
 * Static helpers for reading and writing Windows registry strings, with REGISTRY_TYPE choosing the
 * root hive named in each member's comment.
 */
using UnityEngine;

using Microsoft.Win32;
/// <summary>
/// window下的注册表操作
/// </summary>
public class WinRegisteTools{

    public enum REGISTRY_TYPE
    {
		ClassesRoot = 0, //HKEY_CLASSES_ROOT,
		CurrentUser = 1, //HKEY_CURRENT_USER,
		LocalMachine = 2, //HKEY_LOCAL_MACHINE,
		Users = 3, //HKEY_USERS,
		CurrentConfig = 4 //HKEY_CURRENT_CONFIG
    }

    /// <summary>
    /// strkey defaults to an empty string; CQihooPC passes only the hive and the key path.
    /// </summary>
    public static string readString(REGISTRY_TYPE type, string strPath, string strkey = "")
    {
		return string.Empty;
    }

    public static bool writeString(REGISTRY_TYPE type, string strPath, string strkey, object value)
    {
		return false;
    }

}
