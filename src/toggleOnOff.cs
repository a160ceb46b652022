/*
 * Each ToggleClicked call flips both myToggle's active state and the accepted button's
 * interactable state.
 */
using UnityEngine;
using UnityEngine.UI;

public class toggleOnOff : MonoBehaviour {



	public bool isAgeToggle;

	public static bool isAgeToggled;
	public static bool isPrivacyToggled;
	public GameObject myToggle;
	public Button accepted;

	public void ToggleClicked(){

		myToggle.SetActive (!myToggle.activeSelf);


		accepted.interactable = !accepted.interactable;
	}

}
