// Stand-in for GoogleMobileAdsDemoScript, the AdMob plug-in's script on the "AdMob" object. The
// ad service is not rebuilt: there is no ad network, so no ad ever loads; each call logs and
// records what was asked.
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public class InterstitialAd
    {
        public bool IsLoaded()
        {
            return false;
        }
    }

    public static GoogleMobileAdsDemoScript adMob;
    public InterstitialAd interstitial = new InterstitialAd();
    public List<string> asked = new List<string>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        adMob = this;
    }

    void Ask(string call)
    {
        Debug.Log("AdMob: " + call);
        asked.Add(call);
    }

    public void ShowInterstitial() { Ask("ShowInterstitial"); }
    public void RequestInterstitial() { Ask("RequestInterstitial"); }
    public void HideAdmobBanner() { Ask("HideAdmobBanner"); }
    public void ShowAdmobBanner() { Ask("ShowAdmobBanner"); }
    public void ShowRewardBasedVideo() { Ask("ShowRewardBasedVideo"); }
}
