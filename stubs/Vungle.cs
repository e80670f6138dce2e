// Stand-in for Vungle's plug-in: no ad is shown; it counts the ads played.
using UnityEngine;

public static class Vungle
{
    public static int adsPlayed;

    public static void init(string appId, string[] placements)
    {
    }

    public static void playAd(string placementId)
    {
        Debug.Log("Vungle.playAd " + placementId);
        adsPlayed++;
    }
}
