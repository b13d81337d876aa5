// Builder of "AdditiveGameScene", which every minigame's tutorial module loads on top of the game: the pause
// overlay with a pause button for each player (lower right, upper left), and its resume and to-title areas.
using UnityEngine;

namespace Example.Scenes
{
	public static class AdditiveGameScene
	{
		public static readonly string[] Names = { "AdditiveGameScene" };

		public static readonly Vector2 PauseBelow = new Vector2(660, 60), PauseAbove = new Vector2(60, 1220);
		public static readonly Vector2 Resume = new Vector2(360, 800), ToTitle = new Vector2(360, 480);
		/// <summary>The same two areas once the overlay is turned round for the upper player.</summary>
		public static readonly Vector2 ResumeTurned = new Vector2(360, 480), ToTitleTurned = new Vector2(360, 800);

		public static void Build()
		{
			var pause = Kit.Obj("PauseScreen").AddComponent<PauseScreen>();
			var camera = Kit.Obj("PauseCamera", pause.transform, new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			camera.orthographicSize = Screen.height / 2f / Kit.PixelsPerUnit;
			pause.pauseCamera = camera;
			pause.screen = Kit.Add<UIPanel>("Screen", pause.transform);
			pause.touchAreaResume = Kit.Sprite("Resume", Resume.x, Resume.y, 200f, pause.screen.transform);
			pause.touchAreaTitle = Kit.Sprite("ToTitle", ToTitle.x, ToTitle.y, 200f, pause.screen.transform);
			pause.pauseBelow = Area("PauseBelow", PauseBelow, false, camera, pause.transform);
			pause.pauseAbove = Area("PauseAbove", PauseAbove, true, camera, pause.transform);
			Kit.Fill(pause);
			pause.blackFade.gameObject.AddComponent<UISprite>();
			var toTitle = pause.circleTitle.gameObject.AddComponent<UISpriteLocalization>();
			toTitle.englishSpriteName = "CircleTitleEN";
			toTitle.thaiSpriteName = "CircleTitleTH";
			toTitle.japaneseSpriteName = "CircleTitleJP";
		}

		static PSPauseArea Area(string name, Vector2 at, bool isReverse, Camera camera, Transform parent)
		{
			var area = Kit.Obj(name, parent).AddComponent<PSPauseArea>();
			area.pauseCamera = camera;
			area.isReverse = isReverse;
			area.touchArea = Kit.Sprite(name + "Touch", at.x, at.y, 120f, area.transform);
			area.pauseButton = Kit.Fill(Kit.Add<PauseButton>(name + "Button", area.transform));
			return area;
		}
	}
}
