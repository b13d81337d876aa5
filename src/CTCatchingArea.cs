using UnityEngine;

public class CTCatchingArea : MonoBehaviour {

    public bool upper;//Lower area checks upper catcher to catcher succeed and vice versa
    
    //Master function repeatedly checking collided smallCookie of opposite polarity
    void Update(){
        foreach(CTSmallCookie c in CTSmallCookie.AllSmallCookies){
            //If smallCookies has collided with this area
            if(GetComponent<Collider>().bounds.Contains(c.gameObject.transform.position)){
                //A side whose candles are all lit scores no more
                if(upper){
                    if(CTCandleCollection.Instance.Spawn(true))
                        ScoreManager.Instance.ScoreP2++;
                }else{
                    if(CTCandleCollection.Instance.Spawn(false))
                        ScoreManager.Instance.ScoreP1++;
                }
                SoundEffectPlayer.Instance.PlayCollect();
                c.Dest();
            }
        }
    }
}
