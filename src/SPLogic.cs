/*
 * Runs a race in which two players raise themselves by turning pulleys. UsePulley and
 * UsePulleyStep turn turning into height changes, never letting a player drop below baseHeight.
 * CheckWinPlayer compares a height with endHeight, and DeclarePlayerWin ends play, stops both
 * players and starts Finish, which plays effects, freezes every Animator and opens the result
 * screen. The static flags belowHaveFever and litBeforeYou are set through SPPlayer.Fever and
 * cleared in Start.
 */
using UnityEngine;
using System.Collections;

public class SPLogic : SingletonMonobehaviour<SPLogic>
{
	public enum LogicState
	{
		Tutorial,
		Play,
		Result
	}

	public SPPlayer playerAbove;
	public SPPlayer playerBelow;
  private SPPlayer playerWinner;

	public Animation cameraAnimation;

  /// <summary>
  /// These statics keep their values across scene loads, so Start clears them for each match.
  /// </summary>
  public static bool belowHaveFever = false;
  public static bool litBeforeYou;

	public float baseHeight = -4.7f;
	public float endHeight = -0.7f;
	float speedFactor = 0.0007f;

	public LogicState state = LogicState.Play;

	/// <summary>
	/// With the default values this is -0.7 - (-4.7) = 4.0.
	/// </summary>
	public float HeightGap {
		get {
			return endHeight - baseHeight;
		}
	}

	public void BeforeBegin ()
	{
		playerAbove.pulley.spinArrow.enabled = false;
		playerBelow.pulley.spinArrow.enabled = false;
	}

	public void Introduction ()
	{
		cameraAnimation.Play();
		playerAbove.Introduction();
		playerBelow.Introduction();
	}

	public void AfterBegin ()
	{
		// The upper pulley's arrow stays hidden against an AI; the lower one is always shown.
		if (!MatchManager.isAi) {
			playerAbove.pulley.spinArrow.enabled = true;
		}
    playerBelow.pulley.spinArrow.enabled = true;
	}

	// Use this for initialization
	void Start ()
	{
    belowHaveFever = false;
    litBeforeYou = false;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator Finish ()
	{
		if (playerWinner == playerBelow) {
      SoundEffectPlayer.Instance.PlaySunScore1();
      CharacterVoicePlayer.Instance.PlayAttackCritical(ActiveCharacters.IsLowerBomberjack);
    } else {
      SoundEffectPlayer.Instance.PlaySunScore2();
      CharacterVoicePlayer.Instance.PlayAttackCritical(ActiveCharacters.IsUpperBomberjack);
    }
    yield return new WaitForSeconds(3.0f);

    CameraControl.Instance.GameSet();

    // Every Animator in the scene is frozen at speed 0 before the final 2.3 s wait.
    Animator[] anims = FindObjectsOfType<Animator>();
    foreach (Animator iAnim in anims) {
      iAnim.speed = 0;
    }
    yield return new WaitForSeconds(2.3f);

    // The result gets 1 when the lower player won and 2 otherwise, and the flag is true only for a
    // lower-player win on Hard with litBeforeYou set.
    SceneTransitionManager.GoToResultScreen(
      playerWinner == playerBelow ? 1 : 2,
      playerWinner == playerBelow && litBeforeYou && MatchManager.DifficultyLevel == DifficultyLevel.Hard
    );
	}

	public bool CheckWinPlayer (SPPlayer player)
	{
		// Heights come from GetHeight, which is negated for a reversed player, so both players
		// count upward toward endHeight.
		if (player.GetHeight() >= endHeight) {
			return true;
		} else {
			return false;
		}
	}

	public void DeclarePlayerWin (SPPlayer player)
	{
    playerWinner = player;
		SPPlayer loser = player == playerAbove ? playerBelow : playerAbove;
		// An AI opponent's pulley is stopped only when the losing player is the reversed one.
		if (loser.isReverse && MatchManager.isAi) {
			loser.StopAI();
		}
		player.star.Shrink();
		loser.star.Stop();
		player.Ended();
		loser.Ended();
		loser.LoseSequence();
		state = LogicState.Result;
		StartCoroutine(Finish());
	}

	public void UsePulleyStep (SPPlayer player, float percent)
	{
		// A percent is a share of HeightGap: 25 gives 0.25 × 4.0 = 1.0.
		float diff = percent / 100f * HeightGap;

		float playerHeight = player.GetHeight();

		float appliedDiff = 0f;

		// Only the lower bound is clamped: at height -4.5 a diff of -0.5 would reach -5.0, so the
		// diff applied is -0.2, landing on -4.7. There is no upper clamp.
		if (playerHeight + diff < baseHeight) {
			appliedDiff = baseHeight - playerHeight;
		} else {
			appliedDiff = diff;
		}

		player.ChangeHeight(appliedDiff);

	}

	public void UsePulley (SPPlayer player, float degree)
	{
		// One degree gives 0.0007 of height, so a full 360-degree turn gives about 0.252.
		float diff = degree * speedFactor;

		float playerHeight = player.GetHeight();

		float appliedDiff = 0;

		if (playerHeight + diff < baseHeight) {
			appliedDiff = baseHeight - playerHeight;
		} else {
			appliedDiff = diff;
		}

		player.ChangeHeight(appliedDiff);
	}

	public bool IsInPlay ()
	{
		if (state != LogicState.Play) {
			return false;
		} else {
			return true;
		}
	}

	public void SetTutorialState ()
	{
		state = LogicState.Tutorial;
	}

	public void ResetStage ()
	{
		// The reversed upper player's world y is set to 4.7, which GetHeight reads as -4.7, so
		// both start at baseHeight.
		playerAbove.SetHeight(-baseHeight);
		playerBelow.SetHeight(baseHeight);
	}

	public void SetPlayState ()
	{
		state = LogicState.Play;
	}

    
}
