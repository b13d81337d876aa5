/*
 * Puts this object's renderer on the sorting layer named layerName in Awake.
 */
using UnityEngine;

public class ParticleSystemSortingLayer : MonoBehaviour {

	public string layerName;
	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().sortingLayerName = layerName;
	}
}
