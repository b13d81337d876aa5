// Builder of "BurgerStack" (minigame SB, burger stacking): the shared minigame piece, then the board centred on
// the logic at the origin: for each player three burger columns on their bases, three touch zones that send the
// logic's Stack* messages, the crosses and the character; the burger pieces, shadow pieces and customer prefabs;
// the computer player. The upper board is the lower one turned about the origin, so its left is on screen right.
using UnityEngine;

namespace Example.Scenes
{
	public static class BurgerStackScene
	{
		public static readonly string[] Names = { "BurgerStack" };

		/// <summary>The touch zones: the lower player's left, centre and right, then the upper player's.</summary>
		public static readonly Vector2 StackBelowLeft = new Vector2(120, 260), StackBelowCenter = new Vector2(360, 260), StackBelowRight = new Vector2(600, 260);
		public static readonly Vector2 StackAboveLeft = new Vector2(600, 1020), StackAboveCenter = new Vector2(360, 1020), StackAboveRight = new Vector2(120, 1020);

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Obj("SBLogic").AddComponent<SBLogic>();
			// Until the game starts the logic waits: its Start state would build the boards on the first frame.
			logic.state = SBLogicState.Prepare;
			Kit.Obj("SBAIManager").AddComponent<SBAIManager>();

			logic.playerBelow = Player("Below", -1f, logic.gameObject, StackBelowLeft, StackBelowCenter, StackBelowRight);
			logic.playerAbove = Player("Above", 1f, logic.gameObject, StackAboveLeft, StackAboveCenter, StackAboveRight);
			logic.ldbAnimation = Character("Ladybomb", -2.6f);
			logic.bbjAnimation = Character("Bomberjack", 2.6f);
			logic.baseBelowLeft = Base("BaseBelowLeft", -1.75f, -1f);
			logic.baseBelowCenter = Base("BaseBelowCenter", 0f, -1f);
			logic.baseBelowRight = Base("BaseBelowRight", 1.75f, -1f);
			logic.baseAboveLeft = Base("BaseAboveLeft", 1.75f, 1f);
			logic.baseAboveCenter = Base("BaseAboveCenter", 0f, 1f);
			logic.baseAboveRight = Base("BaseAboveRight", -1.75f, 1f);

			logic.shadowSprite = new[] { Piece("ShadowBurger") };
			logic.BurgerSprite = new[] { Piece("Bun"), Piece("Patty"), Piece("Cheese"), Piece("Lettuce") };
			var customer = Host.Prefab("Customer");
			var look = Kit.Sprite("CustomerSprite", 360, 640, 100f, customer.transform);
			look.GetComponent<Animation>().AddClip(Host.Clip("CustomerShow", 0.3f), "CustomerShow");
			look.GetComponent<Animation>().AddClip(Host.Clip("CustomerBounce", 0.3f), "CustomerBounce");
			logic.customerSprite = customer;
			logic.starBurstCuteBelow = Effects("StarBurstBelow", logic.transform);
			logic.starBurstCuteAbove = Effects("StarBurstAbove", logic.transform);

			events.event1.AddListener(logic.StopGameRoutine);
			// At "Go" the computer takes the upper side before the buttons come on, so its zones stay off.
			events.event3.AddListener(logic.SetPlayState);
			events.event3.AddListener(logic.StartGameRoutine);
		}

		static SBPlayer Player(string side, float sign, GameObject logic, Vector2 left, Vector2 center, Vector2 right)
		{
			var player = Kit.Obj("Player" + side).AddComponent<SBPlayer>();
			var t = player.transform;
			player.burgerLeft = Kit.Obj("BurgerLeft" + side, t, new Vector3(-1.75f * -sign, 4.46f * sign, 0f));
			player.burgerCenter = Kit.Obj("BurgerCenter" + side, t, new Vector3(0f, 4.46f * sign, 0f));
			player.burgerRight = Kit.Obj("BurgerRight" + side, t, new Vector3(1.75f * -sign, 4.46f * sign, 0f));
			player.touchLeft = Zone("Stack" + side + "Left", left, logic, t);
			player.touchCenter = Zone("Stack" + side + "Center", center, logic, t);
			player.touchRight = Zone("Stack" + side + "Right", right, logic, t);
			player.crossLeft = Kit.Sprite("CrossLeft" + side, left.x, left.y + 120f * -sign, 100f, t).GetComponent<Animation>();
			player.crossCenter = Kit.Sprite("CrossCenter" + side, center.x, center.y + 120f * -sign, 100f, t).GetComponent<Animation>();
			player.crossRight = Kit.Sprite("CrossRight" + side, right.x, right.y + 120f * -sign, 100f, t).GetComponent<Animation>();
			return player;
		}

		/// <summary>A touch zone sending the logic the message named after it (e.g. "StackBelowLeft").</summary>
		static SendMessageWhenPressed Zone(string message, Vector2 at, GameObject logic, Transform parent)
		{
			var sr = Kit.Sprite(message, at.x, at.y, 220f, parent);
			var zone = sr.gameObject.AddComponent<SendMessageWhenPressed>();
			zone.sr = sr;
			zone.onPressMessage = message;
			zone.messageReceivers = new[] { logic };
			return zone;
		}

		static SBSpine Character(string name, float y)
		{
			var go = Kit.Obj(name, null, new Vector3(0f, y, 0f));
			go.AddComponent<SkeletonAnimation>();
			return go.AddComponent<SBSpine>();
		}

		static GameObject Base(string name, float x, float sign)
		{
			var go = Kit.Obj(name, null, new Vector3(x, 4.9f * sign, 0f));
			Kit.Add<Animation>("Plate", go.transform);
			return go;
		}

		/// <summary>A stackable piece prefab: tagged "Respawn", so the logic clears and serves it, its look in child 0.</summary>
		static GameObject Piece(string name)
		{
			var piece = Host.Prefab(name);
			piece.tag = "Respawn";
			Kit.Sprite(name + "Sprite", 360, 640, 100f, piece.transform);
			return piece;
		}

		static FXAnimation[] Effects(string name, Transform parent)
		{
			var effects = new FXAnimation[3];
			for (int i = 0; i < effects.Length; i++) effects[i] = Kit.Add<FXAnimation>(name + i, parent);
			return effects;
		}
	}
}
