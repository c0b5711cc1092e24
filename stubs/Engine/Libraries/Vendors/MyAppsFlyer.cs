// Stand-in for the AppsFlyer attribution SDK's Unity facade (MyAppsFlyer): no SDK runs here, so
// the calls record nothing and send nothing.
using System.Collections.Generic;

public static class MyAppsFlyer
{
    public static void init(string devKey)
    {
    }

    public static void setAppID(string appId)
    {
    }

    public static void setCurrencyCode(string currencyCode)
    {
    }

    public static void loadConversionData(string callbackObjectName)
    {
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
    }
}
