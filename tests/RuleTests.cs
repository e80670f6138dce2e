/*
 * Checks game rules end to end: each test starts a fresh save with NewGame, then drives the game
 * through direct calls or Play.Do text commands and asserts on places, balances, dialogs and ad
 * state. The tests share static game objects, so they depend on the assembly-wide disabled
 * parallelization and on NewGame resetting state first.
 */
using System.Globalization;
using Bravivio;
using NendUnityPlugin.AD.FullBoard;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void RubyPlanesCostRubies()
    {
        NewGame();
        Utils.SetUnlockedPlaneLevel(10);
        // With no rubies the spawn is refused with a toast and place 0 stays empty.
        home.CheckAndSpawnNewPlane(8, false);
        Assert.Equal("Not enough rubies!", Toast.instance.message.text);
        Assert.True(Place(0).IsEmpty());

        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Ruby, 10);
        home.CheckAndSpawnNewPlane(8, false);
        // Index 8 yields a level 9 plane, so a spawned plane's level is the index plus one.
        Assert.Equal(9, Place(0).GetPlane().level);
        Assert.Equal(6, Rubies);
        Assert.Equal(105, Coins);
        Assert.Equal(6, Utils.GetPriceRuby(8));

        Do("click HomeController ShowShopDialog");
        // Shop child 8 corresponds to the same index 8 passed to CheckAndSpawnNewPlane, so its
        // price must match GetPriceRuby(8).
        PlaneItem item = home.shop.transform.GetChild(8).GetComponent<PlaneItem>();
        Assert.Equal("6", item.price.text);
        Assert.Equal(item.rubySprite, item.currency.sprite);
        Assert.True(item.buyBtn.interactable);
    }

    [Fact]
    public void DropsThatNeitherMoveNorMerge()
    {
        NewGame();
        home.SpawnAPlane(9, Place(0));
        home.SpawnAPlane(9, Place(1));
        Plane plane = Place(0).GetPlane();

        // The drop point is over no other place, so the plane must snap back to place 0.
        Input.mousePosition = new Vector3(0, -5, 0);
        plane.gameObject.SendMessage("OnMouseDrag");
        plane.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(Place(0).transform.position, plane.transform.position);

        // Both planes are level 10 (index 9 plus one); dragging them together leaves both levels
        // and the unlocked level unchanged.
        Do("drag 0 1", "wait 1");
        Assert.Equal(10, Place(0).GetPlane().level);
        Assert.Equal(10, Place(1).GetPlane().level);
        Assert.Equal(1, Utils.GetUnlockedPlaneLevel());

        // While the career dialog is open, a drag to the slot starts no plane.
        Do("click HomeController ShowCareerDialog", "drag 0 slot");
        Assert.Equal(0, home.slotManager.runningPlanes);
    }

    [Fact]
    public void OfflineEarningOnResume()
    {
        NewGame();
        Do("click HomeController OnBuyClick", "pause");
        CPlayerPrefs.SetString("offline_earning", "0");
        Do("resume");
        Assert.False(home.offEarning.gameObject.activeSelf);

        Do("drag 0 slot", "pause", "resume");
        Assert.False(home.offEarning.gameObject.activeSelf);
        // Backdating the saved time by 100 of CUtils.GetCurrentTime's units makes the next resume
        // show offline earnings.
        CPlayerPrefs.SetString("offline_earning", (CUtils.GetCurrentTime() - 100).ToString(CultureInfo.InvariantCulture));
        float coins = Coins;
        Do("resume");
        Assert.True(home.offEarning.gameObject.activeSelf);
        // A range is asserted rather than an exact amount.
        Assert.InRange(Coins - coins, 100, 102);
    }

    [Fact]
    public void JapaneseAdRotation()
    {
        // The culture is saved so the finally block restores it for later tests.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        try
        {
            NewGame();
            MainManager main = MainManager.Instance;
            Assert.True(main.bForJapan);
            int imobile = IMobileSdkAdsUnityPlugin.shown, nend = NendAdFullBoard.shown;
            // Three ShowFullAd calls give one i-mobile ad, after which the rotation moves to NEND.
            Do("click MainManager ShowFullAd", "click MainManager ShowFullAd", "click MainManager ShowFullAd");
            Assert.Equal(imobile + 1, IMobileSdkAdsUnityPlugin.shown);
            Assert.Equal(MainManager.FullBannerState.NEND, main.full_banner_state);
            Do("click MainManager ShowFullAd", "wait 0.2");
            Assert.Equal(nend + 1, NendAdFullBoard.shown);
            Assert.Equal(MainManager.FullBannerState.APPLOVIN, main.full_banner_state);

            // Each CloseShop advances the banner rotation: first the Nend banner, then Zucks.
            Do("click HomeController CloseShop");
            Assert.False(AppLovin.bannerShown);
            Assert.True(main.m_NendBanner.shown);
            Do("click HomeController CloseShop");
            Assert.False(main.m_NendBanner.shown);
            Assert.True(main.m_ZucksAdBanner.shown);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
