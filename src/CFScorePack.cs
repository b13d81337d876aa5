/*
 * Shows a player's score as a grid of sprites, one per eaten frog. EnqueueFrogScore only bumps a
 * counter. A coroutine started in Start drains that counter one frog at a time, adding a score
 * sprite, an eat animation and one of four eaten sounds picked from a shuffle bag.
 */
using UnityEngine;
using System.Collections;

public class CFScorePack : MonoBehaviour {

    public CFPlayer player;

	public SpriteRenderer scorePrefab;

	private int current = 0;

	/// <summary>
	/// Sprites fill rows of ten, spaced 0.2 units apart, with new rows stacked upward from the
	/// pack's origin.
	/// </summary>
	private int scorePerRow = 10;
	private float gapCol = 0.2f;
	private float gapRow = 0.2f;

    private int inqueueFrog;

    private float delayEat = 0.05f;

    private ShuffleBag<int> soundBag = new ShuffleBag<int>();

	// Use this for initialization
	void Start () {

		current = 0;
        soundBag.Add(1, 1);
        soundBag.Add(2, 1);
        soundBag.Add(3, 1);
        soundBag.Add(4, 1);

        StartCoroutine(CRAddScore());
	}

    /// <summary>
    /// Runs for the object's lifetime. At least delayEat passes between frogs, so ten queued frogs
    /// take about half a second, and an empty queue is checked every frame.
    /// </summary>
    private IEnumerator CRAddScore()
    {
        while (true)
        {
            if (inqueueFrog > 0)
            {
                AddScore(1);
                inqueueFrog--;
                player.character.PlayOnceEatRecoil();

                int sound = soundBag.Next();

                if (sound == 1)
                {
                    SoundEffectPlayer.Instance.PlayFrogEaten1();
                }
                else if (sound == 2)
                {
                    SoundEffectPlayer.Instance.PlayFrogEaten2();
                }
                else if (sound == 3)
                {
                    SoundEffectPlayer.Instance.PlayFrogEaten3();
                }
                else if (sound == 4)
                {
                    SoundEffectPlayer.Instance.PlayFrogEaten4();
                }

                yield return new WaitForSeconds(delayEat);
            }
            else
            {
                yield return null;
            }
        }
    }

    public void EnqueueFrogScore()
    {
        inqueueFrog++;
    }


	private void AddScore(int amount)
	{
		for (int i = 0; i < amount; i++)
		{
			// The running count picks the cell: with current at 13, row 1 and column 3 give local
			// position (0.6, 0.2).
			int row = current / scorePerRow;
			int col = current % scorePerRow;

			Vector3 pos = Vector3.zero;

			float cx = col * gapRow;
			float cy = row * gapCol;
			float z = 0f;

			pos = new Vector3(cx, cy, z);

			Transform pack = (Object.Instantiate(scorePrefab, Vector3.zero, Quaternion.identity) as SpriteRenderer).transform;

			pack.parent = transform;
			pack.localPosition = pos;
			current++;
		}
	}
}
