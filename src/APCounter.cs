using UnityEngine;

public class APCounter : MonoBehaviour {
	
	public UILabel text;
	
	// Use this for initialization
	void Start () {
		// Shown as earned AP over possible training AP, e.g. "12/40".
		text.text = PlayerData.Local.TotalAP + "/" + APManager.GetPossibleTrainingAP;	
	}
}
