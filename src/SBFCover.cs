using UnityEngine;

public class SBFCover : MonoBehaviour {
	public Animation coverTop;
	public Animation coverBelow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Plays the two cover halves' opening clips together.
	/// </summary>
	public void PlayOpenCover(){
		coverTop.Play("CoverTop");
		coverBelow.Play("CoverBelow");
	}
	/// <summary>
	/// Scale is restored to 1 so that a later open starts from the closed size.
	/// </summary>
	public void ResetScale(){
		coverTop.transform.localScale = new Vector3(1,1,1);
		coverBelow.transform.localScale = new Vector3(1,1,1);
	}
}
