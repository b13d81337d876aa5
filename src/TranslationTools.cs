/*
 * Localization components read SettingsManager.language in Awake and pick English, Thai or
 * Japanese content. They switch per-language objects on or off, swap SpriteRenderer sprites with a
 * per-language offset and scale, put StringLocalized text into a UI Text, and set NGUI UISprite
 * names. StringLocalized also turns short colour tags into rich-text colour tags the first time
 * its Text is read.
 */
using UnityEngine;

// "Dependencies": NGUI

public class LanguageSetActive : MonoBehaviour {
	public GameObject englishGameObject;
	public GameObject thaiGameObject;
	public GameObject japaneseGameObject;
	
	/// <summary>
	/// The other languages are switched off before the chosen one is switched on, and unassigned
	/// slots are skipped. For any language outside these three cases nothing changes.
	/// </summary>
	void Awake() {
		switch(SettingsManager.language) {
		case LanguageOption.English:
			{
				SetActiveIfAvailable(thaiGameObject, false);
				SetActiveIfAvailable(japaneseGameObject, false);
				
				SetActiveIfAvailable(englishGameObject, true);
				
				break;
			}
			
		case LanguageOption.Thai:
			{
				SetActiveIfAvailable(englishGameObject, false);
				SetActiveIfAvailable(japaneseGameObject, false);
				
				SetActiveIfAvailable(thaiGameObject, true);

				break;
			}
			
		case LanguageOption.Japanese:
			{
				SetActiveIfAvailable(englishGameObject, false);
				SetActiveIfAvailable(thaiGameObject, false);
				
				SetActiveIfAvailable(japaneseGameObject, true);

				break;
			}
		}
	}
	
	void SetActiveIfAvailable(GameObject g, bool set) {
		if(g != null) {
			g.SetActive(set);
		}
	}
}

public class SpriteRendererLocalization : MonoBehaviour {
	public Sprite englishSprite;
	public Sprite thaiSprite;
	public Sprite japaneseSprite;

	public float englishScaleDown = 1; public Vector2 englishOffsetPos = Vector2.zero;
	public float thaiScaleDown = 1; public Vector2 thaiOffsetPos = Vector2.zero;
	public float japaneseScaleDown = 1; public Vector2 japaneseOffsetPos = Vector2.zero;
	
	void Awake() {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		Sprite sprite = null;
		float scale = 1;
		Vector2 offsetPos = Vector2.zero;

		// For a language outside these three cases the sprite stays null, the scale stays 1 and
		// there is no offset.
		switch(SettingsManager.language) {
		case LanguageOption.English:
			{
				sprite = englishSprite;
				scale = englishScaleDown;
				offsetPos = englishOffsetPos;
				break;
			}
			
		case LanguageOption.Thai:
			{
				sprite = thaiSprite;
				scale = thaiScaleDown;
				offsetPos = thaiOffsetPos;
				break;
			}
			
		case LanguageOption.Japanese:
			{
				sprite = japaneseSprite;
				scale = japaneseScaleDown;
				offsetPos = japaneseOffsetPos;
				break;
			}
		}
		
		sr.sprite = sprite;
		Vector3 originalPos = sr.transform.position;
		// The offset is added in world space, and the scale multiplies the existing local scale.
		// For example, englishScaleDown 0.8 on a local scale of 1 gives 0.8.
		sr.transform.position = new Vector3(originalPos.x + offsetPos.x, originalPos.y + offsetPos.y, originalPos.z);
		sr.transform.localScale *= scale;
	}
}

[System.Serializable]
public class StringLocalized {
	[TextArea]
	public string englishText;
	[TextArea]
	public string thaiText;
	[TextArea]
	public string japaneseText;

	/// <summary>
	/// Records whether ReplaceTags has already rewritten the three texts in place. The clone
	/// constructor does not copy it, so a clone does its own replacement on its first read.
	/// </summary>
	private bool tagReplaced = false;

	public StringLocalized() {
		
	}

	public StringLocalized(StringLocalized clone) {
		this.englishText = clone.englishText;
		this.thaiText = clone.thaiText;
		this.japaneseText = clone.japaneseText;
	}

	/// <summary>
	/// Maps the short tags to Unity rich-text colour tags, so "a &lt;y&gt;b&lt;/y&gt;" becomes "a
	/// &lt;color=yellow&gt;b&lt;/color&gt;".
	/// </summary>
	static System.Collections.Generic.Dictionary<string, string> translator = new System.Collections.Generic.Dictionary<string, string>() {
		{"<y>", "<color=yellow>"},
		{"</y>", "</color>"}
	};

	public string Text {
		get {
			// The replacement runs once and overwrites the stored fields, so later reads return
			// the replaced text directly.
			if(!tagReplaced) {
				ReplaceTags();
			}

			switch(SettingsManager.language) {
			case LanguageOption.English:
				{
					return englishText;
				}
				
			case LanguageOption.Thai:
				{
					return thaiText;
				}
				
			case LanguageOption.Japanese:
				{
					return japaneseText;
				}
			}

			// Any language outside these three cases falls back to English.
			return englishText;
		}
	}

	void ReplaceTags() {
		foreach(System.Collections.Generic.KeyValuePair<string, string> translate in translator) {
			englishText = englishText.Replace(translate.Key, translate.Value);
			thaiText = thaiText.Replace(translate.Key, translate.Value);
			// Replace is called on each text, so all three must be set before Text is first read.
			japaneseText = japaneseText.Replace(translate.Key, translate.Value);
		}

		tagReplaced = true;
	}
}

[ExecuteInEditMode]
public class StringLocalizedToText : MonoBehaviour {
	public StringLocalized toText;
	public UnityEngine.UI.Text textElement;

	/// <summary>
	/// ExecuteInEditMode makes this run in the editor as well. When textElement is unassigned, the
	/// Text on the same object is used.
	/// </summary>
	void Awake() {
		if(textElement != null) {
			textElement.text = toText.Text;
		} else { 
			gameObject.GetComponent<UnityEngine.UI.Text>().text = toText.Text;
		}
	}
}

public class UISpriteLocalization : MonoBehaviour {
	public string englishSpriteName;
	public string thaiSpriteName;
	public string japaneseSpriteName;
	
	public float englishScaleDown = 1;
	public float thaiScaleDown = 1;
	public float japaneseScaleDown = 1;
	
	void Awake() {
		UISprite sr = gameObject.GetComponent<UISprite>();
		
		string imageName = string.Empty;
		float scale = 1;
		
		// For a language outside these three cases the sprite name stays empty and the scale stays
		// 1.
		switch(SettingsManager.language) {
		case LanguageOption.English:
			{
				imageName = englishSpriteName;
				scale = englishScaleDown;
				break;
			}
			
		case LanguageOption.Thai:
			{
				imageName = thaiSpriteName;
				scale = thaiScaleDown;
				break;
			}
			
		case LanguageOption.Japanese:
			{
				imageName = japaneseSpriteName;
				scale = japaneseScaleDown;
				break;
			}
		}
		
		sr.spriteName = imageName;
		// MakePixelPerfect runs after the name change, so the widget is sized for the new sprite
		// before the per-language scale is applied.
		sr.MakePixelPerfect();
		sr.transform.localScale *= scale;
	}
}
