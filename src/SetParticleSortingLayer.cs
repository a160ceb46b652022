/*
 * At start, puts this object's renderer on the named sorting layer with the given order, so the
 * particles draw in that layer.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {
	public string sortingLayerName;
	public int sortOrder;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Renderer> ().sortingLayerName = sortingLayerName;
		GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = sortOrder;
	}
}
