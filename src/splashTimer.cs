/*
 * After ChangeScene sets splashTime, waits just over one second, copies isFirstTime into
 * showRateUs (0 stays 0, 1 stays 1; other values leave it unchanged) and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashTimer : MonoBehaviour {
	float t;
	bool splashTime;



	// Update is called once per frame
	void Update () {
		if (splashTime) {
			t += Time.deltaTime;
			if (t > 1) {
				t = 0;

				if (PlayerPrefs.GetInt ("isFirstTime") == 0) {
					PlayerPrefs.SetInt ("showRateUs", 0);
				}
				if (PlayerPrefs.GetInt ("isFirstTime") == 1) {
					PlayerPrefs.SetInt ("showRateUs", 1);
				}
				SceneManager.LoadScene (1);
			}

		}
	}
	void ChangeScene(){
		splashTime = true;
	}
}
