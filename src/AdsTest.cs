/*
 * Static helpers that set up and show ads from AdController, AdColony and Unity Ads. Toggle_ads
 * alternates on Android between an AdMob interstitial on even level numbers and an AdController
 * interstitial on odd ones, using two PlayerPrefs flags. The two coroutines check once per frame
 * until their network reports a video ready, then show it. They only run when passed to
 * StartCoroutine, and MainMenuScene calls the matching Initialize methods first. The ID fields are
 * read when each call runs, so set them before initializing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class AdsTest  {
    public static string UnityAdsId="YOUR_UNITY_ADS_GAME_ID";
    public static string LeadboltIntertestialID = String.Empty;
    public static string LeatboltAudioAd =String.Empty;
    public static string LeatboltAlertID =String.Empty;
    public static string AppID=String.Empty;
    public static string Appversion = "1.0";
    public static string ZoneID = String.Empty;

    // Use this for initialization
    void Start () {

	}
    /// <summary>
    /// Sets the alert section ID with the display type and then loads. ShowLeadboltIntertestial
    /// follows the same two steps with its own section ID.
    /// </summary>
    public static void ShowAlertAd()
    {
        AdController.initAdWithSectionId(LeatboltAlertID, AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }
    public static void InitializeAdsColony()
    {
        // Registers only ZoneID, which is the same zone that DisplayColonyAds polls and shows.
        AdColony.Configure(Appversion, AppID, new string[] { ZoneID });
    }
    public static void InitializeUnityAds(bool testmode)
    {
        Advertisement.Initialize(UnityAdsId, testmode);
    }

    /// <summary>
    /// With both flags at 0, the next Toggle_ads call shows an ad whatever its parity.
    /// </summary>
    public static void ResetToggles()
    {
        PlayerPrefs.SetInt("togle_Leatbolt", 0);
        PlayerPrefs.SetInt("togle_Admob", 0);
    }

    /// <summary>
    /// Example: after level 4 shows AdMob, togle_Admob is 1, so a second even call is skipped until
    /// an odd call shows the other ad and clears it. Other platforms do nothing.
    /// </summary>
    public static void Toggle_ads(int levelnumber)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (levelnumber % 2 == 0)
            {
                if (PlayerPrefs.GetInt("togle_Admob") == 0)
                {
                    AdmobAd.Instance().LoadInterstitialAd(false);
                    PlayerPrefs.SetInt("togle_Admob", 1);
                    PlayerPrefs.SetInt("togle_Leatbolt", 0);
                    Debug.Log("Admob Called");
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("togle_Leatbolt") == 0)
                {
                    ShowLeadboltIntertestial();
                    PlayerPrefs.SetInt("togle_Leatbolt", 1);
                    PlayerPrefs.SetInt("togle_Admob", 0);
                    Debug.Log("LeatBolt Called");
                }
            }
        }
    }

    public static void ShowLeadboltIntertestial()
    {
        AdController.initAdWithSectionId(LeadboltIntertestialID, AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }
    public static void ShowLeadboltAudioAD()
    {
        AdController.initAdWithSectionId(LeatboltAudioAd, AdController.TYPE_AUDIO);
        AdController.loadAudioAd();
    }
    public static IEnumerator displayunityads()
    {
        // Has no timeout. If the network never becomes ready, the coroutine keeps yielding.
        while (!Advertisement.IsReady())
        {
            yield return null;
        }
        Advertisement.Show();
    }

    public static  IEnumerator DisplayColonyAds()
    {
        while (!AdColony.IsVideoAvailable(ZoneID))
        {
            yield return null;
        }
        AdColony.ShowVideoAd(ZoneID);
    }

  
}
