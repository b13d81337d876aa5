/*
 * Runs the match state for the flipper game. The state moves from Start to Playing on the first
 * Update, and flipper input is accepted only while Playing. Once either score reaches 40, Flash
 * drops the state to Prepare, calls the camera's game-set effect and then opens the result screen.
 */
using UnityEngine;
using System.Collections;

/*
	ロジック
  勝負開始からのロジック
  ゲームセットの後はシーン遷移を呼ぶ。
*/

public class PILogic : SingletonMonobehaviour<PILogic>
{
	public PILogicState state;
	

	// logic
	public PIPlayer playerAbove;
	public PIPlayer playerBelow;

	void Start ()
	{
		StartGameRoutine();
	}

	void Update ()
	{
		// StartGameRoutine sets Start; the next frame turns it into Playing, so input is live one
		// frame after the match starts.
		if (state == PILogicState.Start) {
			state = PILogicState.Playing;
		} else if (state == PILogicState.Playing) {
			// Flash runs StopGameRoutine before its first yield, so the state leaves Playing
			// inside this call and the coroutine starts only once.
			if (ScoreManager.Instance.IsEitherPlayerEqualToOrOver(40)) {
				StartCoroutine(Flash());
			}
		}
	}

	/* start process */

	public void StartGameRoutine ()
	{
		state = PILogicState.Start;
	}

	/* pause process */

	public void StopGameRoutine ()
	{
		state = PILogicState.Prepare;
	}

	/* flipper control process */

	public void TouchAboveLeft ()
	{
		// Each touch and release handler is ignored unless the match is Playing and that player is
		// Normal; a release dropped this way leaves the flipper's touch flag set.
		if (state == PILogicState.Playing && playerAbove.state == PIPlayerState.Normal) {
			playerAbove.FlipperLeftTouch();
		}
	}

	public void ReleaseAboveLeft ()
	{
		if (state == PILogicState.Playing && playerAbove.state == PIPlayerState.Normal) {
			playerAbove.FlipperLeftRelease();
		}
	}

	public void TouchAboveRight ()
	{
		if (state == PILogicState.Playing && playerAbove.state == PIPlayerState.Normal) {
			playerAbove.FlipperRightTouch();
		}
	}

	public void ReleaseAboveRight ()
	{
		if (state == PILogicState.Playing && playerAbove.state == PIPlayerState.Normal) {
			playerAbove.FlipperRightRelease();
		}
	}

	public void TouchBelowLeft ()
	{
		if (state == PILogicState.Playing && playerBelow.state == PIPlayerState.Normal) {
			playerBelow.FlipperLeftTouch();
		}
	}

	public void ReleaseBelowLeft ()
	{
		if (state == PILogicState.Playing && playerBelow.state == PIPlayerState.Normal) {
			playerBelow.FlipperLeftRelease();
		}
	}

	public void TouchBelowRight ()
	{
		if (state == PILogicState.Playing && playerBelow.state == PIPlayerState.Normal) {
			playerBelow.FlipperRightTouch();
		}
	}

	public void ReleaseBelowRight ()
	{
		if (state == PILogicState.Playing && playerBelow.state == PIPlayerState.Normal) {
			playerBelow.FlipperRightRelease();
		}
	}

	IEnumerator Flash ()
	{
		StopGameRoutine();

		// The game-set effect comes 1.25 s after the state change, and the scene changes 2 s after
		// that.
		yield return new WaitForSeconds(1.25f);
		CameraControl.Instance.GameSet();
		yield return new WaitForSeconds(2.0f);
		SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1, ScoreManager.Instance.ScoreP2, ScoreManager.Instance.Judgment(), false);
	}
}
