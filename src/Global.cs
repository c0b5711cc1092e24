using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State the whole client shares: the build and channel, the servers to start from, the switches
/// the server sends, and the logged-in player.
/// </summary>
public static class Global
{
    public enum GameEvent
    {
        // Sent by HallManager when the login reply arrives.
        LOGIN = 100
    }

    /// <summary>
    /// Values of the PlayerPrefs "step" of the new-player guide: the fire guide runs from GIFT and
    /// saves FIRE, which is where SceneManager's gun guide starts.
    /// </summary>
    public enum GUIDE_STEP
    {
        GIFT = 1,
        FIRE = 2
    }

    public const int verCode = 10001;
    public const string verName = "1.0";
    // The resource version; UpdateManager raises it to verCode and to each downloaded update.
    public static int version = verCode;
    public static int nAutoUpdate = 0;

    public static string channel = string.Empty;
    public static int product = 0;
    public static string imei = string.Empty;
    public static int language = 0;
    public static bool isSimulator = false;

    /// <summary>
    /// SOURCE from the client config, or SIMULATOR_SOURCE on a simulator.
    /// </summary>
    public static int source
    {
        get { return CConfigManage.getSource(isSimulator); }
    }

    // Used when the client config names no IP server or ports.
    public static string ipServer = "127.0.0.1";
    public static int[] ipservPort = new int[] { 19000 };
    public static int[] gamePortList = new int[] { 19000 };

    public static uint gameID = 0;
    public static int SwitchAnzhi = 0;
    public static int SwitchMiGu = 0;
    public static byte shareable = 0;
    public static bool isShowItem = false;
    public static bool GuideFlag = true;

    public static int maxCatchNormalFish = 5;
    // Seconds before a scene's end at which the spawner stops auto fire and hurries the fish.
    public static int nearSceneEndTime = 20;

    // The VIP level whose page is shown, and the reward state (0 = not yet taken) per level.
    public static int VipInfoVipLevel = 1;
    public static Dictionary<int, int> vipList = new Dictionary<int, int>();

    // Read before login too (stat reports, the hall app's stones), so it is never null.
    public static MainUserInfo userInfo = new MainUserInfo();

    /// <summary>
    /// Finds the download address and version of a named resource bundle. This build keeps its
    /// resources in the package and lists no bundles, so every look-up fails and the bundle is
    /// skipped.
    /// </summary>
    public static bool getResVersion(string name, out string url, out int version)
    {
        url = string.Empty;
        version = 0;
        return false;
    }

    /// <summary>
    /// Local position at which a widget of the given size along the edge's axis lies just beyond
    /// that screen edge, centred along the other axis.
    /// </summary>
    public static Vector3 TweenOutScreenEdge(ScreenEdge edge, float size, UIWidget.Pivot pivot)
    {
        if (edge == ScreenEdge.Left)
        {
            // Share of the widget on the right of its pivot.
            float right = pivot == UIWidget.Pivot.Left ? 1f : (pivot == UIWidget.Pivot.Right ? 0f : 0.5f);
            return new Vector3(-Screen.width * 0.5f - right * size, 0f, 0f);
        }
        // Left, Center and Right pivots all sit halfway up the widget.
        return new Vector3(0f, -Screen.height * 0.5f - size * 0.5f, 0f);
    }
}
