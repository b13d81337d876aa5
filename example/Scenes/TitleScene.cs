// Builder of the "Title" scene: TitleLogic with its intro pieces, the news dialog and its loader, and the
// touch-to-start sprite in the lower middle of the screen.
using UnityEngine;

namespace Example.Scenes
{
	public static class TitleScene
	{
		public static readonly string[] Names = { "Title" };

		public static readonly Vector2 Start = new Vector2(360, 300);

		public static void Build()
		{
			Kit.Common();
			var title = Kit.Obj("TitleLogic").AddComponent<TitleLogic>();
			title.hardClouds = new[] { Kit.Add<Animation>("Cloud1"), Kit.Add<Animation>("Cloud2") };
			title.trees = new[] { Kit.Add<Animation>("Tree1"), Kit.Add<Animation>("Tree2") };
			title.transition = Kit.Add<Animator>("Transition");
			title.pleaseReview = Kit.Obj("PleaseReview");
			title.pleaseReview.SetActive(false);
			title.newsLoader = Kit.Obj("NewsLoader").AddComponent<NewsLoader>();
			title.newsDialog = NewsDialog(title.newsLoader);
			Kit.Fill(title);
			title.cameraTransform = Camera.main.transform;
			title.suddenEnable = new[] { title.logo.gameObject };

			var start = Kit.Sprite("TouchToStart", Start.x, Start.y, 300f);
			start.gameObject.SetActive(false);
			var touch = start.gameObject.AddComponent<TouchToStart>();
			touch.reviewBoundary = Kit.Sprite("ReviewBoundary", 600, 1100, 200f);
			touch.transition = title.transition;
			touch.touched = start.GetComponent<Animation>();
			title.suddenEnable = new[] { title.logo.gameObject, start.gameObject };
		}

		/// <summary>The news panel: a NewsDialog with five thumbnail slots, and the embedded news prefab.</summary>
		static V2Panel NewsDialog(NewsLoader loader)
		{
			var panel = Kit.Panel("NewsDialog");
			var dialog = panel.gameObject.AddComponent<NewsDialog>();
			dialog.thumbnails = new NewsNavigation[5];
			for (int i = 0; i < 5; i++)
			{
				var slot = Kit.Obj("Thumbnail" + i, panel.transform).AddComponent<NewsNavigation>();
				slot.newsParent = Kit.Obj("NewsParent", slot.transform).AddComponent<RectTransform>();
				slot.thumbnailImage = Kit.Add<UnityEngine.UI.Image>("ThumbnailImage", slot.transform);
				dialog.thumbnails[i] = slot;
			}
			loader.newsDialog = dialog;
			loader.newsEmbedded = Host.Prefab("NewsEmbedded");
			loader.newsEmbedded.AddComponent<NewsBundle>();
			return panel;
		}
	}
}
