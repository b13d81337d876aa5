/*
 * Zone whose player AHBomb passes to EndRound on entry; the gizmo outlines its box collider in the
 * editor.
 */
using UnityEngine;

public class AHDeadZone : MonoBehaviour
{
	public AHPlayer player;

	void Start()
	{
	}

	void Update()
	{
	}

	private void OnDrawGizmos()
	{
		var collider = GetComponent<BoxCollider2D>();
		Gizmos.DrawWireCube(transform.position, new Vector3(collider.size.x, collider.size.y));
	}
}
