// Builder of the "SecretRoom" scene: a room along x (1 unit = 100 px) that the camera follows, the character
// in its middle, and from left to right the language door, two frames, the records board and the exit. The
// walk buttons, the centre button and the shown pictures ride on the camera, so they keep their screen places.
using UnityEngine;

namespace Example.Scenes
{
	public static class SecretRoomScene
	{
		public static readonly string[] Names = { "SecretRoom" };

		/// <summary>Screen pixels of the buttons' centres.</summary>
		public static readonly Vector2 WalkLeft = new Vector2(120, 200), WalkRight = new Vector2(600, 200), Center = new Vector2(360, 200);

		/// <summary>World x of the triggers' centres along the room (each 1.5 units wide, 1.5 units apart at least); the character starts at 0.</summary>
		public const float LanguageDoorX = -5f, Frame1X = 3f, Frame2X = 6f, RecordsX = 9f, ExitX = 13f;

		const float FloorY = -1f;

		public static void Build()
		{
			Kit.Common();
			Camera cam = Camera.main;
			var follow = cam.gameObject.AddComponent<CameraFollowX>();
			follow.leftBound = LanguageDoorX;
			follow.rightBound = ExitX;
			follow.smooth = 0.3f;

			var character = Kit.Obj("Character", null, new Vector3(0f, FloorY, 0f));
			var body = character.AddComponent<Rigidbody2D>();
			body.gravityScale = 0f;
			body.drag = 5f;
			body.fixedAngle = true;
			character.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.5f);
			character.AddComponent<SkeletonAnimation>();
			character.AddComponent<SRCharacterControl>().force = 15f;
			follow.follow = character.transform;

			var dark = Kit.Add<Animation>("DarkOverlay", cam.transform);
			Clip(dark, "DarkFade", 0.6f);
			Trigger<SRLangEvent>("SRLangEvent", LanguageDoorX).darkAni = dark;
			Frame(1, Frame1X, cam.transform);
			Frame(2, Frame2X, cam.transform);
			Trigger<SRRecordTrigger>("SRRecordTrigger", RecordsX).gameSet = 1;
			Trigger<SRExitTrigger>("SRExitTrigger", ExitX).darkAni = dark;

			var records = Kit.Obj("SRRecords", cam.transform).AddComponent<SRRecords>();
			Kit.Fill(records);
			records.setHeaderLabel.enabled = records.gameNamesLabel.enabled = records.playCountsLabel.enabled = false;
			var title = Label<SRTitleLabel>("SRTitleLabel", cam.transform).gameObject.AddComponent<LocalizedUILabel>();
			title.englishText = "Memorial Hall";
			title.thaiText = "หอเกียรติยศ";
			title.japaneseText = "メモリアルホール";
			Label<SRMessageLabel>("SRMessageLabel", cam.transform);

			Walk("WalkLeft", WalkLeft, false, cam.transform);
			Walk("WalkRight", WalkRight, true, cam.transform);
			var centre = Kit.Sprite("CenterButton", Center.x, Center.y, 180f, cam.transform);
			var push = centre.gameObject.AddComponent<SRCenterButtonPush>();
			push.ani = centre.GetComponent<Animation>();
			Clip(push.ani, "CenterPress", 0.2f);
			centre.gameObject.AddComponent<UISprite>().spriteName = "Button";
			var button = centre.gameObject.AddComponent<SRCenterButton>();
			button.labelButton = Kit.Add<UILabel>("CenterLabel", centre.transform);
			button.labelButton.alpha = 0f;
		}

		/// <summary>A trigger collider across the floor at x, with the component T on it.</summary>
		static T Trigger<T>(string name, float x) where T : Component
		{
			var go = Kit.Obj(name, null, new Vector3(x, FloorY, 0f));
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1.5f, 3f);
			box.isTrigger = true;
			return go.AddComponent<T>();
		}

		/// <summary>A frame on the wall at x, its trigger below, and the picture that it shows in the screen's middle.</summary>
		static void Frame(int number, float x, Transform cam)
		{
			var wall = Kit.Obj("SRFrame" + number, null, new Vector3(x, FloorY + 2.5f, 0f));
			wall.AddComponent<SpriteRenderer>();
			var frame = Kit.Fill(wall.AddComponent<SRFrame>());
			frame.artNumber = number;
			var trigger = Trigger<SRFrameTrigger>("SRFrameTrigger" + number, x);
			trigger.srFrame = frame;
			trigger.image = Kit.Sprite("FrameImage" + number, 360, 700, 500f, cam);
			trigger.image.enabled = false;
			Clip(trigger.image.GetComponent<Animation>(), "FrameShow", 0.3f);
		}

		static void Walk(string name, Vector2 at, bool right, Transform cam)
		{
			var sr = Kit.Sprite(name, at.x, at.y, 180f, cam);
			var walk = sr.gameObject.AddComponent<SRWalkButton>();
			walk.right = right;
			walk.ani = sr.GetComponent<Animation>();
			Clip(walk.ani, "WalkPress", 0.2f);
		}

		static UILabel Label<T>(string name, Transform cam) where T : Component
		{
			var label = Kit.Add<UILabel>(name, cam);
			label.gameObject.AddComponent<Animation>();
			label.gameObject.AddComponent<T>();
			return label;
		}

		/// <summary>The clip that the art gives an Animation, played when the code asks, never on its own.</summary>
		static void Clip(Animation animation, string name, float length)
		{
			animation.playAutomatically = false;
			animation.AddClip(Host.Clip(name, length), name);
		}
	}
}
