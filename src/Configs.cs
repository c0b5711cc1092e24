/*
 * Global switches, plus the app's bundle id read from native code.
 */
using UnityEngine;

public static class Configs
{
    public static bool DebugMode = false;

    public static string buddleID
    {
        get { return ExternalInterface._GetCFBundleID(); }
    }
}
