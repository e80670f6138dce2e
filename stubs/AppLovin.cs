// Stand-in for AppLovin's plug-in: no ad is shown; it keeps whether its banner is up and counts interstitials.
using UnityEngine;

public static class AppLovin
{
    public static bool bannerShown;
    public static int interstitialsShown;
    static bool preloaded;

    public static void SetSdkKey(string key)
    {
    }

    public static void InitializeSdk()
    {
    }

    public static void PreloadInterstitial(string zoneId)
    {
        preloaded = true;
    }

    public static bool HasPreloadedInterstitial(string zoneId)
    {
        return preloaded;
    }

    public static void ShowInterstitial()
    {
        Debug.Log("AppLovin.ShowInterstitial");
        interstitialsShown++;
    }

    public static void ShowAd(float x, float y)
    {
        Debug.Log("AppLovin.ShowAd");
        bannerShown = true;
    }

    public static void HideAd()
    {
        Debug.Log("AppLovin.HideAd");
        bannerShown = false;
    }
}
