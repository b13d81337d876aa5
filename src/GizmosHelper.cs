using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component has no behavior of its own.
/// </summary>
public class GizmosHelper : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
