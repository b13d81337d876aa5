/*
 * Runs the match result screen. ResultRoutine opens the black bars, runs both characters in, then
 * waits for CRBannerRunIn, which tallies the played games into a winner and flies one icon per
 * game onto that side's banner. It then lights the winning half and, after 2.2 seconds, shows the
 * buttons and sets state to 2. CRTouchCheckRoutine starts in parallel but acts only in state 2. A
 * press sets state to 3, then either fades out to the title or ads screen, or plays the rematch
 * sequence and starts a new match with the same AI setting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatchResultScreen : MonoBehaviour {
	
	public Animation cameraAnim;
	
	public GameObject resultTextAbove;
	public GameObject resultTextBelow;
	public GameObject winLightAbove;
	public GameObject winLightBelow;
	
	public SpriteRenderer winnerTextBelow;
	public SpriteRenderer winnerTextAbove;
	public SpriteRenderer loserTextBelow;
	public SpriteRenderer loserTextAbove;
	
	public SpriteRenderer[] normalShadowBelow;
	public SpriteRenderer[] normalShadowAbove;
	public SpriteRenderer[] longShadowBelow;
	public SpriteRenderer[] longShadowAbove;
	
	public SpriteRenderer[] furnitureBelow;
	public SpriteRenderer[] floorBelow;
	public SpriteRenderer[] furnitureAbove;
	public SpriteRenderer[] floorAbove;
	
	public Color furnitureLit;
	public Color floorLit;
	
	public SpriteRenderer blackTop, blackBottom, blackFade;
	
	[Header("RunningIcons")]
	public RunningIcon[] icons;
	
	[Header("Character")]
	public MatchResultChar ladybomb;
	public MatchResultChar bomberjack;
	
	public CharWalkingManager ladybombWM, bomberjackWM;
	
	/// <summary>
	/// Set by CRBannerRunIn from the game count: 0 for five games, 0.4 for four, 0.9 for three. Any
	/// other count leaves it at 0.
	/// </summary>
	private float addDelayAfterBanner = 0f;
	
	[Header("Rematch-ToTitle Button")]
	public Animation anchorLeftButton, anchorRightButton;
	
	public SpriteRenderer rematch1PArea;
	public Animation rematch1PAnim; public Animation rematch1PAnimExpand;
	
	public SpriteRenderer rematch2PArea;
	public Animation rematch2PAnim; public Animation rematch2PAnimExpand;
	
	public SpriteRenderer toTitle1PArea;
	public Animation toTitle1PAnim;
	
	public SpriteRenderer toTitle2PArea;
	public Animation toTitle2PAnim;
	
	public GameObject[] thingsOf2P;
	/// <summary>
	/// Any button press sets state 3, and the touch loop acts only in state 2, so a second press is
	/// ignored.
	/// </summary>
	private int state = 0; // 0 = show result, 1 = flashing, 2 = ready
	/// <summary>
	/// 1 when the lower side scored at least as many wins as the upper, -1 otherwise.
	/// </summary>
	private int whoWin = 1;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(ResultRoutine());
		StartCoroutine(CRTouchCheckRoutine());
		// The games are saved and the two-player match count is raised only when MatchManager
		// returns a list.
		if(MatchManager.GetPlayedGames()!=null){
			ParseManager.Instance.SaveFinishMatch(MatchManager.GetPlayedGames().ToArray());	
			PlayerData.Local.IncrementMatchCountTwoPlayers();
		}
		if(!SettingsManager.alreadyShowAds){
			UnityAdsHelper.IsReady("rewardedVideoZone");
		}
	}
	
	/// <summary>
	/// Polls once per frame, checking title 1P, title 2P, rematch 1P and rematch 2P in that order,
	/// so at most one press is handled. Against the AI the 2P buttons are skipped.
	/// </summary>
	IEnumerator CRTouchCheckRoutine () {
		while (true) {
			if (state == 2) {
				if (InputUtility.GetTouchStateInSprite(toTitle1PArea) == TouchState.Press) {
					toTitle1PAnim.Play("ButtonPress");
					state = 3;
					SoundEffectPlayer.Instance.PlayClick();
					yield return new WaitForSeconds(0.35f);
					// The 0.8 second fade also fades the music. The ads screen follows only while
					// ads have not yet been shown.
					yield return StartCoroutine(CRBlackFadeOut(0.8f));
					if(SettingsManager.alreadyShowAds){
						SceneTransitionManager.ToTitleScreen();
					}else{
						SceneTransitionManager.ToAdsAndTitle();
					}
				} else if (InputUtility.GetTouchStateInSprite(toTitle2PArea) == TouchState.Press && !MatchManager.isAi) {
					toTitle2PAnim.Play("ButtonPress");
					state = 3;
					SoundEffectPlayer.Instance.PlayClick();
					yield return new WaitForSeconds(0.35f);
					yield return StartCoroutine(CRBlackFadeOut(0.8f));
					if(SettingsManager.alreadyShowAds){
						SceneTransitionManager.ToTitleScreen();
					}else{
						SceneTransitionManager.ToAdsAndTitle();
					}
				} else if (InputUtility.GetTouchStateInSprite(rematch1PArea) == TouchState.Press) {
					MobileAnalytics.Rematch();
					state = 3;
					MusicPlayer.Instance.Stop();
					SoundEffectPlayer.Instance.PlayBig();
					rematch1PAnim.Play ("ButtonPress");
					toTitle1PAnim.gameObject.SetActive(false);
					toTitle2PAnim.gameObject.SetActive(false);
					CameraControl.Instance.FlashOnce(1f);
					yield return new WaitForSeconds(0.1f);
					CameraControl.Instance.FlashOnce(1f);
					yield return new WaitForSeconds(0.2f);
					rematch1PAnimExpand.Play();
					rematch1PAnim.Play("ButtonShake");
					rematch2PAnimExpand.Play();
					rematch2PAnim.Play("ButtonShake");
					MusicPlayer.Instance.PlayRematch();
					yield return new WaitForSeconds(0.1f);
					anchorLeftButton.Play("AnchorLeftToCenter");
					anchorRightButton.Play("AnchorRightToCenter");
					// The winner's walking manager stops while the loser's slows. After 0.2
					// seconds the winner jumps and the loser bounces.
					if(whoWin == 1){//LDB Win
						ladybombWM.StopSpawnAndStop();
						bomberjackWM.SpeedGoDown();
						yield return new WaitForSeconds(0.2f);
						ladybombWM.StartJumpAgain();
						bomberjackWM.BounceUp();
					}else{
						bomberjackWM.StopSpawnAndStop();
						ladybombWM.SpeedGoDown();
						yield return new WaitForSeconds(0.2f);
						bomberjackWM.StartJumpAgain();
						ladybombWM.BounceUp();
					}
					// After 2.2 seconds the black sprite turns opaque at once, and 0.3 seconds
					// later the match restarts, flagged as a rematch.
					yield return new WaitForSeconds(2.2f);
					blackFade.enabled = true;
					blackFade.color = Color.black;
					yield return new WaitForSeconds(0.3f);
					MatchManager.isRematched = true;
					MatchManager.BeginMatch(MatchManager.isAi);
				} else if (InputUtility.GetTouchStateInSprite(rematch2PArea) == TouchState.Press && !MatchManager.isAi) {
					MobileAnalytics.Rematch();
					state = 3;
					MusicPlayer.Instance.Stop();
					SoundEffectPlayer.Instance.PlayBig();
					rematch2PAnim.Play ("ButtonPress");
					toTitle1PAnim.gameObject.SetActive(false);
					toTitle2PAnim.gameObject.SetActive(false);
					CameraControl.Instance.FlashOnce(1f);
					yield return new WaitForSeconds(0.1f);
					CameraControl.Instance.FlashOnce(1f);
					yield return new WaitForSeconds(0.2f);
					rematch1PAnimExpand.Play();
					rematch1PAnim.Play("ButtonShake");
					rematch2PAnimExpand.Play();
					rematch2PAnim.Play("ButtonShake");
					MusicPlayer.Instance.PlayRematch();
					yield return new WaitForSeconds(0.1f);
					anchorLeftButton.Play("AnchorLeftToCenter");
					anchorRightButton.Play("AnchorRightToCenter");
					if(whoWin == 1){//LDB Win
						ladybombWM.StopSpawnAndStop();
						bomberjackWM.SpeedGoDown();
						yield return new WaitForSeconds(0.2f);
						ladybombWM.StartJumpAgain();
						bomberjackWM.BounceUp();
					}else{
						bomberjackWM.StopSpawnAndStop();
						ladybombWM.SpeedGoDown();
						yield return new WaitForSeconds(0.2f);
						bomberjackWM.StartJumpAgain();
						ladybombWM.BounceUp();
					}
					yield return new WaitForSeconds(2.2f);
					blackFade.enabled = true;
					blackFade.color = Color.black;
					yield return new WaitForSeconds(0.3f);
					MatchManager.isRematched = true;
					MatchManager.BeginMatch(MatchManager.isAi);
				}
			}
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Lerps local X from the current value to toX over duration seconds, keeping Y and forcing Z
	/// to 0. Example: from -100 to 98 over 0.3 seconds, at 0.15 seconds t is 0.5, so x is -1. The
	/// position is set before the time check, and Lerp clamps t, so the last frame lands exactly on
	/// toX.
	/// </summary>
	IEnumerator CRCharacterRunning (MatchResultChar character, float toX, float duration) {
		character.PlayRunHurry();
		SoundEffectPlayer.Instance.PlayRunningSound(duration, 0.1f);
		float time = 0;
		float fromX = character.transform.localPosition.x;
		float y = character.transform.localPosition.y;
		while (true) {
			float x = Mathf.Lerp(fromX, toX, time / duration);
			character.transform.localPosition = new Vector3(x, y, 0);
			if (time >= duration) break;
			yield return null;
			time += Time.deltaTime;
		}
		character.PlayHeadSlide();
	}
	
	/// <summary>
	/// Each game counts +1 when its winner is 1 and -1 otherwise. Icons then fly one game at a
	/// time, icons[i] for game i, so icons needs at least as many entries as games played.
	/// </summary>
	IEnumerator CRBannerRunIn () {
		GameInfoList list = Resources.Load<GameInfoList>("GameInfoList");
		List<int> diffScores = new List<int>();
		
		List<GameInfo> gamePlayed = MatchManager.GetPlayedGames();
		
		int scoreLDB = 0;
		int scoreBBJ = 0;
		if(gamePlayed != null && gamePlayed.Count > 0){
			foreach(GameInfo info in gamePlayed){
				Debug.Log(info.systemGameName+"_"+info.p1ScoreHistory+"_"+info.p2ScoreHistory+"_"+info.winner);
				if(info.winner == 1){
					diffScores.Add(1);
					scoreLDB++;
				}else{
					diffScores.Add(-1);
					scoreBBJ++;
				}
			}
		}else{
			//Just For Test
			diffScores = new List<int>() { -1, 1, -1, -1, 1 };
			// With no played games there are five fixed results but only two GameInfo entries, so
			// two icons fly and the 2 to 3 score gives whoWin -1.
			scoreLDB = 2;
			scoreBBJ = 3;
			gamePlayed = new List<GameInfo>();
			gamePlayed.Add(list.gameInfos1[0]);
			gamePlayed.Add(list.gameInfos1[0]);
		}
		
		// A tie counts for the lower side. Example: 3 to 2 gives 1, and 2 to 3 gives -1.
		if(scoreLDB >= scoreBBJ){
			whoWin = 1;
		}else{
			whoWin = -1;
		}
		
		// For each game the icon takes 0.14 seconds to reach the center, pauses 0.14 seconds, then
		// takes 0.14 seconds to reach the banner, so about 0.42 seconds plus frame time.
		float duration1 = 0.14f;
		float delayShow = 0.14f;
		float duration2 = 0.14f;
		
		if(gamePlayed.Count == 5){
			addDelayAfterBanner = 0f;
		}else if(gamePlayed.Count == 4){
			addDelayAfterBanner = 0.4f;
		}else if(gamePlayed.Count == 3){
			addDelayAfterBanner = 0.9f;
		}
		
		for (int i = 0; i < gamePlayed.Count; i++) {
		   RunningIcon icon = icons[i];
			icon.sr.sprite = gamePlayed[i].gameIcon;
		   icon.transform.localScale = new Vector3(2f, 2f, 2f);
		   MatchResultGame banner;
		   if (diffScores[i] == 1) {
			   banner = ladybomb.NextBanner();
		   }else {
			   banner = bomberjack.NextBanner();
			   icon.transform.rotation *= Quaternion.Euler(0f, 0f, 180f);
		   }
		   float runtime = 0f;
		   // This local state hides the field. 0 moves the icon to the center anchor, 1 moves it
		   // to the banner while shrinking it from scale 2 to 1, and 2 ends this icon.
		   int state = 0;
			Transform t = icon.transform; Vector3 fromPos = t.position, targetPos = icon.centerAnchor.transform.position;
			Vector3 fromScale = icon.transform.localScale, targetScale = new Vector3(1f, 1f, 1f);
			while (state == 0) {
				t.position = Vector3.Lerp(fromPos, targetPos, runtime/duration1);
				if (runtime >= duration1) {
					state = 1;
					runtime = 0f;
					fromPos = targetPos;
					targetPos = banner.transform.position;
					SoundEffectPlayer.Instance.PlayCollect();
					yield return new WaitForSeconds(delayShow);
				}
				// Phase 1 runs as an inner loop inside the phase-0 pass that finished. When it
				// ends, the outer loop yields once, sees state 2 and moves on to the next game.
				while (state == 1) {
					t.position = Vector3.Lerp(fromPos, targetPos, runtime/duration2);
					t.localScale = Vector3.Lerp(fromScale, targetScale, runtime / duration2);
					if (runtime >= duration2) {
						state = 2;
						banner.StarOut(diffScores[i]);
					}
					yield return null;
					runtime += Time.deltaTime;
				}
				yield return null;
				runtime += Time.deltaTime;
			}
		}
	}
	
	void SetInitialCharacterPos (MatchResultChar character, float x) {
		Transform t = character.transform;
		t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
	}
	
	/// <summary>
	/// Slides the top bar to local y 700 and the bottom bar to -700. A targetTime of 0 jumps
	/// straight to the end, which avoids dividing by zero.
	/// </summary>
	IEnumerator CRBlackGoOut (float targetTime = 0.8f) {
		float runtime = 0;
		Vector3 startTop = blackTop.transform.localPosition;
		Vector3 endTop = new Vector3(startTop.x, 700f, startTop.z);
		Vector3 startBot = blackBottom.transform.localPosition;
		Vector3 endBot = new Vector3(startBot.x, -700f, startBot.z);
		if (targetTime == 0) {
			blackTop.transform.localPosition = endTop;
			blackBottom.transform.localPosition = endBot;
			yield break;
		}
		while (true) {
			blackTop.transform.localPosition = Vector3.Lerp(startTop, endTop, runtime / targetTime);
			blackBottom.transform.localPosition = Vector3.Lerp(startBot, endBot, runtime / targetTime);
			if (runtime >= targetTime) break;
			yield return null;
			runtime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Raises the alpha of the black sprite from 0 while keeping its RGB. Example: with second 0.8,
	/// the alpha is 0.5 at 0.4 seconds.
	/// </summary>
	IEnumerator CRBlackFadeOut (float second) {
		float runtime = 0;
		Color oldColor = blackFade.color;
		blackFade.enabled = true;
		MusicPlayer.Instance.FadeOut();
		while (true) {
			blackFade.color = new Color(oldColor.r, oldColor.g, oldColor.b, runtime/second);
			if (runtime >= second) break;
			yield return null;
			runtime += Time.deltaTime;
		}
	}
	
	IEnumerator ResultRoutine () {
		anchorLeftButton.gameObject.SetActive(false);
		anchorRightButton.gameObject.SetActive(false);
		// The characters start at local x -100 and 100 and run to 98 and -98.
		SetInitialCharacterPos(ladybomb, -100f);
		SetInitialCharacterPos(bomberjack, 100f);
		blackTop.enabled = true; blackBottom.enabled = true;
		yield return new WaitForSeconds(0.5f);
		MusicPlayer.Instance.PlayMatchResult();
		yield return StartCoroutine(CRBlackGoOut(0.3f));
		// Both runs take 0.3 seconds, so they finish within the 0.4 second wait before the banners
		// start.
		StartCoroutine(CRCharacterRunning(ladybomb, 98f, 0.3f));
		StartCoroutine(CRCharacterRunning(bomberjack, -98f, 0.3f));
		yield return new WaitForSeconds(0.4f);
		yield return StartCoroutine(CRBannerRunIn());
		// Example: after four games this waits 1.3 seconds.
		yield return new WaitForSeconds(0.9f + addDelayAfterBanner);
		// Hides five icons whatever the game count, so icons must hold at least five entries.
		for(int i = 0;i < 5;i ++){
			icons[i].gameObject.SetActive(false);
		}
		CameraControl.Instance.FlashOnce(0.5f);
		CameraControl.Instance.Shake(0.4f, 0.5f);
		state = 1;
		SoundEffectPlayer.Instance.PlayCheers();
		SoundEffectPlayer.Instance.PlayNoiseHit();
		CameraControl.Instance.FlashOnce(0.8f);
		DiscoBall.Instance.GetComponent<SpriteRenderer>().color = Color.white;
		cameraAnim.Play();
		
		DiscoBall.Instance.Spin();

		// A value of 1 lights the lower half: long shadows replace normal ones and the furniture
		// and floor take the lit colors. The win sound depends on which character is on that side.
		if (whoWin == 1) {
			if(ActiveCharacters.IsLowerBomberjack){
				SoundEffectPlayer.Instance.PlayBBJWin();
			}else{
				SoundEffectPlayer.Instance.PlayLDBWin();	
			}
			
			foreach (SpriteRenderer sr in normalShadowBelow) {
				sr.enabled = false;
			}
			foreach (SpriteRenderer sr in longShadowBelow) {
				sr.enabled = true;
			}
			foreach (SpriteRenderer sr in furnitureBelow) {
				sr.color = furnitureLit;
			}
			foreach (SpriteRenderer sr in floorBelow) {
				sr.color = floorLit;
			}
			winnerTextBelow.enabled = true;
			// Against the AI the upper half's text stays hidden.
			if (!MatchManager.isAi)
				loserTextAbove.enabled = true;
			winLightBelow.SetActive(true);
			ladybombWM.Spawn();
			bomberjackWM.OriginalDown(7f);
		}else {
			if(ActiveCharacters.IsUpperBomberjack){
				SoundEffectPlayer.Instance.PlayBBJWin();
			}else{
				SoundEffectPlayer.Instance.PlayLDBWin();	
			}
			
			foreach (SpriteRenderer sr in normalShadowAbove) {
				sr.enabled = false;
			}
			foreach (SpriteRenderer sr in longShadowAbove) {
				sr.enabled = true;
			}
			foreach (SpriteRenderer sr in furnitureAbove) {
				sr.color = furnitureLit;
			}
			foreach (SpriteRenderer sr in floorAbove) {
				sr.color = floorLit;
			}
			loserTextBelow.enabled = true;
			if (!MatchManager.isAi)
				winnerTextAbove.enabled = true;
			winLightAbove.SetActive(true);
			ladybombWM.OriginalDown(7f);
			bomberjackWM.Spawn();
		}
		// After 2.2 seconds the texts hide and the buttons appear. Against the AI the 2P objects
		// are turned off before state 2 opens input.
		yield return new WaitForSeconds(2.2f);
		
		winnerTextAbove.enabled = false;
		winnerTextBelow.enabled = false;
		loserTextAbove.enabled = false;
		loserTextBelow.enabled = false;
		anchorLeftButton.gameObject.SetActive(true);
		anchorRightButton.gameObject.SetActive(true);
		if (MatchManager.isAi) {
			foreach (GameObject g in thingsOf2P) g.SetActive(false);
		}
		state = 2;
	}
}
