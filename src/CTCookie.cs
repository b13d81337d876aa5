/*
 * A shootable cookie that breaks apart when hit. Explode hides it, plays a particle effect and a
 * voice line, throws two halves apart and sprays cookieGiveOut small cookies, adding cheer and
 * bomb sounds for super cookies. The special flag mirrors every launch vertically, inverts gravity
 * on the spawned pieces and marks small cookies as reversedSide. Start must run first to cache the
 * sprite renderer that IsInCookie tests against.
 */
using UnityEngine;

public class CTCookie : MonoBehaviour {
    //Client sided scriptvars
    public int cookieGiveOut;
    public bool special;
    public bool super;
    public GameObject splitPiece1;
    public GameObject splitPiece2;
    public GameObject[] cookiePieces;
    float lastCry;
    
    //SplitCookie movement characteristics
    float splitXForce = 140;
    float splitSpin = 750;
    
    //Cached components
    [HideInInspector]public SpriteRenderer sr;
    [HideInInspector]public Transform t;
    
    void Start () {
        sr = GetComponent<SpriteRenderer>();
        t = transform;
    }

    //For IShooter which represents gun
    public bool IsInCookie(Vector3 position) {
        return sr.bounds.Contains(position);
    }

    //Called as cookie had been shot
    public void Explode() {
        // A cookie that has already exploded is inactive, so a second hit does nothing.
        if(!gameObject.activeSelf){
            return;
        }
        if(transform != null) {
            CTParticlePlayer.Instance.PlayCriticalParticle(transform.position);
            gameObject.SetActive(false);
            // The voice line plays only if half a second has passed since lastCry.
            if(Time.time > lastCry + 0.5f){
                CharacterVoicePlayer.Instance.PlayLookForwardTo(special ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
                lastCry = Time.time;
            }
            SplitInTwo();
            SpawnSmallCookies(cookieGiveOut);
            if(super){
                SoundEffectPlayer.Instance.PlayCheers();
                SoundEffectPlayer.Instance.PlayBomb();
            }
        }
    }    

    //Client sided code to make cookie looks like it breaks into two halves flying apart
	void SplitInTwo(){
        GameObject a, b;
        // Randomly choosing which half prefab goes right keeps the break from looking the same
        // each time.
        if(Random.value > 0.5f){
            a = splitPiece1;
            b = splitPiece2;
        }else{
            a = splitPiece2;
            b = splitPiece1;
        }
        float curveDirection = Random.value > 0.5f ? 1 : -1;
        GameObject left = Instantiate(a, gameObject.transform.position, Quaternion.identity) as GameObject;
        // Horizontal force is 420 times a factor in [0.5, 1], so 210 to 420, and vertical force is
        // 500, negated for special cookies.
        left.GetComponent<Rigidbody2D>().AddForce(new Vector2(splitXForce * 3 * Random.Range(0.5f, 1), (special ? -1 : 1) * 500));
        left.GetComponent<Rigidbody2D>().AddTorque(curveDirection * splitSpin * Random.Range(0.7f, 1));
        GameObject right = Instantiate(b, gameObject.transform.position, Quaternion.identity) as GameObject;
        right.GetComponent<Rigidbody2D>().AddForce(new Vector2(-splitXForce * 3 * Random.Range(0.5f, 1), (special ? -1 : 1) * 500));
        right.GetComponent<Rigidbody2D>().AddTorque(-curveDirection * splitSpin * Random.Range(0.7f, 1));
        if(special){
            left.GetComponent<Rigidbody2D>().gravityScale *= -1;
            right.GetComponent<Rigidbody2D>().gravityScale *= -1;
        }
    }

    //Configures some random things such as flying directions, appearance, layer and flying curvature
	void SpawnSmallCookies(int pieces){
        for(int i=0; i<pieces; i++) {
            GameObject tempSmallCookie = Instantiate(cookiePieces[Random.Range(0, cookiePieces.Length)], gameObject.transform.position, Quaternion.identity) as GameObject;
            CTSmallCookie smallCookie = tempSmallCookie.GetComponent<CTSmallCookie>();
            if(special){
                tempSmallCookie.GetComponent<Rigidbody2D>().gravityScale *= -1;
                smallCookie.reversedSide = true;
            }
            // Even-indexed pieces go right and odd ones left with horizontal force up to 70, while
            // vertical force is 550 to 1100, negated for special cookies.
            tempSmallCookie.GetComponent<Rigidbody2D>().AddForce(new Vector2((i%2==0 ? 1 : -1) * splitXForce * Random.Range(0, 0.5f), (special ? -1 : 1) * 1100 * Random.Range(0.5f, 1f)));
            tempSmallCookie.GetComponent<Rigidbody2D>().AddTorque((Random.value > 0.5f ? 1 : -1) * splitSpin * Random.Range(1.2f, 1.6f));
        }
    }
}
