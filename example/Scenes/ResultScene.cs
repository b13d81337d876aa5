// Builder of the "Result" scene: ResultScreen with its score labels (lower half, and the upper half turned to
// the upper player), winner and loser texts, match-score dots, lighting pieces, the disco ball, the tie breaker
// with one sprite per player, and the AP panel whose close button releases the screen's panel lock.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class ResultScene
	{
		public static readonly string[] Names = { "Result" };

		/// <summary>Screen pixels: the tie breaker's sprite of each player, and the AP panel's close button.</summary>
		public static readonly Vector2 TieLower = new Vector2(360, 320), TieUpper = new Vector2(360, 960), CloseAPPanel = new Vector2(360, 440);
		/// <summary>Seconds of one turn of the tie breaker's roulette: the lower sprite lit, then the upper.</summary>
		public const float RouletteLength = 0.4f;

		public static void Build()
		{
			Kit.Common();
			Kit.Add<EventSystem>("EventSystem");
			GameObject flash = Object.FindObjectOfType<CameraControl>().whiteFlash;
			if (flash.GetComponent<SpriteRenderer>() == null) flash.AddComponent<SpriteRenderer>();

			var disco = Kit.Sprite("DiscoBall", 360, 1180, 80f);
			disco.gameObject.AddComponent<SpriteTwoFrame>();
			Kit.Fill(disco.gameObject.AddComponent<DiscoBall>());

			var result = Kit.Obj("ResultScreen").AddComponent<ResultScreen>();
			var t = result.transform;
			result.p1Scores = new[] { Label("P1ScoreBelow", t), Label("P1ScoreAbove", t) };
			result.p2Scores = new[] { Label("P2ScoreBelow", t), Label("P2ScoreAbove", t) };
			result.p1MatchScores = Dots("P1MatchScore", 120, t);
			result.p2MatchScores = Dots("P2MatchScore", 1160, t);
			result.animatingBelow = new[] { Kit.Obj("CheerBelow", t) };
			result.animatingAbove = new[] { Kit.Obj("CheerAbove", t) };
			result.normalShadowBelow = new[] { Kit.Sprite("ShadowBelow", 360, 200, 100f, t) };
			result.normalShadowAbove = new[] { Kit.Sprite("ShadowAbove", 360, 1080, 100f, t) };
			result.longShadowBelow = new[] { Kit.Hidden(Kit.Sprite("LongShadowBelow", 360, 200, 100f, t)) };
			result.longShadowAbove = new[] { Kit.Hidden(Kit.Sprite("LongShadowAbove", 360, 1080, 100f, t)) };
			result.furnitureBelow = new[] { Kit.Sprite("FurnitureBelow", 120, 200, 100f, t) };
			result.furnitureAbove = new[] { Kit.Sprite("FurnitureAbove", 600, 1080, 100f, t) };
			result.floorBelow = new[] { Kit.Sprite("FloorBelow", 600, 80, 100f, t) };
			result.floorAbove = new[] { Kit.Sprite("FloorAbove", 120, 1200, 100f, t) };
			result.furnitureLit = new Color(1f, 0.9f, 0.6f, 1f);
			result.floorLit = new Color(1f, 0.95f, 0.8f, 1f);
			result.tieBreaker = TieBreaker(t);
			result.getAPPanel = APPanel(result);
			Kit.Fill(result);
			foreach (var text in new[] { result.winnerTextBelow, result.winnerTextAbove, result.loserTextBelow, result.loserTextAbove }) text.enabled = false;
			foreach (var off in new[] { result.winLightBelow, result.winLightAbove, result.youBelow, result.youAbove, result.challengeClearedIndicator }) off.SetActive(false);
		}

		static UILabel Label(string name, Transform parent)
		{
			var label = Kit.Add<UILabel>(name, parent);
			label.gameObject.SetActive(false);
			return label;
		}

		/// <summary>Three match-score dots in a row at the given screen height, hidden until the match score shows.</summary>
		static MatchScoreAnimator[] Dots(string name, float y, Transform parent)
		{
			var dots = new MatchScoreAnimator[3];
			for (int i = 0; i < 3; i++)
			{
				var sr = Kit.Sprite(name + i, 260 + 100 * i, y, 60f, parent);
				dots[i] = sr.gameObject.AddComponent<MatchScoreAnimator>();
				sr.gameObject.SetActive(false);
			}
			return dots;
		}

		/// <summary>The roulette: its animation with a looping clip that lights the lower sprite, then the upper, a
		/// sprite per player under it (the lower one lit first, as the clip starts), their touch texts and gradients,
		/// all hidden until the tie breaker starts.</summary>
		static TieBreaker TieBreaker(Transform parent)
		{
			var tie = Kit.Obj("TieBreaker", parent).AddComponent<TieBreaker>();
			tie.a = Kit.Add<Animation>("Roulette", tie.transform);
			var clip = Host.Clip("Roulette", RouletteLength);
			clip.wrapMode = WrapMode.Loop;
			clip.SetCurve("TieLower", typeof(SpriteRenderer), "m_Enabled", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(RouletteLength / 2f, 0f)));
			clip.SetCurve("TieUpper", typeof(SpriteRenderer), "m_Enabled", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(RouletteLength / 2f, 1f)));
			tie.a.AddClip(clip, "Roulette");
			tie.sr = new[] { Kit.Sprite("TieLower", TieLower.x, TieLower.y, 300f, tie.a.transform), Kit.Hidden(Kit.Sprite("TieUpper", TieUpper.x, TieUpper.y, 300f, tie.a.transform)) };
			tie.touchTexts = new[] { Kit.Obj("TouchTextLower", tie.transform), Kit.Obj("TouchTextUpper", tie.transform) };
			tie.gradients = new[] { Kit.Obj("GradientLower", tie.transform), Kit.Obj("GradientUpper", tie.transform) };
			Kit.Fill(tie);
			foreach (var g in tie.touchTexts) g.SetActive(false);
			foreach (var g in tie.gradients) g.SetActive(false);
			tie.a.gameObject.SetActive(false);
			return tie;
		}

		/// <summary>The AP panel: a dialog with the amount, reason and total texts and a close button. Its hide event
		/// releases the result screen's panel lock.</summary>
		static GetAPPanel APPanel(ResultScreen result)
		{
			var ap = Kit.Obj("GetAPPanel").AddComponent<GetAPPanel>();
			ap.panel = Kit.Panel("APPanel", ap.transform);
			ap.total.englishText = "Total AP";
			Kit.Fill(ap);
			Kit.UIButton("CloseButton", ap.panel.dialogButtons.transform, CloseAPPanel).onClick.AddListener(ap.panel.HidePanel);
			ap.panel.onPanelHide.AddListener(result.ReleasePanelLock);
			return ap;
		}
	}
}
