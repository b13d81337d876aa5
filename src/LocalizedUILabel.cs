/*
 * On start, puts the current language's string into the attached UILabel. It grows this transform,
 * or its parent's when sizeTheParent is set, by that language's size modifier.
 */
using UnityEngine;

public class LocalizedUILabel : MonoBehaviour
{
	[Multiline]
	public string englishText;
	public float englishSizeModifier;
	[Multiline]
	public string thaiText;
	public float thaiSizeModifier;
	[Multiline]
	public string japaneseText;
	public float japaneseSizeModifier;

	public bool sizeTheParent;

	void Start()
	{
		var uiLabel = this.GetComponent<UILabel>();
		Transform targetTransform;
		if (this.sizeTheParent) targetTransform = this.transform.parent;
		else targetTransform = this.transform;

		float modifier = 0f;
		switch (SettingsManager.language)
		{
			case LanguageOption.English:
				uiLabel.text = this.englishText;
				modifier = this.englishSizeModifier;
				break;
			case LanguageOption.Thai:
				uiLabel.text = this.thaiText;
				modifier = this.thaiSizeModifier;
				break;
			case LanguageOption.Japanese:
				uiLabel.text = this.japaneseText;
				modifier = this.japaneseSizeModifier;
				break;
		}

		// The modifier is added on each axis, not multiplied: 0.1 turns scale 1,1,1 into
		// 1.1,1.1,1.1. A language outside the three cases keeps the text and adds 0.
		targetTransform.localScale += Vector3.one * modifier;
	}
}
