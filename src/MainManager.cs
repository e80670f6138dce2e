using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

#if UNITY_ANDROID || UNITY_IPHONE
using UnityEngine.Advertisements;
#endif

using UnityEngine.SceneManagement;
using ZKWCryptoPlayerPrefs;
using ArabicSupport;

using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using NendUnityPlugin.Common;
using ZucksAdNetwork;

public class MainManager : MonoBehaviour {
	public static readonly string IMOBILE_PARTNER_ID = "YOUR_IMOBILE_PARTNER_ID";
	public static readonly string IMOBILE_IOS_MEDIA_ID = "YOUR_IMOBILE_IOS_MEDIA_ID";
	public static readonly string IMOBILE_IOS_BANNER_ID = "YOUR_IMOBILE_IOS_BANNER_ID";
	public static readonly string IMOBILE_IOS_RECT_AD_ID = "YOUR_IMOBILE_IOS_RECT_AD_ID";
	public static readonly string IMOBILE_IOS_FULL_AD_ID = "YOUR_IMOBILE_IOS_FULL_AD_ID";

	public static readonly string IMOBILE_ANDROID_MEDIA_ID = "YOUR_IMOBILE_ANDROID_MEDIA_ID";
	public static readonly string IMOBILE_ANDROID_BANNER_ID = "YOUR_IMOBILE_ANDROID_BANNER_ID";
	public static readonly string IMOBILE_ANDROID_RECT_AD_ID = "YOUR_IMOBILE_ANDROID_RECT_AD_ID";
	public static readonly string IMOBILE_ANDROID_FULL_AD_ID = "YOUR_IMOBILE_ANDROID_FULL_AD_ID";

	public static readonly string NEND_IOS_FULL_BOARD_API_KEY = "YOUR_NEND_IOS_FULL_BOARD_API_KEY";
	public static readonly string NEND_IOS_FULL_BOARD_SPOT_ID = "YOUR_NEND_IOS_FULL_BOARD_SPOT_ID";
	public static readonly string NEND_ANDROID_FULL_BOARD_API_KEY = "YOUR_NEND_ANDROID_FULL_BOARD_API_KEY";
	public static readonly string NEND_ANDROID_FULL_BOARD_SPOT_ID = "YOUR_NEND_ANDROID_FULL_BOARD_SPOT_ID";

	public static readonly string VUNGLE_IOS_APP_ID = "YOUR_VUNGLE_IOS_APP_ID";
	public static readonly string VUNGLE_ANDROID_APP_ID = "YOUR_VUNGLE_ANDROID_APP_ID";

	public static MainManager _instance;

	public static MainManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainManager>();
				if (_instance == null)
				{
					GameObject container = new GameObject("Main Manager");
					_instance = container.AddComponent<MainManager>();
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}

	public List<string> vunglePlacementIdList;

	public Dictionary<string, bool> vungle_placements = new Dictionary<string, bool>()
	{
		{"YOUR_VUNGLE_PLACEMENT_ID", false},
	};

	public BannerState banner_state = BannerState.NEND;

	public bool bForJapan;
	public string strLang;

	public int iShowAd;
	public int iBannerID;

	public enum BannerState
	{
		ADMOB,
		NEND,
		APPLOVIN,
		ZUCKS
	}

	public enum RectAdState
	{
		ADMOB,
		NEND,
		ZUCKS
	}

	public enum FullBannerState
	{
		VUNGLE,
		NEND,
		IMOBILE,
		APPLOVIN,
		ZUCKS
	}

	public FullBannerState full_banner_state = FullBannerState.IMOBILE;

	public int iMobileAd;

	public bool bAdInited;
	public NendAdBanner m_NendBanner;
	public ZucksAdNetworkBanner m_ZucksAdBanner;
	public RectAdState rect_ad_state = RectAdState.ADMOB;

	public ZucksAdNetworkBanner m_ZucksRectBanner;

	void Start()
	{
		Debug.Log("MainManager Start");
	}

	public void InitAds()
	{
		Debug.Log("MainManager InitAds: " + bForJapan + " " + CUtils.IsAdsRemoved());
		DoLocalization();

		if (!CUtils.IsAdsRemoved())
		{
			if (!UM_AdManager.IsInited)
				UM_AdManager.Init();

			AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
			AppLovin.InitializeSdk();
			AppLovin.PreloadInterstitial(null);

			vunglePlacementIdList = new List<string>(vungle_placements.Keys);
			string[] placements = new string[vungle_placements.Keys.Count];
			vungle_placements.Keys.CopyTo (placements, 0);

			Vungle.init(VUNGLE_ANDROID_APP_ID, placements);

			if (!bForJapan)
			{
				if (!bAdInited)
				{
					banner_state = BannerState.APPLOVIN;
					rect_ad_state = RectAdState.ADMOB;
					full_banner_state = FullBannerState.APPLOVIN;
				}
			}
			else if (bForJapan)
			{
				if (!bAdInited)
				{
                    banner_state = BannerState.APPLOVIN;
					rect_ad_state = RectAdState.NEND;
					full_banner_state = FullBannerState.APPLOVIN;
				}

                IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_PARTNER_ID, IMOBILE_ANDROID_MEDIA_ID, IMOBILE_ANDROID_FULL_AD_ID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_ANDROID_FULL_AD_ID);
            }

			bAdInited = true;
		}
	}

	public void DoLocalization()
	{
		strLang = Application.systemLanguage.ToString();
		bForJapan = false;
		if (strLang == "Japanese")
			bForJapan = true;
	}

	public void HideBanner()
	{
		if (CUtils.IsAdsRemoved())
			return;

		if (banner_state == BannerState.ADMOB)
		{
			UM_AdManager.DestroyBanner(iBannerID);
		}
		else if (banner_state == BannerState.NEND)
		{
			if (m_NendBanner != null)
			{
				m_NendBanner.Hide();
			}
		}
		else if (banner_state == BannerState.ZUCKS)
		{
			if (m_ZucksAdBanner != null)
			{
				m_ZucksAdBanner.Hide();
			}
		}
		else if (banner_state == BannerState.APPLOVIN)
		{
			AppLovin.HideAd();
		}

		if (banner_state == BannerState.APPLOVIN)
		{
			banner_state = BannerState.NEND;
		}
		else if (banner_state == BannerState.NEND)
		{
			banner_state = BannerState.ZUCKS;
		}
		else if (banner_state == BannerState.ZUCKS)
		{
			banner_state = BannerState.APPLOVIN;
		}
	}

	public void HideRectAd()
	{
		if (CUtils.IsAdsRemoved())
			return;
        
        if (rect_ad_state == RectAdState.ADMOB)
		{
			UM_AdManager.DestroyBanner(iBannerID);
		}
		else if (rect_ad_state == RectAdState.NEND)
		{
			if (m_NendBanner != null)
			{
				m_NendBanner.Hide();
			}
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{
			if (m_ZucksRectBanner != null)
			{
				m_ZucksRectBanner.Hide();
			}
		}

		if (rect_ad_state == RectAdState.NEND)
		{
			rect_ad_state = RectAdState.ZUCKS;
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{
			rect_ad_state = RectAdState.ADMOB;
		}
		else if (rect_ad_state == RectAdState.ADMOB)
		{
			rect_ad_state = RectAdState.NEND;
		}
	}

	public void ShowBanner()
	{
		if (CUtils.IsAdsRemoved())
			return;

		if (!bForJapan)
			banner_state = BannerState.APPLOVIN;

		if (banner_state == BannerState.NEND)
		{
			m_NendBanner = NendUtils.GetBannerComponent("NendAdBanner");
            m_NendBanner.Show();
        }
		else if (banner_state == BannerState.ZUCKS)
		{
            m_ZucksAdBanner = GameObject.Find("ZucksAdBanner").GetComponent<ZucksAdNetworkBanner> ();
            
            m_ZucksAdBanner.Show();
		}
		else if (banner_state == BannerState.APPLOVIN)
		{
			AppLovin.ShowAd(-10000, -50000);
		}
	}

	public void ShowRectangleAd()
	{
		if (CUtils.IsAdsRemoved())
			return;

		if (!bForJapan)
			rect_ad_state = RectAdState.ADMOB;

		if (rect_ad_state == RectAdState.ADMOB)
		{
			iBannerID = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.MEDIUM_RECTANGLE);
		}
		else if (rect_ad_state == RectAdState.NEND)
		{
			m_NendBanner = NendUtils.GetBannerComponent("NendRectAd");
			m_NendBanner.Show();
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{
			m_ZucksRectBanner = GameObject.Find("ZucksRectBanner").GetComponent<ZucksAdNetworkBanner>();
            
            m_ZucksRectBanner.Show();
		}
	}

	public void ShowFullAd()
	{
        Debug.Log("ShowFullAd");
		if (CUtils.IsAdsRemoved())
			return;

        if (full_banner_state == FullBannerState.NEND)
        {
            StartCoroutine(LoadNendFullBoardAd());
        }
		else if (full_banner_state == FullBannerState.IMOBILE)
		{
            IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_FULL_AD_ID);
		}
		else if (full_banner_state == FullBannerState.APPLOVIN)
		{
			Debug.Log("APPLOVIN: " + AppLovin.HasPreloadedInterstitial(null));
			AppLovin.ShowInterstitial();
		}
        else if (full_banner_state == FullBannerState.ZUCKS)
        {
            ZucksAdNetworkInterstitial zucksInterstitial = GameObject.Find("ZucksInterstitial").GetComponent<ZucksAdNetworkInterstitial>();
            zucksInterstitial.Show();
        }
		else if (full_banner_state == FullBannerState.VUNGLE)
		{
			Vungle.playAd(vunglePlacementIdList[0]);
		}

        if (bForJapan)
        {
            if (full_banner_state == FullBannerState.APPLOVIN)
            {
                full_banner_state = FullBannerState.VUNGLE;
            }
            else if (full_banner_state == FullBannerState.VUNGLE)
            {
                full_banner_state = FullBannerState.IMOBILE;
            }
            else if (full_banner_state == FullBannerState.IMOBILE)
            {
                full_banner_state = FullBannerState.NEND;
            }
            else if (full_banner_state == FullBannerState.NEND)
            {
                full_banner_state = FullBannerState.APPLOVIN;
            }
        }
        else
        {
            if (full_banner_state == FullBannerState.APPLOVIN)
            {
                full_banner_state = FullBannerState.VUNGLE;
            }
            else if (full_banner_state == FullBannerState.VUNGLE)
            {
                full_banner_state = FullBannerState.APPLOVIN;
            }
        }
	}
    
    IEnumerator LoadNendFullBoardAd()
    {
        Debug.Log("LoadNendFullBoardAd");
        string apiKey = string.Empty;
        string spotId = string.Empty;

#if UNITY_ANDROID
        apiKey = MainManager.NEND_ANDROID_FULL_BOARD_API_KEY;
        spotId = MainManager.NEND_ANDROID_FULL_BOARD_SPOT_ID;
#elif UNITY_IPHONE
        apiKey = MainManager.NEND_IOS_FULL_BOARD_API_KEY;
        spotId = MainManager.NEND_IOS_FULL_BOARD_SPOT_ID;
#endif
        yield return new WaitForSeconds(0f);

        // create Nend full board ad and start loading
        NendAdFullBoard fullBoardAd = NendAdFullBoard.NewFullBoardAd(spotId, apiKey);
          
        if (fullBoardAd == null)
        {
            yield break;
        }
        fullBoardAd.Load();
        fullBoardAd.AdLoaded += ad =>
        {
            Debug.Log("AdLoaded");
            // show full board ad
            ad.Show();
        };
        // ad loading failed
        fullBoardAd.AdFailedToLoad += (ad, error) =>
        {
            switch (error)
            {
                case NendAdFullBoard.FullBoardAdErrorType.FailedAdRequest:
                    Debug.Log("AdFailedToLoad FailedAdRequest");
                    break;
                case NendAdFullBoard.FullBoardAdErrorType.FailedDownloadImage:
                    Debug.Log("AdFailedToLoad FailedDownloadImage");
                    break;
                case NendAdFullBoard.FullBoardAdErrorType.InvalidAdSpaces:
                    Debug.Log("AdFailedToLoad InvalidAdSpaces");
                    break;
            }
        };
        // ad displayed
        fullBoardAd.AdShown += ad =>
        {
            Debug.Log("AdShown");
        };
        // ad clicked
        fullBoardAd.AdClicked += ad =>
        {
            Debug.Log("AdClicked");
        };
        // ad dismissed
        fullBoardAd.AdDismissed += ad =>
        {
            Debug.Log("AdDismissed");
        };
    }
}
