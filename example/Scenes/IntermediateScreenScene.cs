// Builder of the "IntermediateScreen" scene (how to hold the phone): IntermediateScreen with the hint animations,
// the phone that spins in (its clip lasts SpinLength seconds) and bursts, the hands and the pause hints.
// The screen takes a tap anywhere.
using UnityEngine;

namespace Example.Scenes
{
	public static class IntermediateScreenScene
	{
		public static readonly string[] Names = { "IntermediateScreen" };

		/// <summary>Length in seconds of the phone's spin-in clip (art).</summary>
		public const float SpinLength = 1f;

		public static void Build()
		{
			Kit.Common();
			var screen = Kit.Obj("IntermediateScreen").AddComponent<IntermediateScreen>();
			var t = screen.transform;
			screen.howToHold = Hidden("HowToHold", 2, t);
			screen.howToHold2 = Hidden("HowToHold2", 2, t);
			screen.phoneSpinIn = Kit.Sprite("Phone", 360, 640, 300f, t).GetComponent<Animation>();
			screen.phoneSpinIn.AddClip(Host.Clip("PhoneSpinIn", SpinLength), "PhoneSpinIn");
			screen.phoneSpinIn.playAutomatically = false;
			screen.phoneSpinIn.gameObject.SetActive(false);
			// The burst and blink play on the phone's face, which shows with the phone.
			screen.phoneBurst = Kit.Add<Animation>("PhoneFace", screen.phoneSpinIn.transform);
			screen.handsUp = Hidden("HandsUp", 2, t);
			screen.howToPauses = Hidden("HowToPause", 2, t);
			screen.pausePulses = Hidden("PausePulse", 2, t);
			screen.pauseTeach = Kit.Obj("PauseTeach", t);
			screen.pauseTeach.SetActive(false);
			screen.pauseTeachPulse = new[] { Kit.Obj("PauseTeachPulse", t) };
			screen.pauseTeachPulse[0].SetActive(false);
		}

		/// <summary>Animated pieces that the screen shows when their turn comes.</summary>
		static Animation[] Hidden(string name, int count, Transform parent)
		{
			var animations = new Animation[count];
			for (int i = 0; i < count; i++)
			{
				animations[i] = Kit.Add<Animation>(name + i, parent);
				animations[i].gameObject.SetActive(false);
			}
			return animations;
		}
	}
}
