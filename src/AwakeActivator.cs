/*
 * Activates this GameObject on Awake through any V2Panel component it has.
 */
using UnityEngine;

public class AwakeActivator : MonoBehaviour {

	void Awake() {
		foreach(V2Panel v2panel in gameObject.GetComponents<V2Panel>()) {
			v2panel.gameObject.SetActive(true);
		}
	}
}
