using UnityEngine;

public class RunningIcon : MonoBehaviour {
	
	public Animation anim;
	
	public SpriteRenderer sr;
	
	public UIAnchor centerAnchor;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Needs a clip named "ShrinkIcon" on anim.
	/// </summary>
	public void Shrink () {
		anim.Play("ShrinkIcon");
	}
}
