/*
 * Returns to mode select. Outside AI matches it first shows a warning panel; otherwise it locks
 * the button, blocks input and fades the music for one second before the scene change.
 */
using UnityEngine;
using System.Collections;

public class BackToModeSelect : MonoBehaviour
{
	public V2Panel warningPanel;
	public UnityEngine.UI.Button button;

	public void Back()
	{
		if(MatchManager.isAi == false)
		{
			warningPanel.ShowPanel();
		}
		else
		{
			this.BackToModeSelectForReal();
		}
	}

	public void BackToModeSelectForReal()
	{
		// Locking the button keeps repeated clicks from starting a second transition coroutine.
		button.interactable = false;
		StartCoroutine(BackRoutine());
	}
	
	IEnumerator BackRoutine()
	{
		InputUtility.DisableInput();
		
		MusicPlayer.Instance.FadeOut();
		
		yield return new WaitForSeconds(1f);
		
		InputUtility.EnableInput();
		
		SceneTransitionManager.ToModeSelectWithMusic();
	}
}
