/*
 * Holds one game banner sprite and its GameInfo, plus like and coming-soon overlays drawn just
 * above it. SetBanner or SetRandomBanner fixes the sprite, depth, position and scale. The Show
 * methods read the banner's current sorting order, so they must run after the depth is set to stay
 * on top.
 */
using UnityEngine;

public class GSGameBanner : MonoBehaviour
{
	public SpriteRenderer sprite;
	public Animation anim;

	public SpriteRenderer facebookLike;
	public Animation facebookLikeAnim;
	public SpriteRenderer comingSoon;

	[HideInInspector]
	public GameInfo gameInfo;

	void Start()
	{
	}

	void Update()
	{

	}

	public void ShowFacebookLike()
	{
		facebookLike.enabled = true;
		facebookLike.sortingOrder = sprite.sortingOrder + 1;

		// Stopping first makes the like animation restart from its beginning even if it is already
		// playing.
		facebookLikeAnim.Stop();
		facebookLikeAnim.Play();
	}

	public void HideFacebookLike()
	{
		facebookLike.enabled = false;
	}

	public void ShowComingSoon()
	{
		comingSoon.enabled = true;
		comingSoon.sortingOrder = sprite.sortingOrder + 1;
	}

	public void HideComingSoon()
	{
		comingSoon.enabled = false;
	}

	public void SetRandomBanner(Sprite randomSprite, int depth, Vector3 pos, Vector3 scale)
	{
		// Builds a GameInfo from the given sprite and displays that info's icon.
		GameInfo info = GameInfo.GetRandomGameInfo(randomSprite);
		this.gameInfo = info;

		this.sprite.sprite = info.gameIcon;
		this.sprite.sortingOrder = depth;
		this.transform.position = pos;
		this.transform.localScale = scale;
	}

	public void SetBanner(GameInfo gameInfo, int depth, Vector3 pos, Vector3 scale)
	{
		this.gameInfo = gameInfo;
		
		this.sprite.sprite = gameInfo.gameIcon;
		this.sprite.sortingOrder = depth;
		this.transform.position = pos;
		this.transform.localScale = scale;
	}
}
