/*
 * Drives a set selector made of an arrow sprite and a number sprite. It plays idle or press clips,
 * shows or hides both sprites through alpha and swaps the number sprite by code. Each play and
 * number change calls Show first, so a hidden selector reappears.
 */
using UnityEngine;
using System.Collections;

public class GSSelectDown : MonoBehaviour
{
	public Animation anim;
	public UISprite arrowSprite, numSprite;

	public void PlayIdle()
	{
		Show();
		this.anim.Stop();
		this.anim.Play("SelectSetIdle");
	}
	public void PlayPress()
	{
		Show();
		this.anim.Stop();
		this.anim.Play("SelectSetPress");
		// After the press clip ends, idle starts by itself.
		this.anim.PlayQueued("SelectSetIdle");
	}
	private IEnumerator CRPlayIdleAfterDelay()
	{
		yield return new WaitForSeconds(0.2f);
		PlayIdle();
	}
	public void PlayIdleAfterDelay()
	{
		this.StartCoroutine(CRPlayIdleAfterDelay());
	}
	public void ChangeNumber(int num)
	{
		Show();
		// Only 1, 2, 3, 101 and 102 change the sprite; any other number just shows the selector
		// unchanged.
		if (num == 1)
		{
			this.numSprite.spriteName = "Set1";
		}
		else if (num == 2)
		{
			this.numSprite.spriteName = "Set2";
		}
		else if (num == 3)
		{
			this.numSprite.spriteName = "Set3";
		}
		else if (num == 101) 
		{
			this.numSprite.spriteName = "SetX1";
		}
		else if (num == 102) 
		{
			this.numSprite.spriteName = "SetX2";
		}
	}

	public void Show()
	{
		this.arrowSprite.alpha = 1;
		this.numSprite.alpha = 1;
	}

	public void Hide()
	{
		this.arrowSprite.alpha = 0;
		this.numSprite.alpha = 0;
	}
}
