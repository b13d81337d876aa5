/*
 * Opens the Game Center leaderboards or achievements screen when called.
 */
using UnityEngine;

public class GCButton : MonoBehaviour
{
	public void ShowLeaderboard()
	{
		GameCenter.OpenLeaderboards();
	}
	public void ShowAchievements()
	{
		GameCenter.OpenAchievements();
	}
}
