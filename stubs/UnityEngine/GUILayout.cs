// Stand-in for the Unity engine (UnityEngine.IMGUIModule): GUILayout's automatic layout of OnGUI, which the
// frame calls on every live behaviour that has it. Nothing is drawn. Controls stack from the top left of the
// screen downward, those of a horizontal group left to right, without margins; a button is pressed in the frame
// in which the first finger is lifted over it.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal float width = -1f, height = -1f;
	}

	public static class GUILayout
	{
		static float x, y, rowHeight;
		static bool horizontal;

		/// <summary>A new layout, as each OnGUI call starts with.</summary>
		internal static void BeginGUI() { x = y = rowHeight = 0f; horizontal = false; }

		public static void BeginHorizontal(params GUILayoutOption[] options) { horizontal = true; x = 0f; rowHeight = 0f; }
		public static void EndHorizontal() { horizontal = false; x = 0f; y += rowHeight; rowHeight = 0f; }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Rect rect = Place(options);
			if (Input.touchCount == 0) return false;
			Touch touch = Input.GetTouch(0);
			// GUI y runs down from the top of the screen.
			return touch.phase == TouchPhase.Ended && rect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y));
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		static Rect Place(GUILayoutOption[] options)
		{
			float w = Screen.width, h = 20f;
			foreach (var o in options)
			{
				if (o.width >= 0f) w = o.width;
				if (o.height >= 0f) h = o.height;
			}
			var rect = new Rect(x, y, w, h);
			if (horizontal) { x += w; if (h > rowHeight) rowHeight = h; }
			else y += h;
			return rect;
		}
	}
}
