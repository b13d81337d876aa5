// The game intro that the "GameSelector" scene holds: GameIntro (round title, pinwheel, the chosen game's
// name for each player) and SlotGameManager with its banner prefab (the slot reel). The selector's builder
// calls Build() inside its own build, after Kit.Common(), passing the selector's UI and group banners that
// the intro hides once its round title has played.
using UnityEngine;

namespace Example
{
	public static class GameIntroPiece
	{
		/// <summary>The reel runs from the right edge to the left one through the centre (x = 0), where it stops.</summary>
		public static readonly Vector3 ReelStart = new Vector3(6f, 0f, 0f), ReelEnd = new Vector3(-6f, 0f, 0f);

		public static GameIntro Build(GameObject gameSelectorUI = null, GameObject groupBanners = null)
		{
			var intro = Kit.Obj("GameIntro").AddComponent<GameIntro>();
			var t = intro.transform;
			intro.gameSelectorUI = gameSelectorUI;
			intro.groupBanners = groupBanners;
			intro.phangs = new[] { Kit.Add<ParticleSystem>("Phang0", t), Kit.Add<ParticleSystem>("Phang1", t) };
			Kit.Fill(intro);
			intro.black.AddComponent<Animation>();
			intro.pinwheelBouncer.gameObject.AddComponent<SpriteRenderer>();
			intro.gameNameAnimations = new[]
			{
				intro.belowGameName.GetComponent<Animation>(), intro.belowGameName2.GetComponent<Animation>(),
				intro.aboveGameName.GetComponent<Animation>(), intro.aboveGameName2.GetComponent<Animation>(),
			};
			// What the intro shows later starts hidden: the names (the upper pair shows only in a two-player
			// match), the backdrop and the pinwheel.
			foreach (var hidden in new Component[] { intro.belowGameName, intro.belowGameName2, intro.aboveGameName, intro.aboveGameName2, intro.pinwheelBouncer })
				hidden.gameObject.SetActive(false);
			intro.blackBG.SetActive(false);
			intro.bigPinwheel.SetActive(false);

			var slot = Kit.Obj("SlotGameManager").AddComponent<SlotGameManager>();
			slot.startPoint = ReelStart;
			slot.endPoint = ReelEnd;
			slot.tackSoundMethod = "PlayNext";
			slot.boomSoundMethod = "PlayPhang";
			var banner = Host.Prefab("GIGameBanner");
			var bannerScript = banner.AddComponent<GIGameBanner>();
			bannerScript.sprite = banner.AddComponent<SpriteRenderer>();
			bannerScript.anim = banner.AddComponent<Animation>();
			slot.bannerPrefab = bannerScript;
			Kit.Fill(slot);
			return intro;
		}
	}
}
