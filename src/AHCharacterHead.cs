/*
 * Head the bomb collides with; AHBomb calls GrowHead on each counted hit, and SetCollider needs
 * Start to have cached the collider.
 */
using UnityEngine;

public class AHCharacterHead : MonoBehaviour
{
	public Animation headAnimation;
	public AHPlayer player;

	CircleCollider2D cCollider;

	public SpriteRenderer headSprite;

	public void Start()
	{
		cCollider = GetComponent<CircleCollider2D>();
	}

	public void GrowHead()
	{
		headAnimation.Play();
	}

	public void SetCollider(bool enable)
	{
		cCollider.enabled = enable;
	}
}
