// Stand-in for the TalkingData analytics SDK: the service is not rebuilt, so nothing is reported.
public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId)
    {
    }
}
