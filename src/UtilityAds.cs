/*
 * Static ad and screen helpers. ShowAds shows a cross-promotion interstitial, ShowRewardedVideo
 * asks the AdMob object for a rewarded video, and MobileSettings keeps the screen awake and sets
 * the orientation and camera aspect.
 */
using UnityEngine;
using UnityEngine.UI;
public class UtilityAds : MonoBehaviour {

	public static bool isRewardAd;
	public static bool showNoNet;
	public static bool AdMobShowed;

	public static void ShowAds()
	{
		CrossPromotion.cp.ShowInterstitial ();
	}
	public static void ShowRewardedVideo()
	{
		GameObject.Find ("AdMob").GetComponent<GoogleMobileAdsDemoScript>().ShowRewardBasedVideo ();
	}

	public static string potrait = "potrait", landscape = "landscape";


	public static void MobileSettings(string ScreenOrientationType)
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Any string other than potrait or landscape only sets the sleep timeout.
		if (ScreenOrientationType == potrait) 
		{
			Screen.orientation = ScreenOrientation.Portrait;
			Camera.main.aspect = 9f / 16f;
		}
		if (ScreenOrientationType == landscape) 
		{
			Screen.orientation = ScreenOrientation.Landscape;
			Camera.main.aspect = 16f/9f;
		}

	}

}
