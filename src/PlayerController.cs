/*
 * Swaps a moving character for its arrived version when splineM.myObj becomes true. Without a
 * door, the swap happens at once and myObj is reset. With a door, the door animator's ok bool is
 * set; two seconds later the swap happens, ok is cleared and myObj is reset. nextPlayer is
 * switched on only when isOtherAvailable is set.
 */
using UnityEngine;
using SWS;
public class PlayerController : MonoBehaviour {

	public splineMove splineM;
	public GameObject myPLayer,Player,nextPlayer;
	public bool isDoor;
	public bool isOtherAvailable;
	public GameObject door;
	float t;
	bool doorOpened;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (splineM.myObj) {
			if (!isDoor) {
				myPLayer.SetActive (true);
				Player.SetActive (false);
				splineM.myObj = false;
				if (isOtherAvailable) {
					nextPlayer.SetActive (true);
				}
			}
			if (isDoor) {
				door.GetComponent<Animator> ().SetBool ("ok", true);
				doorOpened = true;

			}
		}
		if (doorOpened) {
			t += Time.deltaTime;
			if (t > 2) {
				t = 0;
				doorOpened = false;
				myPLayer.SetActive (true);
				if (isOtherAvailable) {
					nextPlayer.SetActive (true);
				}
				Player.SetActive (false);
				door.GetComponent<Animator> ().SetBool ("ok", false);
				splineM.myObj = false;
			}
		}
	}
}
