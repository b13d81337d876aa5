/*
 * Deactivates the object in Awake when platform is set to iOS; the running platform is never
 * checked.
 */
using UnityEngine;

public class PlatformSetActive : MonoBehaviour {

	public Platform platform;

	// Use this for initialization
	void Awake () 
	{
		if(platform == Platform.iOS)
		{
			gameObject.SetActive(false);
		}
	}

	public enum Platform
	{
		iOS,
		Android
	}
}
