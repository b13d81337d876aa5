/*
 * Parents a cursor under one difficulty button and writes the choice into MatchManager's static AI
 * flags: index 0 clears both flags, and any other valid index sets hard and clears pro.
 */
using UnityEngine;

public class DifficultyCursor : MonoBehaviour
{
	public UnityEngine.UI.Button[] diffs;
	
	private bool noSound = false;
	
	public void Start()
	{
		if(MatchManager.isHardAi == true && MatchManager.isProAi == false)
		{
			// One-shot flag, so restoring the current hard setting at start plays no click.
			noSound = true;
			ChangeIndex(1);
		}
	}
	
	public void ChangeIndex(int index)
	{
		if(noSound == false)
		{
			SoundEffectPlayer.Instance.PlayClick();
		}
		else
		{
			noSound = false;
		}

		if(index < diffs.Length)
		{
			if(index == 0)
			{
				MatchManager.isHardAi = false;
				MatchManager.isProAi = false;
			}
			else
			{
				MatchManager.isHardAi = true;
				MatchManager.isProAi = false;
			}

			this.gameObject.transform.SetParent(diffs[index].gameObject.transform);
			// SetParent keeps world scale by default, so the scale is reset to match the new
			// parent.
			this.gameObject.transform.localScale = Vector3.one;
		}
	}
}
