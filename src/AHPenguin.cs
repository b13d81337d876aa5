/*
 * Moves one penguin sprite in a straight line to a target, turned to face it, and reports through
 * status when it can be sent again. After its first waitDelay it becomes Available; Spawn marks it
 * Moving, and CRMoving advances it every frame until it arrives.
 */
using UnityEngine;
using System.Collections;

public class AHPenguin : MonoBehaviour {

	public enum Status {
		Available,
		Moving,
		WaitDelay,
	}
	
	public Status status = Status.WaitDelay;

	[HideInInspector]
	public bool firstSpawn = true;

	private Vector3 to;
	public float minSpeed;
	public float maxSpeed;
	private float speed;
	public float waitDelay;
	public Animation ani;
	
	void Start () {
		StartCoroutine(CRWaitDelay(waitDelay));
		StartCoroutine(CRMoving());
	}

	public void StopAnimation () {
		ani.Stop();
		StopAllCoroutines();
	}

	public void Spawn (Vector3 from, Vector3 to, float speedRatio) {
		firstSpawn = false;
		this.to = to;
		speed = UnityEngine.Random.Range(minSpeed, maxSpeed) * speedRatio;
		status = Status.Moving;
		Transform tr = this.transform;
		tr.position = from;

		Vector3 diff = new Vector3(to.x, to.y, 0) - new Vector3(tr.position.x, tr.position.y, 0);
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// Atan2 measures from the +x axis, and subtracting 90 points the sprite's local up at the
		// target, so a target straight to the right gives -90 degrees.
		Quaternion rotation = Quaternion.AngleAxis(angle-90, Vector3.forward);
		tr.rotation = rotation;
		
	}

	public void WaitDelay (float ratio) {
		StartCoroutine(CRWaitDelay(waitDelay * ratio));
	}

	private IEnumerator CRWaitDelay (float second) {
		status = Status.WaitDelay;
		yield return new WaitForSeconds(second);
		status = Status.Available;

	}

	private IEnumerator CRMoving () {
		while (true) {
			if (status == Status.Moving) {
				Transform tr = this.transform;
				tr.position = Vector3.MoveTowards (tr.position, to, speed * Time.deltaTime);
				if (tr.position == to) {
					status = Status.Available;
				}
			}
			yield return null;
		}
	}
}
