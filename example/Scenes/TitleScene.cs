// Builder of the "Title" scene: TitleLogic with its intro pieces, the touch-to-start sprite in the lower middle
// with the review prompt over its right corner, the Facebook, link and memorial-hall sprites along the top, the
// news dialog and its loader, and the volume panel behind a uGUI settings button. uGUI elements sit on an
// overlay canvas, so their positions are screen pixels.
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
			MemorialHall = new Vector2(660, 1220), CloseNews = new Vector2(640, 1040), CloseSettings = new Vector2(640, 900);

		public static void Build()
		{
			Kit.Common();
			// The white flash that TouchToStart fires is a sprite.
			Camera.main.GetComponent<CameraControl>().whiteFlash.AddComponent<SpriteRenderer>();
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
			var settings = UIButton("SettingsButton", null, Settings);
			title.newsDialog = NewsDialog(title.newsLoader, settings);
			Kit.Fill(title);

			var start = Kit.Sprite("TouchToStart", Start.x, Start.y, 300f);
			start.gameObject.SetActive(false);
			var touch = start.gameObject.AddComponent<TouchToStart>();
			touch.reviewBoundary = review;
			touch.transition = title.transition;
			touch.touched = start.GetComponent<Animation>();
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
			soundPanel.GetComponent<InteractableGroup>().interactables = new Selectable[] { settings };
			var sound = soundPanel.gameObject.AddComponent<SoundSettings>();
			sound.bgmSlider = Kit.Add<Slider>("BgmSlider", soundPanel.content.transform);
			sound.sfxSlider = Kit.Add<Slider>("SfxSlider", soundPanel.content.transform);
			sound.bgmSlider.onValueChanged.AddListener(v => sound.ChangeBgmVolume());
			sound.sfxSlider.onValueChanged.AddListener(v => sound.ChangeSfxVolume());
			sound.mixer = title.mixer;
			UIButton("CloseButton", soundPanel.dialogButtons.transform, CloseSettings).onClick.AddListener(soundPanel.HidePanel);
			settings.onClick.AddListener(soundPanel.ShowPanel);
		}

		/// <summary>The news panel: a NewsDialog with five thumbnail slots, its close button, and the embedded news prefab.</summary>
		static V2Panel NewsDialog(NewsLoader loader, Selectable behind)
		{
			var panel = Kit.Panel("NewsDialog");
			panel.GetComponent<InteractableGroup>().interactables = new[] { behind };
			var dialog = panel.gameObject.AddComponent<NewsDialog>();
			dialog.thumbnails = new NewsNavigation[5];
			for (int i = 0; i < 5; i++)
			{
				var slot = Kit.Obj("Thumbnail" + i, panel.transform).AddComponent<NewsNavigation>();
				slot.newsParent = Kit.Obj("NewsParent", slot.transform).AddComponent<RectTransform>();
				slot.thumbnailImage = Kit.Add<Image>("ThumbnailImage", slot.transform);
				dialog.thumbnails[i] = slot;
			}
			UIButton("CloseButton", panel.dialogButtons.transform, CloseNews).onClick.AddListener(panel.HidePanel);
			loader.newsDialog = dialog;
			loader.newsEmbedded = Host.Prefab("NewsEmbedded");
			loader.newsEmbedded.AddComponent<NewsBundle>();
			return panel;
		}

		/// <summary>A 100 px square uGUI button (with the game's click sound) centred on a screen pixel.</summary>
		static Button UIButton(string name, Transform parent, Vector2 at)
		{
			var go = Kit.Obj(name, parent, new Vector3(at.x, at.y, 0f));
			go.AddComponent<RectTransform>();
			go.AddComponent<Image>();
			var button = go.AddComponent<Button>();
			go.AddComponent<V2Button>();
			return button;
		}
	}
}
