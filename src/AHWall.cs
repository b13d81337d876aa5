using UnityEngine;

public class AHWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Editor-only outline of the BoxCollider2D; it needs that component on the same object.
	/// </summary>
	void OnDrawGizmos () {
		var collider = GetComponent<BoxCollider2D>();
		Gizmos.DrawWireCube(transform.position, new Vector3(collider.size.x, collider.size.y));
	}
}
