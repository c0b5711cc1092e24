// Stand-in for the rewarded-video ad bridge (BGTools): no ad network runs here, so no video is
// ever loaded and no reward is granted.
public static class BGTools
{
    public static void ConfigWithAppID(string appId)
    {
    }

    public static void RequestVideoWithPlacement(string videoId, string placement)
    {
    }

    public static void OnADSReward(string ret)
    {
    }
}
