/*
 * Plays the game through the Play helpers and the host's frame loop, then checks coins, rubies,
 * the planes on the parking places, dialogs, ads and saved prefs. Each test starts with OpenNew or
 * NewGame and sends action strings through Do. Examples are a click on a class's method with an
 * optional argument, a drag from a place index to another place, the slot or the bin, a tap, a
 * wait in seconds, and quit. Store purchases stay unpaid until a test sets
 * UM_InAppPurchaseManager.Client.paid.
 */
using Bravivio;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Play;

public class JobTests
{
    /// <summary>
    /// Repeated to fill the parking places in order: place 0 first, then 1, 2 and 3.
    /// </summary>
    const string BUY = "click HomeController OnBuyClick";

    [Fact]
    public void Prices()
    {
        OpenNew();
        Assert.Equal(new[] { 50f, 300f, 1800f }, new[] { Utils.GetPrice(0), Utils.GetPrice(1), Utils.GetPrice(2) });
        Utils.SetPrice(1, 123);
        Assert.Equal(123, Utils.GetPrice(1));
        Assert.Equal(4, Utils.GetPriceRuby(8));
        Assert.Equal(8, Utils.GetPriceRuby(9));
    }

    [Fact]
    public void Loading()
    {
        OpenNew();
        LoadingScript loading = Object.FindObjectOfType<LoadingScript>();
        // Host.Run steps RoundToInt(seconds / Time.deltaTime) frames. An AsyncOperation gains 0.25
        // progress a frame and calls Host.Load at 1, which drops every object not kept; so after
        // 0.1 s more, no LoadingScript is left.
        Host.Run(0.15f);
        Assert.Equal(0.5f, loading.progressBar.fillAmount);
        Assert.Equal(new Vector3(0, -200, 0), loading.car.transform.localPosition);
        Host.Run(0.1f);
        Assert.Null(Object.FindObjectOfType<LoadingScript>());
        Assert.NotNull(Object.FindObjectOfType<HomeController>());
    }

    [Fact]
    public void HomeStart()
    {
        NewGame();
        Assert.Equal(4, home.parkingManager.places.Count);
        Assert.True(home.parkingManager.places.TrueForAll(place => place.IsEmpty()));
        Assert.Equal(2, home.slotManager.numOfSlots);
        Assert.False(home.slotManager.IsFull());
        Assert.Equal("50", home.buyPrice.text);
        Assert.Equal("MainMusic", Music.instance.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void Buying()
    {
        NewGame();
        Do(BUY);
        Assert.Equal(55, Coins);
        Assert.Equal(1, Place(0).GetPlane().level);
        Assert.Equal("55", home.buyPrice.text);
        // The price now reads 55 and 55 coins are left, so the second buy takes them all (55 - 55
        // = 0). The third buy then finds too few coins, leaving place 2 empty.
        Do(BUY, BUY);
        Assert.Equal(0, Coins);
        Assert.True(Place(2).IsEmpty());
        Assert.Equal("Not enough coins!", Toast.instance.message.text);

        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, 1000);
        // With 1000 credited, places 2 and 3 fill and the third buy finds all four places taken.
        // The two buys cost 126 in all (1000 to 874).
        Do(BUY, BUY, BUY);
        Assert.Equal(874, Coins);
        Assert.Equal("No more parking space!", Toast.instance.message.text);
    }

    [Fact]
    public void Dragging()
    {
        NewGame();
        Do(BUY, BUY, "drag 1 2");
        Assert.True(Place(1).IsEmpty());
        Assert.Equal(Place(2).transform.position, Place(2).GetPlane().transform.position);

        // Two level-1 planes dragged together merge into one level-2 plane on the target place,
        // unlocking level 2, opening the merge dialog and giving 1 XP.
        Do("drag 0 2", "wait 1");
        Assert.Equal(2, Place(2).GetPlane().level);
        Assert.True(Place(0).IsEmpty());
        Assert.Equal(2, Utils.GetUnlockedPlaneLevel());
        Assert.Equal("New plane: level 2", home.mergePlane.levelText.text);
        Assert.Equal(1, Utils.GetXPPoint());

        Do("click HomeController CloseMergePlane");
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, 1000);
        // The new plane takes the empty place 0. Dragging level 1 onto level 2 swaps the two
        // planes instead of merging, and after a second the moved plane sits on place 0 to three
        // decimals.
        Do(BUY, "drag 0 2", "wait 1");
        Assert.Equal(1, Place(2).GetPlane().level);
        Assert.Equal(2, Place(0).GetPlane().level);
        Assert.Equal(0, Vector3.Distance(Place(0).transform.position, Place(0).GetPlane().transform.position), 3);

        // Place 0's plane is now in the slot, so dragging place 2 onto place 0 is refused: the
        // plane goes back to place 2 and Unswap plays.
        Do("drag 0 slot", "drag 2 0");
        Assert.Equal(Place(2).transform.position, Place(2).GetPlane().transform.position);
        Assert.Equal("Unswap", LastSound);
    }

    [Fact]
    public void Flying()
    {
        NewGame();
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, 1000);
        Do(BUY, BUY, BUY, "drag 0 slot");
        Assert.True(Place(0).GetPlane().flying);
        Assert.Equal(1, home.slotManager.EarningPerSec);

        float coins = Coins;
        // At 1 coin a second, 14.5 s is expected to add 14 coins, not 14.5.
        Do("wait 14.5");
        Assert.Equal(coins + 14, Coins);
        Assert.Equal("Goal", home.slotManager.GetComponent<Animator>().state);

        // Place 0's plane already flies, so place 1's plane fills the second of the two slots, and
        // place 2's plane is turned back to its place.
        Do("drag 1 slot", "drag 2 slot");
        Assert.True(home.slotManager.IsFull());
        Assert.False(Place(2).GetPlane().flying);
        Assert.Equal(Place(2).transform.position, Place(2).GetPlane().transform.position);
    }

    [Fact]
    public void Recalling()
    {
        NewGame();
        Do(BUY, "drag 0 slot", "wait 1", "tap 0", "tap 0");
        Assert.Equal(0, home.slotManager.runningPlanes);
        Assert.Equal(0, home.slotManager.EarningPerSec);
        Assert.True(Object.FindObjectOfType<FlyPlane>().returning);
        Do("wait 5");
        Assert.False(Place(0).GetPlane().flying);
        Assert.Equal(Color.white, Place(0).GetPlane().GetComponent<SpriteRenderer>().color);
        Assert.Null(Object.FindObjectOfType<FlyPlane>());
    }

    [Fact]
    public void Scrapping()
    {
        NewGame();
        Do(BUY, "drag 0 bin", "wait 0.1");
        // Coins after one buy are 55, as in Buying, and the bin adds half of 55, so 82.5 is
        // expected.
        Assert.Equal(55 + 55 * 0.5f, Coins);
        Assert.True(Place(0).IsEmpty());
    }

    [Fact]
    public void Shop()
    {
        NewGame();
        Do("click HomeController ShowShopDialog");
        PlaneItem first = home.shop.transform.GetChild(0).GetComponent<PlaneItem>();
        PlaneItem second = home.shop.transform.GetChild(1).GetComponent<PlaneItem>();
        Assert.Equal("50", first.price.text);
        Assert.True(first.buyBtn.interactable);
        Assert.Equal("", second.price.text);
        Assert.False(second.buyBtn.interactable);
        Assert.Equal(second.lockBtn, second.buyBtn.GetComponent<Image>().sprite);

        // Buying from the shop puts a box on place 0 at the same cost as OnBuyClick. Once the shop
        // closes, 0.1 s opens the box into a level-1 plane.
        Do("click ShopDialog BuyPlane 0");
        Assert.NotNull(Place(0).GetBox());
        Assert.Equal(55, Coins);
        Do("click HomeController CloseShop", "wait 0.1");
        Assert.Null(Place(0).GetBox());
        Assert.Equal(1, Place(0).GetPlane().level);
    }

    [Fact]
    public void RubyShopAndRemoveAds()
    {
        NewGame();
        Do("click HomeController ShowRubyShop", "wait 0.1");
        // $2.99 is Ruby30's LocalizedPrice, index 1 in the store stub's product list.
        Assert.Equal("$2.99", home.rubyShop.priceTexts[1].text);
        Do("click RubyShop BuyRuby 1", "click HomeController OnRemoveAdClick");
        Assert.Equal(0, Rubies);
        Assert.False(CUtils.IsAdsRemoved());

        UM_InAppPurchaseManager.Client.paid = true;
        // With paid set, Ruby30 adds 30 rubies and RemoveAds takes effect, hiding its button;
        // unpaid, the same clicks changed nothing.
        Do("click RubyShop BuyRuby 1", "click HomeController OnRemoveAdClick");
        Assert.Equal(30, Rubies);
        Assert.True(CUtils.IsAdsRemoved());
        Assert.False(home.removeAdButton.activeSelf);
    }

    [Fact]
    public void RewardedVideo()
    {
        NewGame();
        Do("click HomeController WatchVideo");
        Assert.Equal(1, Rubies);
        Assert.Equal("You got 1 free ruby!", Toast.instance.message.text);

        // A skipped video gives no ruby, so the count stays at the 1 from the first view.
        Advertisement.result = ShowResult.Skipped;
        Do("click HomeController WatchVideo");
        Assert.Equal(1, Rubies);
    }

    [Fact]
    public void Ads()
    {
        NewGame();
        MainManager main = MainManager.Instance;
        Assert.True(AppLovin.bannerShown);
        // The counters are read first and checked as increases, since Vungle.adsPlayed is static
        // and this test does not reset it.
        int interstitials = AppLovin.interstitialsShown, videos = Vungle.adsPlayed;
        Do("click MainManager ShowFullAd");
        Assert.Equal(interstitials + 1, AppLovin.interstitialsShown);
        Assert.Equal(MainManager.FullBannerState.VUNGLE, main.full_banner_state);
        // The first ShowFullAd showed AppLovin's interstitial and set VUNGLE. This one plays a
        // Vungle video and sets the state back, so the two networks alternate.
        Do("click MainManager ShowFullAd");
        Assert.Equal(videos + 1, Vungle.adsPlayed);
        Assert.Equal(MainManager.FullBannerState.APPLOVIN, main.full_banner_state);

        Do("click HomeController CloseShop");
        Assert.True(AppLovin.bannerShown);
        Assert.Equal(MainManager.BannerState.APPLOVIN, main.banner_state);

        CUtils.SetRemoveAds(true);
        // Once ads are removed, ShowFullAd shows nothing and leaves the state at APPLOVIN.
        Do("click MainManager ShowFullAd", "click HomeController CloseShop");
        Assert.Equal(interstitials + 1, AppLovin.interstitialsShown);
        Assert.Equal(MainManager.FullBannerState.APPLOVIN, main.full_banner_state);
    }

    [Fact]
    public void SavingAndLoading()
    {
        NewGame();
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, 1000);
        // Three buys fill places 0 to 2, and merging 0 into 1 leaves a level-2 plane on place 1.
        // Place 2's plane then goes flying, and the shop's box lands on the emptied place 0 before
        // quitting.
        Do(BUY, BUY, BUY, "drag 0 1", "wait 1", "click HomeController CloseMergePlane", "drag 2 slot");
        Do("click HomeController ShowShopDialog", "click ShopDialog BuyPlane 0", "quit");

        Restart();
        Assert.NotNull(Place(0).GetBox());
        Assert.Equal(2, Place(1).GetPlane().level);
        Assert.True(Place(2).GetPlane().flying);
        Assert.Equal(1, home.slotManager.runningPlanes);
        Do("wait 1");
        Assert.Equal(1, Place(0).GetPlane().level);
        Assert.False(home.offEarning.gameObject.activeSelf);

        Do("quit");
        // The stored quit time is moved 60 s back. With place 2's level-1 plane flying at 1 coin a
        // second, the restart should pay about 60, and the range up to 62 leaves room for the
        // seconds the test itself takes.
        CPlayerPrefs.SetString("offline_earning", (CUtils.GetCurrentTime() - 60).ToString(System.Globalization.CultureInfo.InvariantCulture));
        float coins = Coins;
        Restart();
        Assert.True(home.offEarning.gameObject.activeSelf);
        Assert.InRange(Coins - coins, 60, 62);
    }

    [Fact]
    public void LevelUp()
    {
        NewGame();
        Utils.SetXPPoint(9);
        home.SpawnAPlane(1, Place(0));
        home.SpawnAPlane(1, Place(1));
        // The merge's XP lifts the 9 past the level threshold: level 2, with 1 XP left over.
        Do("drag 0 1", "wait 1");
        Assert.Equal(2, Utils.GetPlayerLevel());
        Assert.Equal(1, Utils.GetXPPoint());
        Assert.False(home.levelBonus.gameObject.activeSelf);

        // The level bonus waits until the merge dialog is closed, then pays Const.LEVEL_UP_BONUS
        // rubies.
        Do("click HomeController CloseMergePlane", "wait 1");
        Assert.True(home.levelBonus.gameObject.activeSelf);
        Assert.Equal(Const.LEVEL_UP_BONUS, Rubies);
        Assert.Equal("Level 2", home.playerLevel.levelText.text);
    }

    [Fact]
    public void Guide()
    {
        NewGame();
        GameObject[] guides = home.guideManager.guides;
        Assert.True(guides[0].activeSelf);
        // Each guide object appears after the step before it (two buys, a merge, a flight, then a
        // tap), and after the tap all hide.
        Do(BUY, BUY, "wait 1");
        Assert.True(guides[1].activeSelf);
        Do("drag 0 1", "wait 1", "click HomeController CloseMergePlane");
        Assert.True(guides[2].activeSelf);
        Do("drag 1 slot", "wait 3");
        Assert.True(guides[3].activeSelf);
        Do("tap 1", "wait 1");
        Assert.True(Utils.IsGuideDone());
        Assert.DoesNotContain(guides, guide => guide.activeSelf);
    }

    [Fact]
    public void Dialogs()
    {
        NewGame();
        Dialog[] dialogs = { home.career, home.exchangeDialog, home.speedX2Dialog };
        string[] buttons = { "ShowCareerDialog", "ShowExchangeDialog", "ShowSpeedX2Dialog" };
        for (int i = 0; i < dialogs.Length; i++)
        {
            Do("click HomeController " + buttons[i]);
            Assert.True(dialogs[i].gameObject.activeSelf);
            Assert.True(home.IsDialogShowed());
            Do("click HomeController CloseDialog");
            Assert.False(home.IsDialogShowed());
        }
    }
}
