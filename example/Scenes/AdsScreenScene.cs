// Builder of the "Ads" scene: AdsScene with its panel offering the rewarded video, whose button shows the ad and
// closes the panel (which turns input back on).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class AdsScreenScene
	{
		public static readonly string[] Names = { "Ads" };

		/// <summary>Screen pixel of the panel's "watch" button.</summary>
		public static readonly Vector2 Watch = new Vector2(360, 540);

		public static void Build()
		{
			Kit.Common();
			Kit.Add<EventSystem>("EventSystem");
			var ads = Kit.Obj("AdsScene").AddComponent<AdsScene>();
			ads.panel = Kit.Panel("AdsPanel", ads.transform);
			var watch = Kit.UIButton("WatchButton", ads.panel.dialogButtons.transform, Watch);
			watch.onClick.AddListener(ads.ShowAds);
			watch.onClick.AddListener(ads.panel.HidePanel);
		}
	}
}
