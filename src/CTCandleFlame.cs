using UnityEngine;
using System.Collections;

public class CTCandleFlame : MonoBehaviour {

    //Set in inspector, represents candle's flicking ceil value
    public float scaleRange;

    private Transform t;
    private Vector3 rememberScale;
    private bool isLight;
    private float flameFrequency = 0.05f;//0.05 = 50 ms

	// Use this for initialization
	void Start () {
        t = transform;
        rememberScale = t.localScale;
        StartCoroutine(FlameRoutine());
	}
	
    //Irregular flame flickering around the original size
    IEnumerator FlameRoutine(){
        //A random initial delay prevents all flames moving the same ways
        //Random.value generates from 0~1
        yield return new WaitForSeconds(Random.value);
        while(true){
            float scaling = Random.Range(0, scaleRange);
            // Flipping the sign each step keeps growth and shrinkage balanced instead of drifting
            // one way.
            scaling = isLight ? scaling : -scaling;
            t.localScale = rememberScale + new Vector3(scaling, scaling, scaling);
            isLight = !isLight;
            yield return new WaitForSeconds(flameFrequency);
        }   
    }
}
