// Builder of the "ModeSelect" scene: the one- and two-player buttons in the lower half, the two eggs (lower
// and upper) with their easter egg, the upper player's join button, the white swiper that carries BackTitle
// back to the title, and the secret-codes dialog that the egg code opens.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example.Scenes
{
	public static class ModeSelectScene
	{
		public static readonly string[] Names = { "ModeSelect" };

		/// <summary>Screen pixels of the sprites' centres.</summary>
		public static readonly Vector2 OnePlayer = new Vector2(200, 480), TwoPlayer = new Vector2(520, 480),
			EggBelow = new Vector2(360, 180), EggAbove = new Vector2(360, 1100), JoinTwoPlayer = new Vector2(360, 860),
			CodeField = new Vector2(360, 700), CodeOk = new Vector2(360, 560);

		public static void Build()
		{
			Kit.Common();
			Kit.Add<EventSystem>("EventSystem");
			var group = Kit.Obj("InteractableGroup").AddComponent<InteractableGroup>();

			var one = Kit.Sprite("OnePlayerButton", OnePlayer.x, OnePlayer.y, 240f);
			var two = Kit.Sprite("TwoPlayerButton", TwoPlayer.x, TwoPlayer.y, 240f);
			var onePlayer = one.gameObject.AddComponent<OnePlayerButton>();
			onePlayer.push = onePlayer.a = one.GetComponent<Animation>();
			onePlayer.others = new[] { two.GetComponent<Animation>() };
			onePlayer.turnOffs = new[] { Kit.Obj("OnePlayerHint", one.transform) };
			onePlayer.ig = group;
			Kit.Fill(onePlayer);
			var twoPlayer = two.gameObject.AddComponent<TwoPlayerButton>();
			twoPlayer.push = twoPlayer.a = two.GetComponent<Animation>();
			twoPlayer.others = new[] { one.GetComponent<Animation>() };
			twoPlayer.turnOffs = new[] { Kit.Obj("TwoPlayerHint", two.transform) };
			twoPlayer.ig = group;
			Kit.Fill(twoPlayer);

			var codePanel = SecretsDialog();
			var mode = Kit.Obj("ModeSelect").AddComponent<ModeSelect>();
			mode.easterBelow = Egg("EggBelow", EggBelow, false, codePanel);
			mode.easterAbove = Egg("EggAbove", EggAbove, true, codePanel);
			mode.eggBelow = mode.easterBelow.eggAnimation;
			mode.eggAbove = mode.easterAbove.eggAnimation;
			Kit.Fill(mode);

			var join = Kit.Sprite("JoinTwoPlayerButton", JoinTwoPlayer.x, JoinTwoPlayer.y, 200f).gameObject.AddComponent<JoinTwoPlayerButton>();
			Kit.Fill(join);

			var back = Kit.Obj("BackToTitle").AddComponent<BackToTitle>();
			back.whiteSwiper = Kit.Add<Animator>("WhiteSwiper");
			Host.AddStateBehaviour(back.whiteSwiper, ScriptableObject.CreateInstance<BackTitle>());
		}

		static EasterEgg Egg(string name, Vector2 at, bool upper, V2Panel codePanel)
		{
			var sr = Kit.Sprite(name, at.x, at.y, 200f);
			var egg = sr.gameObject.AddComponent<EasterEgg>();
			egg.eggAnimation = sr.GetComponent<Animation>();
			egg.upper = upper;
			egg.codePanel = codePanel;
			return egg;
		}

		/// <summary>The code panel: a text field, cleared when the panel opens, and a button that runs the
		/// typed code and closes the panel.</summary>
		static V2Panel SecretsDialog()
		{
			var panel = Kit.Panel("SecretsDialog");
			var dialog = panel.gameObject.AddComponent<SecretsDialog>();
			dialog.textField = Kit.UI<InputField>("CodeField", panel.content.transform, CodeField, new Vector2(400, 80));
			var ok = Kit.UIButton("OkButton", panel.dialogButtons.transform, CodeOk);
			ok.onClick.AddListener(dialog.ExecuteCode);
			ok.onClick.AddListener(panel.HidePanel);
			panel.onPanelShow.AddListener(dialog.ClearTextField);
			return panel;
		}
	}
}
