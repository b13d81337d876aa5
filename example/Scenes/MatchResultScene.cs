// Builder of the "MatchResult" scene: MatchResultScreen with the two characters (Ladybomb below, Bomberjack above)
// and their result banners, a walking crowd manager for each side, five running game icons, the lighting pieces,
// the disco ball, the black bars and fade, and the rematch and to-title buttons of each player (the upper
// player's turned to face them).
using UnityEngine;

namespace Example.Scenes
{
	public static class MatchResultScene
	{
		public static readonly string[] Names = { "MatchResult" };

		/// <summary>Screen pixels of the buttons: the lower player's and the upper player's.</summary>
		public static readonly Vector2 ToTitleLower = new Vector2(180, 160), RematchLower = new Vector2(540, 160),
			ToTitleUpper = new Vector2(540, 1120), RematchUpper = new Vector2(180, 1120);

		public static void Build()
		{
			Kit.Common();
			// If no CameraControl exists, FindObjectOfType returns null and reading whiteFlash
			// throws. The SpriteRenderer is added only when missing, so the flash never ends up
			// with two.
			GameObject flash = Object.FindObjectOfType<CameraControl>().whiteFlash;
			if (flash.GetComponent<SpriteRenderer>() == null) flash.AddComponent<SpriteRenderer>();

			var disco = Kit.Sprite("DiscoBall", 360, 640, 80f);
			disco.gameObject.AddComponent<SpriteTwoFrame>();
			Kit.Fill(disco.gameObject.AddComponent<DiscoBall>());

			var screen = Kit.Obj("MatchResultScreen").AddComponent<MatchResultScreen>();
			var t = screen.transform;
			// Camera.main is the camera tagged MainCamera; GetComponent gives null if that camera
			// has no Animation.
			screen.cameraAnim = Camera.main.GetComponent<Animation>();
			screen.ladybomb = Character("Ladybomb", 360, 440, t);
			screen.bomberjack = Character("Bomberjack", 360, 840, t);
			// Ladybomb's crowd walks at y 400 and Bomberjack's at y 880; each manager also holds
			// its side's character.
			screen.ladybombWM = Walkers("LadybombWalkers", true, screen.ladybomb, 400, t);
			screen.bomberjackWM = Walkers("BomberjackWalkers", false, screen.bomberjack, 880, t);
			screen.icons = new RunningIcon[5];
			// Five icons stand in a row at y 640, at x 120 to 600 in steps of 120. Each also gets
			// its own CenterAnchor at the screen centre, created at the root rather than under the
			// screen.
			for (int i = 0; i < 5; i++)
			{
				var sr = Kit.Sprite("RunningIcon" + i, 120 + 120 * i, 640, 80f, t);
				var icon = sr.gameObject.AddComponent<RunningIcon>();
				icon.sr = sr;
				icon.anim = sr.GetComponent<Animation>();
				icon.centerAnchor = Kit.Obj("CenterAnchor" + i, null, Kit.World(360, 640)).AddComponent<UIAnchor>();
				screen.icons[i] = icon;
			}
			screen.normalShadowBelow = new[] { Kit.Sprite("ShadowBelow", 360, 360, 100f, t) };
			screen.normalShadowAbove = new[] { Kit.Sprite("ShadowAbove", 360, 920, 100f, t) };
			// The long shadows start hidden while the normal ones show. Furniture and floor swap
			// sides between the halves, so the upper half is the lower one turned round.
			screen.longShadowBelow = new[] { Kit.Hidden(Kit.Sprite("LongShadowBelow", 360, 360, 100f, t)) };
			screen.longShadowAbove = new[] { Kit.Hidden(Kit.Sprite("LongShadowAbove", 360, 920, 100f, t)) };
			screen.furnitureBelow = new[] { Kit.Sprite("FurnitureBelow", 100, 300, 100f, t) };
			screen.furnitureAbove = new[] { Kit.Sprite("FurnitureAbove", 620, 980, 100f, t) };
			screen.floorBelow = new[] { Kit.Sprite("FloorBelow", 620, 300, 100f, t) };
			screen.floorAbove = new[] { Kit.Sprite("FloorAbove", 100, 980, 100f, t) };
			screen.furnitureLit = new Color(1f, 0.9f, 0.6f, 1f);
			screen.floorLit = new Color(1f, 0.95f, 0.8f, 1f);
			// The black bars have size 720 and are centred on the upper and lower halves, at y 960
			// and 320. The fade covers the screen at size 1280 and starts hidden and fully
			// transparent.
			screen.blackTop = Kit.Sprite("BlackTop", 360, 960, 720f, t);
			screen.blackBottom = Kit.Sprite("BlackBottom", 360, 320, 720f, t);
			screen.blackFade = Kit.Hidden(Kit.Sprite("BlackFade", 360, 640, 1280f, t));
			screen.blackFade.color = new Color(0f, 0f, 0f, 0f);

			// The buttons are grouped by screen column. The left anchor holds the lower to-title
			// and the upper rematch, both at x 180; the right anchor holds the lower rematch and
			// the upper to-title, both at x 540.
			var left = Kit.Obj("AnchorLeft", t).AddComponent<Animation>();
			var right = Kit.Obj("AnchorRight", t).AddComponent<Animation>();
			screen.anchorLeftButton = left;
			screen.anchorRightButton = right;
			screen.toTitle1PArea = Button("ToTitleLower", ToTitleLower, false, left.transform);
			screen.rematch1PArea = Button("RematchLower", RematchLower, false, right.transform);
			screen.toTitle2PArea = Button("ToTitleUpper", ToTitleUpper, true, right.transform);
			screen.rematch2PArea = Button("RematchUpper", RematchUpper, true, left.transform);
			// These Animations come from the button sprites themselves, while each rematch
			// button's expand animation sits on a child object of its own.
			screen.toTitle1PAnim = screen.toTitle1PArea.GetComponent<Animation>();
			screen.toTitle2PAnim = screen.toTitle2PArea.GetComponent<Animation>();
			screen.rematch1PAnim = screen.rematch1PArea.GetComponent<Animation>();
			screen.rematch2PAnim = screen.rematch2PArea.GetComponent<Animation>();
			screen.rematch1PAnimExpand = Kit.Add<Animation>("RematchLowerExpand", screen.rematch1PArea.transform);
			screen.rematch2PAnimExpand = Kit.Add<Animation>("RematchUpperExpand", screen.rematch2PArea.transform);
			// thingsOf2P lists only the upper player's two buttons.
			screen.thingsOf2P = new[] { screen.toTitle2PArea.gameObject, screen.rematch2PArea.gameObject };
			Kit.Fill(screen);
			// The winner and loser texts and the win lights are not assigned in this method, so
			// they must be set once Kit.Fill returns, or these lines throw; all of them start
			// hidden.
			foreach (var text in new[] { screen.winnerTextBelow, screen.winnerTextAbove, screen.loserTextBelow, screen.loserTextAbove }) text.enabled = false;
			screen.winLightBelow.SetActive(false);
			screen.winLightAbove.SetActive(false);
		}

		/// <summary>A character with its Spine skeleton and three result banners beside it.</summary>
		static MatchResultChar Character(string name, float x, float y, Transform parent)
		{
			var character = Kit.Obj(name, parent, Kit.World(x, y)).AddComponent<MatchResultChar>();
			character.spine = character.gameObject.AddComponent<SkeletonAnimation>();
			character.anim = character.gameObject.AddComponent<Animation>();
			character.games = new MatchResultGame[3];
			for (int i = 0; i < 3; i++)
			{
				// Banners sit at x 160, 360 and 560, shifted 120 toward the player's own edge:
				// Ladybomb at y 440 gets them at 320, Bomberjack at 840 at 960.
				var sr = Kit.Sprite(name + "Banner" + i, 160 + 200 * i, y < 640 ? y - 120 : y + 120, 100f, character.transform);
				var game = sr.gameObject.AddComponent<MatchResultGame>();
				game.sr = sr;
				game.anim = sr.GetComponent<Animation>();
				character.games[i] = Kit.Fill(game);
			}
			return character;
		}

		/// <summary>The crowd of one side: its walker prefab (a Spine walker with its "JumpLittle" clip), the walk from
		/// one edge of the screen to the other at the given height, and the side's character.</summary>
		static CharWalkingManager Walkers(string name, bool ladybomb, MatchResultChar character, float y, Transform parent)
		{
			var manager = Kit.Obj(name, parent).AddComponent<CharWalkingManager>();
			manager.isLadyBomb = ladybomb;
			manager.originalChar = character;
			// Start and end swap with the side: Ladybomb's walkers go from x −100 to 820,
			// Bomberjack's from 820 to −100, both beginning and ending just off the 720-wide
			// screen.
			manager.startPoint = Kit.Obj("Start", manager.transform, Kit.World(ladybomb ? -100 : 820, y));
			manager.endPoint = Kit.Obj("End", manager.transform, Kit.World(ladybomb ? 820 : -100, y));
			// The walker prefab is named after the manager, as in "LadybombWalkersWalker". It
			// holds CharWalking with its Animation, MeshRenderer and SkeletonAnimation, and that
			// Animation gets the looping 0.4-second JumpLittle clip.
			var prefab = Host.Prefab(name + "Walker");
			var walker = prefab.AddComponent<CharWalking>();
			walker.jumpAnim = prefab.AddComponent<Animation>();
			var clip = Host.Clip("JumpLittle", 0.4f);
			clip.wrapMode = WrapMode.Loop;
			walker.jumpAnim.AddClip(clip, "JumpLittle");
			walker.mesh = prefab.AddComponent<MeshRenderer>();
			walker.spine = prefab.AddComponent<SkeletonAnimation>();
			manager.prefab = walker;
			// The loser bounce uses the side's own character's skeleton and Animation, not the
			// walkers'.
			manager.loserBounceUpChar = character.spine;
			manager.loserBounceUpAnim = character.anim;
			return manager;
		}

		static SpriteRenderer Button(string name, Vector2 at, bool upper, Transform anchor)
		{
			var sr = Kit.Sprite(name, at.x, at.y, 200f, anchor);
			// Only the upper player's buttons are turned 180 degrees, so they read the right way
			// from the far side of the screen.
			if (upper) sr.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			return sr;
		}
	}
}
