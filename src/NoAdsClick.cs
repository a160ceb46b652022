/*
 * A 2D-collider button, polled each frame through Utility.isClicked_2D, that requests the purchase
 * chosen by inappNumber from the InAppBtn on the OpenIAB object. It uses the same numbering as
 * InAppPurchased. Clicks are acted on only while RemoveAds is below 1.
 */
using UnityEngine;

public class NoAdsClick : MonoBehaviour {
	public int inappNumber;
	bool isClicked;
	bool isClickedUp;
	public bool isMM;
	public GameObject myparent;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Once RemoveAds is set, the parent is hidden and this animator stopped, and the scale is
		// put back to 1 in case the animation left it at another size.
		if (PlayerPrefs.GetInt ("RemoveAds") > 0) {
			if (myparent.activeInHierarchy) {
				myparent.SetActive (false);
				GetComponent<Animator> ().enabled = false;
				transform.localScale = new Vector3 (1f, 1f, 1f);
			}
		}

	

		if (Utility.isClicked_2D (GetComponent<Collider2D> ())) {
			if (PlayerPrefs.GetInt ("RemoveAds") < 1) {
				Clicked ();
			}
		}
		// Both flags must be set here; RemoveAds alone leaves the collider and animator enabled.
		if (PlayerPrefs.GetInt ("RemoveAds") > 0 && PlayerPrefs.GetInt ("UnlockAll") > 0) {
			gameObject.GetComponent<Collider2D> ().enabled = false;
			GetComponent<Animator> ().enabled = false;

		}
	}
	void Clicked(){


		switch (inappNumber) {
		case 0:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_100_coins");
			GetComponent<Animator> ().enabled = false;
			break;

		case 1:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_250_coins");
			GetComponent<Animator> ().enabled = false;
			break;

		case 2:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("unlock_all");
			GetComponent<Animator> ().enabled = false;
			break;
		case 3:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("remove_ads");
			break;
		default:
			break;
		}

	}
}
