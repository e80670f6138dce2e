// Stand-in for i-mobile's plug-in: no ad is shown; it counts the full-screen ads shown.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
    public static int shown;

    public static void registerFullScreen(string partnerId, string mediaId, string spotId)
    {
    }

    public static void start(string spotId)
    {
    }

    public static void show(string spotId)
    {
        Debug.Log("IMobileSdkAdsUnityPlugin.show " + spotId);
        shown++;
    }
}
