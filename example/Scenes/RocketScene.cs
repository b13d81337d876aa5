// Builder of the rocket duel minigame's scene ("Rocket"): the shared tutorial piece, RKLogic with a side for each
// player (player 1 below, player 2 above, turned round): a crew, a template rocket, a silhouette rocket to shoot,
// a fire and a pass button, and a trigger zone over the crew that the other side's rocket damages on entering.
// Rockets are 2D bodies without gravity whose colliders are off until shot. "Introduction" prepares the game,
// "Go" sets the crews moving and begins it.
using UnityEngine;

namespace Example.Scenes
{
	public static class RocketScene
	{
		public static readonly string[] Names = { "Rocket" };

		public static readonly Vector2 FireBelow = new Vector2(520, 180), PassBelow = new Vector2(200, 180);
		public static readonly Vector2 FireAbove = Turned(FireBelow), PassAbove = Turned(PassBelow);

		public const int Crew = 3;

		public static void Build()
		{
			GenericEvents events = GameScene.Build();
			tops = Looks("Top");
			middles = Looks("Middle");
			bottoms = Looks("Bottom");
			var logic = Kit.Obj("RKLogic").AddComponent<RKLogic>();
			logic.player1 = Side("Player1", 1, false, logic.transform);
			logic.player2 = Side("Player2", 2, true, logic.transform);
			logic.player1.shootingRocket.whoToDamage = logic.player2;
			logic.player2.shootingRocket.whoToDamage = logic.player1;
			Kit.Fill(logic);

			events.event2.AddListener(logic.PrepareGame);
			events.event3.AddListener(logic.BeginMoving);
			events.event3.AddListener(logic.BeginGame);
		}

		/// <summary>One side, laid out for the lower player; the upper player's is the same side turned round about
		/// the screen's centre, so that its rocket (whose own rotation each shot resets) flies down.</summary>
		static RKPlayer Side(string name, int id, bool upper, Transform parent)
		{
			var side = Kit.Obj(name, parent);
			// The buttons come before the player, so that the player's Start stops the touch polling that theirs began.
			var buttons = new[] { Button(name + "Fire", FireBelow, "AnswerCorrect", side), Button(name + "Pass", PassBelow, "AnswerWrong", side) };
			var player = side.AddComponent<RKPlayer>();
			player.playerId = id;
			player.buttons = buttons;
			player.allSpines = new RKSpine[Crew];
			for (int i = 0; i < Crew; i++) player.allSpines[i] = CrewMember(name + "Crew" + i, new Vector2(240 + 120 * i, 290), side.transform);
			var zone = Kit.Obj(name + "Target", side.transform, Kit.World(360, 290)).AddComponent<BoxCollider2D>();
			zone.size = new Vector2(7.2f, 1.2f);
			zone.isTrigger = true;
			player.templateRocket = Rocket(name + "Template", new Vector2(150, 440), side.transform);
			player.shootingRocket = Rocket(name + "Shooting", new Vector2(360, 440), side.transform);
			player.shootingBeginPosition = Kit.Obj(name + "ShootingBegin", side.transform, player.shootingRocket.transform.position).transform;
			Kit.Fill(player);
			player.wrongMark.gameObject.SetActive(false);
			if (upper) side.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			return player;
		}

		static Vector2 Turned(Vector2 screen) { return new Vector2(Screen.width - screen.x, Screen.height - screen.y); }

		static RKButton Button(string name, Vector2 at, string message, GameObject receiver)
		{
			var sr = Kit.Sprite(name, at.x, at.y, 160f, receiver.transform);
			var press = sr.gameObject.AddComponent<SendMessageWhenPressed>();
			press.sr = sr;
			press.onPressMessage = message;
			press.messageReceivers = new[] { receiver };
			var button = sr.gameObject.AddComponent<RKButton>();
			button.basePart = sr;
			button.capPart = Kit.Sprite(name + "Cap", at.x, at.y, 120f, sr.transform);
			return button;
		}

		static RKSpine CrewMember(string name, Vector2 at, Transform parent)
		{
			var sr = Kit.Sprite(name, at.x, at.y, 100f, parent);
			sr.gameObject.AddComponent<SkeletonAnimation>();
			sr.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			var spine = sr.gameObject.AddComponent<RKSpine>();
			spine.shadow = Kit.Sprite(name + "Shadow", at.x, at.y - 50, 80f, parent);
			return spine;
		}

		static RKRocket Rocket(string name, Vector2 at, Transform parent)
		{
			var go = Kit.Obj(name, parent, Kit.World(at.x, at.y));
			go.AddComponent<Animation>();
			go.AddComponent<Rigidbody2D>().gravityScale = 0f;
			var circle = go.AddComponent<CircleCollider2D>();
			circle.radius = 0.4f;
			circle.enabled = false;
			var rocket = go.AddComponent<RKRocket>();
			rocket.tops = tops;
			rocket.middles = middles;
			rocket.bottoms = bottoms;
			rocket.topPart = Kit.Sprite(name + "TopPart", at.x, at.y + 30, 60f, go.transform);
			rocket.middlePart = Kit.Sprite(name + "MiddlePart", at.x, at.y, 60f, go.transform);
			rocket.bottomPart = Kit.Sprite(name + "BottomPart", at.x, at.y - 30, 60f, go.transform);
			rocket.bounceAnimation = go.GetComponent<Animation>();
			// The effects stay outside the rocket, which hides itself on a hit.
			rocket.whichEffect = Kit.Add<FXAnimation>(name + "HitEffect", parent);
			rocket.whichEffectBeam = Kit.Add<FXAnimation>(name + "BeamEffect", parent);
			rocket.deflectEffect = Kit.Add<FXAnimation>(name + "DeflectEffect", parent);
			return rocket;
		}

		/// <summary>Five looks of each rocket part, shared by every rocket so that matching parts are the same sprite.</summary>
		static Sprite[] tops, middles, bottoms;

		static Sprite[] Looks(string part)
		{
			var looks = new Sprite[5];
			for (int i = 0; i < looks.Length; i++) looks[i] = Kit.BlankSprite(part + i);
			return looks;
		}
	}
}
