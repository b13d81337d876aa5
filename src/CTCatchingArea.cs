using UnityEngine;

public class CTCatchingArea : MonoBehaviour {

    public bool upper;//Lower area checks upper catcher to catcher succeed and vice versa
    
    //Master function repeatedly checking collided smallCookie of opposite polarity
    void Update(){
        foreach(CTSmallCookie c in CTSmallCookie.AllSmallCookies){
            //If smallCookies has collided with this area
            if(GetComponent<Collider>().bounds.Contains(c.gameObject.transform.position)){
                if(upper){
                    SingletonMonobehaviour<ScoreManager>.Instance.ScoreP2++;
                    SingletonMonobehaviour<CTCandleCollection>.Instance.Spawn(true);
                }else{
                    SingletonMonobehaviour<ScoreManager>.Instance.ScoreP1++;
                    SingletonMonobehaviour<CTCandleCollection>.Instance.Spawn(false);
                }
                SoundEffectSource<SoundEffectPlayer>.Instance.PlayCollect(555f);
                c.Dest();
            }
        }
    }
}
