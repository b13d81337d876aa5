using UnityEngine;

/// <summary>
/// A catcher that walks toward the nearest falling piece on its own side and bobs while moving.
/// </summary>
public class CTCatcher : MonoBehaviour {
    
    //To discriminate lower catcher from upper catcher
    public bool upper;

    //Bounce movement data
    public float pingpongFrequency = 4.64f;
    public float pingpongRange = 0.48f;
    public float movementSpeed = 0.15f;//pace of left-right movement---
    public float soundFrequency = 0.1f;
    public Transform spriteTransform;
    public Transform leftBound;
    public Transform rightBound;
    float pingponged;
    float rememberYPosition;

    //Cached Transform for improvement of performance
    Transform cachedTransform;
    CTSpine spine;
    float xDest;
    bool found;
    bool firstTime;

	// cachetransform & y post is constant, for calibration
	void Start () {
        cachedTransform = gameObject.transform;
        rememberYPosition = cachedTransform.position.y;
        spine = GetComponentInChildren<CTSpine>();
	}
	
    // Finds the largest y Position smallCookie as a destination
    void Update () {
        // The start value is past any reachable height on the wrong side. The upper catcher keeps
        // the highest piece and the lower keeps the lowest, so each chases the piece nearest to
        // it.
        float y = 999 * (upper ? -1 : 1);
        found = false;
        foreach(CTSmallCookie c in CTSmallCookie.AllSmallCookies) {
            //wrongside checking
            if(c.reversedSide != upper) 
                continue;

            float pieceY=c.transform.position.y;
            float pieceX=c.transform.position.x;
            if(upper){
                if(pieceY > y){
                    y = pieceY;
                    xDest = pieceX;
                    found = true;
                }
            } else {
                if(pieceY < y){
                    y = pieceY;
                    xDest = pieceX;
                    found = true;
                }
            }
        }
        // If nothing is found, xDest keeps its last value and the catcher walks on toward it.
        if(found){
            spine.Catching();
        }else{
            spine.Waiting();
        }

        //So very little movement calling for animation is pointless
        float distance = Mathf.Abs(cachedTransform.position.x - xDest);
        if(distance < 0.1f)
            return;
        // Doubles the step when more than 2 units away so a distant target is reached sooner.
        if(distance > 2) {
            movementSpeed = 0.3f;
        } else {
            movementSpeed = 0.15f;
        }
        
        //Movement execution part
        if(!upper){
            if(cachedTransform.position.x > xDest){
                WalkLeft();
            }else{
                WalkRight();
            }
        }else{
            if(cachedTransform.position.x < xDest){
                WalkRight();
            }else{
                WalkLeft();
            }
        }
	}

    //Destination is at the left of it
    void WalkLeft(){
        // Mirrors the sprite to face the direction it walks.
        if(spriteTransform.localScale.x < 0){
            spriteTransform.localScale = new Vector3(-spriteTransform.localScale.x, spriteTransform.localScale.y);
        }
        // Stops at the bound but still bobs.
        if(cachedTransform.position.x > leftBound.position.x){
            cachedTransform.position = cachedTransform.position - new Vector3(movementSpeed, 0);
        }
        PingPong();
    }

    //Destination is at the right of it
    void WalkRight(){
        if(spriteTransform.localScale.x > 0){
            spriteTransform.localScale = new Vector3(-spriteTransform.localScale.x, spriteTransform.localScale.y);
        }
        if(cachedTransform.position.x < rightBound.position.x){
            cachedTransform.position = cachedTransform.position + new Vector3(movementSpeed, 0);
        }
        PingPong();
    }

    //Bouncing movement
    void PingPong(){
        // PingPong gives 0 to 0.48; subtracting half leaves 0 to 0.24, which rides above the
        // stored y.
        pingponged = Mathf.PingPong(Time.time * pingpongFrequency, pingpongRange);
        pingponged -= pingponged/2;
        cachedTransform.position = new Vector3(cachedTransform.position.x, rememberYPosition + pingponged, cachedTransform.position.z);
    }

    //Called as it's created
    public void Ready(){
        spine.Starting();
    }

    //Called when cooldown is finished, means Catcher is not cooldowned anymore
    public void UnReady(){
        firstTime = true;
    }

    //Only called upon game ends to force them exit
    public void GoToCenter(){
        xDest = 0f;
    }

    //Called in line with IEndPose
    public void EndPose() {
        spine.EndPose();
    }
}
