/*
 * Plays the AudioSource of the first PBSwingSound found in the scene.
 */
using UnityEngine;

public class PBSwingSound : MonoBehaviour
{
	public static void Play ()
	{
		PBSwingSound instance = (PBSwingSound)FindObjectOfType(typeof(PBSwingSound));
		instance.GetComponent<AudioSource>().Play();

	}
}
