// Builder of "BombVolley" (bomb volley): the shared minigame piece, then the court. Ladybomb stands at the
// bottom and Bomberjack at the top, each behind a hitting zone; the bomb flies between the zones along its
// flight clips (straight, high arc, low arc), which run on past the far zone to the character there. A touch
// beginning on a player's half of the screen is that player's swing.
using UnityEngine;

namespace Example.Scenes
{
	public static class BombVolleyScene
	{
		public static readonly string[] Names = { "BombVolley" };

		/// <summary>A touch on the lower or the upper half of the screen.</summary>
		public static readonly Vector2 SwingBelow = new Vector2(360, 300), SwingAbove = new Vector2(360, 980);
		/// <summary>The world points the bomb must be near (within BFMainLogic.hitableRadius) to be hit.</summary>
		public static readonly Vector3 ZoneBelow = new Vector3(0f, -4f, 0f), ZoneAbove = new Vector3(0f, 4f, 0f);

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Obj("BFMainLogic").AddComponent<BFMainLogic>();
			logic.hittingZoneBelow = Kit.Obj("HittingZoneBelow", null, ZoneBelow).transform;
			logic.hittingZoneAbove = Kit.Obj("HittingZoneAbove", null, ZoneAbove).transform;
			logic.ldb = Character("Ladybomb", -5.5f);
			logic.bbj = Character("Bomberjack", 5.5f);
			logic.characterBelow = logic.ldb.transform;
			logic.characterAbove = logic.bbj.transform;
			logic.bomb = Bomb(logic);
			logic.bombTransform = logic.bomb.transform;
			logic.catsBelow = Cats("CatsBelow", 40);
			logic.catsAbove = Cats("CatsAbove", 680);
			logic.fortressBelow = Fortress("FortressBelow", -6f);
			logic.fortressAbove = Fortress("FortressAbove", 6f);
			logic.spotlightBelow = Kit.Add<Animation>("SpotlightBelow").gameObject.AddComponent<BFSpotlight>();
			logic.spotlightAbove = Kit.Add<Animation>("SpotlightAbove").gameObject.AddComponent<BFSpotlight>();
			Kit.Fill(logic);
			Kit.Add<Animation>("Dragon").gameObject.AddComponent<BFDragon>();

			// The camera's intro, then it follows the bomb's x a little.
			var camera = Camera.main;
			var follow = camera.gameObject.AddComponent<BFFollowBomb>();
			follow.bombTransform = logic.bombTransform;
			follow.bombLeftEdge = Kit.Obj("BombLeftEdge", null, new Vector3(-1.5f, 0f, 0f)).transform;
			follow.bombRightEdge = Kit.Obj("BombRightEdge", null, new Vector3(1.5f, 0f, 0f)).transform;
			follow.cameraLeftEdge = Kit.Obj("CameraLeftEdge", null, new Vector3(-0.3f, 0f, -10f)).transform;
			follow.cameraRightEdge = Kit.Obj("CameraRightEdge", null, new Vector3(0.3f, 0f, -10f)).transform;
			var intro = camera.GetComponent<Animation>();
			intro.playAutomatically = false;
			intro.AddClip(Host.Clip("BFCameraIntro", 1f), "BFCameraIntro");

			events.event2.AddListener(logic.Intro);
			events.event3.AddListener(logic.Setup);
			events.event3.AddListener(logic.RunAI);
		}

		/// <summary>A character (Spine skeleton and fall clips) at local zero under a root at its place, since
		/// BFSpine.ResetTransform puts it back at local zero.</summary>
		static BFSpine Character(string name, float y)
		{
			var root = Kit.Obj(name + "Root", null, new Vector3(0f, y, 0f));
			var go = Kit.Obj(name, root.transform);
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<Animation>();
			return go.AddComponent<BFSpine>();
		}

		/// <summary>The bomb with its six flight clips: each runs from the hitter's zone through the far zone (at 0.84
		/// of its length) to the far character; the high and low arcs swing out sideways on the way.</summary>
		static BFBomb Bomb(BFMainLogic logic)
		{
			var go = Kit.Obj("Bomb");
			Kit.Sprite("BombSprite", 360, 640, 60f, go.transform);
			var ani = go.AddComponent<Animation>();
			ani.playAutomatically = false;
			Flight(ani, "StraightToBBJ", 1.2f, 1f, 0f);
			Flight(ani, "HighToBBJ", 1.8f, 1f, 1.2f);
			Flight(ani, "LowToBBJ", 1.5f, 1f, -0.6f);
			Flight(ani, "StraightToLDB", 1.2f, -1f, 0f);
			Flight(ani, "HighToLDB", 1.8f, -1f, -1.2f);
			Flight(ani, "LowToLDB", 1.5f, -1f, 0.6f);
			var bomb = go.AddComponent<BFBomb>();
			bomb.mainLogic = logic;
			return bomb;
		}

		static void Flight(Animation ani, string name, float length, float toward, float arc)
		{
			var clip = Host.Clip(name, length);
			clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, -4f * toward, length, 5.5f * toward));
			clip.SetCurve("", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.42f * length, arc),
				new Keyframe(0.842f * length, 0f), new Keyframe(length, 0f)));
			ani.AddClip(clip, name);
		}

		/// <summary>Seven cats at the screen's side, one to show per point of that side's player.</summary>
		static BFCats Cats(string name, float screenX)
		{
			var cats = Kit.Obj(name).AddComponent<BFCats>();
			cats.cats = new Animation[7];
			for (int i = 0; i < 7; i++) cats.cats[i] = Kit.Sprite("Cat" + i, screenX, 340 + 100 * i, 40f, cats.transform).GetComponent<Animation>();
			return cats;
		}

		static BFFortress Fortress(string name, float y)
		{
			var go = Kit.Obj(name, Kit.Obj(name + "Root", null, new Vector3(0f, y, 0f)).transform);
			go.AddComponent<Animation>();
			Kit.Sprite(name + "Wall", 360, 640 + y * Kit.PixelsPerUnit, 200f, go.transform);
			return go.AddComponent<BFFortress>();
		}
	}
}
