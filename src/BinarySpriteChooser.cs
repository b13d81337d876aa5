/*
 * Swaps the SpriteRenderer on this object between two assigned sprites whenever another component
 * calls one of its two public setters.
 */
using UnityEngine;

public class BinarySpriteChooser : MonoBehaviour 
{
	public Sprite firstSprite;
	public Sprite secondSprite;
	
	SpriteRenderer spriteRenderer;
	
	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public void SetFirstSprite()
	{
		spriteRenderer.sprite = firstSprite;
	}
	
	public void SetSecondSprite()
	{
		spriteRenderer.sprite = secondSprite;
	}
}
