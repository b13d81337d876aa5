/*
 * Destroys the object on the first frame its Animation is not playing.
 */
using UnityEngine;

public class DestroyWhenAnimationStop : MonoBehaviour {
	
	void Update () 
	{
		if (!GetComponent<Animation>().isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
