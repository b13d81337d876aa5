/*
 * Drops score flowers one at a time, each after its own delay.
 */
using UnityEngine;
using System.Collections;

public class SBFScorePack : MonoBehaviour {
	public Animation[] flowers;
	int current=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void DropFlower(float delay,float speed){
		StartCoroutine(CRDropFlower(delay,speed));
	}
	IEnumerator CRDropFlower(float delay,float speed){
		yield return new WaitForSeconds(delay);
		flowers[current].GetComponent<Animation>()["FlowerDrop"].speed=speed;
		flowers[current].Play("FlowerDrop");
		// The index advances as each drop plays, so each call uses the next flower in the array.
		current++;
		SoundEffectPlayer.Instance.PlayFlowerDrop();
	}

}
