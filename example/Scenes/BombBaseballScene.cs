// Builder of the bomb baseball minigame's scene ("BombBaseball"): the shared minigame piece, then PBBaseballLogic
// with a character and three lane buttons a side, each side's hitting line, and a ball a side whose three shot
// clips ("PBLeftShot", "PBCenterShot", "PBRightShot", one second each) carry it from that side's lane (time 0) up
// to the sky between the sides (the clip's end); the other side's ball comes down from there, played backwards.
// Suns, trees, mountains, a cloud, rockets, sounds and effects complete it; the tutorial's events start the game.
using UnityEngine;

namespace Example.Scenes
{
	public static class BombBaseballScene
	{
		public static readonly string[] Names = { "BombBaseball" };

		/// <summary>Each side's lane buttons by lane index 0, 1, 2. The upper player faces the lower one, so its lane
		/// 0 is on the screen's right.</summary>
		public static readonly Vector2[] LanesBelow = { new Vector2(180, 160), new Vector2(360, 160), new Vector2(540, 160) };
		public static readonly Vector2[] LanesAbove = { new Vector2(540, 1120), new Vector2(360, 1120), new Vector2(180, 1120) };

		public const float ClipLength = 1f;
		static readonly string[] shots = { "PBLeftShot", "PBCenterShot", "PBRightShot" };

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Add<PBBaseballLogic>("PBBaseballLogic");
			var t = logic.transform;

			logic.lowerCharacter = Character("Ladybomb", -4.2f, t);
			logic.upperCharacter = Character("Bomberjack", 4.2f, t);
			logic.ldbAnimation = logic.lowerCharacter.GetComponent<PBSpine>();
			logic.bbjAnimation = logic.upperCharacter.GetComponent<PBSpine>();
			logic.lowerHittingBoundary = Kit.Obj("LowerHittingBoundary", t, new Vector3(0f, -2f, 0f)).transform;
			logic.upperHittingBoundary = Kit.Obj("UpperHittingBoundary", t, new Vector3(0f, 2f, 0f)).transform;
			logic.lowerBall = Ball("LowerBall", LanesBelow, -1f, t);
			logic.upperBall = Ball("UpperBall", LanesAbove, 1f, t);
			logic.ballServeOffset = new Vector3(0.5f, 0.4f, 0f);

			logic.buttonRenderersBelow = Buttons("Below", LanesBelow, true, t);
			logic.buttonRenderersAbove = Buttons("Above", LanesAbove, false, t);
			logic.upperButtons = new PBHitButton[3];
			for (int i = 0; i < 3; i++) logic.upperButtons[i] = logic.buttonRenderersAbove[i].GetComponent<PBHitButton>();

			logic.sunBelow = Kit.Sprite("SunBelow", 80, 400, 100f, t).gameObject.AddComponent<PBSunScore>();
			logic.sunAbove = Kit.Sprite("SunAbove", 640, 880, 100f, t).gameObject.AddComponent<PBSunScore>();
			logic.winkBelow = Kit.Sprite("WinkBelow", 360, 560, 100f, t).gameObject.AddComponent<PBGangRocket>();
			logic.winkAbove = Kit.Sprite("WinkAbove", 360, 720, 100f, t).gameObject.AddComponent<PBGangRocket>();
			logic.treesBelow = new[] { Kit.Sprite("TreeBelow", 60, 260, 100f, t).gameObject.AddComponent<PBTree>() };
			logic.treesAbove = new[] { Kit.Sprite("TreeAbove", 660, 1020, 100f, t).gameObject.AddComponent<PBTree>() };
			logic.mountainsBelow = new[] { Kit.Sprite("MountainBelow", 660, 300, 100f, t).gameObject.AddComponent<PBMountain>() };
			logic.mountainsAbove = new[] { Kit.Sprite("MountainAbove", 60, 980, 100f, t).gameObject.AddComponent<PBMountain>() };
			logic.clouds = new[] { Kit.Sprite("Cloud", 200, 640, 100f, t).gameObject.AddComponent<PBCloud>() };
			logic.allParticles = new[] { Kit.Add<ParticleSystem>("Particles", t) };
			logic.ballTravelSound = Sound("BallTravelSound", t);
			logic.quakeSound = Sound("QuakeSound", t);

			logic.hitEffect = Effects("HitEffect", 2, t);
			logic.arrowBelow = Effects("ArrowBelow", 3, t);
			logic.arrowAbove = Effects("ArrowAbove", 3, t);
			logic.shadowBelow = Effects("ShadowBelow", 3, t);
			logic.shadowAbove = Effects("ShadowAbove", 3, t);
			logic.buttonBlinkBelow = Effects("ButtonBlinkBelow", 3, t);
			logic.buttonBlinkAbove = Effects("ButtonBlinkAbove", 3, t);
			logic.smokesBelow = Effects("SmokeBelow", 2, t);
			logic.smokesAbove = Effects("SmokeAbove", 2, t);
			Kit.Fill(logic);

			events.event1.AddListener(logic.BeforeWhistle);
			events.event1.AddListener(logic.LockTutorial);
			events.event2.AddListener(logic.Introduction);
			events.event3.AddListener(logic.Go);
			events.event3.AddListener(logic.UnlockTutorial);
			events.event3.AddListener(logic.StartGame);
			events.event3.AddListener(logic.RunAI);
		}

		/// <summary>A character starts off to the right (local x 3) and runs to x 0 in the introduction.</summary>
		static GameObject Character(string name, float y, Transform parent)
		{
			var go = Kit.Sprite(name, 360, 640, 160f, parent).gameObject;
			go.transform.localPosition = new Vector3(3f, y, 0f);
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<PBSpine>();
			return go;
		}

		/// <summary>side -1 below, 1 above: a shot runs from its lane at y 4.6 (time 0) to the sky at y 0.3.</summary>
		static GameObject Ball(string name, Vector2[] lanes, float side, Transform parent)
		{
			var ball = Kit.Sprite(name, 360, 640, 60f, parent);
			var anim = ball.GetComponent<Animation>();
			anim.playAutomatically = false;
			for (int i = 0; i < 3; i++)
			{
				var clip = Host.Clip(shots[i], ClipLength);
				clip.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, Kit.World(lanes[i].x, 0f).x, ClipLength, 0f));
				clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, 4.6f * side, ClipLength, 0.3f * side));
				anim.AddClip(clip, shots[i]);
			}
			return ball.gameObject;
		}

		static SpriteRenderer[] Buttons(string side, Vector2[] lanes, bool bottom, Transform parent)
		{
			var renderers = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
			{
				var sr = Kit.Sprite("Lane" + i + side, lanes[i].x, lanes[i].y, 120f, parent);
				var hit = sr.gameObject.AddComponent<PBHitButton>();
				hit.bottom = bottom;
				hit.ind = i;
				var press = sr.gameObject.AddComponent<SendMessageWhenPressed>();
				press.sr = sr;
				press.onPressMessage = "HitBall";
				press.messageReceivers = new[] { sr.gameObject };
				renderers[i] = sr;
			}
			return renderers;
		}

		static AudioSourceAdapter Sound(string name, Transform parent)
		{
			var go = Kit.Obj(name, parent);
			go.AddComponent<AudioSource>();
			return go.AddComponent<AudioSourceAdapter>();
		}

		static FXAnimation[] Effects(string name, int count, Transform parent)
		{
			var effects = new FXAnimation[count];
			for (int i = 0; i < count; i++) effects[i] = Kit.Sprite(name + i, 360, 640, 80f, parent).gameObject.AddComponent<FXAnimation>();
			return effects;
		}
	}
}
