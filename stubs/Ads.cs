// Stand-ins for the ad SDKs (Unity Ads, AdColony, AdMob, Leadbolt's AdController): not the services,
// each call only prints one line; no ad is ever paid or rewarded here.
using System;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("Unity Ads: Initialize " + gameId);
        }

        /// <summary>
        /// True right after Initialize; in Unity Ads, readiness comes only once an ad has loaded.
        /// </summary>
        public static bool IsReady() => initialized;
        public static void Show() => Console.WriteLine("Unity Ads: Show");
    }
}

public static class AdColony
{
    static string[] zones = new string[0];

    public static void Configure(string version, string appId, params string[] zoneIds)
    {
        zones = zoneIds;
        Console.WriteLine("AdColony: Configure " + version);
    }

    /// <summary>
    /// Any configured zone has a video here; AdColony reports one only once it has loaded.
    /// </summary>
    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);
    public static void ShowVideoAd(string zoneId) => Console.WriteLine("AdColony: ShowVideoAd " + zoneId);
}

public class AdmobAd
{
    static AdmobAd instance = new AdmobAd();
    public enum BannerAdType { Standard }
    public enum AdLayout { Bottom }
    public static AdmobAd Instance() => instance;
    public void LoadBannerAd(BannerAdType type, AdLayout layout) => Console.WriteLine($"AdMob: LoadBannerAd {type} {layout}");
    public void ShowBannerAd() => Console.WriteLine("AdMob: ShowBannerAd");
    public void HideBannerAd() => Console.WriteLine("AdMob: HideBannerAd");
    public void LoadInterstitialAd(bool testMode) => Console.WriteLine("AdMob: LoadInterstitialAd");
    public void ShowInterstitialAd() => Console.WriteLine("AdMob: ShowInterstitialAd");
}

public static class AdController
{
    public const string TYPE_DISPLAY = "display";
    public const string TYPE_AUDIO = "audio";
    public static void initAdWithSectionId(string sectionId, string type) => Console.WriteLine($"Leadbolt: initAdWithSectionId {sectionId} {type}");
    public static void loadAd() => Console.WriteLine("Leadbolt: loadAd");
    public static void loadAudioAd() => Console.WriteLine("Leadbolt: loadAudioAd");
}
