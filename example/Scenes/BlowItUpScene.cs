// Builder of the balloon pump minigame's scene ("BlowItUp"): the shared tutorial piece, BIULogic with both
// players' balloons, pumps and cables, the computer (BIUAIManager) and the slider that the lower player may pump
// with against it. Each player's blow button sends the blow that pumps the other's balloon: the lower button
// BlowAbove, the upper one BlowBelow. The tutorial hides the buttons, "Go" starts the game.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class BlowItUpScene
	{
		public static readonly string[] Names = { "BlowItUp" };

		public static readonly Vector2 BlowButtonBelow = new Vector2(360, 160), BlowButtonAbove = new Vector2(360, 1120);
		/// <summary>The pump slider, upright on the lower player's right: 0 at its bottom end, 1 at its top.</summary>
		public static readonly Vector2 SliderCentre = new Vector2(620, 360), SliderSize = new Vector2(80, 360);

		public static void Build()
		{
			GenericEvents events = GameScene.Build();
			Kit.Add<EventSystem>("EventSystem");
			var logic = Kit.Obj("BIULogic").AddComponent<BIULogic>();
			var ai = Kit.Obj("BIUAIManager").AddComponent<BIUAIManager>();
			var musics = Object.FindObjectsOfType<MusicPlayer>();
			logic.bgm = musics[musics.Length - 1];
			logic.bgm.gameObject.AddComponent<AudioSource>();

			logic.playerBelow = Player("PlayerBelow", false, BlowButtonBelow, "BlowAbove", logic.gameObject);
			logic.playerAbove = Player("PlayerAbove", true, BlowButtonAbove, "BlowBelow", logic.gameObject);
			logic.pumpBelow = Kit.Sprite("PumpBelow", 200, 300, 120f, logic.transform).transform;
			logic.pumpAbove = Kit.Sprite("PumpAbove", 520, 980, 120f, logic.transform).transform;
			logic.pumpYellowBelow = Cables("PumpYellowBelow", logic.transform);
			logic.pumpYellowAbove = Cables("PumpYellowAbove", logic.transform);
			logic.pumpRedBelow = Cables("PumpRedBelow", logic.transform);
			logic.pumpRedAbove = Cables("PumpRedAbove", logic.transform);
			logic.blowSmokes = new FXAnimation[3];
			for (int i = 0; i < logic.blowSmokes.Length; i++)
				logic.blowSmokes[i] = Kit.Sprite("BlowSmoke" + i, 360, 640, 80f, logic.transform).gameObject.AddComponent<FXAnimation>();
			logic.specialSlider = Kit.UI<Slider>("SpecialSlider", logic.transform, SliderCentre, SliderSize);
			logic.specialSlider.direction = Slider.Direction.BottomToTop;
			logic.specialSlider.value = 0.5f;
			logic.specialSlider.onValueChanged.AddListener(value => logic.Slided());
			Kit.Fill(logic);

			events.event1.AddListener(logic.StopGameRoutine);
			events.event3.AddListener(logic.SetPlayState);
			events.event3.AddListener(logic.StartGameRoutine);
			events.event3.AddListener(logic.StartTimer);
		}

		static BIUPlayer Player(string name, bool isUpper, Vector2 button, string message, GameObject receiver)
		{
			var player = Kit.Obj(name).AddComponent<BIUPlayer>();
			player.isUpper = isUpper;
			var balloon = Kit.Obj("Balloon", player.transform, Kit.World(360, isUpper ? 900 : 380));
			Kit.Sprite("BalloonSprite", 360, isUpper ? 900 : 380, 100f, balloon.transform);
			player.balloonSprite = balloon;
			var spine = Kit.Obj("Spine", player.transform);
			spine.AddComponent<SkeletonAnimation>();
			player.spine = spine.AddComponent<BIUSpine>();
			var sr = Kit.Sprite(name + "Button", button.x, button.y, 160f, player.transform);
			player.blowButton = sr.gameObject.AddComponent<SendMessageWhenPressed>();
			player.blowButton.sr = sr;
			player.blowButton.onPressMessage = message;
			player.blowButton.messageReceivers = new[] { receiver };
			return player;
		}

		static GameObject[] Cables(string name, Transform parent)
		{
			var cables = new GameObject[3];
			for (int i = 0; i < cables.Length; i++) cables[i] = Kit.Sprite(name + i, 360, 640, 40f, parent).gameObject;
			return cables;
		}
	}
}
