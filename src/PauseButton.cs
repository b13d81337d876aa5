/*
 * Renders the pause button and implements its two-tap confirm. A first Click shows the "again"
 * sprite and arms the button, and a second Click before the timeout returns true so the caller
 * pauses. Each frame, Update recolors the three parts and disarms the button after againTiming
 * seconds. The colors come from PauseScreen's fixed colors, or, with the game theme on, from the
 * current game or from the GameInfo found by scene name. Display shows or hides every part and
 * always disarms.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	public UISprite outer;
	public UISprite inner;
	public UISprite sign;
	public UISprite again;
	public Animation pauseAnim;

	/// <summary>
	/// 0 means idle and 1 means armed after a first tap.
	/// </summary>
	int status=0;
	
	float againTiming=0.5f;
	/// <summary>
	/// Reset to 0 by Click before it is ever compared, so its initial value has no effect.
	/// </summary>
	float rtAgain=999;

	GameInfo infoFromSceneName;

	void Start()
	{
		again.alpha=0;
		
		if (MatchManager.CurrentGame==null
		    && PauseScreen.Instance.useGameTheme)
		{
			// Looked up only when no game is current; the last branch of Update reads it.
			infoFromSceneName=GameInfoList.Instance.GetInfoWithName(Application.loadedLevelName);
		}
	}

	void Update()
	{
		if (!PauseScreen.Instance.useGameTheme)
		{
			if (outer!=null)
			{
				outer.color=PauseScreen.Instance.pauseOuterColor;
			}
			if (inner!=null)
			{
				inner.color=PauseScreen.Instance.pauseInnerColor;
			}
			if (sign!=null)
			{
				sign.color=PauseScreen.Instance.pauseSignColor;
			}
		}
		else if (MatchManager.CurrentGame!=null)
		{
			Color signColor=MatchManager.CurrentGame.primaryColor;
			Color innerColor=MatchManager.CurrentGame.secondaryColor;
			Color outerColor=MatchManager.CurrentGame.tertiaryColor;
			
			if (outer!=null)
			{
				outer.color=outerColor;
			}
			if (inner!=null)
			{
				inner.color=innerColor;
			}
			if (sign!=null)
			{
				sign.color=signColor;
			}
		}
		else
		{
			Color signColor=infoFromSceneName.primaryColor;
			Color innerColor=infoFromSceneName.secondaryColor;
			Color outerColor=infoFromSceneName.tertiaryColor;
			
			if (outer!=null)
			{
				outer.color=outerColor;
			}
			if (inner!=null)
			{
				inner.color=innerColor;
			}
			if (sign!=null)
			{
				sign.color=signColor;
			}
		}
		
		if (sign != null)
		{
			sign.spriteName = PauseScreen.Instance.pauseSignSpriteName;
			sign.MakePixelPerfect();
		}
		
		if (status == 1)
		{
			// Grows by scaled frame time, so while Time.timeScale is 0 the armed state never times
			// out.
			rtAgain += Time.deltaTime;
			
			if (rtAgain > againTiming)
			{
				status = 0;

				again.alpha = 0;
			}
		}
	}

	public bool Click()
	{
		pauseAnim.Play();
		SoundEffectPlayer.Instance.PlayClick();
		
		// In one-click mode every Click confirms at once.
		if (status == 1 || PauseScreen.Instance.isPauseOneClick)
		{
			return true;
		}
		
		if (status == 0)
		{
			status = 1;
			rtAgain = 0;
			
			again.alpha = 1;
		}
		
		return false;
	}
	
	public void Display(bool show)
	{
		if (!show)
		{
			again.gameObject.SetActive(false);
			outer.gameObject.SetActive(false);
			inner.gameObject.SetActive(false);
			sign.gameObject.SetActive(false);

			status = 0;
		}
		else
		{
			again.alpha=0;
			outer.alpha=1;
			inner.alpha=1;
			sign.alpha=1;
			
			again.gameObject.SetActive(true);
			outer.gameObject.SetActive(true);
			inner.gameObject.SetActive(true);
			sign.gameObject.SetActive(true);
			status = 0;
		}
	}
}
