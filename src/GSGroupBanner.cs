using UnityEngine;

/// <summary>
/// Holds the move-bounce animation for the group of banners; it has no behaviour of its own.
/// </summary>
public class GSGroupBanner : MonoBehaviour
{
	public Animation moveBounceUpAnim;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
