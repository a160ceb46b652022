using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitAPP : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The back key quits, except while a cross-promotion interstitial is showing.
			if (!CrossPromotion.cp.InterstitialShowing ())
				Application.Quit ();
		}
	}
}
