/*
 * Keeps both players' scores. Setting either one rewrites every ScoreNumber display, and Start
 * does this once so the displays match the initial values. AHBomb reads the scores to pick its
 * launch direction.
 */
using UnityEngine;

public class ScoreManager : SingletonMonobehaviour<ScoreManager>
{
	private int scoreP1;
	private int scoreP2;

	[SerializeField]
	private ScoreNumber[] scoreNumberP1;
	[SerializeField]
	private ScoreNumber[] scoreNumberP2;

	public int ScoreP1 {
		get {
			return scoreP1;
		}
		set {
			scoreP1 = value;
			UpdateScoreNumber();
		}
	}

	public int ScoreP2 {
		get {
			return scoreP2;
		}
		set {
			scoreP2 = value;
			UpdateScoreNumber();
		}
	}

	public int ScoreSum {
		get {
			return ScoreP1 + ScoreP2;
		}
	}

	private void Start()
	{
		UpdateScoreNumber();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	private void UpdateScoreNumber()
	{
		foreach (var scoreNumber in scoreNumberP1) {
			scoreNumber.SetNumber(ScoreP1);
		}
		foreach (var scoreNumber in scoreNumberP2) {
			scoreNumber.SetNumber(ScoreP2);
		}
	}

	/// <summary>
	/// Both checks are inclusive: a limit of 5 is met by a score of exactly 5.
	/// </summary>
	public bool IsEitherPlayerEqualToOrOver(int score)
	{
		if (ScoreP1 >= score || ScoreP2 >= score)
		{
			return true;
		}

		return false;
	}

	public bool IsSumEqualToOrOver(int score)
	{
		if (ScoreP1 + ScoreP2 >= score)
		{
			return true;
		}

		return false;
	}

	// 0 p1 p2
	public int Judgment()
	{
		// A tie returns 0: 3–3 gives 0, 5–2 gives 1, and 2–5 gives 2.
		if (scoreP1 > scoreP2)
		{
			return 1;
		}

		if (scoreP2 > scoreP1)
		{
			return 2;
		}

		return 0;
	}
}
