// Stand-ins for the ad services (not to be had here): they show no ad, they say what they were asked.
using UnityEngine;

public static class AppLovin
{
    private static bool preloaded;

    public static void InitializeSdk() => Debug.Log("AppLovin initialised");

    public static void PreloadInterstitial()
    {
        preloaded = true;
        Debug.Log("AppLovin interstitial preloaded");
    }

    // True once preloaded and not yet shown.
    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        preloaded = false;
        Debug.Log("AppLovin interstitial shown");
    }
}

public class AndroidAdMobController
{
    public static readonly AndroidAdMobController instance = new AndroidAdMobController();

    public void ShowInterstitialAd() => Debug.Log("AdMob interstitial shown");
}

public class OneAudienceUnity : MonoBehaviour
{
    public void init(string appKey) => Debug.Log("OneAudience initialised with " + appKey);
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool loaded;

        // Nothing here loads an ad but a test's own call.
        public static void Load()
        {
            loaded = true;
        }

        public static bool IsReady() => loaded;

        public static void Show()
        {
            loaded = false;
            Debug.Log("Unity ad shown");
        }
    }
}
