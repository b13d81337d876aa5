/*
 * Turns a touch that begins inside touchArea, as seen through pauseCamera, into a pause request
 * through the linked PauseButton. The reversed instance is hidden and ignored while
 * MatchManager.isAi is set.
 */
using UnityEngine;

public class PSPauseArea : MonoBehaviour
{
	public Camera pauseCamera;
	public SpriteRenderer touchArea;
	public bool isReverse;
	public PauseButton pauseButton;

	void Start()
	{
		if (isReverse && MatchManager.isAi)
		{
			pauseButton.gameObject.SetActive(false);
		}
	}
	
	void Update() 
	{
		if (isReverse && MatchManager.isAi)
		{
			return;
		}
		
		if (PauseScreen.Instance.CanPause 
		    && !PauseScreen.Instance.IsPause)
		{
			// Only the first qualifying touch is handled each frame; the break keeps a second
			// touch from clicking again.
			foreach (Touch touch in Input.touches)
			{
				if (InputUtility.IsScreenPositionInSprite(touch.position, touchArea, pauseCamera)
				    && touch.phase == TouchPhase.Began)
				{
					if (TutorialModule.Instance != null)
					{
						TutorialModule.Instance.FlagClickPauseButton(isReverse);	
					}
					
					// Click returns true only on a confirming second tap or in one-click mode, so
					// a first tap only arms the button.
					if (pauseButton.Click())
					{
						PauseScreen.Instance.Pause(isReverse);
					}
					
					break;
				}
			}
		}
	}
	
	public void Display(bool show)
	{
		pauseButton.Display(show);
	}
}
