// Builder of the card grab minigame's scene ("CardGrab"): CALogic with two card pattern prefabs (three cards in a
// row, four in a square); each card is a sprite whose press sends TouchCard to its own slot. With no tutorial
// to load it, the pause overlay is part of the scene.
using UnityEngine;

namespace Example.Scenes
{
	public static class CardGrabScene
	{
		public static readonly string[] Names = { "CardGrab" };

		public static void Build()
		{
			Kit.Common();
			AdditiveGameScene.Build();
			var score = Kit.Obj("ScoreManager").AddComponent<ScoreManager>();
			var logic = Kit.Obj("CALogic").AddComponent<CALogic>();
			logic.cardPatternList = new[]
			{
				Pattern("Row", new Vector2(160, 640), new Vector2(360, 640), new Vector2(560, 640)),
				Pattern("Square", new Vector2(240, 760), new Vector2(480, 760), new Vector2(240, 520), new Vector2(480, 520)),
			};
		}

		static CACardPattern Pattern(string name, params Vector2[] cards)
		{
			var pattern = Host.Prefab(name).AddComponent<CACardPattern>();
			pattern.cardSlotList = new CACardSlot[cards.Length];
			for (int i = 0; i < cards.Length; i++)
			{
				var card = Kit.Sprite("Card" + i, cards[i].x, cards[i].y, 180f, pattern.transform);
				var slot = card.gameObject.AddComponent<CACardSlot>();
				slot.cardBackSprite = Kit.Obj("Back", card.transform);
				slot.cardGreenSprite = Face("Green", card.transform);
				slot.cardPinkSprite = Face("Pink", card.transform);
				slot.cardWrongSprite = Face("Wrong", card.transform);
				var press = card.gameObject.AddComponent<SendMessageWhenPressed>();
				press.sr = card;
				press.onPressMessage = "TouchCard";
				press.messageReceivers = new[] { card.gameObject };
				pattern.cardSlotList[i] = slot;
			}
			return pattern;
		}

		/// <summary>A card face starts with no width; the flip grows it.</summary>
		static GameObject Face(string name, Transform card)
		{
			var face = Kit.Obj(name, card);
			face.transform.localScale = new Vector3(0f, 1f, 1f);
			return face;
		}
	}
}
