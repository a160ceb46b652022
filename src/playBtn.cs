/*
 * When this collider is clicked while DbEnabled.isDb is false, records isFirstTime as 1, starts
 * the door animation, shows Girl and hides the button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playBtn : MonoBehaviour {

	public GameObject door;
	public GameObject Girl;
	
	// Update is called once per frame
	void Update () {
		if (Utility.isClicked_2D (GetComponent<Collider2D> ()) && !DbEnabled.isDb) {
			PlayerPrefs.SetInt ("isFirstTime", 1);
			door.GetComponent<Animator> ().enabled = true;
			Girl.SetActive (true);
			gameObject.SetActive (false);

		}
	}
}
