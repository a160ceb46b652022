using UnityEngine;

public class NextItemTime : MonoBehaviour {
	public float timeUp;
	float t;
	public GameObject myNextAnim;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
		// After timeUp seconds this object hands off to myNextAnim and turns itself off. t is
		// never reset, so if enabled again it hands off on its first Update.
		if (t > timeUp) {
			myNextAnim.SetActive (true);
			gameObject.SetActive (false);
		}
	}
}
