using UnityEngine;
using UnityEngine.SceneManagement;

//Music ON/OFF
public class btnMusicClick : MonoBehaviour {
	public Sprite On, Off;
	SpriteRenderer sprendrer;
	// Use this for initialization
	void Awake () {
		sprendrer = GetComponent<SpriteRenderer> ();
		if (AppController.isMusic) {
			sprendrer.sprite = On;
			GetComponent<AudioSource> ().Play ();
		} else {
			sprendrer.sprite = Off;
			GetComponent<AudioSource> ().Stop ();
		}
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Each click flips the shared flag. ClickCamera also reads it before playing its sound.
		if (Utility.isClicked_2D (GetComponent<Collider2D> ())) {
			if (AppController.isMusic) {
				sprendrer.sprite = Off;
				AppController.isMusic = false;
				GetComponent<AudioSource> ().Stop ();
			} 
			else {
				sprendrer.sprite = On;
				AppController.isMusic = true;
				GetComponent<AudioSource> ().Play ();
			}	
		}
	}
}
