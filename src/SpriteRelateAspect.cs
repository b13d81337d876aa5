/*
 * Shifts either this object or each of its direct children once at Awake, by a part of
 * offsetPositionToMaxScreen chosen from the main camera's aspect ratio, and draws the full offset
 * as a gizmo.
 */
using UnityEngine;

public class SpriteRelateAspect : MonoBehaviour {
	public EffectTo effectTo = EffectTo.OnlyChildren;
	public Vector3 offsetPositionToMaxScreen;
	
	private float maxAspect = 0.75f;

	private float minAspect = 0.56f;
	
	void Awake()
	{
		// InverseLerp clamps to 0..1: aspect 0.56 or narrower leaves positions unchanged, 0.75 or
		// wider applies the whole offset, and 0.655 applies half. Later aspect changes are not
		// picked up.
		float offsetFraction = Mathf.InverseLerp(minAspect, maxAspect, Camera.main.aspect);
		
		if (effectTo == EffectTo.OnlyChildren)
		{
			foreach (Transform child in transform)
			{
				// Each axis becomes its position plus the offset times the fraction.
				float xPos = Mathf.Lerp(child.position.x, child.position.x + offsetPositionToMaxScreen.x, offsetFraction);
				float yPos = Mathf.Lerp(child.position.y, child.position.y + offsetPositionToMaxScreen.y, offsetFraction);
				float zPos = Mathf.Lerp(child.position.z, child.position.z + offsetPositionToMaxScreen.z, offsetFraction);
				child.position = new Vector3(xPos, yPos, zPos);
			}
		}
		else
		{
			float xPos = Mathf.Lerp(transform.position.x, transform.position.x + offsetPositionToMaxScreen.x, offsetFraction);
			float yPos = Mathf.Lerp(transform.position.y, transform.position.y + offsetPositionToMaxScreen.y, offsetFraction);
			float zPos = Mathf.Lerp(transform.position.z, transform.position.z + offsetPositionToMaxScreen.z, offsetFraction);
			transform.position = new Vector3(xPos, yPos, zPos);
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		if (effectTo == EffectTo.OnlyChildren)
		{
			foreach (Transform child in transform)
			{
				// The gizmo marks where the offset ends at full aspect, not the position reached
				// at the current aspect.
				Vector3 end = child.position + offsetPositionToMaxScreen;
				Gizmos.DrawLine(child.position, end);
				Gizmos.DrawWireSphere(end, 0.1f);
			}
		}
		else
		{
			Vector3 end = transform.position + offsetPositionToMaxScreen;
			Gizmos.DrawLine(transform.position, end);
			Gizmos.DrawWireSphere(end, 0.1f);
		}
	}

	public enum EffectTo
	{
		Parent,
		OnlyChildren
	}
}
