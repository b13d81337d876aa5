// Builder of the "Title" scene: TitleLogic with its intro pieces, the touch-to-start sprite (one per language) in
// the lower middle with the review prompt over its right corner, the Facebook, link and memorial-hall sprites and
// the uGUI leaderboard and achievements buttons along the top, the news dialog with its loader and embedded news,
// and the settings panel (two volume sliders, language buttons) behind a uGUI settings button. uGUI elements sit
// on an overlay canvas, so their positions are screen pixels.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class TitleScene
	{
		public static readonly string[] Names = { "Title" };

		/// <summary>Screen pixels of the sprites' and buttons' centres.</summary>
		public static readonly Vector2 Start = new Vector2(360, 300), Review = new Vector2(560, 440),
			Facebook = new Vector2(60, 1220), Link = new Vector2(180, 1220), Settings = new Vector2(540, 1220),
			MemorialHall = new Vector2(660, 1220), CloseNews = new Vector2(640, 1040), CloseSettings = new Vector2(640, 900),
			NewsArea = new Vector2(360, 850), ReadMore = new Vector2(360, 720), BgmSlider = new Vector2(360, 800),
			SfxSlider = new Vector2(360, 680), Leaderboard = new Vector2(300, 1220), Achievements = new Vector2(420, 1220),
			English = new Vector2(200, 560), Thai = new Vector2(360, 560), Japanese = new Vector2(520, 560);
		/// <summary>Both volume sliders run from the left end (0) to the right end (1) of this many pixels.</summary>
		public static readonly Vector2 SliderSize = new Vector2(400, 60);
		public static readonly Vector2[] Thumbnails = { new Vector2(120, 600), new Vector2(240, 600), new Vector2(360, 600), new Vector2(480, 600), new Vector2(600, 600) };

		public static void Build()
		{
			Kit.Common();
			Kit.Add<EventSystem>("EventSystem");
			var title = Kit.Obj("TitleLogic").AddComponent<TitleLogic>();
			title.hardClouds = new[] { Kit.Add<Animation>("Cloud1"), Kit.Add<Animation>("Cloud2") };
			title.trees = new[] { Kit.Add<Animation>("Tree1"), Kit.Add<Animation>("Tree2") };
			title.transition = Kit.Add<Animator>("Transition");
			// The intro raises the camera rig and cameraDown's clip (art) lowers it again; the rig is not
			// Camera.main's own transform, which the stand-in's curveless clips could never bring back down.
			title.cameraDown = Kit.Add<Animation>("CameraRig");
			title.cameraTransform = title.cameraDown.transform;
			var review = Kit.Sprite("PleaseReview", Review.x, Review.y, 200f);
			review.gameObject.AddComponent<ReviewButton>().touchAnimation = review.GetComponent<Animation>();
			title.pleaseReview = review.gameObject;
			title.pleaseReview.SetActive(false);
			title.newsLoader = Kit.Obj("NewsLoader").AddComponent<NewsLoader>();
			var settings = Kit.UIButton("SettingsButton", null, Settings);
			var gameCenter = Kit.Add<GCButton>("GCButton");
			var leaderboard = Kit.UIButton("LeaderboardButton", null, Leaderboard);
			leaderboard.onClick.AddListener(gameCenter.ShowLeaderboard);
			var achievements = Kit.UIButton("AchievementsButton", null, Achievements);
			achievements.onClick.AddListener(gameCenter.ShowAchievements);
			title.newsDialog = NewsDialog(title.newsLoader, settings, leaderboard, achievements);
			Kit.Fill(title);

			var start = Kit.Sprite("TouchToStart", Start.x, Start.y, 300f);
			start.gameObject.SetActive(false);
			var touch = start.gameObject.AddComponent<TouchToStart>();
			touch.reviewBoundary = review;
			touch.transition = title.transition;
			touch.touched = start.GetComponent<Animation>();
			var startSprites = start.gameObject.AddComponent<SpriteRendererLocalization>();
			startSprites.englishSprite = Kit.BlankSprite("TouchToStartEN");
			startSprites.thaiSprite = Kit.BlankSprite("TouchToStartTH");
			startSprites.japaneseSprite = Kit.BlankSprite("TouchToStartJP");
			title.suddenEnable = new[] { title.logo.gameObject, start.gameObject };

			var facebook = Kit.Sprite("FacebookButton", Facebook.x, Facebook.y, 100f).gameObject.AddComponent<FacebookButton>();
			facebook.touchAnimation = facebook.GetComponent<Animation>();
			var link = Kit.Sprite("LinkButton", Link.x, Link.y, 100f).gameObject.AddComponent<LinkButton>();
			link.pressAnimation = link.GetComponent<Animation>();
			link.animationName = "LinkButtonPressed";
			link.link = "https://www.example.com/";
			var hall = Kit.Sprite("MemorialHallButton", MemorialHall.x, MemorialHall.y, 100f).gameObject.AddComponent<MemorialHallButton>();
			hall.touchAnimation = hall.GetComponent<Animation>();
			hall.newsDialog = title.newsDialog;
			Kit.Fill(hall);

			var soundPanel = Kit.Panel("SoundSettingsPanel");
			soundPanel.GetComponent<InteractableGroup>().interactables = new Selectable[] { settings, leaderboard, achievements };
			var sound = soundPanel.gameObject.AddComponent<SoundSettings>();
			sound.bgmSlider = Kit.UI<Slider>("BgmSlider", soundPanel.content.transform, BgmSlider, SliderSize);
			sound.sfxSlider = Kit.UI<Slider>("SfxSlider", soundPanel.content.transform, SfxSlider, SliderSize);
			sound.bgmSlider.onValueChanged.AddListener(v => sound.ChangeBgmVolume());
			sound.sfxSlider.onValueChanged.AddListener(v => sound.ChangeSfxVolume());
			sound.mixer = title.mixer;
			Kit.UIButton("CloseButton", soundPanel.dialogButtons.transform, CloseSettings).onClick.AddListener(soundPanel.HidePanel);
			settings.onClick.AddListener(soundPanel.ShowPanel);
			var header = soundPanel.headerTextUI.gameObject.AddComponent<StringLocalizedToText>();
			header.toText.englishText = "Settings";
			header.toText.thaiText = "ตั้งค่า";
			header.toText.japaneseText = "設定";
			var language = soundPanel.gameObject.AddComponent<LanguageChanger>();
			Kit.UIButton("EnglishButton", soundPanel.content.transform, English).onClick.AddListener(language.ChangeLanguageToEnglish);
			Kit.UIButton("ThaiButton", soundPanel.content.transform, Thai).onClick.AddListener(language.ChangeLanguageToThai);
			Kit.UIButton("JapaneseButton", soundPanel.content.transform, Japanese).onClick.AddListener(language.ChangeLanguageToJapanese);
		}

		/// <summary>The news panel: a NewsDialog with five thumbnail toggles (the first on) whose news show in one
		/// area, its close button, and the embedded news prefab (one news keeps only its language's text on).</summary>
		static V2Panel NewsDialog(NewsLoader loader, params Selectable[] behind)
		{
			var panel = Kit.Panel("NewsDialog");
			panel.GetComponent<InteractableGroup>().interactables = behind;
			var dialog = panel.gameObject.AddComponent<NewsDialog>();
			var group = panel.content.AddComponent<ToggleGroup>();
			dialog.thumbnails = new NewsNavigation[5];
			for (int i = 0; i < 5; i++)
			{
				var go = Kit.Obj("Thumbnail" + i, panel.content.transform, new Vector3(Thumbnails[i].x, Thumbnails[i].y, 0f));
				go.AddComponent<RectTransform>();
				go.AddComponent<Image>();
				var toggle = go.AddComponent<Toggle>();
				toggle.group = group;
				toggle.isOn = i == 0;
				var frame = go.AddComponent<ToggleFrame>();
				frame.toggle = toggle;
				toggle.onValueChanged.AddListener(on => frame.ClickEnableImage());
				var slot = go.AddComponent<NewsNavigation>();
				slot.newsParent = Kit.Obj("NewsParent", go.transform, new Vector3(NewsArea.x, NewsArea.y, 0f)).AddComponent<RectTransform>();
				slot.thumbnailImage = Kit.Add<Image>("ThumbnailImage", go.transform);
				dialog.thumbnails[i] = slot;
			}
			Kit.UIButton("CloseButton", panel.dialogButtons.transform, CloseNews).onClick.AddListener(panel.HidePanel);
			loader.newsDialog = dialog;
			loader.newsEmbedded = Host.Prefab("NewsEmbedded");
			loader.newsEmbedded.AddComponent<NewsBundle>();
			EmbeddedNews(loader.newsEmbedded.transform, "Jan12", "12/1/2016 10:00");
			var mar3 = EmbeddedNews(loader.newsEmbedded.transform, "Mar3", "3/3/2016 9:00");
			var shown = mar3.gameObject.AddComponent<LanguageSetActive>();
			shown.englishGameObject = mar3.englishNews.gameObject;
			shown.thaiGameObject = mar3.thaiNews.gameObject;
			shown.japaneseGameObject = mar3.japaneseNews.gameObject;
			return panel;
		}

		/// <summary>One news of the embedded prefab: its text in each language (named e.g. "Mar3EN"), each with a
		/// button under it that opens the news's link.</summary>
		static News EmbeddedNews(Transform bundle, string name, string date)
		{
			var news = Kit.Obj(name, bundle).AddComponent<News>();
			news.date = date;
			news.hyperlink = "https://www.example.com/news/" + name;
			news.newsThumbnail = Kit.BlankSprite(name + "Thumbnail");
			var texts = new RectTransform[3];
			string[] codes = { "EN", "TH", "JP" };
			for (int i = 0; i < 3; i++)
			{
				texts[i] = Kit.Obj(name + codes[i], news.transform).AddComponent<RectTransform>();
				Kit.UIButton("ReadMore", texts[i], ReadMore - NewsArea).onClick.AddListener(news.OpenHyperlink);
			}
			news.englishNews = texts[0];
			news.thaiNews = texts[1];
			news.japaneseNews = texts[2];
			return news;
		}

	}
}
