/*
 * Plays a cheer animation at each stored position in turn. Start copies this instance's list,
 * animator and transform into statics, so the static PlayCheer acts on the last instance started.
 * PlayCheer moves to position count, starting from 0 when not already playing, and fires the start
 * trigger. end advances count and plays the next position until the list is used up, then clears
 * play.
 */
using System.Collections.Generic;
using UnityEngine;

public class trigerAnim : MonoBehaviour {

	static bool play;
	public List<Vector3> position = new List<Vector3>();
	static List<Vector3> _position = new List<Vector3>();
	static Animator anim = null;
	static Transform _transform;
	static int count;
	// Use this for initialization
	void Start () {
		
		_position = position;
		anim = GetComponent<Animator> ();
		anim.SetTrigger ("start");
		_transform = transform;
	}

		// Update is called once per frame
	void Update () {
		
	}

	public static void PlayCheer()
	{

		if (!play) {
			count = 0;
			_transform.position = _position [count];
			anim.SetTrigger ("start");
			play = true;
		} else {
			_transform.position = _position [count];
			anim.SetTrigger ("start");
			play = true;
		}
	}

	void end(){
		count++;
		if (count < _position.Count) {
			PlayCheer ();

		} else {
			play = false;
		}
	}

}
