/*
 * Plays the slot-style banner reel that lands on the match's game before the intro. A custom spin
 * slides one banner for the target game in. A random spin streams banners from a pool of ten, one
 * every gapTime, filled from the other games until rank spinUntilRank feeds in the target. When
 * the target reaches x <= 0, the reel stops and the target grows. GameIntro.PlayIntroRoutine then
 * continues the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotGameManager : SingletonMonobehaviour<SlotGameManager>
{
	public GIGameBanner bannerPrefab;
	public Vector3 startPoint;
	public Vector3 endPoint;
	public ParticleSystem phang;
	public string tackSoundMethod;
	public string boomSoundMethod;

	public float waitAfterSetCenter = 0.2f;

	[Header("Random")]
	public int spinUntilRank = 30;
	public float moveTime = 0.2f;
	public float gapTime = 0.08f;
	
	[Header("Sound")]
	public float soundGap = 0.1f;
		
	private const int maxBanner = 10;

	private List<GameInfo> allGames = new List<GameInfo>();

	private GIGameBanner[] banners = new GIGameBanner[maxBanner];
	private bool[] isMovings = new bool[maxBanner];
	/// <summary>
	/// Spawn rank of the banner in each slot, counted from 0 per spin; the rank decides when that
	/// banner starts moving.
	/// </summary>
	private int[] rankBanners = new int[maxBanner];

	[HideInInspector] public int State = -1; // 0: spin 1: end

	// Skip
	private float kTimescale = 20f;
	private bool skip = false;
	private bool isRandomMode = false;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(startPoint, 0.1f);
		Gizmos.DrawWireSphere(endPoint, 0.1f);
	}

	private void Start()
	{
		// Loads the game list asset once; both spins search allGames by systemGameName.
		GameInfoList infos = Resources.Load<GameInfoList>("GameInfoList");
		foreach(GameInfo info in infos.GetAllInfos(false))
		{
			allGames.Add(info);
		}
	}

	private void Update()
	{
		if(isRandomMode)
		{
			// Skipping works only in random mode, once the spin has run 0.2 seconds. A tap runs
			// time 20 times faster until the target lands and timeScale goes back to 1.
			if(State == 0)
			{
				if(skip == false)
				{
					Vector3 pos;
					if(InputUtility.GetTouchStateAnywhere(out pos) == TouchState.Begin)
					{
						skip = true;
						Time.timeScale = kTimescale;

						SoundEffectPlayer.Instance.PlayOrchestralHit();
						SoundEffectPlayer.Instance.PlayNoiseHit();
					}
				}
			}
		}
	}

	public void SpinCustom(string systemGameName)
	{
		StartCoroutine(CRSpinCustom(systemGameName, 1.6999999f));
	}

	public void SpinRandom(string systemGameName)
	{
		isRandomMode = true;
		StartCoroutine(CRSpinRandom(systemGameName, 1.6999999f));
	}

	private IEnumerator CRSpinCustom(string systemGameName, float firstDelay)
	{
		yield return new WaitForSeconds(firstDelay);

		GameInfo targetGame = null;
		foreach(GameInfo game in allGames)
		{
			if(systemGameName == game.systemGameName)
			{
				targetGame = game;
			}
		}

		GIGameBanner targetBanner = Object.Instantiate(bannerPrefab);
		targetBanner.sprite.enabled = true;
		targetBanner.sprite.sprite = targetGame.gameIcon;
		targetBanner.transform.position = startPoint;
		targetBanner.sprite.sortingOrder = 9999;

		// countTime starts at moveTime, so the clamped Lerp puts the banner at endPoint on the
		// first frame. The loop ends once its x is at or below 0.
		float countTime = moveTime;
		
		SoundEffectPlayer.Instance.PlaySoundByName(tackSoundMethod);
		phang.Play();
		
		while (true)
		{
			targetBanner.transform.position = Vector3.Lerp(startPoint, endPoint, countTime / moveTime);
			
			if(targetBanner != null)
			{
				if(targetBanner.transform.position.x <= 0)
				{
					// Snaps x to exactly 0; for example, x = -0.3 gives diff 0.3 and x becomes 0.
					float diff = 0 - targetBanner.transform.position.x;
					targetBanner.transform.position = new Vector3(targetBanner.transform.position.x + diff, targetBanner.transform.position.y, targetBanner.transform.position.z);

					break;   
				}
			}
			
			countTime += Time.deltaTime;
			yield return null;
		}
		
		yield return new WaitForSeconds(waitAfterSetCenter);
		targetBanner.PlayGrow();
		
		yield return new WaitForSeconds(0.1f);
		
		phang.Stop();

		SoundEffectPlayer.Instance.PlaySoundByName(boomSoundMethod);
		
		GameIntro.Instance.PlayIntroRoutine();
	}
	
	private IEnumerator CRSpinRandom(string systemGameName, float firstDelay)
	{
		yield return new WaitForSeconds(firstDelay);
		
		// Filler icons come from this bag, which holds every game except the target, each with
		// weight 1.
		ShuffleBag<GameInfo> bags = new ShuffleBag<GameInfo>();
		GameInfo targetGame = null;
		foreach(GameInfo game in allGames)
		{
			if(systemGameName != game.systemGameName)
			{
				bags.Add(game, 1);
			}
			else
			{
				targetGame = game;
			}
		}

		GIGameBanner targetBanner = null;
		
		int countBanner = 0;
		
		float countTime = 0;
		
		while (true)
		{	
			if(countTime >= 0.2f)
			{
				State = 0; // Spinning
			}
			
			for(int i = 0 ; i < maxBanner ;  ++i)
			{
				if(isMovings[i])
				{
					Transform banner = banners[i].transform;
					
					// A banner of rank r leaves startPoint at r * gapTime and reaches endPoint
					// moveTime later. Once it is within squared distance 0.00001 of endPoint, its
					// slot is freed and hidden for reuse.
					float startTime = rankBanners[i] * gapTime;
					
					float d = Vector3.SqrMagnitude(banner.position - endPoint);
					
					if(d <= 0.00001f)
					{
						isMovings[i] = false;
						banners[i].sprite.enabled = false;
					}
					else
					{
						banner.position = Vector3.Lerp(startPoint, endPoint, (countTime - startTime) / moveTime);
					}
				}
			}
			
			if(targetBanner != null)
			{
				if(targetBanner.transform.position.x <= 0)
				{
					// Time returns to normal, and every live banner is placed by its rank relative
					// to the target: t = (moveTime / 2 + diffRank * gapTime) / moveTime. With
					// moveTime 0.2 and gapTime 0.08, the target sits halfway at t = 0.5, and a
					// banner one rank older sits at t = 0.9.
					Time.timeScale = 1f;
					
					int index = System.Array.FindIndex(banners, (p) => {
						return p == targetBanner;
					});

					Debug.Log(index + "_" + rankBanners[index] + "_" + banners[index].sprite.sprite.name);
					
					for(int i = 0 ; i < maxBanner ;  ++i)
					{
						if(banners[i] != null)
						{
							Debug.Log(rankBanners[i]);
							int diffRank = rankBanners[index] - rankBanners[i];
							
							Transform banner = banners[i].transform;
							banner.position = Vector3.Lerp(startPoint, endPoint, (moveTime / 2f + diffRank * gapTime) / moveTime);
						}
					}

					break;
				}
			}
			
			countTime += Time.deltaTime;
			
			int previousCountBanner = countBanner;
			// Number of ranks due so far. With gapTime 0.08, countTime 0.25 gives (int)3.125 + 1 =
			// 4, so every rank below 4 not yet spawned is spawned this frame.
			countBanner = (int)(countTime / gapTime) + 1;
			
			for(int i = previousCountBanner ; i < countBanner ; ++i)
			{
				GIGameBanner unuse = null;
				int index = -1;
				// Takes the first slot not moving and creates its banner on first use. If all ten
				// are moving, this rank gets no banner.
				for(int j = 0 ; j < maxBanner ;  ++j)
				{
					if(isMovings[j] == false)
					{
						if(banners[j] == null)
						{
							banners[j] = Instantiate(bannerPrefab);
						}

						unuse = banners[j];
						index = j;
						break;
					}
				}
				
				// The target goes in at the first rank at or after spinUntilRank that finds a free
				// slot, drawn at sorting order 9999 above the fillers.
				if(i >= spinUntilRank && targetBanner == null)
				{
					if(unuse != null)
					{
						isMovings[index] = true;
						rankBanners[index] = i;
						unuse.sprite.enabled = true;
						unuse.sprite.sprite = targetGame.gameIcon;
						unuse.transform.position = startPoint;
						unuse.sprite.sortingOrder = 9999;
						
						targetBanner = unuse;
						
						// The tack sound is skipped while fast-forwarding.
						if(Time.timeScale != kTimescale)
						{
							SoundEffectPlayer.Instance.PlaySoundByName(tackSoundMethod);
						}
					}
				}
				else
				{
					if(unuse != null)
					{
						isMovings[index] = true;
						rankBanners[index] = i;
						unuse.sprite.enabled = true;
						unuse.sprite.sprite = bags.Next().gameIcon;
						unuse.transform.position = startPoint;
						
						if(Time.timeScale != kTimescale)
						{
							SoundEffectPlayer.Instance.PlaySoundByName(tackSoundMethod);
						}
					}
				}
			}
			
			yield return null;
		}
		
		State = 1; // End
		
		phang.Play();
		
		yield return new WaitForSeconds(waitAfterSetCenter);
		phang.Stop();
		targetBanner.PlayGrow();
		
		// Banners still moving, other than the target, play their out animation; finished, hidden
		// ones are left alone.
		for(int i = 0 ; i < maxBanner ;  ++i)
		{
			if(isMovings[i] && banners[i] != null && banners[i] != targetBanner)
			{
				banners[i].PlayOut();
			}
		}
	
		yield return new WaitForSeconds(0.1f);
		
		SoundEffectPlayer.Instance.PlaySoundByName(boomSoundMethod);
		
		GameIntro.Instance.PlayIntroRoutine();
	}

}
