/*
 * Each frame converts the object's position to viewport space, and once it is well outside the
 * screen, removes its CTCookie from CTMainLogic.objs and destroys it.
 */
using UnityEngine;

public class CTDestroyer : MonoBehaviour {
    
    //Destroys Off-layed cookies and its list item too
    void Update() {
        Vector3 screenPoint = Camera.main.WorldToViewportPoint(transform.position);
        
        if(screenPoint.y < -0.1 || screenPoint.y > 1.1 || screenPoint.x > 1.5 || screenPoint.x < -0.5) {
            CTMainLogic.objs.Remove(GetComponent<CTCookie>());
            Destroy(gameObject);
        }
    }
}
