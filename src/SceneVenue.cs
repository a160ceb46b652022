/*
 * On disable, copies isVegetableScene into the static isVeg, recording which kind of scene was
 * last left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneVenue : MonoBehaviour
{
	public static bool isVeg;
	public bool isVegetableScene;


	void OnDisable ()
	{
		if (isVegetableScene) {
			isVeg = true;
		} else {
			isVeg = false;
		}
	}

}
