// Builder of the frog counting minigame's scene ("FrogCount"): the shared minigame piece, then CFLogic with four
// lotus leaves in the pond and the two players. Each player has a character whose mouth is its eat zone, a score
// pack of eaten frogs and three buttons: minus, the amount (its press confirms) and plus. The pond's bubbles, the
// computer player and the UI camera complete it; the tutorial's events start the game.
using UnityEngine;

namespace Example.Scenes
{
	public static class FrogCountScene
	{
		public static readonly string[] Names = { "FrogCount" };

		/// <summary>Each player's buttons; the upper player faces the lower one, so its minus and plus sit the other
		/// way round on the screen.</summary>
		public static readonly Vector2 MinusBelow = new Vector2(200, 120), AmountBelow = new Vector2(360, 120), PlusBelow = new Vector2(520, 120);
		/// <summary>
		/// These mirror the lower row. 1160 is 1280 minus 120, and minus and plus swap x between
		/// 200 and 520, while the amount button stays centred at 360.
		/// </summary>
		public static readonly Vector2 MinusAbove = new Vector2(520, 1160), AmountAbove = new Vector2(360, 1160), PlusAbove = new Vector2(200, 1160);

		public static void Build()
		{
			// GameScene.Build returns the tutorial's events object, a child of the TutorialModule,
			// which is how the module itself is reached here.
			var events = GameScene.Build();
			var tutorial = events.GetComponentInParent<TutorialModule>();

			var uiCamera = Kit.Obj("GameUICamera", null, new Vector3(0f, 0f, -10f));
			// The UI camera gets the same orthographic size as the tutorial camera: half the
			// screen height in world units.
			uiCamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f / Kit.PixelsPerUnit;
			uiCamera.AddComponent<GameUICamera>();

			// One frog prefab serves all four leaves. It carries the built-in "Respawn" tag, is
			// drawn at 40 % scale and has a CircleCollider2D, so the players' trigger mouths have
			// a collider to meet.
			var frog = Host.Prefab("Frog");
			frog.tag = "Respawn";
			frog.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			var frogSprite = frog.AddComponent<SpriteRenderer>();
			frogSprite.sprite = Kit.BlankSprite("Frog");
			frog.AddComponent<CircleCollider2D>();

			var logic = Kit.Obj("CFLogic").AddComponent<CFLogic>();
			logic.lotusLeaves = new[]
			{
				Leaf("LeafA", 200, 780, frogSprite, 0f), Leaf("LeafB", 520, 780, frogSprite, 1f),
				Leaf("LeafC", 200, 500, frogSprite, 2f), Leaf("LeafD", 520, 500, frogSprite, 3f),
			};
			// The two characters mirror each other through the screen centre: 720 − 182 = 538 and
			// 1280 − 280 = 1000.
			logic.playerBelow = Player("PlayerBelow", 182, 280, MinusBelow, AmountBelow, PlusBelow, new Vector2(40, 360));
			logic.playerAbove = Player("PlayerAbove", 538, 1000, MinusAbove, AmountAbove, PlusAbove, new Vector2(500, 920));
			Kit.Fill(logic);

			Kit.Add<CFBubbleManager>("CFBubbleManager").bubbles = new[] { Kit.Add<ParticleSystem>("Bubbles") };
			Kit.Add<CFAIManager>("CFAIManager");

			// Each CFCharacter is stored in one of the tutorial's DuelOttersSpine arrays, the
			// lower player's in spineLower and the upper player's in spineUpper.
			tutorial.spineLower = new DuelOttersSpine[] { logic.playerBelow.character };
			tutorial.spineUpper = new DuelOttersSpine[] { logic.playerAbove.character };

			// event1 puts the logic in its tutorial state; event2 prepares the intro and then
			// plays it, the listeners being added in that order; event3 starts play.
			events.event1.AddListener(logic.SetTutorialState);
			events.event2.AddListener(logic.PrepareIntro);
			events.event2.AddListener(logic.PlayIntro);
			events.event3.AddListener(logic.SetPlayState);
		}

		static CFLotusLeaf Leaf(string name, float x, float y, SpriteRenderer frog, float offset)
		{
			var sr = Kit.Sprite(name, x, y, 220f);
			var leaf = sr.gameObject.AddComponent<CFLotusLeaf>();
			leaf.leaf = sr;
			leaf.frogPrefab = frog;
			leaf.maxFrog = 3;
			leaf.minRadiusPercent = 10f;
			leaf.maxRadiusPercent = 30f;
			leaf.shiftPercent = 15f;
			leaf.leafAnim = sr.GetComponent<Animation>();
			// The 4-second LeafSpin clip loops and is added to the leaf sprite's own Animation;
			// offsetAnim differs for each leaf, from 0 to 3.
			var spin = Host.Clip("LeafSpin", 4f);
			spin.wrapMode = WrapMode.Loop;
			leaf.leafAnim.AddClip(spin, "LeafSpin");
			leaf.offsetAnim = offset;
			return leaf;
		}

		static CFPlayer Player(string name, float x, float y, Vector2 minus, Vector2 amount, Vector2 plus, Vector2 pack)
		{
			var player = Kit.Add<CFPlayer>(name);

			var body = Kit.Sprite(name + "Character", x, y, 160f, player.transform);
			body.gameObject.AddComponent<SkeletonAnimation>();
			player.character = body.gameObject.AddComponent<CFCharacter>();
			// The mouth is a child placed at the body's position, so it moves with the character.
			var mouth = Kit.Obj(name + "Mouth", body.transform, body.transform.position);
			var zone = mouth.AddComponent<CircleCollider2D>();
			zone.isTrigger = true;
			zone.radius = 0.3f;
			// A 2D trigger reports contacts only when one of the two bodies has a Rigidbody2D.
			// Kinematic with zero gravity, the mouth stays wherever the character puts it.
			var rigidbody = mouth.AddComponent<Rigidbody2D>();
			rigidbody.isKinematic = true;
			rigidbody.gravityScale = 0f;
			player.eatZone = mouth.AddComponent<CFEatZone>();
			player.eatZone.player = player;

			// Minus and plus send DecreaseAmount and IncreaseAmount to the player. The middle
			// button is a CFButton that sends Confirm and shows the amount, starting at "0".
			player.leftButton = Button<SendMessageWhenPressed>(name + "Minus", minus, "DecreaseAmount", player);
			player.rightButton = Button<SendMessageWhenPressed>(name + "Plus", plus, "IncreaseAmount", player);
			var amountButton = Button<CFButton>(name + "Amount", amount, "Confirm", player);
			amountButton.number = Kit.Obj("Number", amountButton.transform, amountButton.transform.position).AddComponent<TextMesh>();
			amountButton.number.text = "0";
			player.amountButton = amountButton;

			player.scorePack = Kit.Obj(name + "ScorePack", player.transform, Kit.World(pack.x, pack.y)).AddComponent<CFScorePack>();
			player.scorePack.player = player;
			var icon = Host.Prefab("FrogIcon").AddComponent<SpriteRenderer>();
			icon.sprite = Kit.BlankSprite("FrogIcon");
			icon.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
			player.scorePack.scorePrefab = icon;

			player.soundButton = "FrogButtonPress";
			player.soundCorrect = "Correct";
			player.soundWrong = "Wrong";
			return Kit.Fill(player);
		}

		/// <summary>
		/// T must be SendMessageWhenPressed or derive from it, which lets CFButton share this
		/// setup. Every button plays the same press and release sounds and messages only its own
		/// player's object.
		/// </summary>
		static T Button<T>(string name, Vector2 at, string message, CFPlayer player) where T : SendMessageWhenPressed
		{
			var sr = Kit.Sprite(name, at.x, at.y, 140f, player.transform);
			var button = sr.gameObject.AddComponent<T>();
			button.sr = sr;
			button.onPressMessage = message;
			button.onPressSound = "FrogButtonPress";
			button.onReleaseSound = "FrogButtonRelease";
			button.messageReceivers = new[] { player.gameObject };
			return button;
		}
	}
}
