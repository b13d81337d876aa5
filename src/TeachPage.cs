/*
 * One tutorial page that slides in to a given point and then starts its page effects. The slide-in
 * clip lives on the first child. SlideIn plays that clip and, once the clip's length has elapsed,
 * plays every assigned FXAnimation. SlideOut sets slidedOut, which cancels that pending start,
 * then stops the effects and plays the slide-out clip. The page deactivates itself in Start and is
 * reactivated by SlideIn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeachPage : MonoBehaviour 
{
    const string slideInName = "TutorialSlideIn";
    const string slideOutName = "TutorialSlideOut";

    public StringLocalized explainText;

    public FXAnimation[] pageAnimations;

	Animation a;
	Transform t;
	
    bool slidedOut = false;

	void Start () 
    {
        t = transform; 
        gameObject.SetActive(false);
		a = transform.GetChild(0).GetComponent<Animation>();
	}

	/// <summary>
	/// Only x and y are taken from moveToBeforeSlide; the page keeps its own z.
	/// </summary>
	public void SlideIn(Vector3 moveToBeforeSlide)
    {
        gameObject.SetActive(true);
        slidedOut = false;
        Vector3 p = t.position;
        p.x = moveToBeforeSlide.x;
        p.y = moveToBeforeSlide.y;
        t.position = p;
		a.Play(slideInName);

        StartCoroutine(WaitAndShowAnimationRoutine(a[slideInName].length));
	}

    /// <summary>
    /// The flag check covers a SlideOut that arrives during the wait, so the effects do not start
    /// on a page that is already leaving. Null entries in the array are skipped.
    /// </summary>
    IEnumerator WaitAndShowAnimationRoutine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if(slidedOut)
        {
            yield break;
        }

        foreach (FXAnimation fx in pageAnimations)
        {
            if (fx != null)
            {
                fx.Play();
            }
        }
    }

    /// <summary>
    /// Editor menu action that collects the FXAnimations sitting on direct children only. Deeper
    /// descendants and this object itself fail the parent test. GetComponentsInChildren is called
    /// without includeInactive, so inactive children are not collected.
    /// </summary>
    [ContextMenu("Auto Fill Animations")]
    protected void AutoFill()
    {
        FXAnimation[] fx = GetComponentsInChildren<FXAnimation>();
        List<FXAnimation> goodFX = new List<FXAnimation>();
        foreach (FXAnimation f in fx)
        {
            if (f.transform.parent == transform)
            {
                goodFX.Add(f);
            }
        }

        pageAnimations = goodFX.ToArray();

        Debug.Log("Filled with " + goodFX.Count + " FXAnimations.");

    }

    public void SlideOut()
    {
        slidedOut = true;
        foreach (FXAnimation fx in pageAnimations)
        {
            if (fx != null)
            {
                fx.Stop();
            }
        }
		a.Play(slideOutName);
    }
}
