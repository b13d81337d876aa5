// Builder of "CookieTap" (minigame CT, cookie tap): the shared minigame piece, then the game's logic with two cookie
// shooters (the lower one at the left edge, the upper one at the right edge with its gravity reversed), a catcher at
// each end with its catching area (a 3D box collider that moves with it), a row of candles per side and the burst
// player. The cookie prefabs fly by the physics (mass 0.04: the shooters' force of 20 gives about 8 units/s); their
// halves and pieces leave by CTDestroyer once off screen; the pieces (mass 4) rise or sink about a unit before falling
// to their side's catcher.
using UnityEngine;

namespace Example.Scenes
{
	public static class CookieTapScene
	{
		public static readonly string[] Names = { "CookieTap" };

		public const float CatcherY = 5.6f;
		public const int CandlesPerSide = 30;

		public static void Build()
		{
			var events = GameScene.Build();
			var logic = Kit.Obj("CTMainLogic").AddComponent<CTMainLogic>();
			logic.shootInterval = 0.8f;
			logic.shootForce = 20f;
			logic.shootWiggle = 1f;
			logic.superCookieChance = 0.2f;
			logic.shooters = new[] { Shooter("Below", new Vector3(-4.2f, -1.5f, 0f), false), Shooter("Above", new Vector3(4.2f, 1.5f, 0f), true) };
			logic.catchers = new[] { Catcher("Below", false), Catcher("Above", true) };

			var candles = Kit.Obj("CTCandleCollection").AddComponent<CTCandleCollection>();
			candles.belows = Candles("Below", -6.1f, candles.transform);
			candles.aboves = Candles("Above", 6.1f, candles.transform);
			Kit.Fill(Kit.Obj("CTParticlePlayer").AddComponent<CTParticlePlayer>());

			events.event1.AddListener(logic.SetTutorialState);
			events.event3.AddListener(logic.SetPlayState);
		}

		static CTCookieShooter Shooter(string side, Vector3 at, bool reverseGravity)
		{
			var shooter = Kit.Obj("Shooter" + side, null, at).AddComponent<CTCookieShooter>();
			shooter.reverseGravity = reverseGravity;
			shooter.shootingDirection = Kit.Obj("ShootingDirection" + side, shooter.transform, new Vector3(0f, at.y / -3f, 0f)).transform;
			shooter.normalCookie = Cookie("NormalCookie", false, false);
			shooter.specialCookie = Cookie("SpecialCookie", true, false);
			shooter.superNormalCookie = Cookie("SuperNormalCookie", false, true);
			shooter.superSpecialCookie = Cookie("SuperSpecialCookie", true, true);
			return shooter;
		}

		static GameObject Cookie(string name, bool special, bool super)
		{
			var prefab = Body(name, 1.2f, 0.04f);
			var cookie = prefab.AddComponent<CTCookie>();
			cookie.special = special;
			cookie.super = super;
			cookie.cookieGiveOut = super ? 6 : 3;
			cookie.splitPiece1 = Body(name + "Half1", 0.8f, 1f);
			cookie.splitPiece2 = Body(name + "Half2", 0.8f, 1f);
			cookie.cookiePieces = new[] { Piece(name + "PieceA"), Piece(name + "PieceB") };
			return prefab;
		}

		static GameObject Piece(string name)
		{
			var prefab = Body(name, 0.3f, 4f);
			prefab.AddComponent<CTSmallCookie>();
			return prefab;
		}

		/// <summary>A prefab with a sprite sizeUnits wide and a body of the given mass, destroyed once off screen.</summary>
		static GameObject Body(string name, float sizeUnits, float mass)
		{
			var prefab = Host.Prefab(name);
			prefab.transform.localScale = new Vector3(sizeUnits, sizeUnits, 1f);
			prefab.AddComponent<SpriteRenderer>().sprite = Kit.BlankSprite(name);
			prefab.AddComponent<Rigidbody2D>().mass = mass;
			prefab.AddComponent<CTDestroyer>();
			return prefab;
		}

		static CTCatcher Catcher(string side, bool upper)
		{
			float y = upper ? CatcherY : -CatcherY;
			var catcher = Kit.Obj("Catcher" + side, null, new Vector3(0f, y, 0f)).AddComponent<CTCatcher>();
			var t = catcher.transform;
			catcher.upper = upper;
			catcher.spriteTransform = Kit.Sprite("Look" + side, 360, 640, 160f, t).transform;
			catcher.spriteTransform.position = t.position;
			catcher.leftBound = Kit.Obj("LeftBound" + side, t, new Vector3(-3f, y, 0f)).transform;
			catcher.rightBound = Kit.Obj("RightBound" + side, t, new Vector3(3f, y, 0f)).transform;
			var spine = Kit.Obj("Spine" + side, t, t.position);
			spine.AddComponent<SkeletonAnimation>();
			spine.AddComponent<CTSpine>();
			var area = Kit.Obj("CatchingArea" + side, t, t.position);
			area.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.6f, 1f);
			area.AddComponent<CTCatchingArea>().upper = upper;
			return catcher;
		}

		/// <summary>A row of candles, each with its look (child 0) that jumps, then cheers on.</summary>
		static CTCandleKun[] Candles(string side, float y, Transform parent)
		{
			var candles = new CTCandleKun[CandlesPerSide];
			for (int i = 0; i < candles.Length; i++)
			{
				var candle = Kit.Obj("Candle" + side + i, parent, new Vector3(-3.48f + i * 0.24f, y, 0f));
				var look = Kit.Sprite("CandleLook" + side + i, 0f, 0f, 24f, candle.transform);
				look.transform.position = candle.transform.position;
				var animation = look.GetComponent<Animation>();
				animation.AddClip(Host.Clip("CandleJump", 0.4f), "CandleJump");
				var cheer = Host.Clip("CandleCheer", 0.5f);
				cheer.wrapMode = WrapMode.Loop;
				animation.AddClip(cheer, "CandleCheer");
				candles[i] = candle.AddComponent<CTCandleKun>();
			}
			return candles;
		}
	}
}
