/*
 * Builds the game's two scenes as builders that Register hands to Host under the names Loading and
 * Main. BuildMain first makes prefabs with Host.prefabs on, so they stay out of Host.objects until
 * instantiated. It then builds the scene objects and wires every field of HomeController and its
 * dialogs, guides, shop items, sound and music. Make, Label and Dialog create one GameObject per
 * component. This engine wakes a script as soon as it is added to a scene object, so each Awake
 * runs before the fields set on the lines after it.
 */
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;
using ZucksAdNetwork;

/// <summary>
/// The game's two scenes, built in code as the Unity editor would have laid them out: every field
/// that the scripts read is wired here. Sprites and clips are blank placeholders with a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Builders are only stored here; nothing is built until Host loads the scene by this name.
        Host.scenes["Loading"] = BuildLoading;
        Host.scenes["Main"] = BuildMain;
    }

    static void BuildLoading()
    {
        LoadingScript loading = Make<LoadingScript>("Loading", null);
        loading.progressBar = Make<Image>("ProgressBar", loading.transform);
        // Passing typeof(RectTransform) is what gives this engine's GameObject a RectTransform
        // instead of a plain Transform.
        loading.car = new GameObject("Car", typeof(RectTransform));
    }

    static void BuildMain()
    {
        Camera camera = Make<Camera>("Main Camera", null);
        // Camera.main finds the camera by this tag.
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);

        // Prefabs: out of the scene until instantiated.
        Host.prefabs = true;
        // While Host.prefabs is true, new objects stay out of Host.objects: they are not found,
        // not woken and not listed by state until Instantiate copies them.
        Plane[] planes = new Plane[10];
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i] = Make<Plane>("Plane" + (i + 1), null);
            planes[i].level = i + 1;
            // Earnings triple with each level from 14: level 1 earns 14, level 2 earns 42, level 3
            // earns 126, and level 10 earns 14 × 19683 = 275562.
            planes[i].earnings = 14 * (int)Mathf.Pow(3, i);
            planes[i].speed = 2;
            planes[i].flyPlanePrefab = Make<FlyPlane>("FlyPlane" + (i + 1), null);
            // MergePlane and the shop read each plane's picture from this renderer's sprite.
            planes[i].gameObject.AddComponent<SpriteRenderer>().sprite = Blank("Plane" + (i + 1));
            planes[i].gameObject.AddComponent<Animator>();
        }
        GiftBox box = Make<GiftBox>("GiftBox", null);
        ParkingPlace place = Make<ParkingPlace>("Place", null);
        GameObject coinEffect = new GameObject("CoinEffect");
        // Must be reset before the scene objects are made, or they too would stay out of the
        // scene.
        Host.prefabs = false;

        HomeController home = Make<HomeController>("HomeController", null);
        home.planePrefabs = planes;
        home.boxPrefab = box;
        home.coinEffectPrefab = coinEffect;
        home.buyPrice = Label("BuyPrice", null, "");
        home.parkingManager = Make<ParkingManager>("Parking", null);
        home.parkingManager.placePrefab = place;
        // Places spawn from this corner, two to a row and 1.5 apart, so they span x from -3 to
        // -1.5. That keeps them far from the runway at (3, 0) and the bin at (3, -3) for the
        // half-unit drop test.
        home.parkingManager.transform.position = new Vector3(-3, 2, 0);
        home.slotManager = Make<RunSlotManager>("Runway", null);
        // RunSlotManager.ShowGoalAnimation plays its state on this Animator.
        home.slotManager.gameObject.AddComponent<Animator>();
        home.slotManager.transform.position = new Vector3(3, 0, 0);
        home.deleteBin = new GameObject("Bin");
        home.deleteBin.transform.position = new Vector3(3, -3, 0);

        Toast toast = Make<Toast>("Toast", null);
        toast.message = Label("ToastMessage", toast.transform, "");
        // The toast text starts hidden; Toast.ShowMessage turns it on.
        toast.message.gameObject.SetActive(false);
        Sound sound = Make<Sound>("Sound", null);
        sound.gameObject.AddComponent<AudioSource>();
        // Clip order follows Sound.Others, because Sound indexes otherClips by the enum value.
        // buttonClips holds the one entry for Button.Default.
        sound.otherClips = Clips("Buy", "Merge", "Unswap", "Start", "Goal");
        sound.buttonClips = Clips("Button");
        Music music = Make<Music>("Music", null);
        music.gameObject.AddComponent<AudioSource>();
        // A single clip, at index 0 for Music.Type.MainMusic.
        music.clips = Clips("MainMusic");

        home.guideManager = Make<GuideManager>("Guide", null);
        // Guide order is the step order of GuideManager.ShowGuide: 0 is buy, 1 is merge, 2 is run
        // and 3 is return.
        home.guideManager.guides = new GameObject[]
        {
            Label("BuyGuide", home.guideManager.transform, "Tap Buy to buy a plane").gameObject,
            Label("MergeGuide", home.guideManager.transform, "Drag a plane onto one of its level").gameObject,
            Label("RunGuide", home.guideManager.transform, "Drag a plane onto the runway").gameObject,
            Label("ReturnGuide", home.guideManager.transform, "Tap the flying plane to call it back").gameObject
        };
        // All guides start hidden until GuideManager shows the current step.
        home.guideManager.HideGuides();
        home.playerLevel = Make<PlayerLevel>("PlayerLevel", null);
        home.playerLevel.levelText = Label("Level", home.playerLevel.transform, "");
        home.playerLevel.progressText = Label("XP", home.playerLevel.transform, "");

        // The shop gets no title label, because ShopDialog.UpdateItems treats every child as a
        // PlaneItem; a title child would yield a null PlaneItem.
        home.shop = Dialog<ShopDialog>("Shop", null);
        Sprite[] itemSprites = { Blank("LockedPlane"), Blank("GreenButton"), Blank("LockButton"), Blank("Coin"), Blank("Ruby") };
        // Item i is the shop's i-th child, so ShopDialog unlocks it when i is below the unlocked
        // plane level.
        for (int i = 0; i < planes.Length; i++)
        {
            PlaneItem item = Make<PlaneItem>("Item" + (i + 1), home.shop.transform);
            item.currency = Make<Image>("ItemCurrency" + (i + 1), item.transform);
            item.plane = Make<Image>("ItemPlane" + (i + 1), item.transform);
            item.price = Label("ItemPrice" + (i + 1), item.transform, "");
            item.buyBtn = Make<Button>("ItemBuy" + (i + 1), item.transform);
            item.buyBtn.gameObject.AddComponent<Image>();
            item.activePlane = planes[i].GetComponent<SpriteRenderer>().sprite;
            // All items share the five sprites made once above.
            item.inactivePlane = itemSprites[0];
            item.greenBtn = itemSprites[1];
            item.lockBtn = itemSprites[2];
            item.coinSprite = itemSprites[3];
            item.rubySprite = itemSprites[4];
        }
        home.rubyShop = Dialog<RubyShop>("RubyShop", "Ruby shop");
        home.rubyShop.priceTexts = new Text[6];
        for (int i = 0; i < home.rubyShop.priceTexts.Length; i++)
            home.rubyShop.priceTexts[i] = Label("RubyPrice" + (i + 1), home.rubyShop.transform, "");
        home.rubyShop.rewardValueText = Label("RubyReward", home.rubyShop.transform, "");
        home.career = Dialog<CareerDialog>("Career", "Career");
        home.exchangeDialog = Dialog<ExchangeSpeedDialog>("Exchange", "Exchange speed");
        home.speedX2Dialog = Dialog<SpeedX2Dialog>("SpeedX2", "Speed x2");
        // The merge, level bonus and offline earning dialogs have no title; their Show methods
        // fill in their texts.
        home.mergePlane = Dialog<MergePlane>("MergePlane", null);
        home.mergePlane.fromPlane1 = Make<Image>("FromPlane1", home.mergePlane.transform);
        home.mergePlane.fromPlane2 = Make<Image>("FromPlane2", home.mergePlane.transform);
        home.mergePlane.newPlane = Make<Image>("NewPlane", home.mergePlane.transform);
        home.mergePlane.levelText = Label("NewPlaneLevel", home.mergePlane.transform, "");
        home.levelBonus = Dialog<LevelUpBonus>("LevelBonus", null);
        home.levelBonus.bonusText = Label("Bonus", home.levelBonus.transform, "");
        home.offEarning = Dialog<OfflineEarning>("OfflineEarning", null);
        home.offEarning.earningText = Label("Earning", home.offEarning.transform, "");

        home.removeAdButton = new GameObject("RemoveAdButton");
        // The tag lets GameObject.FindWithTag reach this object while it is active.
        home.removeAdButton.tag = "RemoveAdButton";
        home.restoreButton = new GameObject("RestoreButton");

        // The ad objects exist only in the scene; no field refers to them.
        Make<NendAdBanner>("NendAdBanner", null);
        Make<NendAdBanner>("NendRectAd", null);
        Make<ZucksAdNetworkBanner>("ZucksAdBanner", null);
        Make<ZucksAdNetworkBanner>("ZucksRectBanner", null);
        Make<ZucksAdNetworkInterstitial>("ZucksInterstitial", null);
    }

    /// <summary>
    /// Creates an active object under parent, or at the root for null. Unless Host.prefabs is on,
    /// the object is already in the scene, so AddComponent runs the component's Awake at once.
    /// </summary>
    static T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A dialog starts closed; title is the text that it shows, if any.
    static T Dialog<T>(string name, string title) where T : Component
    {
        T dialog = Make<T>(name, null);
        if (title != null)
            Label(name + "Title", dialog.transform, title);
        // A closed dialog is inactive, so FindObjectOfType and Find skip it and the click command
        // cannot reach it until it is shown.
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    static Sprite Blank(string name)
    {
        // Only the name is set; the sprite carries no image.
        return new Sprite { name = name };
    }

    static AudioClip[] Clips(params string[] names)
    {
        return System.Array.ConvertAll(names, name => new AudioClip { name = name });
    }
}
