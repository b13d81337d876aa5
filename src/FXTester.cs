using UnityEngine;

public class FXTester : MonoBehaviour {

	public FXAnimation effect;

	private Vector3 remember;

	// Use this for initialization
	void Start () {
		// Captured once, so each Z press replays the effect at its starting position even if it
		// has since moved.
		remember = effect.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Z)) {
			effect.Play (remember);
		}
		if (Input.GetKeyDown (KeyCode.X)) {
			effect.Stop ();
		}
	}
}
