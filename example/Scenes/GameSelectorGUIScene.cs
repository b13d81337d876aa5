// Builder of the debug scene "GameSelectorGUI": the camera and the players, and GameSelectorGUI with every game's
// scene name, drawn as a grid of buttons two to a row from the top of the screen.
using UnityEngine;

namespace Example.Scenes
{
	public static class GameSelectorGUIScene
	{
		public static readonly string[] Names = { "GameSelectorGUI" };

		public static readonly string[] Games =
		{
			"AirHockey", "BombVolley", "BlowItUp", "CardGrab", "FrogCount", "CookieTap",
			"BombBaseball", "Pinball", "Rocket", "BurgerStack", "BombSwipe", "Pulley",
		};

		/// <summary>Screen pixels of the centre of each game's button: half the screen wide, an eleventh high.</summary>
		public static Vector2 Button(int index)
		{
			float height = Screen.height / 11;
			return new Vector2((index % 2 + 0.5f) * Screen.width / 2, Screen.height - (index / 2 + 0.5f) * height);
		}

		public static void Build()
		{
			Kit.Common();
			Kit.Obj("GameSelectorGUI").AddComponent<GameSelectorGUI>().allGameNames = (string[])Games.Clone();
		}
	}
}
