/*
 * Shows and flips the global AppController.isMusic flag, playing or stopping its own AudioSource
 * to match. Awake sets the sprite and audio from the current flag, so a choice made in an earlier
 * scene carries over. Each click polled in Update inverts the flag and swaps the sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Music ON/OFF
public class btnMusicClick : MonoBehaviour {
	public Sprite On, Off;
	SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		if (AppController.isMusic) {
			spriteRenderer.sprite = On;
			GetComponent<AudioSource> ().Play ();
		} else {
			spriteRenderer.sprite = Off;
			GetComponent<AudioSource> ().Stop ();
		}
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Utility.isClicked_2D (GetComponent<Collider2D> ())) {
			if (AppController.isMusic) {
				spriteRenderer.sprite = Off;
				AppController.isMusic = false;
				GetComponent<AudioSource> ().Stop ();
			} 
			else {
				spriteRenderer.sprite = On;
				AppController.isMusic = true;
				GetComponent<AudioSource> ().Play ();
			}	
		}
	}
}
