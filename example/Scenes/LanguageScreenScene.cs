// Builder of the "LanguageScreen" scene: the three language sprites side by side in the middle of the screen.
using UnityEngine;

namespace Example.Scenes
{
	public static class LanguageScreenScene
	{
		public static readonly string[] Names = { "LanguageScreen" };

		/// <summary>Screen pixels of the sprites' centres.</summary>
		public static readonly Vector2 English = new Vector2(160, 640), Thai = new Vector2(360, 640), Japanese = new Vector2(560, 640);

		public static void Build()
		{
			Kit.Common();
			var screen = Kit.Obj("LanguageScreen").AddComponent<LanguageScreen>();
			screen.english = Kit.Sprite("English", English.x, English.y);
			screen.thai = Kit.Sprite("Thai", Thai.x, Thai.y);
			screen.japanese = Kit.Sprite("Japanese", Japanese.x, Japanese.y);
			screen.black = Kit.Obj("Black");
		}
	}
}
