using UnityEngine;
using System.Collections;

public class CTLightBulb : MonoBehaviour {
    //These are 3 individual timings of each Bulb :: Disclose isAlternate to editor
    const float bulbBlinkTime = 0.78f;
    /// <summary>
    /// Sets the starting phase so neighbouring bulbs can blink in turn.
    /// </summary>
    public bool isAlternate;
    public float allDelay;
    
    SpriteRenderer bulb;

    // sets bulb as it's first child, and starts Routine for Bulb Sprite Renderer
	void Start () {
        bulb = transform.GetChild(0).GetComponent<SpriteRenderer>();
        StartCoroutine(AlternationRoutine());
	}
	
    //On - Off routine with dedicated time delay from editor
    IEnumerator AlternationRoutine(){
        yield return new WaitForSeconds(allDelay);
        while(true){
            Color c = bulb.color;
            c.a = isAlternate ? 0 : 1;
            bulb.color = c;
            isAlternate =! isAlternate;
            yield return new WaitForSeconds(bulbBlinkTime);
        }
    }
}
