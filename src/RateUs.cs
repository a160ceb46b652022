/*
 * A UI button for the rate-us flow. A press is pointer down then up on the button, with a click
 * sound when sound is on, and is handled in the next Update. A normal button records isRated as 1
 * and opens the store page for GameId. A close button instead shows an interstitial when neither
 * RemoveAds nor UnlockAll is set, then loads scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class RateUs : MonoBehaviour,	IPointerDownHandler ,  IPointerUpHandler
{
	public string GameId = "";
	public bool isRateUsDialog;


	bool isClicked;
	bool isClickedUp;
	public bool isclose;

    void Start()
    {
        // isRated is created as 0 on first run; sceneEnd reads it to decide whether to offer the
        // dialog.
        if (!PlayerPrefs.HasKey("isRated"))
        {
            PlayerPrefs.SetInt("isRated", 0);
            PlayerPrefs.Save();
        }
    }


	void Update(){
		if (isClickedUp) {
			Clicked ();
		}
	}


	void Clicked(){
		isClickedUp = false;
		if (!isclose) {
			if (isRateUsDialog) {
				PlayerPrefs.SetInt ("isRated", 1);
				PlayerPrefs.Save ();
				Application.OpenURL ("market://details?id=" + GameId);
			}
			if (!isRateUsDialog) {
				PlayerPrefs.SetInt ("isRated", 1);
				PlayerPrefs.Save ();
				Application.OpenURL ("market://details?id=" + GameId);
			}
		} else {
			if (PlayerPrefs.GetInt ("RemoveAds") < 1 && PlayerPrefs.GetInt ("UnlockAll") < 1) {
				UtilityAds.ShowAds ();
			}
			SceneManager.LoadScene (2);
		}
	}

	public void OnPointerDown(PointerEventData pointerEventData){
		isClicked = true;
		if (AppController.isSound) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void OnPointerUp(PointerEventData pointerEventData){
		if (isClicked) {
			isClickedUp = true;
			isClicked = false;
		}
	}
}
