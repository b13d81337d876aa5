using UnityEngine;
using System.Collections;

public class CTCandleKun : MonoBehaviour {
    
    //Animation names
    const string jumpName = "CandleJump";
    const string cheerName = "CandleCheer";
    Animation ani;
    
    bool flipped;
    Transform child;

	// Use this for initialization
	void Start () {
        ani = GetComponentInChildren<Animation>();
        child = transform.GetChild(0);
	}

    //This is called right after it has been spawned
    public void Begin(){
        child.Rotate(new Vector3(0, 0, Random.Range(-15, 15)));
        if(Random.value > 0.5f){
            Vector3 scale = child.localScale;
            scale.x *= -1;
            child.localScale = scale;
            flipped = true;
        }
        StartCoroutine(JumpCheerRoutine());
    }

    //Called after match has changed
    public void SpeedUp() {
        ani[cheerName].speed = 2f;
    }

    //Called when user goes back to main menu from a screen after match has finished
    public void GoHome() {
        StartCoroutine(GoHomeRoutine());
    }

    IEnumerator GoHomeRoutine() {
        // Restores the facing before walking off to the right.
        if(flipped){
            Vector3 s = child.localScale;
            s.x *= -1;
            child.localScale = s;
        }
        // Moves 0.14 units every 0.03 s with no end; the candle leaves the screen and never stops.
        while(true){
            Vector3 s = transform.localPosition;
            s.x += 0.14f;
            transform.localPosition = s;
            yield return new WaitForSeconds(0.03f);
        }
    }

    /// <summary>
    /// Waits one jump length before switching to the cheer clip.
    /// </summary>
    IEnumerator JumpCheerRoutine(){
        ani.Play(jumpName);
        yield return new WaitForSeconds(ani[jumpName].length);
        ani.Play(cheerName);
    }
}
