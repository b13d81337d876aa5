/*
 * Draws an IMGUI grid with two buttons per row, one for each name in allGameNames, and starts the
 * chosen game through MatchManager. It can also list the scene file names from a folder under the
 * data path.
 */
using System.IO;
using UnityEngine;

public class GameSelectorGUI : MonoBehaviour
{
	public string[] allGameNames;

	void Awake()
	{
		Application.targetFrameRate = 60;
	}

	void OnGUI()
	{
		int i;
		for (i = 0; i < this.allGameNames.Length; ++i)
		{
			if (i % 2 == 0) GUILayout.BeginHorizontal();

			if (GUILayout.Button(
				this.allGameNames[i],
				GUILayout.Width(Screen.width / 2),
				GUILayout.Height(Screen.height / 11)))
			{
				MatchManager.StartNextCustom(this.allGameNames[i]);
			}

			if (i % 2 != 0) GUILayout.EndHorizontal();
		}
		// After the loop i equals the count, and an odd count leaves the last row open, so it is
		// closed here.
		if (i % 2 != 0) GUILayout.EndHorizontal();
	}

	public static string[] GetAllMiniGameSceneNames()
	{
		var gameFiles = Directory.GetFiles(Application.dataPath + "/-AllGames", "*.unity");
		for (var i = 0; i < gameFiles.Length; ++i)
		{
			// Keeps only the bare scene name, dropping folder and extension.
			gameFiles[i] = Path.GetFileNameWithoutExtension(gameFiles[i]);
		}
		return gameFiles;
	}
}
