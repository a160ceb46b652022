/*
 * A UI button that requests one in-app purchase through the InAppBtn on the object named OpenIAB,
 * chosen by inappNumber: 0 and 1 are the coin packs, 2 is unlock-all and 3 is remove-ads. A press
 * counts only when pointer down is followed by pointer up on this button, and the purchase call
 * runs on the next Update. With isMM set, the button hides itself once RemoveAds is above 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class InAppPurchased : MonoBehaviour,IPointerDownHandler ,IPointerUpHandler{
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
		if (isMM) {
			if (gameObject.activeInHierarchy) {
				if (PlayerPrefs.GetInt ("RemoveAds") > 0) {
					gameObject.SetActive (false);

				}
			}
		}
	
		if (isClickedUp) {
			isClickedUp = false;

			Clicked ();
		}
}
	void Clicked(){
		switch (inappNumber) {
	
		case 0:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_100_coins");
			// Cases 0 to 2 also set the parent's Show animator bool to false; the remove-ads case
			// leaves the parent as it is.
			myparent.GetComponent<Animator> ().SetBool ("Show", false);
			break;

		case 1:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_250_coins");
			myparent.GetComponent<Animator> ().SetBool ("Show", false);
			break;

		case 2:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("unlock_all");
			myparent.GetComponent<Animator> ().SetBool ("Show", false);
			break;

		case 3:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("remove_ads");
			break;

		default:
			break;
		}

	}

	public void OnPointerDown (PointerEventData pointerEventData){
		isClicked = true;
		if (AppController.isSound) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void OnPointerUp (PointerEventData pointerEventData){
		if (isClicked) {
			isClickedUp = true;
			isClicked = false;
		}
	}
}
