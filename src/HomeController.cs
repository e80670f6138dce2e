/*
 * Runs the game's home screen. It buys planes into free parking places, opens and closes its
 * dialogs, saves and restores the parking layout, and handles ruby and remove-ads purchases and
 * rewarded ads. Awake sets the static instance, hooks the purchase events and connects billing.
 * Start then builds the places and slots before LoadGame spawns the saved planes and boxes into
 * them. SaveGame runs on pause and on quit, next to an "offline_earning" time stamp that
 * CheckAndShowOfflineEarning reads on resume and after loading.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using Bravivio;

public class HomeController : BaseController
{
    /// <summary>
    /// Store product IDs. OnPurchaseFlowFinishedAction compares the finished product's id with
    /// these exact strings, so each must match the ID set up in the store. Each ruby amount is
    /// hard-coded in that handler and is not read from the name.
    /// </summary>
    public const string REMOVE_ADS_PRODUCT_ID = "RemoveAds";
    public const string COIN1_PRODUCT_ID = "Ruby10";
    public const string COIN2_PRODUCT_ID = "Ruby30";
    public const string COIN3_PRODUCT_ID = "Ruby80";
    public const string COIN4_PRODUCT_ID = "Ruby150";
    public const string COIN5_PRODUCT_ID = "Ruby300";

    /// <summary>
    /// Counts shop closings. CloseShop shows a full-screen ad on every second close and then resets
    /// this to 0.
    /// </summary>
    public int iShowAd = 0;
    public Plane[] planePrefabs;
    public GiftBox boxPrefab;
    public Text buyPrice;

    public ParkingManager parkingManager;
    public RunSlotManager slotManager;

    public PlayerLevel playerLevel;
    public CareerDialog career;
    public ShopDialog shop;

    public ExchangeSpeedDialog exchangeDialog;
    public SpeedX2Dialog speedX2Dialog;

    public MergePlane mergePlane;
    public LevelUpBonus levelBonus;

    public GameObject deleteBin;

    public GameObject coinEffectPrefab;
    public GuideManager guideManager;

    public OfflineEarning offEarning;
    public RubyShop rubyShop;

    public GameObject removeAdButton, restoreButton;

    /// <summary>
    /// Static handle set in Awake. It stays null until an instance has awakened, and a later
    /// instance overwrites it.
    /// </summary>
    public static HomeController instance;
    /// <summary>
    /// Assigned in Start from MainManager.Instance, and used by CloseShop and the remove-ads
    /// purchase path.
    /// </summary>
    private MainManager m_MainManager;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        Debug.Log("Awake");

        // Subscribed before Connect so the connection result is not missed.
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

        UM_InAppPurchaseManager.Client.Connect();

        // Initialize the Ads service:
        if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        } else {
            Debug.Log("Platform not supported");
        }
        Debug.Log("Awake Done");
    }

    public void WatchVideo()
    {
        Debug.Log("WatchVideo");
        // When no ad is ready, a toast is shown instead. The button sound plays in both cases.
        if (Advertisement.IsReady ()) {
            ShowOptions options = new ShowOptions ();
            // Credits 1 ruby only for ShowResult.Finished, so skipped or failed views give
            // nothing.
            options.resultCallback = result => {
                    Debug.Log(result.ToString());
                    if (result == ShowResult.Finished)
                    {
                        Toast.instance.ShowMessage("You got 1 free ruby!", 2);
                        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Ruby, 1);
                    }
                };
            Advertisement.Show (null, options);
        } else {
            Toast.instance.ShowMessage ("Ad is not available at the moment", 2);
        }
        Sound.instance.PlayButton(Sound.Button.Default);
    }
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        // Detaches itself, so only the first connection result is handled.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
        if (result.isSuccess) {
            Debug.Log("Connected");
        } else {
            Debug.Log("Failed to connect");
        }
    }
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        // Detaches itself after every result, whether it succeeded or failed. Each new purchase
        // must therefore subscribe again first, as BuyCoin and OnRemoveAdClick do.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        if (result.isSuccess) {
            Debug.Log("Product "+result.product.id+" purchase Success");
            // Maps product to ruby amount: Ruby10 gives 10, Ruby30 gives 30, Ruby80 gives 80,
            // Ruby150 gives 150 and Ruby300 gives 300. A successful unknown ID credits nothing.
            if(result.product.id == COIN1_PRODUCT_ID) {
                AddCoin(10);
            } else if(result.product.id == COIN2_PRODUCT_ID) {
                AddCoin(30);
            } else if(result.product.id == COIN3_PRODUCT_ID) {
                AddCoin(80);
            } else if(result.product.id == COIN4_PRODUCT_ID) {
                AddCoin(150);
            } else if(result.product.id == COIN5_PRODUCT_ID) {
                AddCoin(300);
            } else if(result.product.id == REMOVE_ADS_PRODUCT_ID) {
                // Remove-ads hides the banner now and stores the flag, which Start reads through
                // CUtils.IsAdsRemoved to hide removeAdButton on later launches. It also hides the
                // active object tagged RemoveAdButton, if one is found.
                m_MainManager.HideBanner();
                CUtils.SetRemoveAds(true);
                GameObject go = GameObject.FindWithTag("RemoveAdButton");
                if(go!=null) {
                    go.SetActive(false);
                }
                Toast.instance.ShowMessage("Your purchase is successful", 2);
            }
        } else {
            Debug.Log("Product "+result.product.id+" purchase Failed");
        }
    }
    /// <summary>
    /// Maps shop slots 0–4 to the five ruby packs, smallest first. Any other index does nothing.
    /// </summary>
    public void BuyCoinIndex(int index) {
        if(index == 0) {
            BuyCoin(COIN1_PRODUCT_ID);
        } else if(index == 1) {
            BuyCoin(COIN2_PRODUCT_ID);
        } else if(index == 2) {
            BuyCoin(COIN3_PRODUCT_ID);
        } else if(index == 3) {
            BuyCoin(COIN4_PRODUCT_ID);
        } else if(index == 4) {
            BuyCoin(COIN5_PRODUCT_ID);
        }
    }
    public void BuyCoin(string product_id) {
        Debug.Log("BuyCoin "+product_id);
        // Removing before adding leaves exactly one subscription, whether or not the previous
        // purchase's handler has already detached itself.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(product_id);
    }
    /// <summary>
    /// Credits the amount as rubies, shows the success toast, then calls CUtils.SetBuyItem.
    /// </summary>
    private void AddCoin(int coin) {
        Debug.Log("AddCoin: "+coin);
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Ruby, coin);
        Toast.instance.ShowMessage("Your purchase is successful", 2);
        CUtils.SetBuyItem();
    }

    protected override void Start()
    {
        Debug.Log("Start");
        base.Start();
        // MainManager.Instance must exist by now. InitAds runs before the first ShowBanner.
        m_MainManager = MainManager.Instance;
        m_MainManager.InitAds();
        m_MainManager.ShowBanner();
        if(!Utils.IsSpeedX2())
        {
            Music.instance.Play(Music.Type.MainMusic);

        }

        // InitGame must run first: it spawns the parking places that LoadGame looks up by saved
        // index.
        InitGame();
        LoadGame();
        if(CUtils.IsAdsRemoved()) {
            removeAdButton.SetActive(false);
        }
        restoreButton.SetActive(false);
    }

    private void InitGame()
    {
        parkingManager.SpawnPlaces();
        slotManager.InitSlots();
        // Raises the balance-changed event once, so listeners show the current balances before any
        // change happens.
        CurrencyController.onBalanceChanged.Invoke();

        UpdatePrice();

        if(!Utils.IsGuideDone())
        {
            // While the guide is unfinished, the guide refreshes half a second after setup.
            guideManager.UpdateAfter(0.5f);
        }
    }

    public void UpdatePrice()
    {
        // Reads the stored coin price for the plane index the buy button currently sells.
        int planeIndex = Utils.GetCurrentPlaneIndex();
        buyPrice.text = Utils.GetPrice(planeIndex).ToString();
    }

    public void OnBuyClick()
    {
        Sound.instance.Play(Sound.Others.Buy);

        int planeIndex = Utils.GetCurrentPlaneIndex();

        CheckAndSpawnNewPlane(planeIndex, false);

        if(!Utils.IsGuideDone())
        {
            
            // During the guide, each buy press raises the bought-plane count. The guides are
            // hidden when the count reaches exactly 2, and the guide refreshes one second later
            // either way.
            Utils.SetBuyedPlane( Utils.GetBuyedPlane() + 1 );

            if(Utils.GetBuyedPlane() == 2)
            {
                guideManager.HideGuides();
            }
                

            guideManager.UpdateAfter(1);
        }
    }

    public void CheckAndSpawnNewPlane(int index, bool hasBox)
    {
        // Indexes 8 and up cost rubies from Utils.GetPriceRuby. Lower indexes cost coins from
        // Utils.GetPrice, cast to int.
        const int FIRST_GOLD_INDEX = 8;
        bool isRubyPlane = (index >= FIRST_GOLD_INDEX);
        int price = isRubyPlane ? Utils.GetPriceRuby(index) : (int)Utils.GetPrice(index);
        CurrencyController.CurrencyType currencyType = isRubyPlane ? CurrencyController.CurrencyType.Ruby : CurrencyController.CurrencyType.Coin;

        // The balance is checked first, but it is debited only once a free place is found, so a
        // full board costs nothing.
        if(CurrencyController.GetBalance(currencyType) >= price)
        {
            ParkingPlace place = parkingManager.GetEmptyPlace();
            if(place != null)
            {
                CurrencyController.DebitBalance(currencyType, price);
                if(hasBox)
                {
                    SpawnABox(index, place);
                }
                else
                {
                    SpawnAPlane(index, place);
                }

                // After each purchase a ruby price rises by 2 and a coin price by
                // priceIncreasePercent, truncated. At 10 percent, 1000 coins becomes 1100 and 5
                // rubies becomes 7. A 5-coin price gives 5.5, which truncates back to 5.
                int newPrice = isRubyPlane ? (price + 2) : (int)(price * (1 + ConfigController.Config.priceIncreasePercent / 100.0f));
                if(isRubyPlane)
                {
                    Utils.SetPriceRuby(index, newPrice);
                }
                else
                {
                    Utils.SetPrice(index, newPrice);
                }

                UpdatePrice();
            }
            else
            {
                Toast.instance.ShowMessage("No more parking space!", 2);
            }
        }
        else
        {
            Toast.instance.ShowMessage("Not enough " + (isRubyPlane ? "rubies" : "coins") + "!", 2);
        }
    }

    public Plane SpawnAPlane(int planeIndex, ParkingPlace parkPlace, bool scaleUp = false)
    {
        // planePrefabs is indexed by plane index, which is the 1-based saved level minus 1 in
        // LoadGame.
        Plane plane = Instantiate(planePrefabs[planeIndex], Vector3.zero, Quaternion.identity);
        plane.transform.SetParent(parkPlace.transform);
        plane.transform.localScale = Vector3.one * 0.6f;
        // The world position is set after parenting, so the plane sits exactly on its place at 0.6
        // scale.
        plane.transform.position = parkPlace.transform.position;
        plane.parkingPlace = parkPlace;

        if(scaleUp)
        {
            // Needs an Animator on the plane prefab that has a "MergeDone" state.
            plane.GetComponent<Animator>().Play("MergeDone");
        }

        return plane;
    }

    public GiftBox SpawnABox(int planeIndex, ParkingPlace parkPlace)
    {
        GiftBox giftBox = Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
        giftBox.transform.SetParent(parkPlace.transform);
        giftBox.transform.localScale = Vector3.one;
        giftBox.transform.position = parkPlace.transform.position;
        // The box is given the plane index it stands for, along with its place.
        giftBox.SetUpBox(planeIndex, parkPlace);
        return giftBox;
    }

    public void ShowCareerDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        // The dialog object is activated before ShowDialog is called on it. The same order is used
        // for the other dialogs.
        career.gameObject.SetActive(true);
        career.ShowDialog();

        CUtils.ShowInterstitialAd();
    }

    public void ShowShopDialog()
    {
        shop.gameObject.SetActive(true);
        shop.ShowDialog();

        CUtils.ShowInterstitialAd();
    }

    public void ShowExchangeDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        exchangeDialog.gameObject.SetActive(true);
        exchangeDialog.ShowDialog();

        CUtils.ShowInterstitialAd();
    }

    public void ShowRubyShop()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        // The ruby shop is only activated and gets no ShowDialog call.
        rubyShop.gameObject.SetActive(true);

        CUtils.ShowInterstitialAd();
    }

    public void ShowSpeedX2Dialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        speedX2Dialog.gameObject.SetActive(true);

        speedX2Dialog.ShowDialog();

        CUtils.ShowInterstitialAd();
    }

    public void ShowMergeNewPlane(int fromIndex)
    {
        mergePlane.gameObject.SetActive(true);
        mergePlane.ShowMergePlane(fromIndex);
    }

    public void ShowLevelBonus(int newLevel)
    {
        StartCoroutine(IEShowBonus(newLevel));
    }

    IEnumerator IEShowBonus(int newLevel)
    {
        // Polls every 0.5 s until none of the panels checked by IsDialogShowed is open, so the
        // level-up bonus waits behind, for example, a merge result.
        while(IsDialogShowed())
        {
            yield return new WaitForSeconds(0.5f);
        }

        levelBonus.gameObject.SetActive(true);
        levelBonus.ShowLevelUpBonus(newLevel);
    }

    public bool IsDialogShowed()
    {
        // Checks six panels. rubyShop and offEarning are not part of this check.
        return mergePlane.gameObject.activeSelf
        || shop.gameObject.activeSelf
        || career.gameObject.activeSelf
        || exchangeDialog.gameObject.activeSelf
        || speedX2Dialog.gameObject.activeSelf
        || levelBonus.gameObject.activeSelf;
    }

    /// <summary>
    /// Closes only the career, exchange and speed dialogs. The shop, ruby shop, merge and bonus
    /// panels have their own close methods.
    /// </summary>
    public void CloseDialog()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        career.gameObject.SetActive(false);
        exchangeDialog.gameObject.SetActive(false);
        speedX2Dialog.gameObject.SetActive(false);
    }

    public void CloseShop()
    {
        m_MainManager.HideBanner();
        // Close count goes 1, then 2, which shows the ad and resets to 0. The banner is hidden
        // around the full-screen ad and shown again afterwards.
        iShowAd++;
        if(iShowAd == 2) {
            m_MainManager.ShowFullAd();
            iShowAd = 0;
        }
        m_MainManager.ShowBanner();
        Sound.instance.PlayButton(Sound.Button.Default);
        shop.gameObject.SetActive(false);
        // Gift boxes open once the shop closes.
        parkingManager.OpenGiftBoxes();
    }

    public void CloseRubyShop()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        rubyShop.gameObject.SetActive(false);
    }

    public void CloseMergePlane()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        mergePlane.gameObject.SetActive(false);
    }

    public void CloseBonus()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        levelBonus.gameObject.SetActive(false);
    }

    public void CloseOffEarning()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        offEarning.gameObject.SetActive(false);
    }

    public void SaveGame()
    {
        SaveObject saveObj = new SaveObject();

        List<Plane> listPlanes = new List<Plane>();
        List<GiftBox> listGiftBoxes = new List<GiftBox>();

        foreach(ParkingPlace place in parkingManager.places) 
        {
            // Only occupied places are saved. A place holding a plane is saved as that plane, and
            // otherwise its box, if it has one.
            if(!place.IsEmpty())
            {
                Plane plane = place.GetPlane();
                if(plane != null)
                {
                    listPlanes.Add(plane);
                }
                else
                {
                    GiftBox box = place.GetBox();
                    if(box != null)
                    {
                        listGiftBoxes.Add(box);
                    }
                }
            }
        }

        foreach(Plane plane in listPlanes)
        {
            PlaneObject planeObj = new PlaneObject();
            planeObj.level = plane.level;
            planeObj.flying = plane.flying;
            planeObj.parkingIndex = plane.parkingPlace.GetPlaceIndex();

            saveObj.listPlanes.Add(planeObj);
        }

        foreach(GiftBox box in listGiftBoxes)
        {
            BoxObject boxObj = new BoxObject();
            // Boxes store planeIndex + 1 and LoadGame subtracts 1 again, so both lists hold
            // 1-based levels: index 0 is saved as 1.
            boxObj.planeLevel = box.planeIndex + 1;
            boxObj.parkingIndex = box.parkPlace.GetPlaceIndex();

            saveObj.listBoxes.Add(boxObj);    
        }

        string saveData = JsonUtility.ToJson(saveObj);
        // Stored as JSON under "saved_list_planes", the same key LoadGame reads.
        CPlayerPrefs.SetString("saved_list_planes", saveData);
    }

    public override void OnApplicationPause(bool pause)
    {
        base.OnApplicationPause(pause);
        // Pausing saves and stamps the time. Resuming checks how long the game was away.
        if(pause)
        {
            SaveGame();
            CUtils.SetActionTime("offline_earning");
        }
        else
        {
            CheckAndShowOfflineEarning();
        }
    }

    void OnApplicationQuit()
    {
        SaveGame();
        CUtils.SetActionTime("offline_earning");
    }

    public void LoadGame()
    {
        // The default JSON holds empty lists, so a first launch spawns nothing.
        string loadStr = CPlayerPrefs.GetString("saved_list_planes", "{\"listPlanes\":[],\"listBoxes\":[]}");
        SaveObject saveObj = JsonUtility.FromJson<SaveObject>(loadStr);

        float delay = 0;

        foreach(PlaneObject planeObj in saveObj.listPlanes)
        {
            // Saved indexes with no matching place are skipped.
            ParkingPlace place = parkingManager.GetPlace(planeObj.parkingIndex);
            if(place != null)
            {
                Plane plane = SpawnAPlane(planeObj.level - 1, place);
                if(planeObj.flying)
                {
                    // Flying planes start 0.5 s apart, so three of them start at 0, 0.5 and 1.0 s.
                    plane.StartFlyInSecond(delay);
                    delay += 0.5f;
                }    
            }
        }

        // The offline check waits until after the last flying plane's delay, which is 1.5 s with
        // three flying planes.
        Timer.Schedule(this, delay, delegate{
            CheckAndShowOfflineEarning();
        });

        foreach(BoxObject boxObj in saveObj.listBoxes)
        {
            ParkingPlace place = parkingManager.GetPlace(boxObj.parkingIndex);
            if(place != null)
            {
                GiftBox box = SpawnABox(boxObj.planeLevel - 1, place);
                // Restored boxes open by themselves.
                box.StartAutoOpen();
            }
        }
    }

    public void CheckAndShowOfflineEarning()
    {
        // Seconds since the stamp saved on pause or quit, truncated. The panel opens only after at
        // least 60 seconds, and only while the slots earn more than zero per second.
        int delta = (int)CUtils.GetActionDeltaTime("offline_earning");
        print(delta + " " + slotManager.EarningPerSec);
        if(delta >= 60 && slotManager.EarningPerSec > 0)
        {
            offEarning.gameObject.SetActive(true);
            offEarning.ShowEarning(delta);
        }
    }

    public void ShowCoinEffect(Vector3 position)
    {
        GameObject coinEffect = Instantiate(coinEffectPrefab, Vector3.zero, Quaternion.identity);
        coinEffect.transform.localScale = Vector3.one;
        // Placed at the given world position, unparented.
        coinEffect.transform.position = position;
    }

    public void OnRemoveAdClick() {
        Debug.Log ("PurchaseClick OnClick");
        // Same resubscription as BuyCoin, because the purchase handler detaches itself after each
        // result.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(REMOVE_ADS_PRODUCT_ID);
    }

    public void RestorePurchase ()
    {
        Debug.Log ("RestoreClick OnClick");
        // Asks the purchase client to restore earlier purchases. restoreButton is hidden in Start.
        UM_InAppPurchaseManager.Client.RestorePurchases ();
    }

}
