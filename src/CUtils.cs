/*
 * Time helpers that save a moment in preferences as seconds since 1970 in UTC and later give the
 * seconds elapsed since then. The file also holds the remove-ads and bought-item flags and passes
 * full-screen ad requests to MainManager.
 */
using System;
using System.Globalization;

public class CUtils
{
    public static double GetCurrentTime()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    // The time is kept as a string: a float can't hold today's seconds to the second.
    public static void SetActionTime(string key)
    {
        CPlayerPrefs.SetString(key, GetCurrentTime().ToString(CultureInfo.InvariantCulture));
    }

    public static double GetActionTime(string key)
    {
        // A key that was never set reads as 0, so its delta is the whole time since 1970.
        return double.Parse(CPlayerPrefs.GetString(key, "0"), CultureInfo.InvariantCulture);
    }

    public static double GetActionDeltaTime(string key)
    {
        return GetCurrentTime() - GetActionTime(key);
    }

    public static bool IsAdsRemoved()
    {
        return CPlayerPrefs.GetBool("remove_ads", false);
    }

    public static void SetRemoveAds(bool value)
    {
        CPlayerPrefs.SetBool("remove_ads", value);
    }

    public static void SetBuyItem()
    {
        CPlayerPrefs.SetBool("buy_item", true);
    }

    public static void ShowInterstitialAd()
    {
        MainManager.Instance.ShowFullAd();
    }
}
