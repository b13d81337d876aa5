// Stand-in for the Unity engine (UnityEngine.CoreModule): GameObject and Component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		bool activeFlag = true;
		/// <summary>A prefab asset (built by a host builder or loaded from Resources): never part of a scene.</summary>
		internal bool isAsset;
		internal bool keptOnLoad;

		/// <summary>
		/// Any string can be stored as the tag here, while Unity throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity reports an error for a layer outside 0
		/// to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transformComponent = new Transform();
			transformComponent.Attach(this);
			components.Add(transformComponent);
			Engine.Register(this);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeFlag) return false;
				Transform p = transformComponent.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}
		/// <summary>In the scene (or kept across loads), not part of a prefab asset.</summary>
		internal bool inScene { get { return !transformComponent.root.gameObject.isAsset; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Engine.SyncHierarchy(this);
		}

		/// <summary>
		/// An undefined tag simply gives false here, whereas Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c;
			if (type == typeof(RectTransform) || type.IsSubclassOf(typeof(Transform)))
			{
				// A RectTransform takes the place of the plain Transform, as in the editor.
				var old = transformComponent;
				var rt = (Transform)Activator.CreateInstance(type, true);
				rt.Attach(this);
				rt.CopyTransform(old);
				components[components.IndexOf(old)] = rt;
				transformComponent = rt;
				return rt;
			}
			c = (Component)Activator.CreateInstance(type, true);
			Engine.SerializedDefaults(c, 0);
			c.Attach(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}
		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !(go.activeInHierarchy || go.isAssetActive)) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transformComponent.children.ToArray()) CollectInChildren(child.gameObject, includeInactive, found);
		}
		/// <summary>Inside a prefab asset, "active" means active under the prefab's root.</summary>
		bool isAssetActive
		{
			get
			{
				if (!activeFlag || inScene) return false;
				Transform p = transformComponent.parent;
				return p == null || p.gameObject.isAssetActive;
			}
		}

		/// <summary>
		/// Inactive parents are searched too, unlike Unity, whose GetComponentInParent skips
		/// inactive GameObjects unless told to include them.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transformComponent; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= value == null ? Engine.SendMessage(mb, methodName) : Engine.SendMessage(mb, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// Only an exact match on the whole name counts here, while Unity also accepts a path made
		/// of a parent name, a slash and a child name.
		/// </summary>
		public static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
	}

	public class Component : Object
	{
		GameObject owner;

		internal void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.tag == t; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessage(methodName, value, options);
		}

		/// <summary>Called by Instantiate on the fresh copy, after the fields were copied.</summary>
		internal virtual void OnCloned(Component source) { }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awakened, enableDelivered, started;

		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; Engine.Sync(this); }
		}

		// Engine hooks for built-in components; a MonoBehaviour turns them into messages.
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
		/// <summary>Once a frame, after the coroutines, for the engine's own behaviours (animation, sound).</summary>
		internal virtual void EngineUpdate() { }
	}
}
