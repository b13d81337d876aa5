// Builder of "Pulley" (minigame SP, the pulley crank race): the shared minigame piece, then the two players, each
// with a character on a metal stand and a crank (pulley) that they turn by circling it with a finger. The lower
// player's crank sits lower right, the upper player's upper left; the upper player is mirrored.
using UnityEngine;

namespace Example.Scenes
{
	public static class PulleyScene
	{
		public static readonly string[] Names = { "Pulley" };

		/// <summary>Screen centres of the cranks; a touch that begins on one and circles it turns it.</summary>
		public static readonly Vector2 PulleyBelow = new Vector2(560, 300), PulleyAbove = new Vector2(160, 980);
		public const float PulleySizePx = 240f;

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Obj("SPLogic").AddComponent<SPLogic>();
			logic.state = SPLogic.LogicState.Tutorial;
			logic.cameraAnimation = Camera.main.GetComponent<Animation>();
			logic.playerBelow = Player("Below", false, PulleyBelow, new Vector3(-1f, logic.baseHeight, 0f));
			logic.playerAbove = Player("Above", true, PulleyAbove, new Vector3(1f, -logic.baseHeight, 0f));

			var tutorial = events.GetComponentInParent<TutorialModule>();
			tutorial.spineLower = new DuelOttersSpine[] { logic.playerBelow.spine };
			tutorial.spineUpper = new DuelOttersSpine[] { logic.playerAbove.spine };

			events.event1.AddListener(logic.SetTutorialState);
			events.event1.AddListener(logic.BeforeBegin);
			events.event2.AddListener(logic.Introduction);
			events.event3.AddListener(logic.SetPlayState);
			events.event3.AddListener(logic.playerAbove.pulley.StartAI);
			events.event4.AddListener(logic.AfterBegin);
		}

		static SPPlayer Player(string side, bool isReverse, Vector2 pulleyAt, Vector3 characterAt)
		{
			var player = Kit.Obj("Player" + side).AddComponent<SPPlayer>();
			player.gameObject.AddComponent<Animation>();
			player.isReverse = isReverse;
			var t = player.transform;
			float outward = isReverse ? 1f : -1f;

			// The character is the Spine skeleton's mesh; the stand hangs under it (above it when mirrored).
			var character = Kit.Obj("Character" + side, t, characterAt);
			if (isReverse) character.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			player.character = character.AddComponent<MeshRenderer>();
			character.AddComponent<SkeletonAnimation>();
			player.spine = character.AddComponent<SPSpine>();
			player.spine.isUpper = isReverse;

			var stand = Kit.Sprite("Stand" + side, 0f, 0f, 100f, t);
			stand.transform.position = characterAt + new Vector3(0f, outward, 0f);
			player.metalStand = stand.gameObject;
			var spStand = Kit.Fill(stand.gameObject.AddComponent<SPStand>());

			var particle = Kit.Obj("UpParticle" + side, character.transform);
			particle.AddComponent<ParticleSystem>();
			particle.AddComponent<SPUpParticle>();

			var star = Kit.Obj("Star" + side, character.transform);
			star.AddComponent<Animator>();
			player.star = Kit.Fill(star.AddComponent<SPStar>());

			var crank = Kit.Sprite("Pulley" + side, pulleyAt.x, pulleyAt.y, PulleySizePx, t);
			var pulley = crank.gameObject.AddComponent<SPPulley>();
			pulley.player = player;
			pulley.stand = spStand;
			pulley.spine = player.spine;
			pulley.pulleySprite = crank;
			pulley.spinArrow = Kit.Sprite("SpinArrow" + side, pulleyAt.x, pulleyAt.y, PulleySizePx, t);
			pulley.glows = new[] { Kit.Obj("Glow" + side, crank.transform) };
			pulley.flames = new[] { Kit.Obj("Flame" + side, stand.transform) };
			pulley.glows[0].SetActive(false);
			pulley.flames[0].SetActive(false);
			pulley.messageReceiver = new[] { character, stand.gameObject, particle };
			player.pulley = pulley;
			player.basePulley = crank;
			Kit.Fill(player);
			return player;
		}
	}
}
