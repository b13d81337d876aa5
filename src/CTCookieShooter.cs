/*
 * Launches cookie prefabs from this object toward the shootingDirection transform with 2D physics
 * forces, inverting gravity when reverseGravity is set. Each cookie is registered in
 * CTMainLogic.objs. Normal and special shots share ShootCookie, which offsets the aim vertically
 * by a random wiggle whose sign alternates from shot to shot. ShootSuperCookie fires a normal and
 * a special super cookie at once with fixed opposite offsets.
 */
using UnityEngine;

public class CTCookieShooter : MonoBehaviour {
    public Transform shootingDirection;
    public GameObject normalCookie;
    public GameObject specialCookie;
    public GameObject superNormalCookie;
    public GameObject superSpecialCookie;
    public bool reverseGravity;
    float previousWiggle;

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void ShootSuperCookie(){
        int plusminus = Random.value > 0.5f ? 1 : -1;
        GameObject cookie = Instantiate(superNormalCookie, gameObject.transform.position, Quaternion.identity) as GameObject;
        if(reverseGravity){
            cookie.GetComponent<Rigidbody2D>().gravityScale *= -1;
        }
        // plusminus picks whether the normal super cookie aims 0.2 above or below the target; the
        // special one takes the opposite offset, so the pair splits.
        Vector2 direction = (new Vector2(shootingDirection.position.x, shootingDirection.position.y + 0.2f * plusminus) - new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
        cookie.GetComponent<Rigidbody2D>().AddForce(direction.normalized * 20f);
        cookie.GetComponent<Rigidbody2D>().AddTorque(240);
        CTMainLogic.objs.Add(cookie.GetComponent<CTCookie>());
        
        cookie = Instantiate(superSpecialCookie, gameObject.transform.position, Quaternion.identity) as GameObject;
        if(reverseGravity){
            cookie.GetComponent<Rigidbody2D>().gravityScale *= -1;
        }
        direction = (new Vector2(shootingDirection.position.x, shootingDirection.position.y + -0.2f * plusminus) - new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
        cookie.GetComponent<Rigidbody2D>().AddForce(direction.normalized * 20f);
        cookie.GetComponent<Rigidbody2D>().AddTorque(100);
        CTMainLogic.objs.Add(cookie.GetComponent<CTCookie>());
    }

    public void ShootNormalCookie(float force, float wiggle, int orderUp = 0){
        ShootCookie(normalCookie, force, wiggle, orderUp);
    }

    public void ShootSpecialCookie(float force, float wiggle){
        ShootCookie(specialCookie, force, wiggle, 0);
    }

    void ShootCookie(GameObject cookieShoot, float force, float wiggle, int orderUp=0){
        // The new offset takes the opposite sign of the last one; Mathf.Sign(0) is 1, so the first
        // shot goes below. With wiggle 0.5, rolls of 0.3 then 0.2 give -0.3 then +0.2.
        previousWiggle = Random.Range(0, wiggle) * Mathf.Sign(previousWiggle) * -1;
        GameObject cookie = Instantiate(cookieShoot, gameObject.transform.position, Quaternion.identity) as GameObject;
        SpriteRenderer cookieSr = cookie.GetComponent<SpriteRenderer>();
        // orderUp raises the cookie's sorting order so it draws over other cookies.
        cookieSr.sortingOrder += orderUp;
        if(reverseGravity){
            cookie.GetComponent<Rigidbody2D>().gravityScale *= -1;
        }
        Vector2 direction = (new Vector2(shootingDirection.position.x, shootingDirection.position.y + previousWiggle) - new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
        cookie.GetComponent<Rigidbody2D>().AddForce(direction.normalized * force);
        cookie.GetComponent<Rigidbody2D>().AddTorque(Random.Range(400, 600));
        CTMainLogic.objs.Add(cookie.GetComponent<CTCookie>());
    }
}
