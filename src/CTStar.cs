/*
 * Plays the object's default legacy animation clip when Bounce is called.
 */
using UnityEngine;

public class CTStar : MonoBehaviour {
    Animation ani;

	// Use this for initialization
	void Start () {
        ani = GetComponent<Animation>();
	}
	
	public void Bounce(){
        ani.Play();
    }
}
