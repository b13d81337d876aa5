/*
 * Starts all legacy animation clips on the object from a random time within each clip's length, so
 * copies don't move together.
 */
using UnityEngine;

public class BFSpotlight : MonoBehaviour {

    Animation a;

	// Use this for initialization
	void Start () {
        a = GetComponent<Animation>();
        Random();
	}

    public void Random()
    {
        if(a == null)
        {
            return;
        }

        foreach (AnimationState state in a)
        {
            state.time = UnityEngine.Random.Range(0, state.length);
        }
        a.Play();
    }
}
