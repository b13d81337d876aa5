using UnityEngine;

/// <summary>
/// Utility class for changing sprite of SpriteRenderer.
/// Index selecting interface is provided for enhancing readablility.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteChanger : MonoBehaviour {

	public Sprite[] sprites;

	private SpriteRenderer rend;

	void Awake()
	{
		rend = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// An index outside the array logs an error and leaves the current sprite unchanged.
	/// </summary>
	public void ChangeSprite(int toIndex)
	{
		if (toIndex < 0 || toIndex >= sprites.Length)
		{
			Debug.LogError("Sprite index out of range!");
			return;
		}

		rend.sprite = sprites[toIndex];
	}

    public static void DDD() {

        Debug.LogError("DDD");
    }

	[ContextMenu("Do Something")] 
		private void DoSomething(){
		Debug.Log("Perform operation");
	}
}
