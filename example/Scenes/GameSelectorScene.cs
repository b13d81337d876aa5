// Builder of the "GameSelector" scene: GSLogic with its arrows, round labels, score pips, masks, game name label
// and banner prefabs; the touch areas of the arrows (left and right of the middle) and of the centre banner; the
// difficulty panel with its cursor and the challenge dialog (an AI match); the back button with its warning
// panel; the play-count dialog behind a button at the top right; the AP counter; and the game intro (GameIntro,
// SlotGameManager and its GIGameBanner prefab) that a chosen game starts. uGUI elements sit on an overlay canvas,
// so their positions are screen pixels.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class GameSelectorScene
	{
		public static readonly string[] Names = { "GameSelector" };

		/// <summary>Screen pixels of the touch areas' and buttons' centres.</summary>
		public static readonly Vector2 Left = new Vector2(80, 640), Right = new Vector2(640, 640), Center = new Vector2(360, 640),
			Normal = new Vector2(240, 330), Hard = new Vector2(480, 330), Challenge = new Vector2(360, 200),
			CloseChallenge = new Vector2(600, 1000), Back = new Vector2(70, 1210), BackConfirm = new Vector2(260, 560),
			BackCancel = new Vector2(460, 560), PlayCounts = new Vector2(650, 1210), ClosePlayCounts = new Vector2(600, 1100);

		public static void Build()
		{
			Kit.Common();
			Kit.Add<EventSystem>("EventSystem");
			var ui = Kit.Obj("SelectorUI");
			var logic = Kit.Obj("GSLogic").AddComponent<GSLogic>();
			logic.propInNgui = new[] { Kit.Add<Animation>("Prop1", ui.transform), Kit.Add<Animation>("Prop2", ui.transform) };

			logic.panelButton = Kit.Obj("PanelButton", ui.transform);
			var left = Kit.Sprite("LeftArrow", Left.x, Left.y, 140f, logic.panelButton.transform);
			logic.leftArea = left;
			logic.selectLeft = left.gameObject.AddComponent<GSSelectLeft>();
			logic.selectLeft.anim = left.GetComponent<Animation>();
			var right = Kit.Sprite("RightArrow", Right.x, Right.y, 140f, logic.panelButton.transform);
			logic.rightArea = right;
			logic.selectRight = right.gameObject.AddComponent<GSSelectRight>();
			logic.selectRight.anim = right.GetComponent<Animation>();
			logic.upArea = Kit.Sprite("UpArrow", 360, 840, 80f, logic.panelButton.transform);
			logic.selectUp = Kit.Fill(logic.upArea.gameObject.AddComponent<GSSelectUp>());
			logic.downArea = Kit.Sprite("DownArrow", 360, 440, 80f, logic.panelButton.transform);
			logic.selectDown = Kit.Fill(logic.downArea.gameObject.AddComponent<GSSelectDown>());
			logic.centerArea = Kit.Sprite("CenterArea", Center.x, Center.y, 280f, ui.transform);

			logic.roundDown = Kit.Add<UILabel>("RoundBelow", ui.transform);
			logic.roundUp = Kit.Add<UILabel>("RoundAbove", ui.transform);
			logic.topRoundLabel = Kit.Add<UILabel>("TopRoundLabel", ui.transform);
			logic.topRoundLabel.enabled = false;
			logic.scoreDown = ScorePack("ScoreBelow", ui.transform);
			logic.scoreUp = ScorePack("ScoreAbove", ui.transform);
			logic.yellowMaskAnim = Mask("YellowMask", ui.transform);
			logic.blackMaskAnim = Mask("BlackMask", ui.transform);
			logic.blackMaskSprite = logic.blackMaskAnim.GetComponent<UISprite>();
			logic.gameNameLabel = NameLabel(ui.transform);
			logic.duelObjects = new[] { logic.scoreUp.gameObject, logic.roundUp.gameObject };
			logic.roundPrefix.englishText = "ROUND";
			logic.roundPrefix.thaiText = "รอบ";
			logic.roundPrefix.japaneseText = "ラウンド";

			// The scene's tables cover every rank of the thirteen banners (twelve games and the random one),
			// and one more for a banner that wraps round.
			logic.mainX = new[] { 0f, 1.7f, 2.95f, 3.8f, 4.2f, 4.5f, 4.8f, 5.1f, 5.4f };
			logic.mainScales = new[] { 0.9f, 0.6f, 0.4f, 0.2f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
			logic.mainDepth = new[] { 100, 90, 80, 70, 60, 50, 40, 30, 20 };
			logic.mainAlpha = new[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
			logic.mainTintWhite = new[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
			logic.randomBannerSprite = Kit.BlankSprite("RandomBanner");
			logic.groupBannerPrefab = GroupBannerPrefab();
			logic.prefab = GameBannerPrefab();

			logic.difficultyPanel = DifficultyPanel(ui.transform, logic);
			// The back button shows once the selector takes taps.
			logic.backButton = BackButton(ui.transform);
			logic.backButton.SetActive(false);
			PlayCountDialog(ui.transform);
			Kit.Fill(Kit.Add<APCounter>("APCounter", ui.transform));
			Kit.Fill(logic);

			GameIntroPiece.Build(ui);
		}

		static GSScorePack ScorePack(string name, Transform parent)
		{
			var pack = Kit.Add<GSScorePack>(name, parent);
			pack.scores = new UISprite[3];
			for (int i = 0; i < pack.scores.Length; i++) pack.scores[i] = Kit.Add<UISprite>("Pip" + i, pack.transform);
			return pack;
		}

		static Animation Mask(string name, Transform parent)
		{
			var mask = Kit.Add<Animation>(name, parent);
			mask.gameObject.AddComponent<UISprite>();
			return mask;
		}

		/// <summary>The game's name, below for the lower player and above for the upper one.</summary>
		static GameNameLabel NameLabel(Transform parent)
		{
			var label = Kit.Add<GameNameLabel>("GameNameLabel", parent);
			label.nguiTexts = new[] { Kit.Add<UILabel>("NameBelow", label.transform), Kit.Add<UILabel>("NameAbove", label.transform) };
			label.gameObjects = new[] { label.nguiTexts[0].gameObject, label.nguiTexts[1].gameObject };
			label.appearAnimations = new[] { label.gameObjects[0].AddComponent<Animation>(), label.gameObjects[1].AddComponent<Animation>() };
			return label;
		}

		static GSGroupBanner GroupBannerPrefab()
		{
			var group = Host.Prefab("GSGroupBanner").AddComponent<GSGroupBanner>();
			group.moveBounceUpAnim = Kit.Add<Animation>("MoveBounceUp", group.transform);
			return group;
		}

		/// <summary>A banner: its sprite and shrink/grow clips, with the follow badge and the coming-soon badge.</summary>
		static GSGameBanner GameBannerPrefab()
		{
			var go = Host.Prefab("GSGameBanner");
			var banner = go.AddComponent<GSGameBanner>();
			banner.sprite = go.AddComponent<SpriteRenderer>();
			banner.anim = go.AddComponent<Animation>();
			banner.facebookLike = Kit.Add<SpriteRenderer>("FacebookLike", go.transform);
			banner.facebookLike.enabled = false;
			banner.facebookLikeAnim = banner.facebookLike.gameObject.AddComponent<Animation>();
			banner.comingSoon = Kit.Add<SpriteRenderer>("ComingSoon", go.transform);
			banner.comingSoon.enabled = false;
			return banner;
		}

		/// <summary>The training difficulty (Normal, Hard) with its cursor and reward markers, and the challenge
		/// panel whose button opens the challenge dialog.</summary>
		static DifficultyPanel DifficultyPanel(Transform parent, GSLogic logic)
		{
			var panel = Kit.Fill(Kit.Add<DifficultyPanel>("DifficultyPanel", parent));
			var normal = Kit.UIButton("Normal", panel.transform, Normal);
			var hard = Kit.UIButton("Hard", panel.transform, Hard);
			var cursor = Kit.Obj("DifficultyCursor", normal.transform, new Vector3(Normal.x, Normal.y, 0f)).AddComponent<DifficultyCursor>();
			cursor.diffs = new[] { normal, hard };
			normal.onClick.AddListener(() => cursor.ChangeIndex(0));
			hard.onClick.AddListener(() => cursor.ChangeIndex(1));

			var challenge = Kit.Obj("ChallengePanel", panel.transform).AddComponent<ChallengePanel>();
			challenge.gsLogic = logic;
			logic.challengePanel = challenge.gameObject;
			var dialog = Kit.Panel("ChallengeDialog", parent);
			challenge.challengeText = Kit.Add<Text>("ChallengeText", dialog.content.transform);
			dialog.onPanelShow.AddListener(challenge.UpdateChallengeText);
			Kit.UIButton("ChallengeButton", challenge.transform, Challenge).onClick.AddListener(dialog.ShowPanel);
			Kit.UIButton("CloseButton", dialog.dialogButtons.transform, CloseChallenge).onClick.AddListener(dialog.HidePanel);
			return panel;
		}

		/// <summary>The back button; in a two-player match it asks first in a warning panel.</summary>
		static GameObject BackButton(Transform parent)
		{
			var button = Kit.UIButton("BackButton", parent, Back);
			var back = button.gameObject.AddComponent<BackToModeSelect>();
			back.button = button;
			back.warningPanel = Kit.Panel("WarningPanel", parent);
			back.warningPanel.GetComponent<InteractableGroup>().interactables = new Selectable[] { button };
			button.onClick.AddListener(back.Back);
			Kit.UIButton("ConfirmButton", back.warningPanel.dialogButtons.transform, BackConfirm).onClick.AddListener(back.BackToModeSelectForReal);
			Kit.UIButton("CancelButton", back.warningPanel.dialogButtons.transform, BackCancel).onClick.AddListener(back.warningPanel.HidePanel);
			return button.gameObject;
		}

		/// <summary>The play counts of every game: the dialog fills its rows from a template when it opens and shows
		/// them a second later.</summary>
		static void PlayCountDialog(Transform parent)
		{
			var panel = Kit.Panel("PlayCountDialog", parent);
			var dialog = panel.gameObject.AddComponent<PlayCountDialog>();
			var rows = Kit.Obj("Games", panel.content.transform);
			var row = Kit.Obj("GameGroup", rows.transform).AddComponent<PlayCountDialogGame>();
			row.gameBanner = Kit.Add<Image>("GameBanner", row.transform);
			row.gameName = Kit.Add<Text>("GameName", row.transform);
			row.gameNameShadow = Kit.Add<Text>("GameNameShadow", row.transform);
			row.playCountText = Kit.Add<Text>("PlayCount", row.transform);
			dialog.gameGroupTemplate = row.gameObject;
			panel.onPanelShow.AddListener(dialog.UpdatePlayCount);
			panel.onPanelShowDelayed.AddListener(dialog.ShowBannersAnimate);
			panel.onPanelHide.AddListener(dialog.HideBanners);
			Kit.UIButton("PlayCountButton", parent, PlayCounts).onClick.AddListener(panel.ShowPanel);
			Kit.UIButton("CloseButton", panel.dialogButtons.transform, ClosePlayCounts).onClick.AddListener(panel.HidePanel);
		}

	}
}
