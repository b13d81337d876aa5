// A builder helper of the ModeSelect and SecretRoom scenes: what their camera effects need beyond Kit.Common.
using UnityEngine;

namespace Example
{
	public static class FlashKit
	{
		/// <summary>CameraControl's white flash is a sprite: its Awake takes the SpriteRenderer that FlashOnce,
		/// Darken and the other screen effects colour.</summary>
		public static void FlashSprite()
		{
			GameObject flash = Camera.main.GetComponent<CameraControl>().whiteFlash;
			if (flash.GetComponent<SpriteRenderer>() == null) flash.AddComponent<SpriteRenderer>();
		}
	}
}
