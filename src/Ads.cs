/*
 * On start, shows one interstitial when noAds isn't 1 and AdShown is 1, trying AppLovin, then
 * Unity Ads, then AdMob; the first two set AdShown to 2, so this check fails until AdShown becomes
 * 1 again.
 */
using UnityEngine;

public class Ads : MonoBehaviour {

	void Start () 
    {
        if (PlayerPrefs.GetInt("noAds") != 1 && PlayerPrefs.GetInt("AdShown") == 1)
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                PlayerPrefs.SetInt("AdShown", 2);
                AppLovin.ShowInterstitial();
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                PlayerPrefs.SetInt("AdShown", 2);
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else
            {
                // AdShown stays 1 on this path, and a new AppLovin preload is requested for a
                // later attempt.
                AndroidAdMobController.instance.ShowInterstitialAd();
                AppLovin.PreloadInterstitial();
            }
        }
	}
}
