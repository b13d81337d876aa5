using UnityEngine;

public class SBFBomb : MonoBehaviour {
	public SpriteRenderer bombSprite;
	public Animation bombAnim;
	public Transform rotationTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// The sprite is enabled before the grow clip plays, so the bomb is visible from the first
	/// frame.
	/// </summary>
	public void PlayGrow(){
		bombSprite.enabled = true;
		bombAnim.Play("BombGrow");
		SoundEffectPlayer.Instance.PlayOrchestralHit();
	}
}
