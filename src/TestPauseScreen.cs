/*
 * Enables pausing as soon as the scene starts, which also shows both pause buttons.
 */
using UnityEngine;

public class TestPauseScreen : MonoBehaviour
{
	void Start()
	{
		PauseScreen.Instance.CanPause = true;
	}
	
	void Update()
	{
	
	}
}
