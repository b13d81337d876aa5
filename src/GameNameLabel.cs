/*
 * Shows a new game name by hiding its objects, writing the name into each label, waiting, then
 * reactivating the objects and playing their appear clips. While MatchManager.isAi is true, each
 * loop stops after its first element.
 */
using UnityEngine;
using System.Collections;

public class GameNameLabel : MonoBehaviour 
{
	public GameObject[] gameObjects;
	public Animation[] appearAnimations;
	public UILabel[] nguiTexts;

	public void Disappear()
	{
		foreach (GameObject go in this.gameObjects)
		{
			go.SetActive(false);
			if (MatchManager.isAi) break;
		}
	}

	public void AppearAfterWait(string newName, float waitTime)
	{
		// Cancels any earlier appear routine so only the latest name shows.
		this.StopAllCoroutines();
		this.StartCoroutine(this.AppearRoutine(newName, waitTime));
	}

	private IEnumerator AppearRoutine(string newName, float waitTime)
	{
		Disappear();

		foreach (var uil in this.nguiTexts)
		{
			uil.text = newName;
			if (MatchManager.isAi) break;
		}

		yield return new WaitForSeconds(waitTime);

		foreach (GameObject go in this.gameObjects)
		{
			go.SetActive(true);
			if (MatchManager.isAi) break;
		}

		foreach (Animation anim in this.appearAnimations)
		{
			anim.Play();
			if (MatchManager.isAi) break;
		}
	}
}
