// Stand-in for the Unity engine (UnityEngine.CoreModule): cameras with real orthographic and perspective
// screen/world math, renderers whose bounds follow the sprite and the transform, and the plain rest.
using System;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		public float aspect { get { return pixelWidth / (float)pixelHeight; } }
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		/// <summary>Half the view's height at a distance in front of the camera.</summary>
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float half = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * half * aspect, (v.y * 2f - 1f) * half, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float half = HalfHeight(local.z);
			return new Vector3(local.x / (half * aspect) * 0.5f + 0.5f, local.y / half * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			return new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public sealed class Texture2D : Texture
	{
		/// <summary>
		/// Only the size is kept and no pixel data is allocated, unlike Unity, whose Texture2D
		/// holds pixels that can be read and written.
		/// </summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		Rect spriteRect;
		Vector2 spritePivot;
		float unitPixels = 100f;

		public Texture2D texture { get; private set; }
		public Rect rect { get { return spriteRect; } }
		public Vector2 pivot { get { return spritePivot; } }
		public float pixelsPerUnit { get { return unitPixels; } }

		/// <summary>Bounds in the sprite's own space: its size in world units around the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				Vector2 size = spriteRect.size / unitPixels;
				Vector2 center = (spriteRect.size * 0.5f - spritePivot) / unitPixels;
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0.2f));
			}
		}

		/// <summary>pivot is relative (0..1), as in the engine.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite
			{
				texture = texture,
				spriteRect = rect,
				spritePivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				unitPixels = pixelsPerUnit,
				name = texture != null ? texture.name : "Sprite",
			};
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		/// <summary>A unit cube at the transform, scaled by it, unless the renderer knows its shape.</summary>
		public virtual Bounds bounds
		{
			// Every plain Renderer, including MeshRenderer, gets the bounds of a unit cube under
			// its transform here, while in Unity a MeshRenderer's bounds come from its mesh.
			get { return WorldBounds(new Bounds(Vector3.zero, Vector3.one)); }
		}

		internal Bounds WorldBounds(Bounds local)
		{
			Vector3 min = local.min, max = local.max;
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 w = transform.TransformPoint(corner);
				lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
				hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size times the transform, around its pivot; nothing without a sprite.</summary>
		public override Bounds bounds
		{
			get { return sprite == null ? new Bounds(transform.position, Vector3.zero) : WorldBounds(sprite.bounds); }
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
	}

	/// <summary>Effects are art: the system only keeps whether it plays.</summary>
	public sealed class ParticleSystem : Component
	{
		bool playing;
		public float time { get; private set; }
		public bool isPlaying { get { return playing; } }
		public bool playOnAwake = true;

		public void Play(bool withChildren = true) { playing = true; }
		public void Stop(bool withChildren = true) { playing = false; }
		public void Pause(bool withChildren = true) { playing = false; }
		public void Clear(bool withChildren = true) { time = 0f; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { time = restart ? t : time + t; }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// These draw calls do nothing in this stub, while in Unity they draw lines and shapes in
		/// the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
