/*
 * Unity component that pauses the analytics session when the app loses focus and resumes it on
 * regaining focus.
 */
using UnityEngine;

public class AmazonAnalytics : MonoBehaviour
{
	static bool paused = false;
	void Start ()
	{
		Debug.Log (Application.persistentDataPath);
	}
	void OnApplicationFocus (bool focus)
	{  
		if (DOAWS.AnalyticsManager != null) {
			if (focus) {
				// Resume is skipped until a pause has been recorded.
				if (paused) {
					DOAWS.AnalyticsManager.ResumeSession ();
				}
			} else {
				DOAWS.AnalyticsManager.PauseSession ();
				paused = true;
			}
		}
	}
}
