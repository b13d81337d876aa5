/*
 * Shows the AP reward markers for the selected game's difficulties, and hides the whole panel
 * outside AI matches. UpdateAPInformation reads the local player's clear records: each reward
 * marker stays visible only while its level is uncleared, and the challenge toggle appears only
 * once the challenge is cleared.
 */
using UnityEngine;

public class DifficultyPanel : MonoBehaviour
{
	public GameObject apRewardNormal, apRewardHard, apRewardPro, apRewardChallenge;
	public GameObject challengeToggle;
	
	public void Start()
	{
		if(MatchManager.isAi == false)
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void UpdateAPInformation(GameInfo selectedGame)
	{
		// A random banner has no single game to look up, so its reward markers and the challenge
		// toggle are all hidden.
		if(selectedGame.isRandomBanner == true)
		{
			apRewardNormal.SetActive(false);
			apRewardHard.SetActive(false);
			apRewardChallenge.SetActive(false);
			
			challengeToggle.SetActive(false);
		}
		else
		{
			if(PlayerData.Local.IsTrainingCleared(selectedGame.systemGameName, DifficultyLevel.Normal) == true)
			{
				apRewardNormal.SetActive(false);
			}
			else
			{
				apRewardNormal.SetActive(true);
			}
			
			if(PlayerData.Local.IsTrainingCleared(selectedGame.systemGameName, DifficultyLevel.Hard) == true)
			{
				apRewardHard.SetActive(false);
			}
			else
			{
				apRewardHard.SetActive(true);
			}
			
			if(PlayerData.Local.IsTrainingChallengeCleared(selectedGame.systemGameName) == true)
			{
				apRewardChallenge.SetActive(false);
				
				challengeToggle.SetActive(true);
			}
			else
			{
				apRewardChallenge.SetActive(true);
				
				challengeToggle.SetActive(false);
			}
		}
	}
}
