/*
 * Moves a set of transforms horizontally across the screen. The set is launched one object at a
 * time on a fixed interval and reused in a round-robin cycle. BeginScroll activates the objects
 * and starts a spawning loop that repeatedly teleports the next object to spawnPosition and starts
 * a fresh ScrollRoutine for it. Each ScrollRoutine stops once its object passes xRight (moving
 * right) or xLeft (moving left). scrollingRoutines keeps one running enumerator per object, so
 * that a respawn can stop the old one. Start must run before BeginScroll, because it allocates
 * that array.
 */
using UnityEngine;
using System.Collections;

public class HorizontalScroller : MonoBehaviour
{
    public Transform[] thingsToScroll;
    public SpriteRenderer[] spritesForEffects;

    public Sprite secondarySprite;

    /// <summary>
    /// Same length and order as thingsToScroll; an entry is null until that object's first
    /// ScrollRoutine is created.
    /// </summary>
    IEnumerator[] scrollingRoutines;

    public float scrollingSpeed;
    public float spawnDelay;
    public float preWarm;
    public float xLeft;
    public float xRight;
    public bool toRight;
    public bool keepPosition;

    [Range(0f, 2f)]
    public float firstSpawnOffset;

    public Transform spawnPosition;

    public bool PlayOnStart;

    void Start()
    {
        scrollingRoutines = new IEnumerator[thingsToScroll.Length];
        foreach (Transform t in thingsToScroll)
        {
            t.gameObject.SetActive(false);
        }
        if (PlayOnStart)
        {
            BeginScroll();
        }
    }

    public void ChangeSprite()
    {
        foreach (SpriteRenderer sr in spritesForEffects)
        {
            sr.sprite = secondarySprite;
        }
    }

    public void ChangeColor(Color c)
    {
        foreach (SpriteRenderer sr in spritesForEffects)
        {
            sr.color = c;
        }
    }

    /// <summary>
    /// Sets every effect sprite to setColor, then fades its alpha from 0 upward while scrolling
    /// begins at the same moment.
    /// </summary>
    public void FadeInAndScroll(float fadeTime, Color setColor)
    {
        foreach (SpriteRenderer sr in spritesForEffects)
        {
            sr.color = setColor;
            StartCoroutine(FadeInRoutine(sr, fadeTime));
        }

        BeginScroll();
    }

    /// <summary>
    /// Alpha rises by deltaTime/fadeTime each frame, so fadeTime 2 takes about 2 seconds. The loop
    /// exits once alpha exceeds 1, so the last value written is slightly above 1. A fadeTime of 0
    /// gives an infinite step, and the loop ends after one frame.
    /// </summary>
    IEnumerator FadeInRoutine(SpriteRenderer sr, float fadeTime)
    {
        Color c = sr.color;
        c.a = 0.0f;
        sr.color = c;

        while(c.a <= 1.0f)
        {
            c.a += Time.deltaTime / fadeTime;
            sr.color = c;
            yield return null;
        }
    }

    public void BeginScroll()
    {
        for (int i = 0; i < thingsToScroll.Length; i++)
        {
            thingsToScroll[i].gameObject.SetActive(true);
            // Without keepPosition, objects only jump to the spawn point here and stay still until
            // the spawning loop reaches them. With keepPosition, each object starts scrolling at
            // once from where it already is.
            if (!keepPosition)
            {
                thingsToScroll[i].position = spawnPosition.position;
            }
            else
            {
                scrollingRoutines[i] = ScrollRoutine(thingsToScroll[i]);
                StartCoroutine(scrollingRoutines[i]);
            }
        }
        StartCoroutine(KeepSpawningRoutine());
    }

    /// <summary>
    /// After firstSpawnOffset, launches object i every spawnDelay seconds and wraps i back to 0.
    /// With 3 objects and a delay of 2, object 0 launches at offset+0, 1 at +2, 2 at +4, and 0
    /// again at +6.
    /// </summary>
    IEnumerator KeepSpawningRoutine()
    {
        yield return new WaitForSeconds(firstSpawnOffset);
        int i = 0;
        while (true)
        {
            thingsToScroll[i].position = spawnPosition.position;
            // Stopping the previous routine matters: otherwise two routines would move the same
            // transform, at double speed.
            if (scrollingRoutines[i] != null)
            {
                StopCoroutine(scrollingRoutines[i]);
            }
            scrollingRoutines[i] = ScrollRoutine(thingsToScroll[i]);
            StartCoroutine(scrollingRoutines[i]);

            yield return new WaitForSeconds(spawnDelay);
            i++;
            if (i >= thingsToScroll.Length)
            {
                i = 0;
            }
        }
    }

    /// <summary>
    /// Reaching the bound only ends the movement; the object is neither deactivated nor moved back,
    /// and stays parked there until its next respawn.
    /// </summary>
    IEnumerator ScrollRoutine(Transform t)
    {
        int sign = toRight ? 1 : -1;
        while (true)
        {
            Vector3 p = t.position;
            p.x += Time.deltaTime * scrollingSpeed * sign;
            t.position = p;

            if (toRight)
            {
                if (t.position.x > xRight)
                {
                    // Stop scrolling
                    yield break;
                }
            }
            else
            {
                if (t.position.x < xLeft)
                {
                    // Stop scrolling
                    yield break;
                }
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Draws the two x bounds as red vertical lines in the editor while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(xLeft, -300, 0), new Vector3(xLeft, 300, 0));
        Gizmos.DrawLine(new Vector3(xRight, -300, 0), new Vector3(xRight, 300, 0));
    }
}
