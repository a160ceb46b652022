using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash loader kept across scenes. Its static instance runs the load coroutine for every
/// LoadNextScene call.
/// </summary>
public class next : MonoBehaviour {

	public bool canshowLogs;
	public string mainMenuName = "01 menu";
	public static next splashInstance;
	public float splashTimer;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		splashInstance = this;
		AppController.PutOffLogs = canshowLogs;
		Invoke ("Fun", splashTimer);

	
	}

	void Fun(){
		
		LoadNextScene (mainMenuName);
	}

	/// <summary>
	/// Needs splashInstance set by Start and a GameObject named "Canvas" in the current scene. The
	/// Fadein prefab is loaded from Resources and centred on it.
	/// </summary>
	public static void LoadNextScene(string name){
		object[] parms = new object[1] { name};


		GameObject fadeIn = (GameObject)Instantiate (Resources.Load ("Fadein"));
		fadeIn.transform.SetParent (GameObject.Find ("Canvas").transform);
		fadeIn.transform.localPosition = Vector3.zero;
		// Started by name, so the scene name travels in an object array. It runs on
		// splashInstance, which survives the scene change.
		splashInstance.StartCoroutine ("LoadYourAsyncScene",parms);
	}

	IEnumerator LoadYourAsyncScene(object[] parms) {

		string name = parms [0].ToString ();
		// The Application loads the Scene in the background as the current Scene runs.
		// This is particularly good for creating loading screens.

		AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
		// The splash sprite is hidden only after the new scene has fully loaded.
		this.GetComponent<SpriteRenderer>().enabled = false;

	}
}
