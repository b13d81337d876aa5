/*
 * Shows a number on all child TextMeshes, gathered in Awake, which must run before SetNumber.
 */
using UnityEngine;

public class ScoreNumber : MonoBehaviour {
	TextMesh[] texts;

	// Use this for initialization
	void Awake () {
		this.texts = GetComponentsInChildren<TextMesh>();
	}
	
	public void SetNumber(int number) {
		foreach (var text in texts) {
			text.text = number.ToString();
		}
	}
}
