/*
 * On start, flags an ad as due with AdShown, starts AppLovin, preloads an interstitial and
 * initialises OneAudience.
 */
using UnityEngine;

public class AdInit : MonoBehaviour {

	void Start () 
    {
        PlayerPrefs.SetInt("AdShown", 1);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        OneAudienceUnity oneAudience = GameObject.Find("OneAudience").GetComponent<OneAudienceUnity>();
        oneAudience.init("YOUR_ONEAUDIENCE_APP_KEY");
    }

}
