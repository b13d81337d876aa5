/*
 * Runs one two-sided bat-and-ball match in which a lower and an upper character each swing at a
 * ball that travels on their own half of the screen. The flow is BeforeWhistle, Introduction, Go,
 * StartGame, then a loop of PrepareServe, HitTheBall, PlayBallAnimation, CheckSkyRoutine,
 * SwitchSideRoutine and CheckStrikeRoutine, ending each rally in Die. Shared flags isUpper,
 * isGoing, isServing and isDying carry the rally state between these coroutines. Die scores the
 * point (P1 is the lower side, P2 the upper) and either serves again or goes to the result screen.
 * An optional AI coroutine plays the upper side by pressing its buttons.
 */
using UnityEngine;
using System.Collections;

public class PBBaseballLogic : SingletonMonobehaviour<PBBaseballLogic> {

	/// <summary>
	/// Used for three things: the swing cooldown in DelayingRoutine, the pause before the score and
	/// quake effects, and the pitch range of the travel sound.
	/// </summary>
	private const float delay = 0.4f;
	private const string leftShotAnimationName = "PBLeftShot";
	private const string rightShotAnimationName = "PBRightShot";
	private const string centerShotAnimationName = "PBCenterShot";
	/// <summary>
	/// Start time of an outgoing shot and of a serve, so the ball begins partway into its clip
	/// rather than at frame zero.
	/// </summary>
	private const float servingAnimationTime = 0.17f;

	public PBSpine ldbAnimation;
	public PBSpine bbjAnimation;

	public Transform lowerHittingBoundary;
	public Transform upperHittingBoundary;

	public GameObject lowerCharacter;
	private Transform upperCharacterTransform;
	private PBSpine upperSpine;
	public GameObject upperCharacter;
	private Transform lowerCharacterTransform;
	private PBSpine lowerSpine;

	public GameObject lowerBall;
	public GameObject upperBall;

	public PBSunScore sunBelow;
	public PBSunScore sunAbove;

	public PBGangRocket winkBelow;
	public PBGangRocket winkAbove;

	public PBTree[] treesBelow;
	public PBTree[] treesAbove;

	public PBMountain[] mountainsBelow;
	public PBMountain[] mountainsAbove;

	public PBCloud[] clouds;

	public ParticleSystem[] allParticles;

	public PBHitButton[] upperButtons;

	/// <summary>
	/// Subtracted from the upper character's position and added to the lower one's, so the two
	/// serve spots mirror each other.
	/// </summary>
	public Vector3 ballServeOffset;

	/// <summary>
	/// Per-side swing cooldown; set on every swing, hit or miss, and cleared by DelayingRoutine
	/// after delay seconds.
	/// </summary>
	private bool lowerDelay;
	private bool upperDelay;

	public SpriteRenderer[] buttonRenderersBelow;
	public SpriteRenderer[] buttonRenderersAbove;	

	private Animation upperBallAnimation;
	private Animation lowerBallAnimation;

	public AudioSourceAdapter ballTravelSound;
	public AudioSourceAdapter quakeSound;

	[Header("Animations")]
    public FXAnimation [] hitEffect;
    public FXAnimation swingAnimationBelow;
    public FXAnimation swingAnimationAbove;
    public FXAnimation sweatSprayBelow;
    public FXAnimation sweatSprayAbove;
    public FXAnimation starBurst;
    public FXAnimation [] arrowBelow;
    public FXAnimation [] arrowAbove;
    public FXAnimation [] shadowBelow;
    public FXAnimation [] shadowAbove;
    public FXAnimation [] buttonBlinkBelow;
    public FXAnimation [] buttonBlinkAbove;
    public FXAnimation nice;
    public FXAnimation circleGlitter;
    public FXAnimation baseballBlinkAbove;
    public FXAnimation baseballBlinkBelow;
	public FXAnimation [] smokesBelow;
	public FXAnimation [] smokesAbove;

	/// <summary>
	/// Position captured in Start and restored by Die before each new serve.
	/// </summary>
	private Vector3 rememStartPos;

	private bool firstRound = true;
	/// <summary>
	/// The first rally runs at animationSpeed 0.3; each later rally restarts at
	/// startingAnimationSpeed, which Die raises between points.
	/// </summary>
	private float startingAnimationSpeed = 0.5f;
	private float animationSpeed = 0.3f;
	private float speedIncrementor = 0.12f;
	
	private bool isServing;
	/// <summary>
	/// Side the ball is currently on; while the ball is incoming it is also the side that has to
	/// hit it.
	/// </summary>
	private bool isUpper;
	/// <summary>
	/// True while the ball moves away from the side that hit it (or waits to be served); false
	/// while it is incoming and can be struck.
	/// </summary>
	private bool isGoing;
	private bool isDying;

	private bool isInTutorial;

	/// <summary>
	/// Lane (0 left, 1 center, 2 right) of the incoming ball; IsHit only accepts this button.
	/// </summary>
	private int goingToIndex;

	/// <summary>
	/// Makes the AI roll for an early hit once per incoming ball instead of on every frame.
	/// </summary>
	private bool isEarlyHitCalculated;
	private float notNoticeCounter;

	/// <summary>
	/// Kept so the previous travel-sound loop can be stopped before a new one starts, because that
	/// loop never ends by itself.
	/// </summary>
	private System.Collections.IEnumerator ballTravelEnumerator;

	[System.NonSerialized] public static bool[] lowerSta = new bool[3];
	[System.NonSerialized] public static bool[] upperSta = new bool[3];
	
	/// <summary>
	/// Caches the ball animations, character transforms and spines; every other method reads these
	/// fields, so Start must have run first.
	/// </summary>
	void Start() {
		upperBallAnimation = upperBall.GetComponent<Animation>();
		lowerBallAnimation = lowerBall.GetComponent<Animation>();

		upperCharacterTransform = upperCharacter.transform;
		lowerCharacterTransform = lowerCharacter.transform;

		upperSpine = upperCharacter.GetComponent<PBSpine>();
		lowerSpine = lowerCharacter.GetComponent<PBSpine>();
		rememStartPos = gameObject.transform.position;
		
		
	}

	/// <summary>
	/// Hides both balls and every button and puts both characters into their wait pose before the
	/// introduction.
	/// </summary>
	public void BeforeWhistle() {
		CameraControl.Instance.LetterboxOn();
		upperSpine.StartWait();
		lowerSpine.StartWait();
		upperBall.SetActive(false);
		lowerBall.SetActive(false);
		foreach(SpriteRenderer sr in buttonRenderersAbove) sr.enabled = false;
		foreach(SpriteRenderer sr in buttonRenderersBelow) sr.enabled = false;
	}

	public void Introduction() {
		StartCoroutine(IntroductionRoutine());
	}

	/// <summary>
	/// Turns off the press handlers on the upper buttons so that only AIRoutine presses them, by
	/// calling HitBall directly.
	/// </summary>
	public void RunAI() {
		if(MatchManager.isAi) {
			foreach(SpriteRenderer sr in buttonRenderersAbove)
				sr.GetComponent<SendMessageWhenPressed>().DisableButton();

			StartCoroutine(AIRoutine());
		}
	}

	/// <summary>
	/// Polls every frame for the whole match, stands still while isDying, serves after a random
	/// pause, and otherwise decides whether to notice the incoming upper ball.
	/// </summary>
	private System.Collections.IEnumerator AIRoutine() {
		/*easy : 0.6 ~ 1.05, hard : 1.0 ~ 1.5*/
		float perfectThreshold = MatchManager.isHardAi ? 1.0f : 0.6f;
		float weakestThreshold = MatchManager.isHardAi ? 1.5f : 1.05f;

		float earlyHitRadius = Random.Range(0.9f, 0.99f);

		notNoticeCounter = 0;
		Transform upperBallTransform = upperBall.transform;

		while(true) {
			while(isDying) yield return null; //wait while the ball-bomb explodes

			if(isServing && isUpper) { //if serving
				Debug.Log("AI : Wait for serve");
				yield return new WaitForSeconds(Random.Range(0.5f, 1.1f));
				Debug.Log("AI : Serve");
				upperButtons[Random.Range(0, 3)].HitBall(); //hit servingBall
			}
			else if(isUpper && !upperDelay && !isGoing) { //if going to upper and hittable and not delay
				// Maps the current ball speed to 0..1 between the two thresholds; for example an
				// easy AI at speed 0.825 gets (0.825 - 0.6) / 0.45 = 0.5, and every chance below
				// scales with this value.
				float lerpValue = Mathf.InverseLerp(perfectThreshold, weakestThreshold, animationSpeed);

				// Once the ball is past 1.8 times the boundary's height, the AI rolls every frame
				// to notice it; with lerpValue 0.5 the notice chance is Lerp(1, 0.44, 0.5) = 0.72.
				if(upperBallTransform.position.y > upperHittingBoundary.position.y * 1.8f) {					
					float noticeChance = Mathf.Lerp(1.0f, 0.44f, lerpValue);
					float noticeRandomized = Random.value; //This is for little stupid AI

					if(noticeRandomized < noticeChance) { //randomly miss-ed
						Debug.Log("AI : Hitted after " + notNoticeCounter + " tries. CHANCE : " + noticeChance);

						isEarlyHitCalculated = false;
						notNoticeCounter = 0;

						// Even after noticing, a faster ball raises the chance of pressing a wrong
						// button: up to 0.15 on hard and 0.4 on easy.
						float wrongChance = Mathf.Lerp(0f, MatchManager.isHardAi ? 0.15f : 0.4f, lerpValue);

						if(Random.value < wrongChance) { //push one of first two buttons
							Debug.Log("<color=red>AI : Frustated push. CHANCE : " + wrongChance + "</color>");
							// Random.Range with int bounds excludes the upper bound, so this picks
							// button 0 or 1, which may still be the target lane.
							upperButtons[Random.Range(0, 2)].HitBall();
						}
						else { //push target button
							upperButtons[goingToIndex].HitBall();
						}						
					}
					else {
						// A failed roll waits a short random time before rolling again, and the
						// hard AI waits less.
						notNoticeCounter++;
						yield return new WaitForSeconds(Random.Range(MatchManager.isHardAi ? 0.025f : 0.035f,
							MatchManager.isHardAi ? 0.05f : 0.07f));
						Debug.Log("AI : <color=red>Not notice #" + notNoticeCounter + " CHANCE : " + noticeChance + "</color>");
					}
				}
				else if(!isEarlyHitCalculated) { //early hit?
					// When the boundary's y is positive, this radius of 0.9 to 0.99 lies just
					// below the boundary, so a press here fails IsHit's boundary test yet still
					// starts upperDelay.
					if(upperBallTransform.position.y > upperHittingBoundary.position.y * earlyHitRadius) { //in early area
						float earlyHitPercentage = Mathf.Lerp(0f, MatchManager.isHardAi ? 0.25f : 0.35f, lerpValue);
						float earlyHitRandomized = Random.value;

						Debug.Log("AI : Early hit RADIUS : " + earlyHitRadius + " RAND : " + earlyHitRandomized
							+ " PERCENT : " + earlyHitPercentage);
							
						if(earlyHitRandomized < earlyHitPercentage) {
							Debug.Log("AI : <color=red>Early hitted.</color>");
							upperButtons[goingToIndex].HitBall();
						}
						isEarlyHitCalculated = true; //calcuated (optimize for loop)
						earlyHitRadius = Random.Range(0.9f, 0.99f); //radius will be changed everytime
					}
				}
			}
			else if(!isUpper || isGoing) { //no ball coming to upper, so the next one rolls again
				// Clearing the flag here lets the next incoming ball get its own early-hit roll.
				isEarlyHitCalculated = false;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Steps localPosition.x toward 0 by 0.18 every 0.03 seconds and clamps at zero; from x = 0.5
	/// it goes 0.32, 0.14, then 0, switching the spine to its wait pose on that last step.
	/// </summary>
	private System.Collections.IEnumerator MoveToZeroRoutine(PBSpine pbs) {
		pbs.StartRunning();
		Transform t = pbs.transform;
		while(t.localPosition.x > 0) {
			Vector3 v = t.localPosition;
			v.x -= 0.18f;
			if(v.x < 0) {
				v.x = 0;
				pbs.StartWait();
			}
			t.localPosition = v;
			yield return new WaitForSeconds(0.03f);
		}
		// Runs after arrival, and also right away when x already starts at or below zero.
		pbs.Remember();
	}

	private System.Collections.IEnumerator IntroductionRoutine() {

		SoundEffectPlayer.Instance.PlayRunningSound(0.9f, delay);
		StartCoroutine(MoveToZeroRoutine(ldbAnimation));
		StartCoroutine(MoveToZeroRoutine(bbjAnimation));
		// Both runs happen at once, so the intro waits until neither character transform is still
		// right of zero.
		while(lowerCharacterTransform.localPosition.x > 0 || upperCharacterTransform.localPosition.x > 0) {
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		CameraControl.Instance.LetterboxOff();
		yield return new WaitForSeconds(0.2f);

		// The upper buttons only appear for a human player, because in AI matches they are pressed
		// by AIRoutine.
		if(!MatchManager.isAi) {
			foreach(SpriteRenderer sr in buttonRenderersAbove) {
				sr.enabled = true;
				sr.GetComponent<Animation>().Play();
			}
		}
		foreach(SpriteRenderer sr in buttonRenderersBelow) {
			sr.enabled = true;
			sr.GetComponent<Animation>().Play();
		}
	}

	/// <summary>
	/// Starts both characters' action animation and plays each character's greeting line, keyed by
	/// ActiveCharacters.
	/// </summary>
	public void Go() {
		bbjAnimation.StartAction();
		ldbAnimation.StartAction();
		CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsLowerBomberjack);
		CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsUpperBomberjack);
	}
	
	public void StartGame() {
		PrepareServe(); //This 'thing' only start game
	}

	public void LockTutorial() {
		isInTutorial = true;
	}

	public void UnlockTutorial() {
		isInTutorial = false;
	}

	/// <summary>
	/// Shows the buttons, picks the serving side and places its ball at the server; the serve
	/// itself is the server's own button press in HitTheBall.
	/// </summary>
	private void PrepareServe() {
		if(!MatchManager.isAi) {
			foreach(SpriteRenderer sr in buttonRenderersAbove) sr.enabled = true;
		}
		foreach(SpriteRenderer sr in buttonRenderersBelow) sr.enabled = true;

		// On a tie the side is random; otherwise the trailing side serves, since a P1 (lower) lead
		// gives isUpper true.
		if(ScoreManager.Instance.ScoreP1 == ScoreManager.Instance.ScoreP2) {
			isUpper = Random.value > 0.5f ? true : false;
		}
		else if(ScoreManager.Instance.ScoreP1 > ScoreManager.Instance.ScoreP2) {
			isUpper = true;
		}
		else {
			isUpper = false;
		}

		if(isUpper) { //serve to above, aka lower service
			bbjAnimation.Serve();
			ldbAnimation.Prepare();

			lowerBall.SetActive(false);
			upperBall.SetActive(true);

			upperBall.transform.position = upperCharacter.transform.position;
			upperBall.transform.position -= ballServeOffset;

			upperBall.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

			// The other side's ball is deactivated and parked at the origin.
			lowerBall.transform.position = Vector3.zero;

			if(!MatchManager.isAi) {
				foreach(FXAnimation fx in arrowAbove) {
					fx.Play();
				}
			}
		}
		else { //serve to below, aka upper service
			ldbAnimation.Serve();
			bbjAnimation.Prepare();

			upperBall.SetActive(false);
			lowerBall.SetActive(true);
			lowerBall.transform.position = lowerCharacter.transform.position;
			lowerBall.transform.position += ballServeOffset;

			lowerBall.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

			upperBall.transform.position = Vector3.zero;

			foreach(FXAnimation fx in arrowBelow) {
				fx.Play();
			}
		}

		// Both flags are set, so CheckStrikeRoutine cannot end the rally and no ball counts as
		// incoming until the server presses a button.
		isServing = true;
		isGoing = true;
	}

	/// <summary>
	/// Reads isUpper only at start, so it follows the side whose ball was incoming when it began;
	/// PlayBallAnimation stops it by name when a hit sends the ball back.
	/// </summary>
	private System.Collections.IEnumerator CheckStrikeRoutine() {
		Animation a = isUpper ? upperBallAnimation : lowerBallAnimation;
		Transform hittingBoundary = isUpper ? upperHittingBoundary : lowerHittingBoundary;
		Transform ballTransform = isUpper ? upperBall.transform : lowerBall.transform;

		bool blinked = false;

		while(true) {
			// The ball and button blink plays once, when the ball first crosses the hitting
			// boundary; the upper side checks above the line and the lower side below it.
			if(!blinked) {
				if(isUpper) {
					if(ballTransform.position.y > hittingBoundary.position.y) {
						if(!MatchManager.isAi) {
							foreach(FXAnimation fx in buttonBlinkAbove) {
								fx.Play();
							}
						}
						baseballBlinkAbove.Play();
						blinked = true;
					}
				}
				else {
					if(ballTransform.position.y < hittingBoundary.position.y) {
						foreach(FXAnimation fx in buttonBlinkBelow) {
							fx.Play();
						}
						baseballBlinkBelow.Play();
						blinked = true;
					}
				}
			}

			// A ball whose reversed clip reaches its start without being hit ends the rally.
			if(!isServing && !isGoing && !a.isPlaying) {
				StartCoroutine(Die());
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Starts after a successful hit, with isUpper already set to the hitter's side; it stops that
	/// side's blink effects, then waits for the outgoing clip to finish.
	/// </summary>
	private System.Collections.IEnumerator CheckSkyRoutine() {
		if(isUpper) {
			foreach(FXAnimation fx in buttonBlinkAbove) {
				fx.Stop();
			}
			baseballBlinkAbove.Stop();
		}
		else {
			foreach(FXAnimation fx in buttonBlinkBelow) {
				fx.Stop();
			}
			baseballBlinkBelow.Stop();
		}
		
		while(true) {
			if(isUpper && !upperBallAnimation.isPlaying) {
				StartCoroutine(SwitchSideRoutine());
				break;
			} 
			if(!isUpper && !lowerBallAnimation.isPlaying) {
				StartCoroutine(SwitchSideRoutine());
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Hands the ball over by flipping isUpper, showing the other side's ball and playing the
	/// outgoing ball's vanish effect at its last position.
	/// </summary>
	private System.Collections.IEnumerator SwitchSideRoutine() {
		isGoing = false;

		isUpper = !isUpper;

		if(isUpper) {
			upperBall.SetActive(true);
			winkBelow.GangRocket(lowerBall.transform.position);
		}
		else {
			lowerBall.SetActive(true);
			winkAbove.GangRocket(upperBall.transform.position);
		}

		SoundEffectPlayer.Instance.PlayBlink();
		
		// A random lane for the incoming ball; the AI aims at this value and IsHit checks presses
		// against it.
		goingToIndex = Random.Range(0, 3);
		// isGoing false plays the clip backward, so the ball comes toward the receiving character.
		PlayBallAnimation(goingToIndex, isUpper, false);

		yield return null;
	}

	/// <summary>
	/// Button presses do nothing while the tutorial lock is set; HitTheBall itself ignores this
	/// flag.
	/// </summary>
	public void HitTheBallFromButton(int index, bool isUpper, Transform buttonTransform) {
		if(isInTutorial) {
			return;
		}
		else {
			HitTheBall(index, isUpper, buttonTransform);
		}
	}

	/// <summary>
	/// Leaves a trail of shadow sprites along the dash from the character's old x to the button's
	/// x; if the x does not change, nothing plays.
	/// </summary>
	private System.Collections.IEnumerator PlayShadowEffectRoutine(bool isUpper, Vector3 moveFrom, Vector3 moveTo) {
		if(Mathf.Approximately(moveFrom.x, moveTo.x))
			yield break;

		SoundEffectPlayer.Instance.PlayDash();

		FXAnimation [] shadows = isUpper ? shadowAbove : shadowBelow;

		// Lower dashes flip when moving right, and the upper side inverts that.
		bool isFlip = moveFrom.x > moveTo.x ? false : true;
		if(isUpper) {
			isFlip = !isFlip;
		}

		// Shadows sit at fractions i/Length of the path, so with 4 shadows they land at 0, 0.25,
		// 0.5 and 0.75 and none lands on the end point.
		for(int i = 0; i < shadows.Length; ++i) {		
			shadows[i].Play(Vector3.Lerp(moveFrom, moveTo, (float)i / (float)shadows.Length), 
				false, isFlip);
			yield return new WaitForSeconds(0.02f);	
		}
	}

	/// <summary>
	/// Every accepted press swings and moves the character to the button's x, whether or not it
	/// connects; presses during the cooldown or while dying are dropped.
	/// </summary>
	public void HitTheBall(int index, bool isUpper, Transform buttonTransform) {
		if(isDying) {
			return;
		}

		if(isUpper) {
			if(!upperDelay) {
				bbjAnimation.SwingAndPrepare();
				SoundEffectPlayer.Instance.PlaySwing();				
				CharacterVoicePlayer.Instance.PlayEffort(true);
				
				StartCoroutine(PlayShadowEffectRoutine(isUpper, upperCharacterTransform.position, buttonTransform.position));

				Vector3 v = upperCharacterTransform.position;
				v.x = buttonTransform.position.x;
				upperCharacterTransform.position = v;

				upperDelay = true;
				swingAnimationAbove.Play(upperCharacterTransform.position, true);
				// A press connects either as a return (the right lane, the ball past the boundary,
				// and the ball incoming) or as a serve on the serving side with any button, where
				// index chooses the serve's lane.
				if(((IsHit(index, isUpper) && !isGoing) || (isServing && isUpper == this.isUpper))) {						
					circleGlitter.Play(buttonTransform.position, true);
					nice.Play(buttonTransform.position, true);						
	
					foreach(PBTree pbt in treesAbove) {
						pbt.Bounce();
					}

					PlayBallAnimation(index, isUpper, true);

					StartCoroutine(PlayEffectOneFrameLater(upperBall.transform, true));

					// Each hit speeds every later shot of the rally; at speed 0.3 and increment
					// 0.12, three hits bring it to 0.66.
					animationSpeed += speedIncrementor;
					SoundEffectPlayer.Instance.PlayBaseballHit1();
				}
				StartCoroutine(DelayingRoutine(true));
			}
		}
		else {
			if(!lowerDelay) {
				ldbAnimation.SwingAndPrepare();
				SoundEffectPlayer.Instance.PlaySwing();
				CharacterVoicePlayer.Instance.PlayEffort(false);
				
				StartCoroutine(PlayShadowEffectRoutine(isUpper, lowerCharacterTransform.position, buttonTransform.position));

				Vector3 v = lowerCharacterTransform.position;
				v.x = buttonTransform.position.x;
				lowerCharacterTransform.position = v;

				lowerDelay = true;
				swingAnimationBelow.Play(lowerCharacterTransform.position, false);
				if(((IsHit(index, isUpper) && !isGoing) || (isServing && isUpper == this.isUpper))) {
					circleGlitter.Play(buttonTransform.position, false);
					nice.Play(buttonTransform.position, false);
					
					foreach(PBTree pbt in treesBelow) {
						pbt.Bounce();
					}

					PlayBallAnimation(index, isUpper, true);

					StartCoroutine(PlayEffectOneFrameLater(lowerBall.transform, false));

					animationSpeed += speedIncrementor;
					SoundEffectPlayer.Instance.PlayBaseballHit2();
				}
				StartCoroutine(DelayingRoutine(false));
			}
		Debug.Log("Speed is : " + animationSpeed);
		}
	}

	/// <summary>
	/// Waits one frame so the random hit effect is placed at the ball's position after
	/// PlayBallAnimation has restarted its clip.
	/// </summary>
	private System.Collections.IEnumerator PlayEffectOneFrameLater(Transform t, bool isUpper) {
		yield return null;
		hitEffect[Random.Range(0, hitEffect.Length)].Play(t.position, isUpper);
	}

	/// <summary>
	/// True only when index is the incoming lane, the press comes from the side the ball is on, and
	/// that ball has crossed its side's hitting boundary.
	/// </summary>
	private bool IsHit(int index, bool isUpper) {
		GameObject ball = isUpper ? upperBall : lowerBall;
		Transform ballTransform = ball.transform;

		if(goingToIndex == index && this.isUpper == isUpper) {
			if(this.isUpper) {
				if(ballTransform.position.y > upperHittingBoundary.position.y) {
					Debug.Log("Hitted");
					return true;
				}
			}
			if(!this.isUpper) {
				if(ballTransform.position.y < lowerHittingBoundary.position.y) {
					Debug.Log("Hitted");
					return true;
				}
			}
			return false;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Runs until stopped; at normalizedTime 0.25 the volume is 0.75 and the pitch 0.6 + 0.4 × 0.75
	/// = 0.9, so outgoing shots fade and lower in pitch while reversed incoming clips grow louder
	/// and higher.
	/// </summary>
	private System.Collections.IEnumerator BallTravelSoundRoutine(AnimationState state) {
		ballTravelSound.Play();
		ballTravelSound.VolumeAdjust(0f);
		while(true) {
			ballTravelSound.VolumeAdjust(1f - state.normalizedTime);
			ballTravelSound.PitchAdjust(0.6f + delay * (1f - state.normalizedTime));
			yield return null;
		}
	}

	/// <summary>
	/// Plays the shot clip for one lane on one side, either outgoing (forward) or incoming
	/// (backward from the end), then updates the rally flags and starts the matching watcher
	/// coroutine.
	/// </summary>
	private void PlayBallAnimation(int index, bool isUpper, bool isGoing) {

		string animationName = string.Empty;

		switch(index) {
			case 0:
				animationName = leftShotAnimationName;
				break;
			case 1:
				animationName = centerShotAnimationName;
				break;
			case 2:
				animationName = rightShotAnimationName;
				break;
		}

		AnimationState state = isUpper ? upperBallAnimation[animationName] : lowerBallAnimation[animationName];

		// An incoming ball uses a negative speed so the clip runs from its end back toward the
		// character.
		state.speed = isGoing ? animationSpeed : -animationSpeed;

		if(!isGoing) {
			state.time = state.length;
		}
		else {
			state.time = servingAnimationTime;
		}

		// A serve always starts at servingAnimationTime, overriding the time chosen above.
		if(isServing) {
			state.time = servingAnimationTime;
		}

		if(isUpper) {
			upperBallAnimation.Play(animationName);
			// Only one travel-sound loop may run, since it never ends by itself.
			if(ballTravelEnumerator != null) {
				StopCoroutine(ballTravelEnumerator);
			}
			ballTravelEnumerator = BallTravelSoundRoutine(upperBallAnimation[animationName]);
			StartCoroutine(ballTravelEnumerator);
		}
		else {
			lowerBallAnimation.Play(animationName);
			if(ballTravelEnumerator != null) {
				StopCoroutine(ballTravelEnumerator);
			}
			ballTravelEnumerator = BallTravelSoundRoutine(lowerBallAnimation[animationName]);
			StartCoroutine(ballTravelEnumerator);
		}

		// The first shot after PrepareServe ends the serve phase and clears the arrows on both
		// sides.
		if(isServing) {
			foreach(FXAnimation fx in arrowBelow) {
				fx.Stop();
			}

			foreach(FXAnimation fx in arrowAbove) {
				fx.Stop();
			}

			isServing = false;
		}

		
		// The instance flags are written only after the clip starts, so the watcher coroutines
		// started next see the new side and direction.
		this.isUpper = isUpper;
		this.isGoing = isGoing;

		// CheckStrikeRoutine is started by its string name because Unity's StopCoroutine(string)
		// only stops coroutines started that way; this lets an outgoing hit cancel the pending
		// miss check.
		if(isGoing) {
			StopCoroutine("CheckStrikeRoutine");
			StartCoroutine(CheckSkyRoutine());
		}
		else {
			StartCoroutine("CheckStrikeRoutine");			
		}

	}

	/// <summary>
	/// Runs until Die stops it by name: it attaches the sweat effect to the losing character, then
	/// every 0.05 seconds moves it 0.07 horizontally and 0.14 vertically and grows it by 0.015.
	/// </summary>
	private System.Collections.IEnumerator LoseEscapeRoutine(Transform transform) {
		Vector3 theBall = isUpper ? upperBall.transform.position : lowerBall.transform.position;

		// Horizontal direction follows the side of the ball, and vertical is +1 below the origin
		// so the character keeps moving away from the center.
		int i = theBall.x > transform.position.x ? 1 : -1;
		int j = transform.position.y < 0 ? 1 : -1;

		FXAnimation sweatSpray = isUpper ? sweatSprayAbove : sweatSprayBelow;
        sweatSpray.transform.parent = transform;
        sweatSpray.Play(transform.position, isUpper, true);

		Vector3 s = transform.localScale;
		while(true) {
			Vector3 v = transform.position;
			v.x += 0.07f * i;
			v.y -= 0.14f * j;
			transform.position = v;
			
			s += new Vector3(0.015f, 0.015f, 0.015f);
			Vector3 sFlip = s;
			// The mirrored x scale keeps the sprite facing its direction of travel.
			sFlip.x *= -i * j;
			transform.localScale = sFlip;
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Re-enables swinging for one side delay seconds after its last swing.
	/// </summary>
	private System.Collections.IEnumerator DelayingRoutine(bool isUpper) {
		yield return new WaitForSeconds(delay);
		if(isUpper) {
			upperDelay = false;
		}
		else {
			lowerDelay = false;
		}
	}

	/// <summary>
	/// After delay seconds, shows the scorer's new total on that side's sun; below means the lower
	/// side, P1.
	/// </summary>
	private System.Collections.IEnumerator ScoredAnimation(bool below) {
		yield return new WaitForSeconds(delay);

		if(!below) {
			SoundEffectPlayer.Instance.PlaySunScore2();
			sunAbove.Scored(ScoreManager.Instance.ScoreP2);
		}
		else {
			SoundEffectPlayer.Instance.PlaySunScore1();
			sunBelow.Scored(ScoreManager.Instance.ScoreP1);
		}
	}

	private void PlaySmokes(FXAnimation[] smokes) {
        foreach (FXAnimation f in smokes) {
        	// A random start delay of up to 0.6 seconds keeps the smokes from all starting on the
        	// same frame.
        	f.delayBeforePlay = Random.Range(0f, 0.6f);
        	f.Play();
        }	
	}
	private void StopSmokes(FXAnimation[] smokes) {
		foreach(FXAnimation f in smokes) {
			f.Stop();
		}
	}

	/// <summary>
	/// Ends a rally on the side that missed (isUpper): effects, the point to the other side, then
	/// either the match end or a full reset and a new serve.
	/// </summary>
	private System.Collections.IEnumerator Die() {
		CameraControl.Instance.LetterboxOn();

		foreach(SpriteRenderer sr in buttonRenderersAbove) sr.enabled = false;
		foreach(SpriteRenderer sr in buttonRenderersBelow) sr.enabled = false;
		// Setting isDying blocks HitTheBall and pauses the AI until the reset clears it.
		isDying = true;

		if(ballTravelEnumerator != null) {
			StopCoroutine(ballTravelEnumerator);
		}
		ballTravelSound.Stop();
		SoundEffectPlayer.Instance.PlayBomb();
		SoundEffectPlayer.Instance.PlayCheers();

		CameraControl.Instance.Shake(0.2f, 0.3f);
		CameraControl.Instance.FlashBlink(0.06f, 1f);

		if(!isUpper) {
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsLowerBomberjack);
			PlaySmokes(smokesBelow);
			
			foreach(FXAnimation fx in buttonBlinkBelow) {
				fx.Stop();
			}
			baseballBlinkBelow.Stop();

			ldbAnimation.StartledLose();
			bbjAnimation.StartledWin();

			foreach(PBTree pbt in treesBelow) {
				pbt.Crash();
			}
			starBurst.Play(lowerBall.transform.position, false);
		}
		else {
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsUpperBomberjack);
			PlaySmokes(smokesAbove);
			
			foreach(FXAnimation fx in buttonBlinkAbove) {
				fx.Stop();
			}
			baseballBlinkAbove.Stop();

			bbjAnimation.StartledLose();
			ldbAnimation.StartledWin();

			foreach(PBTree pbt in treesAbove) {
				pbt.Crash();
			}
			starBurst.Play(upperBall.transform.position, false);
		}


		yield return new WaitForSeconds(delay);

		quakeSound.Play();

		if(!isUpper) {
			CharacterVoicePlayer.Instance.PlayAnnoyed(ActiveCharacters.IsUpperBomberjack);
			bbjAnimation.Win();
			ldbAnimation.Lose();

			foreach(PBMountain pbm in mountainsBelow) {
					pbm.Collapse();
			}
			// A miss on the lower side scores for P2 (upper), and a miss on the upper side scores
			// for P1 (lower).
			ScoreManager.Instance.ScoreP2++;
			StartCoroutine(ScoredAnimation(false));

			// Started with a string name so the two branches below can stop it by that name.
			StartCoroutine("LoseEscapeRoutine", lowerCharacterTransform);
		}
		else {
			CharacterVoicePlayer.Instance.PlayAnnoyed(ActiveCharacters.IsLowerBomberjack);
			ldbAnimation.Win();
			bbjAnimation.Lose();

			foreach(PBMountain pbm in mountainsAbove) {
				pbm.Collapse();
			}
			ScoreManager.Instance.ScoreP1++;
			StartCoroutine(ScoredAnimation(true));

			StartCoroutine("LoseEscapeRoutine", upperCharacterTransform);
		}

		CameraControl.Instance.Shake(1.6f, 0.06f);

		yield return new WaitForSeconds(1.6f);

		quakeSound.Stop();

		// The match ends once both scores add up to 5 or more; all ambient effects and characters
		// are frozen before the result screen.
		if(ScoreManager.Instance.IsSumEqualToOrOver(5)) {
			StopSmokes(smokesAbove);
			StopSmokes(smokesBelow);
			StopCoroutine("LoseEscapeRoutine");
			sunAbove.StopAnimation();
			sunBelow.StopAnimation();
			foreach(PBCloud pbc in clouds) {
				pbc.Stop();
			}

			foreach(ParticleSystem eachParticle in allParticles) {
				eachParticle.gameObject.SetActive(false);
			}

			ldbAnimation.Freeze();
			bbjAnimation.Freeze();

			CameraControl.Instance.GameSet();		

			yield return new WaitForSeconds(2f);
			SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1,
				ScoreManager.Instance.ScoreP2,
				ScoreManager.Instance.Judgment(),
				ScoreManager.Instance.ScoreP1 == 5
					&& MatchManager.DifficultyLevel == DifficultyLevel.Hard);
		}
		else {
			this.gameObject.transform.position = rememStartPos;
			CameraControl.Instance.WhiteSwipe(1.0f);
			StopSmokes(smokesAbove);		
			StopSmokes(smokesBelow);

			CameraControl.Instance.LetterboxOff();
			StopCoroutine("LoseEscapeRoutine");
	
			upperSpine.ResetScale();
			lowerSpine.ResetScale();

			upperSpine.ResetPosition();
			lowerSpine.ResetPosition();

			foreach(PBTree pbt in treesBelow) {
				pbt.Wiggle();
			}

			foreach(PBTree pbt in treesAbove) {
				pbt.Wiggle();
			}

			foreach(PBMountain pbm in mountainsBelow) {
				pbm.Reset();
			}

			foreach(PBMountain pbm in mountainsAbove) {
				pbm.Reset();
			}

			// Between points the base speed rises by 0.15 once, then by 0.07 (0.5 to 0.65 to
			// 0.72), and the per-hit increment rises by 0.015 (0.12 to 0.135).
			if(firstRound) {
				startingAnimationSpeed += 0.15f;
				firstRound = false;
			}
			else {
				startingAnimationSpeed += 0.07f;
			}

			speedIncrementor += 0.015f;
			animationSpeed = startingAnimationSpeed;

			// Cleared before PrepareServe so the new serve and the AI can act.
			isDying = false;

			PrepareServe();
		}
	}
}
