using UnityEngine;

public class GIGameBanner : MonoBehaviour
{
	public SpriteRenderer sprite;
	public Animation anim;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Needs an animation clip named "Grow" on anim.
	/// </summary>
	public void PlayGrow()
	{
		anim.Play("Grow");
	}

	public void PlayOut()
	{
		anim.Play("Out");
	}

}
