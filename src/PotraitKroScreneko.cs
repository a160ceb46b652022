/*
 * In Awake, forces landscape orientation, keeps the screen awake, caps the frame rate at 60 and
 * sets the main camera to a 16:9 aspect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PotraitKroScreneko : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Screen.orientation = ScreenOrientation.Landscape;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		Camera.main.aspect = 16f / 9f;
	}
}
