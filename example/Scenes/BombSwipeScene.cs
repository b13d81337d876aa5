// Builder of "BombSwipe" (minigame SBF, bomb swipe with flower pots): the shared minigame piece, then the swipe
// zone across the middle of the screen: three slots under their covers, the bomb with its spinning lights, the
// swipe and smoke effects; a player at each end with a character, flower pots and nine flowers; the computer's
// ghost hand. A finger that goes down on the bomb's slot and moves 0.5 units (50 px) up sends it to the upper
// player, down to the lower one; it flies flyDistance units from the slot onto the player's character.
using UnityEngine;

namespace Example.Scenes
{
	public static class BombSwipeScene
	{
		public static readonly string[] Names = { "BombSwipe" };

		/// <summary>Screen centres of the three swipe slots (left, centre, right).</summary>
		public static readonly Vector2[] Slots = { new Vector2(160, 640), new Vector2(360, 640), new Vector2(560, 640) };
		public const float SlotSizePx = 180f;
		public const float FlyDistance = 4.5f;

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Fill(Kit.Obj("SBFLogic").AddComponent<SBFLogic>());
			// The intro runs the lower character in from the right to x 1.87, the upper one from the left to -1.87.
			logic.playerBelow = Player("Below", new Vector3(1.87f, -FlyDistance, 0f));
			logic.playerAbove = Player("Above", new Vector3(-1.87f, FlyDistance, 0f));

			var zone = Kit.Fill(Kit.Obj("SBFSwipeZone").AddComponent<SBFSwipeZone>());
			zone.flyDistance = FlyDistance;
			zone.bomb = Kit.Fill(Kit.Add<SBFBomb>("Bomb", zone.transform));
			zone.swipeSlots = new SBFSwipeSlot[Slots.Length];
			zone.covers = new SBFCover[Slots.Length];
			for (int i = 0; i < Slots.Length; i++)
			{
				var slot = Kit.Sprite("Slot" + i, Slots[i].x, Slots[i].y, SlotSizePx, zone.transform);
				zone.swipeSlots[i] = slot.gameObject.AddComponent<SBFSwipeSlot>();
				zone.covers[i] = Kit.Fill(Kit.Add<SBFCover>("Cover" + i, slot.transform));
			}
			zone.smokeAnims = new FXAnimation[4];
			for (int i = 0; i < zone.smokeAnims.Length; i++) zone.smokeAnims[i] = Kit.Add<FXAnimation>("Smoke" + i, zone.transform);
			var flySound = Kit.Obj("FlySound", zone.transform);
			flySound.AddComponent<AudioSource>();
			zone.flySound = flySound.AddComponent<AudioSourceAdapter>();

			var ai = Kit.Obj("SBFAIManager").AddComponent<SBFAIManager>();
			ai.hand = Kit.Fill(Kit.Add<GhostHand>("GhostHand"));
			ai.standByPos = new Vector2(2.5f, 2.5f);

			events.event1.AddListener(logic.SetTutorialState);
			events.event2.AddListener(logic.PrepareIntro);
			events.event2.AddListener(logic.PlayIntro);
			events.event3.AddListener(logic.SetPlayState);
			events.event4.AddListener(logic.LetterOff);
		}

		static SBFPlayer Player(string side, Vector3 standBy)
		{
			var player = Kit.Fill(Kit.Obj("Player" + side).AddComponent<SBFPlayer>());
			var character = Kit.Fill(Kit.Add<SBFCharacter>("Character" + side, player.transform));
			character.standByPos = standBy;
			player.character = character;
			player.scorePack = Kit.Add<SBFScorePack>("ScorePack" + side, player.transform);
			player.scorePack.flowers = new Animation[9];
			for (int i = 0; i < player.scorePack.flowers.Length; i++) player.scorePack.flowers[i] = Kit.Add<Animation>("Flower" + side + i, player.scorePack.transform);
			return player;
		}
	}
}
