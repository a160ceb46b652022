/*
 * Takes a screenshot when a single touch begins on this object's own 2D collider. Before the
 * capture it hides this sprite, the background and the two buttons so they stay out of the image.
 * Awake gets the current Android activity and a gallery helper object, restores the shot counter
 * from PlayerPrefs and creates the DCIM folder. Each capture builds the file name from the counter
 * (counter 3 gives screenShotName, then 3, then .png), then increments and saves the counter. A
 * coroutine waits two seconds, plays a sound if music is on, shows the hidden items again and asks
 * the helper to refresh the gallery for the new file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickCamera : MonoBehaviour {


	public GameObject homeBtn;
	public GameObject retryBtn;
	public GameObject bg;
	Vector3 touchPosition3;
	Vector2 touchPosition2;
	/// <summary>
	/// Set when a capture starts and cleared only by the coroutine, so touches during the
	/// two-second wait cannot start a second capture.
	/// </summary>
	bool detected;
	SpriteRenderer selfRenderer;
	int screenShotNumber = 0;
	string ssName;
	string screenShotName = "PrincessShoeBotique";
	AndroidJavaObject playerActivityContext;
	AndroidJavaObject gallery;
	// Use this for initialization
	void Awake () {
		selfRenderer = GetComponent<SpriteRenderer> ();


		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		gallery = new AndroidJavaObject ("com.garvavex.galleryupdate.GalleryUpdate");

		if (!PlayerPrefs.HasKey ("ScreenShot")) {
			PlayerPrefs.SetInt ("ScreenShot", screenShotNumber);
			PlayerPrefs.Save ();
		} else {
			screenShotNumber = PlayerPrefs.GetInt ("ScreenShot");
		}

		CreateFolder ();

	}
	void Update () {
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				touchPosition3 = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				touchPosition2 = new Vector2 (touchPosition3.x, touchPosition3.y);
				if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPosition2) && !detected) {
					detected = true;
					Buttons (false);
					ssName = screenShotName + screenShotNumber + ".png";
					ScreenCapture.CaptureScreenshot ("/../../../../DCIM/PrincessShoeBotique/" + ssName);
					GalleryUpdate ();
					screenShotNumber++;
					PlayerPrefs.SetInt ("ScreenShot", screenShotNumber);
					PlayerPrefs.Save ();



				}
			}
		}
	}


	void GalleryUpdate(){
		StartCoroutine (GalleryUpdateRoutine ());
	}

	IEnumerator GalleryUpdateRoutine(){
		yield return new WaitForSeconds (2f);
		if (AppController.isMusic) 
		{
			GetComponent<AudioSource> ().Play ();
		}

		Buttons (true);
		detected = false;
		gallery.CallStatic ("GalleryRefresh", playerActivityContext,Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique/" + ssName);
	}

	void CreateFolder(){
		if (System.IO.Directory.Exists (Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique")) {
			return;
		} else {
			System.IO.Directory.CreateDirectory (Application.persistentDataPath + "/../../../../DCIM/PrincessShoeBotique");
		}
	}

	void Buttons(bool show){
		selfRenderer.enabled = show;
		bg.GetComponent<SpriteRenderer>().enabled = show;
		homeBtn.SetActive(show);
		retryBtn.SetActive(show);
	}



}
