// Stand-ins for the vendor SDKs and Android plugins the game calls (Tapjoy, Partytrack,
// AppDriver, the display metrics and web view plugins): they do nothing and answer defaults,
// the display metrics come from the engine's Screen.
using UnityEngine;

public class TapjoyDriver : DefaultKpiDriver
{
}

public class PartytrackDriver : DefaultKpiDriver
{
}

public static class Partytrack
{
    public static void start(int appId, string appKey)
    {
    }
}

public static class AppDriverTracker
{
    public static void setTestMode(bool testMode)
    {
    }

    public static void setRefresh(int refresh, string url)
    {
    }

    public static void requestAppDriver(int siteId, string siteKey)
    {
    }

    public static void targetComplete(string target)
    {
    }

    public static void actionComplete(string action)
    {
    }
}

public static class DisplayMetricsAndroid
{
    public static int WidthPixels { get { return Screen.width; } }

    public static int HeightPixels { get { return Screen.height; } }

    public static float Density { get { return Screen.dpi / 160f; } }
}

public static class AndroidWebViewWrapper
{
    public static void ConnectToApi(string json)
    {
    }

    public static void LogD(string tag, string message)
    {
        Debug.Log(tag + ": " + message);
    }
}
