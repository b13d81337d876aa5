// Builder of the "Ads" scene: AdsScene with its panel offering the rewarded video, whose button closes the panel
// (which turns input back on); the panel's close shows the ad, so a tap the panel refuses plays nothing.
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
			watch.onClick.AddListener(ads.panel.HidePanel);
			ads.panel.onPanelHide.AddListener(ads.ShowAds);
		}
	}
}
