// The small shared helper of the scene builders: objects, sprites at screen places, the camera, and the
// leaf references (effects, renderers, animations, labels, assets) that a scene file would have filled in.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Kit
	{
		/// <summary>The main camera looks at (0, 0) with 100 screen pixels to a world unit.</summary>
		public const float PixelsPerUnit = 100f;

		public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.position = position;
			return go;
		}

		public static T Add<T>(string name, Transform parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		/// <summary>The world point (z = 0) under a screen pixel.</summary>
		public static Vector3 World(float screenX, float screenY)
		{
			return new Vector3((screenX - Screen.width / 2f) / PixelsPerUnit, (screenY - Screen.height / 2f) / PixelsPerUnit, 0f);
		}

		public static UnityEngine.Sprite BlankSprite(string name)
		{
			var s = UnityEngine.Sprite.Create(null, new Rect(0f, 0f, PixelsPerUnit, PixelsPerUnit), new Vector2(0.5f, 0.5f), PixelsPerUnit);
			s.name = name;
			return s;
		}

		/// <summary>A square blank sprite centred on a screen pixel, sizePx wide, with an Animation for its clips.</summary>
		public static SpriteRenderer Sprite(string name, float screenX, float screenY, float sizePx = 160f, Transform parent = null)
		{
			var go = Obj(name, parent, World(screenX, screenY));
			go.transform.localScale = new Vector3(sizePx / PixelsPerUnit, sizePx / PixelsPerUnit, 1f);
			var sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = BlankSprite(name);
			go.AddComponent<Animation>();
			return sr;
		}

		/// <summary>The sprite, not drawn until the scene's code shows it.</summary>
		public static SpriteRenderer Hidden(SpriteRenderer sr)
		{
			sr.enabled = false;
			return sr;
		}

		public static Camera MainCamera()
		{
			var go = Obj("Main Camera", null, new Vector3(0f, 0f, -10f));
			go.tag = "MainCamera";
			var cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = Screen.height / 2f / PixelsPerUnit;
			go.AddComponent<Animation>();
			return cam;
		}

		/// <summary>Fills every unset reference of the component whose type is a leaf: engine and plug-in
		/// components and assets, and the game's one-shot effects. Each gets an object of its own under the
		/// component's; the game's other scripts are left for the builder to wire.</summary>
		public static T Fill<T>(T component) where T : Component
		{
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object current = f.GetValue(component);
					if (current is UnityEngine.Object && (UnityEngine.Object)current != null) continue;
					object leaf = Leaf(f.FieldType, f.Name, component.transform);
					if (leaf != null) f.SetValue(component, leaf);
				}
			}
			return component;
		}

		static readonly Type[] leafComponents =
		{
			typeof(Transform), typeof(SpriteRenderer), typeof(Renderer), typeof(Animation), typeof(Animator), typeof(AudioSource),
			typeof(ParticleSystem), typeof(Light), typeof(TextMesh), typeof(UILabel), typeof(UISprite), typeof(UIPanel), typeof(UIAnchor),
			typeof(UnityEngine.UI.Text), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button), typeof(UnityEngine.UI.Slider),
			typeof(UnityEngine.UI.Toggle), typeof(SkeletonAnimation), typeof(FXAnimation), typeof(Collider2D), typeof(BoxCollider2D),
			typeof(CircleCollider2D), typeof(Rigidbody2D),
		};

		static object Leaf(Type type, string name, Transform parent)
		{
			if (type == typeof(GameObject)) return Obj(name, parent);
			if (type == typeof(Camera)) return Camera.main;
			if (type == typeof(UnityEngine.Sprite)) return BlankSprite(name);
			if (type == typeof(AudioClip)) return AudioClip.Create(name, 0, 1, 44100, false);
			if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
			if (type == typeof(UnityEngine.Audio.AudioMixer)) return new UnityEngine.Audio.AudioMixer { name = name };
			if (Array.IndexOf(leafComponents, type) < 0) return null;
			var go = Obj(name, parent);
			if (type == typeof(Transform)) return go.transform;
			if (type == typeof(SpriteRenderer) || type == typeof(Renderer))
			{
				var sr = go.AddComponent<SpriteRenderer>();
				sr.sprite = BlankSprite(name);
				go.AddComponent<Animation>();
				return sr;
			}
			if (type == typeof(Collider2D)) return go.AddComponent<BoxCollider2D>();
			var c = go.AddComponent(type);
			if (!(c is Animation)) go.AddComponent<Animation>();
			return c;
		}

		/// <summary>A dialog panel (V2Panel) on a RectTransform, with its texts, animator, blackout and
		/// interactable group, under the given parent; it hides itself in its Awake.</summary>
		public static V2Panel Panel(string name, Transform parent = null)
		{
			var go = Obj(name, parent);
			go.AddComponent<RectTransform>();
			go.AddComponent<InteractableGroup>();
			var panel = Fill(go.AddComponent<V2Panel>());
			panel.blackOut.AddComponent<RectTransform>();
			return panel;
		}

		/// <summary>A uGUI element, size screen pixels wide and high, centred on a screen pixel.</summary>
		public static T UI<T>(string name, Transform parent, Vector2 at, Vector2 size) where T : Component
		{
			var go = Obj(name, parent, new Vector3(at.x, at.y, 0f));
			go.AddComponent<RectTransform>().sizeDelta = size;
			return go.AddComponent<T>();
		}

		/// <summary>A 100 px square uGUI button (with the game's click sound) centred on a screen pixel.</summary>
		public static UnityEngine.UI.Button UIButton(string name, Transform parent, Vector2 at)
		{
			var button = UI<UnityEngine.UI.Button>(name, parent, at, new Vector2(100f, 100f));
			button.gameObject.AddComponent<UnityEngine.UI.Image>();
			button.gameObject.AddComponent<V2Button>();
			return button;
		}

		/// <summary>What nearly every scene holds: the camera and its effects, the music and sound players, and the
		/// analytics session's focus watcher.</summary>
		public static void Common()
		{
			var cam = MainCamera();
			var control = Fill(cam.gameObject.AddComponent<CameraControl>());
			control.cam = cam;
			control.whiteFlash.AddComponent<SpriteRenderer>();
			var music = Obj("MusicPlayer");
			music.AddComponent<IntroloopPlayer>();
			Fill(music.AddComponent<MusicPlayer>());
			var sound = Obj("SoundEffectPlayer");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundEffectPlayer>();
			var voice = Obj("CharacterVoicePlayer");
			voice.AddComponent<AudioSource>();
			voice.AddComponent<CharacterVoicePlayer>();
			Add<AmazonAnalytics>("AmazonAnalytics");
		}
	}
}
