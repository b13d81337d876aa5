/*
 * Instantiates the assigned cookie prefab at the world origin with no rotation.
 */
using UnityEngine;

public class CookieSpawner : MonoBehaviour {

    public GameObject cookie;

    // Use this for initialization
    void Start () {
    
    }

    void SpawnCookie() {
        Instantiate(cookie, new Vector3(0, 0), Quaternion.identity);
    }
}
