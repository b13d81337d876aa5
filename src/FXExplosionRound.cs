/*
 * An empty component: Start and Update have no body, so it adds no behavior.
 */
using UnityEngine;

public class FXExplosionRound : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
}
