// Builder of "AirHockey" (bomb air hockey): the shared minigame piece, then the rink. Each player has a slider
// button at the screen edge and a head above it (a circle the bomb bounces off); side walls bounce the bomb,
// and a trigger zone behind each head ends the round when the bomb enters it.
using UnityEngine;

namespace Example.Scenes
{
	public static class AirHockeyScene
	{
		public static readonly string[] Names = { "AirHockey" };

		/// <summary>The slider buttons (a touch that begins on one, or on its head, and drags moves the head).</summary>
		public static readonly Vector2 ButtonBelow = new Vector2(360, 80), ButtonAbove = new Vector2(360, 1200);
		/// <summary>Where the heads start; the bomb spawns at the centre of the screen.</summary>
		public static readonly Vector2 HeadBelow = new Vector2(360, 190), HeadAbove = new Vector2(360, 1090);

		public static void Build()
		{
			var events = GameScene.Build();
			var gameUICamera = Kit.Obj("GameUICamera", null, new Vector3(0f, 0f, -10f));
			gameUICamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f / Kit.PixelsPerUnit;
			gameUICamera.AddComponent<GameUICamera>();

			var logic = Kit.Obj("AHLogic").AddComponent<AHLogic>();
			logic.bomb = Bomb();
			logic.playerBelow = Player("Below", HeadBelow, ButtonBelow);
			logic.playerAbove = Player("Above", HeadAbove, ButtonAbove);
			Kit.Fill(logic);
			Kit.Obj("AHAIManager").AddComponent<AHAIManager>().bomb = logic.bomb;

			Box<AHWall>("WallLeft", new Vector2(-4.1f, 0f), new Vector2(1f, 14f), false);
			Box<AHWall>("WallRight", new Vector2(4.1f, 0f), new Vector2(1f, 14f), false);
			Box<AHDeadZone>("DeadZoneBelow", new Vector2(0f, -6.1f), new Vector2(9f, 0.6f), true).player = logic.playerBelow;
			Box<AHDeadZone>("DeadZoneAbove", new Vector2(0f, 6.1f), new Vector2(9f, 0.6f), true).player = logic.playerAbove;
			Box<AHNoEffectZone>("NoEffectBelow", new Vector2(0f, -6.1f), new Vector2(9f, 1.4f), true);
			Box<AHNoEffectZone>("NoEffectAbove", new Vector2(0f, 6.1f), new Vector2(9f, 1.4f), true);

			var penguins = Kit.Obj("AHPenguinManager").AddComponent<AHPenguinManager>();
			penguins.spawnBounds = new[] { new Rect(-3.4f, -3f, 0.8f, 6f), new Rect(2.6f, -3f, 0.8f, 6f) };
			penguins.penguins = new AHPenguin[2];
			for (int i = 0; i < 2; i++)
			{
				var penguin = Kit.Sprite("Penguin" + i, 60, 640, 60f, penguins.transform).gameObject.AddComponent<AHPenguin>();
				penguin.ani = penguin.GetComponent<Animation>();
				penguin.minSpeed = 0.5f;
				penguin.maxSpeed = 1f;
				penguin.waitDelay = 1f + i;
				penguins.penguins[i] = penguin;
			}

			events.event1.AddListener(logic.SetTutorialState);
			events.event2.AddListener(logic.PlayIntro);
			events.event3.AddListener(logic.SetPlayState);
			events.event4.AddListener(logic.LetterOff);
		}

		static AHBomb Bomb()
		{
			var go = Kit.Obj("Bomb");
			go.AddComponent<Rigidbody2D>().gravityScale = 0f;
			go.AddComponent<CircleCollider2D>().radius = 0.3f;
			var bomb = go.AddComponent<AHBomb>();
			bomb.bombSprite = Kit.Sprite("BombSprite", 360, 640, 60f, go.transform);
			bomb.bombSpawnAnim = bomb.bombSprite.GetComponent<Animation>();
			return Kit.Fill(bomb);
		}

		/// <summary>A player: its head (collider radius 0.7), its slider button, the fall intro (under a parent of its
		/// own, which the intro places) and the score pack of seven icons on its side.</summary>
		static AHPlayer Player(string side, Vector2 headAt, Vector2 buttonAt)
		{
			var player = Kit.Obj("Player" + side).AddComponent<AHPlayer>();
			var headSprite = Kit.Sprite("Head" + side, headAt.x, headAt.y, 140f, player.transform);
			var head = headSprite.gameObject.AddComponent<AHCharacterHead>();
			headSprite.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
			head.headSprite = headSprite;
			head.headAnimation = headSprite.GetComponent<Animation>();
			head.player = player;
			player.characterHead = head;
			player.charFall = Kit.Add<Animation>("CharFall", Kit.Obj("CharFallRoot" + side, player.transform).transform);

			var button = Kit.Sprite("Button" + side, buttonAt.x, buttonAt.y, 160f, player.transform).gameObject.AddComponent<AHButton>();
			button.characterHead = head;
			button.player = player;
			Kit.Fill(button);
			// The button's own Animation, so that the intro shows the button to a player and never to the computer.
			player.buttonIntroAnim = button.GetComponent<Animation>();

			var pack = Kit.Obj("ScorePack" + side, player.transform).AddComponent<AHScorePack>();
			pack.sprites = new SpriteRenderer[7];
			for (int i = 0; i < 7; i++)
			{
				pack.sprites[i] = Kit.Sprite("Score" + (i + 1), 40, side == "Below" ? 400 + 40 * i : 880 - 40 * i, 30f, pack.transform);
				pack.sprites[i].gameObject.AddComponent<AnimationPlayer>().animationName = "ScoreIdle";
			}
			pack.onSpawnSound = "PlayNoiseHit";
			Kit.Fill(pack);
			player.scorePack = pack;
			return Kit.Fill(player);
		}

		static T Box<T>(string name, Vector2 at, Vector2 size, bool trigger) where T : Component
		{
			var go = Kit.Obj(name, null, at);
			var box = go.AddComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = trigger;
			return go.AddComponent<T>();
		}
	}
}
