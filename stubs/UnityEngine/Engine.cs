// Stand-in for the Unity engine's player loop: object registry, lifecycle messages, coroutines,
// invokes, destruction, instantiation and scene loading. Driven by Host (see Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		/// <summary>While above zero (a scene or a clone is being built), Awake and OnEnable wait, as in a scene load.</summary>
		static int buildDepth;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time, repeat; }
		class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

		internal static void Reset()
		{
			foreach (var go in objects.ToArray()) if (!go.destroyed) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingLoads.Clear();
			builders.Clear();
			buildDepth = 0;
		}

		// ---------------------------------------------------------------- registry and lifecycle

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && g.inScene).ToList(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			var live = SceneObjects().Where(g => g.activeInHierarchy);
			if (type == typeof(GameObject) || type == typeof(Object)) return live.Cast<Object>();
			return live.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>().ToList();
		}

		internal static void ComponentAdded(Component c)
		{
			var b = c as Behaviour;
			if (b != null)
			{
				behaviours.Add(b);
				Sync(b);
			}
		}

		/// <summary>Delivers Awake, OnEnable and OnDisable as the behaviour's state now requires.</summary>
		internal static void Sync(Behaviour b)
		{
			if (b.destroyed || buildDepth > 0) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awakened)
			{
				b.awakened = true;
				b.EngineAwake();
			}
			bool shouldEnable = active && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (shouldEnable && !b.enableDelivered)
			{
				b.enableDelivered = true;
				b.EngineEnable();
			}
			else if (!shouldEnable && b.enableDelivered)
			{
				b.enableDelivered = false;
				b.EngineDisable();
			}
		}

		internal static void SyncHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				// A deactivated object's coroutines stop, as in the engine.
				foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) StopCoroutines(mb, c => true);
			}
			foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) Sync(b);
		}

		/// <summary>Builds objects as a scene load does: every Awake and OnEnable come after the build.</summary>
		internal static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			if (buildDepth == 0) foreach (var b in behaviours.ToArray()) Sync(b);
		}

		/// <summary>What the engine's serializer gives a new component: serialized strings, arrays, lists and
		/// [Serializable] objects are never null.</summary>
		internal static void SerializedDefaults(object target, int depth)
		{
			if (depth > 7) return;
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string)) value = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
					else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(ft);
						SerializedDefaults(value, depth + 1);
					}
					if (value != null) f.SetValue(target, value);
				}
			}
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls the named method, private or inherited, with no argument or with one; false when there is none.</summary>
		internal static bool SendMessage(object target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			Call(target, m, args.Length > 0 ? args[0] : null, args.Length > 0);
			return true;
		}

		internal static object InvokeMethod(object target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			return m == null ? null : Call(target, m, arg, arg != null);
		}

		static object Call(object target, MethodInfo m, object arg, bool hasArg)
		{
			var ps = m.GetParameters();
			object[] callArgs;
			if (ps.Length == 0) callArgs = new object[0];
			else
			{
				Type pt = ps[0].ParameterType;
				object value = hasArg ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
				if (value != null && !pt.IsInstanceOfType(value)) value = Convert.ChangeType(value, pt);
				callArgs = new[] { value };
			}
			try { return m.Invoke(target, callArgs); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		// ---------------------------------------------------------------- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in owner.coroutines.Where(which).ToList()) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.done) return false;
			if (c.atEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (Time.frameCount < c.resumeFrame) return false;
			if (c.resumeTime >= 0f && Time.time < c.resumeTime - 1e-4f) return false;
			var co = c.waitingOn as Coroutine;
			if (co != null && !co.done) return false;
			var op = c.waitingOn as AsyncOperation;
			if (op != null && !op.isDone) return false;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.resumeFrame = 0; c.resumeTime = -1f; c.atEndOfFrame = false; c.waitingOn = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { c.resumeTime = Time.time + ((WaitForSeconds)y).seconds; c.resumeFrame = Time.frameCount + 1; }
				else if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
				else if (y is Coroutine || y is AsyncOperation) c.waitingOn = y;
				else c.resumeFrame = Time.frameCount + 1;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (Ready(c, endOfFrame) && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy) Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.time - 1e-4f) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				SendMessage(i.owner, i.method);
			}
		}

		// ---------------------------------------------------------------- the frame

		internal static void Frame()
		{
			Time.Advance();
			Input.NewFrame();
			// A load asked for while a scene was being built (an additive scene in an Awake) is done
			// before the frame's Start calls.
			RunLoads();
			if (Time.deltaTime > 0f)
			{
				// FixedUpdate and the 2D physics step run once per frame with the whole deltaTime,
				// while Unity steps them at a fixed interval, zero or more times a frame.
				ForEachActive("FixedUpdate");
				Physics2D.Simulate(Time.deltaTime);
			}
			// Start comes after FixedUpdate here, and FixedUpdate skips behaviours not yet
			// started, so a new behaviour gets its first FixedUpdate a frame later. In Unity,
			// Start runs before that frame's first FixedUpdate.
			foreach (var b in behaviours.ToArray())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				var mb = b as MonoBehaviour;
				if (mb == null) continue;
				var routine = InvokeMethod(mb, "Start", null) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			ForEachActive("Update");
			RunCoroutines(false);
			RunInvokes();
			foreach (var b in behaviours.ToArray()) if (Live(b) && !(b is MonoBehaviour)) b.EngineUpdate();
			ForEachActive("LateUpdate");
			RunGUI();
			RunCoroutines(true);
			RunDestroys();
			RunLoads();
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.awakened && b.gameObject.activeInHierarchy; }

		static void ForEachActive(string message)
		{
			foreach (var b in behaviours.ToArray())
			{
				var mb = b as MonoBehaviour;
				if (mb != null && mb.started && Live(mb) && FindMethod(mb.GetType(), message) != null) SendMessage(mb, message);
			}
		}

		/// <summary>OnGUI on every live behaviour that has it, each call with a new layout.</summary>
		static void RunGUI()
		{
			foreach (var b in behaviours.ToArray())
			{
				var mb = b as MonoBehaviour;
				if (mb == null || !mb.started || !Live(mb) || FindMethod(mb.GetType(), "OnGUI") == null) continue;
				// OnGUI is called once a frame with a fresh layout; Unity calls it several times a
				// frame, once for each GUI event such as Layout and Repaint.
				GUILayout.BeginGUI();
				SendMessage(mb, "OnGUI");
			}
		}

		/// <summary>Sends a message such as OnApplicationPause to every live behaviour.</summary>
		internal static void Broadcast(string message, params object[] args)
		{
			foreach (var b in behaviours.ToArray())
			{
				var mb = b as MonoBehaviour;
				if (mb != null && Live(mb)) SendMessage(mb, message, args);
			}
		}

		// ---------------------------------------------------------------- destruction

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
			{
				if (Time.time < entry.Value - 1e-4f) continue;
				destroyQueue.Remove(entry);
				if (entry.Key) DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			var comp = obj as Component;
			// A Transform passed in is left as it is, with no message; Unity refuses to destroy a
			// Transform and logs an error.
			if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			if (obj != null && !(comp is Transform)) obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var b = c as Behaviour;
			if (b != null)
			{
				var mb = b as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, x => true);
					invokes.RemoveAll(i => i.owner == mb);
				}
				if (b.enableDelivered) { b.enableDelivered = false; b.EngineDisable(); }
				if (b.awakened) b.EngineDestroy();
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		// ---------------------------------------------------------------- instantiation

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var sourceComponent = original as Component;
			GameObject sourceRoot = sourceComponent != null ? sourceComponent.gameObject : original as GameObject;
			if (sourceRoot == null)
			{
				// A plain asset (a ScriptableObject): a field-by-field copy.
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Build(() =>
			{
				clone = CloneHierarchy(sourceRoot, map);
				clone.name = sourceRoot.name + "(Clone)";
				foreach (var pair in map)
				{
					var sc = pair.Key as Component;
					if (sc == null || sc is Transform) continue;
					CopyFields(sc, (Component)pair.Value, map);
					var behaviour = pair.Value as Behaviour;
					if (behaviour != null) behaviour.enabled = ((Behaviour)sc).enabled;
					((Component)pair.Value).OnCloned(sc);
				}
				if (parent != null) clone.transform.SetParent(parent, false);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			});
			return sourceComponent != null ? map[sourceComponent] : clone;
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			map[source.transform] = go.transform;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children)
			{
				var childClone = CloneHierarchy(child.gameObject, map);
				childClone.transform.SetParent(go.transform, false);
			}
			return go;
		}

		/// <summary>Copies what the engine would serialize: fields of the engine's own types, and public or
		/// [SerializeField] fields of the game's; references inside the copied hierarchy point at the copies.</summary>
		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(target, CloneValue(f.GetValue(source), map, engineType));
				}
			}
		}

		static object CloneValue(object value, Dictionary<Object, Object> map, bool shallow)
		{
			if (value == null) return null;
			var obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			var remapped = value as Events.IRemappedOnClone;
			if (remapped != null) return remapped.CloneFor(o => o is Object && map.ContainsKey((Object)o) ? map[(Object)o] : o);
			if (shallow) return value;
			Type type = value.GetType();
			if (type.IsArray)
			{
				var array = (Array)value;
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, false), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(CloneValue(item, map, false));
				return list;
			}
			if (!type.IsValueType && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without [Serializable], is
			// shared between original and clone. Unity does not serialize such fields, so its
			// clone keeps whatever its own construction set.
			return value;
		}

		// ---------------------------------------------------------------- scenes

		internal static string loadedLevelName = "";

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			var op = new AsyncOperation();
			pendingLoads.Add(new PendingLoad { name = name, additive = additive, op = op });
			return op;
		}

		static void RunLoads()
		{
			foreach (var load in pendingLoads.ToArray())
			{
				if (!load.op.allowSceneActivation) continue;
				pendingLoads.Remove(load);
				LoadNow(load.name, load.additive);
				load.op.finished = true;
			}
		}

		internal static void LoadNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (var go in objects.ToArray())
				{
					if (!go.destroyed && go.inScene && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
				}
				destroyQueue.RemoveAll(e => !e.Key);
				loadedLevelName = name;
			}
			Action builder;
			Host.SceneLoaded(name, additive);
			if (!builders.TryGetValue(name, out builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Build(builder);
		}
	}
}
