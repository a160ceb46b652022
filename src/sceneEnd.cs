/*
 * On click, loads nextScene, first showing an interstitial when RemoveAds is below 1, allowAd is
 * false and nextScene is 2. With rateusDB assigned, while isRated and showRateUs are both below 1,
 * the static mycount rises on each load. The fifth click (mycount 4, so above 3) opens the dialog
 * instead and resets the count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class sceneEnd : MonoBehaviour
{
	public int nextScene;
	public bool allowAd;
	public bool isRateDb;
	public GameObject rateusDB;
	public static int mycount;

	// Update is called once per frame
	void Update ()
	{
		if (Utility.isClicked_2D (GetComponent<Collider2D> ())) {
			if (!rateusDB) {
				if (PlayerPrefs.GetInt ("RemoveAds") < 1) {
					if (!allowAd && nextScene == 2) {
						UtilityAds.ShowAds ();
					}
				}
				SceneManager.LoadScene (nextScene);
			} else {
				
				if (PlayerPrefs.GetInt ("isRated") < 1 && PlayerPrefs.GetInt ("showRateUs") < 1 && mycount > 3) {
					rateusDB.SetActive (true);
					mycount = 0;
				} else {
					if (PlayerPrefs.GetInt ("isRated") < 1) {
						mycount++;
					}
					if (PlayerPrefs.GetInt ("RemoveAds") < 1) {
						if (!allowAd && nextScene == 2) {
							UtilityAds.ShowAds ();
						}
					}
					SceneManager.LoadScene (nextScene);
				}
			}
		}
	}
}
