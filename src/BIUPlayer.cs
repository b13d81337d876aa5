/*
 * Runs one side of a balloon-blowing contest. In Normal state, Update leaks air and never lets it
 * fall below airMin. Passing 20 or 40 air permanently raises that floor and plays a bigger pump
 * clip. At 40 air the balloon starts shaking, and at 50 a blinking loop starts. BlowBalloon adds
 * air and rescales the sprite through airToScale. The DisableButton methods hide the button and
 * switch state, and WaitWin drains the air quickly to zero.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public enum BIUPlayerState {Normal, WaitWin, WaitLose};

[System.Serializable]
public class BIUPlayer : MonoBehaviour {
	public float air;
	public float airMin;
	public float airBlow = 1;
	public float airLeakFactor = 1;
	public BIUPlayerState state;
	public GameObject balloonSprite;
	public BIUSpine spine;
	private float shakeVal = 0.035f;
	private bool isShake, isBlink;
	private float posY;
	public SendMessageWhenPressed blowButton;
	public bool isAI;
	public bool isArcade;
	public bool isUpper;

	void Start ()
	{
		posY = balloonSprite.transform.position.y;
	}

	void Update ()
	{
		// Air Calculation
		if (state == BIUPlayerState.Normal)
		{
			// airLeakCalc ignores the amount of air. With a factor of 1 at 60 fps, each frame
			// loses about 0.033.
			air -= airLeakCalc(air, Time.deltaTime);
			
			if (air < airMin) air = airMin;

			// The 40 check comes first, so a jump from below 20 to above 40 sets the floor to 40
			// and plays only Pump3.
			if (air > 40 && airMin < 40)
			{
				spine.AddPump3();
				airMin = 40;
			}
			else if (air > 20 && airMin < 20)
			{
				spine.AddPump2();
				airMin = 20;
			}

			// Balloon Shaking
			if (air >= 50)
			{
				if (!isBlink)
				{
					// StopCoroutine by name only stops coroutines started by name, so both calls
					// use strings.
					StartCoroutine("Blinking");
					isBlink = true;
				}
			}
			else if (isBlink)
			{
				StopCoroutine("Blinking");
				isBlink = false;
			}

			if (air >= 40)
			{
				if (!isShake)
				{
					StartCoroutine("Shaking");
					isShake = true;
				}
			}
			else if (isShake)
			{	
				StopCoroutine("Shaking");
				// Restores the y captured at Start, so the balloon does not stay offset mid-shake.
				balloonSprite.transform.position = new Vector3(balloonSprite.transform.position.x, posY, balloonSprite.transform.position.z);
				isShake = false;
			}
		}
		// Wait Win
		else if (state == BIUPlayerState.WaitWin)
		{
			// Every frame sets a floor of 0 and a leak of 30 per second, and keeps the Pump clip
			// frozen.
			airMin = 0;
			airLeakFactor = 15;
			air -= airLeakCalc(air, Time.deltaTime);

			if (air < airMin) air = airMin;

			spine.StartWaitPump1();
		}
	}

	IEnumerator Blinking ()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.05f);
			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator Shaking ()
	{
		while (true)
		{
			balloonSprite.transform.position = new Vector3(balloonSprite.transform.position.x, balloonSprite.transform.position.y+shakeVal, balloonSprite.transform.position.z);
			yield return new WaitForSeconds(0.03f);
			balloonSprite.transform.position = new Vector3(balloonSprite.transform.position.x, balloonSprite.transform.position.y-shakeVal, balloonSprite.transform.position.z);
			yield return new WaitForSeconds(0.03f);
		}
	}
	
	public void PlaySpineBlow ()
	{
		if (air >= 40f)
		{
			spine.AddPump3();
		}
		else if (air >= 20f)		
		{
			spine.AddPump2();
		}	
		else
		{
			spine.AddPump1();
		}
	}	

	public void BlowBalloon ()
	{
		BlowBalloon(airBlow);
	}

	/// <summary>
	/// The parameter shadows the airBlow field; the no-argument overload passes the field in.
	/// </summary>
	public void BlowBalloon (float airBlow)
	{
		if (state == BIUPlayerState.Normal)
		{
			SoundEffectPlayer.Instance.PlayBlow();
			CharacterVoicePlayer.Instance.PlayEffort((isUpper) ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
			air+=airBlow;
			UpdateBalloon();
		}
	}
	
	public void DisableButtonWin ()
	{
		state = BIUPlayerState.WaitWin;
		blowButton.GetComponent<Renderer>().enabled = false;
		blowButton.DisableButton();
	}

	public void DisableButtonLose ()
	{
		state = BIUPlayerState.WaitLose;
		blowButton.GetComponent<Renderer>().enabled = false;
		blowButton.DisableButton();		
	}

	public void EnableButton ()
	{
		state = BIUPlayerState.Normal;
		// For AI and arcade players the button stays hidden.
		if (!isAI && !isArcade)
		{
			blowButton.GetComponent<Renderer>().enabled = true;
			blowButton.EnableButton();
		}
	}

	public void UpdateBalloon ()
	{
		balloonSprite.transform.localScale = airToScale(air);
	}

	float airLeakCalc (float air, float dt)
	{
		return dt * 2f * airLeakFactor;
	}

	Vector3 airToScale (float air)
	{
		float coefficient = 1.7f;
		
		if (air >= 50f)
		{
			return new Vector3(coefficient, coefficient);
		}
		else
		{
			// Air is treated as a sphere's volume and its radius is normalized so that 50 gives 1.
			// For example, air 25 gives about 0.794 and a scale of about 1.556, while air 0 gives
			// a scale of 1.
			float radius = Mathf.Pow(air * 3 / (4 * Mathf.PI), 1f / 3f) / Mathf.Pow(50 * 3 / (4 * Mathf.PI), 1f / 3f); // Normalized down
			float y = radius * (coefficient - 1) + 1;
			return new Vector3(y, y);
		}
	}

	public void PlayerDisappearCall ()
	{
		StartCoroutine(PlayerDisappear());
	}
	
	public bool IsPlayable ()
	{
		if (state == BIUPlayerState.Normal && BIULogic.Instance.state == BIULogicState.Playing)
		{
			return true;
		}

		return false;
	}

	IEnumerator PlayerDisappear ()
	{
		// Twenty-five toggles at 0.06 s last 1.5 s and leave the renderer opposite to its starting
		// state.
		for (int i=0;i<25;i++)
		{
			balloonSprite.transform.GetChild(0).GetComponent<Renderer>().enabled = !balloonSprite.transform.GetChild(0).GetComponent<Renderer>().enabled;
			yield return new WaitForSeconds(0.06f);
		}
	}
}
