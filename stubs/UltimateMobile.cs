// Stand-in for Ultimate Mobile: its ads (UM_AdManager, GADBannerSize) show nothing, and its billing
// (UM_InAppPurchaseManager) is a store that answers every purchase unpaid; only a test may set paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
    MEDIUM_RECTANGLE
}

public static class UM_AdManager
{
    public static bool IsInited;
    public static int shownBanner;
    static int lastBanner;

    public static void Init()
    {
        IsInited = true;
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        shownBanner = ++lastBanner;
        Debug.Log("UM_AdManager.CreateAdBanner " + shownBanner + " " + size);
        return shownBanner;
    }

    public static void DestroyBanner(int id)
    {
        Debug.Log("UM_AdManager.DestroyBanner " + id);
        if (shownBanner == id)
            shownBanner = 0;
    }
}

public class UM_InAppProduct
{
    public string id, Title, Description, LocalizedPrice, IOSId, AndroidId, WP8Id;
    public bool IsConsumable;

    public UM_InAppProduct(string id, string price, bool consumable)
    {
        this.id = Title = Description = IOSId = AndroidId = WP8Id = id;
        LocalizedPrice = price;
        IsConsumable = consumable;
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

    public static List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>
    {
        new UM_InAppProduct("Ruby10", "$0.99", true),
        new UM_InAppProduct("Ruby30", "$2.99", true),
        new UM_InAppProduct("Ruby80", "$6.99", true),
        new UM_InAppProduct("Ruby150", "$12.99", true),
        new UM_InAppProduct("Ruby300", "$24.99", true),
        new UM_InAppProduct("RemoveAds", "$1.99", false)
    };

    public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };

    // Set by a test's own call only: the store then answers purchases paid.
    public bool paid;

    public void Connect()
    {
        // Connect succeeds at once, inside the call, while a real billing service connects later
        // and can fail.
        OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string id)
    {
        Debug.Log("UM_InAppPurchaseManager.Purchase " + id + (paid ? " paid" : " unpaid"));
        // The answer comes synchronously, paid only when paid is set, whereas a real store answers
        // after the user acts.
        OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, product = InAppProducts.Find(p => p.id == id) });
    }

    public void RestorePurchases()
    {
        Debug.Log("UM_InAppPurchaseManager.RestorePurchases: nothing to restore");
    }
}
