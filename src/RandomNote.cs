/*
 * Picks one note at start and writes its text in the current language to this label and to
 * anotherLabel.
 */
using UnityEngine;

public class RandomNote : MonoBehaviour {
	
	public RandomNoteData[] noteData, noteDataRare;
	
	public UILabel anotherLabel;
 
	// Use this for initialization
	void Start () {
		// There is a 35% chance of drawing from the rare list.
		RandomNoteData[] list = Random.value < 0.35f ? noteDataRare : noteData;
		RandomNoteData data = list[Random.Range(0, list.Length)];
		// Players with no minigame plays always get the first normal note.
		if (PlayerData.Local.TotalMinigamePlayCount == 0) data = noteData[0];
		string output = string.Empty;
		// Any language other than these three leaves the text empty.
		switch (SettingsManager.language) {
		case LanguageOption.English:
			output = data.noteEnglish;
			break;
		case LanguageOption.Thai:
			output = data.noteThai;
			break;
		case LanguageOption.Japanese:
			output = data.noteJapanese;
			break;
		}
		GetComponent<UILabel>().text = output;
		anotherLabel.text = output;
	}

	[System.Serializable]
	public class RandomNoteData {
		[Multiline]
		public string noteEnglish;
		[Multiline]
		public string noteThai;
		[Multiline]
		public string noteJapanese;
	}
}
