/*
 * Singleton that tags this camera as MainCamera, which Camera.main looks up, or as Untagged, and
 * switches its Camera component on or off.
 */
using UnityEngine;

public class GameUICamera : SingletonMonobehaviour<GameUICamera> {

	public void BecomeMainCamera() {
		tag = "MainCamera";
	}

	public void BecomeUntaggedCamera() {
		tag = "Untagged";
	}

	public void DisableCamera ()
	{
		GetComponent<Camera> ().enabled = false;
	}
	
	public void EnableCamera ()
	{
		GetComponent<Camera> ().enabled = true;
	}

}
