// Builder of the pinball flippers minigame's scene ("Pinball"): PILogic and two players, each with a left and a
// right flipper and a button for each (the upper player's buttons mirrored); a press sends Touch<Side><Flipper>
// to the logic and a release Release<Side><Flipper>. The first commit holds no ball, bumper or scorer for this
// game. With no tutorial to load it, the pause overlay is part of the scene.
using UnityEngine;

namespace Example.Scenes
{
	public static class PinballScene
	{
		public static readonly string[] Names = { "Pinball" };

		public static readonly Vector2 BelowLeft = new Vector2(180, 200), BelowRight = new Vector2(540, 200);
		public static readonly Vector2 AboveLeft = new Vector2(540, 1080), AboveRight = new Vector2(180, 1080);

		public static void Build()
		{
			Kit.Common();
			AdditiveGameScene.Build();
			Kit.Obj("ScoreManager").AddComponent<ScoreManager>();
			var logic = Kit.Obj("PILogic").AddComponent<PILogic>();
			logic.playerBelow = Player("Below", BelowLeft, BelowRight, logic.gameObject);
			logic.playerAbove = Player("Above", AboveLeft, AboveRight, logic.gameObject);
		}

		static PIPlayer Player(string side, Vector2 left, Vector2 right, GameObject logic)
		{
			var player = Kit.Obj("Player" + side).AddComponent<PIPlayer>();
			player.touchLeft = Button(side, "Left", left, logic);
			player.touchRight = Button(side, "Right", right, logic);
			player.flipperLeft = Kit.Obj("FlipperLeft", player.transform, Kit.World(left.x, left.y + 200f));
			player.flipperRight = Kit.Obj("FlipperRight", player.transform, Kit.World(right.x, right.y + 200f));
			return player;
		}

		static SendMessageWhenPressed Button(string side, string flipper, Vector2 at, GameObject logic)
		{
			var sprite = Kit.Sprite("Touch" + side + flipper, at.x, at.y, 240f);
			var button = sprite.gameObject.AddComponent<SendMessageWhenPressed>();
			button.sr = sprite;
			button.onPressMessage = "Touch" + side + flipper;
			button.onReleaseMessage = "Release" + side + flipper;
			button.messageReceivers = new[] { logic };
			return button;
		}
	}
}
