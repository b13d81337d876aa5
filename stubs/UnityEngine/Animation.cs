// Stand-in for the Unity engine (UnityEngine.AnimationModule): legacy Animation and the Animator.
// The art is missing, so a clip is a name and a length (the length the host gave it, else 0), plus any Transform
// curves a builder sets on it with SetCurve, which move the object as the clip plays, and SpriteRenderer
// "m_Enabled" curves, which show and hide a sprite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationClip : Object
	{
		public float length { get; internal set; }
		public WrapMode wrapMode;
		public bool legacy = true;
		readonly List<Tuple<string, string, AnimationCurve>> curves = new List<Tuple<string, string, AnimationCurve>>();
		/// <summary>A clip of the given length (stand-in only: in the engine a clip comes from art).</summary>
		internal static AnimationClip Blank(string name, float length) { return new AnimationClip { name = name, length = length }; }

		/// <summary>Animates a Transform's "localPosition.x|y|z" or a SpriteRenderer's "m_Enabled" (at relativePath
		/// below the animated object, "" for itself); other types and properties are not animated here.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (type == typeof(Transform) && propertyName.StartsWith("localPosition.")) curves.Add(Tuple.Create(relativePath, propertyName, curve));
			if (type == typeof(SpriteRenderer) && propertyName == "m_Enabled") curves.Add(Tuple.Create(relativePath, propertyName, curve));
		}

		/// <summary>Puts the animated transforms where the curves are at the given time; an enabled flag steps,
		/// taking the last key at or before the time (nonzero is on).</summary>
		internal void Sample(Transform root, float time)
		{
			foreach (var c in curves)
			{
				Transform t = string.IsNullOrEmpty(c.Item1) ? root : root.Find(c.Item1);
				if (t == null) continue;
				if (c.Item2 == "m_Enabled")
				{
					t.GetComponent<SpriteRenderer>().enabled = c.Item3.keys.LastOrDefault(k => k.time <= time).value != 0f;
					continue;
				}
				Vector3 v = t.localPosition;
				v["xyz".IndexOf(c.Item2[c.Item2.Length - 1])] = c.Item3.Evaluate(time);
				t.localPosition = v;
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Keys joined by cubic Hermite segments (a key made from time and value alone has flat tangents).</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		public int length { get { return keys.Length; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time) continue;
				float d = b.time - a.time, t = d > 0f ? (time - a.time) / d : 1f, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * d * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * d * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AnimationState
	{
		internal bool playing;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public bool enabled { get { return playing; } set { playing = value; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queued = new List<string>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		internal override void OnCloned(Component source)
		{
			var original = (Animation)source;
			states = original.states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode }).ToList();
			queued = new List<string>();
		}

		AnimationState State(string name, bool create)
		{
			var s = states.FirstOrDefault(x => x.name == name);
			if (s != null || !create || name == null) return s;
			float length;
			if (!Host.ClipLengths.TryGetValue(name, out length)) length = 0f;
			s = new AnimationState { name = name, clip = AnimationClip.Blank(name, length) };
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			var s = State(newName, false);
			if (s == null) states.Add(new AnimationState { name = newName, clip = newClip, wrapMode = newClip.wrapMode });
			else s.clip = newClip;
			if (clip == null) clip = newClip;
		}

		/// <summary>Every clip that the art would have: one asked for by name exists with the host's length or 0.</summary>
		public AnimationState this[string name] { get { return State(name, true); } }

		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public bool IsPlaying(string name) { var s = State(name, false); return s != null && s.playing; }

		public bool Play() { return clip != null ? Play(clip.name) : (states.Count > 0 && Play(states[0].name)); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = State(animation, true);
			foreach (var other in states) if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) Stop(other);
			if (!s.playing)
			{
				s.playing = true;
				if (s.speed < 0f && s.time <= 0f) s.time = s.length;
			}
			s.weight = 1f;
			return true;
		}
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else queued.Add(animation);
			return State(animation, true);
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

		static void Stop(AnimationState s) { s.playing = false; s.time = 0f; s.weight = 0f; }
		public void Stop() { foreach (var s in states) Stop(s); queued.Clear(); }
		public void Stop(string name) { var s = State(name, false); if (s != null) Stop(s); }

		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		internal override void EngineEnable()
		{
			if (playAutomatically && clip != null) Play(clip.name);
		}

		/// <summary>Clips advance by scaled time and stop at their end (a clip of length 0 within a frame).</summary>
		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			foreach (var s in states.ToList())
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				bool ended = s.speed >= 0f ? s.time >= s.length : s.time <= 0f;
				s.clip.Sample(transform, mode == WrapMode.Loop && s.length > 0f ? Mathf.Repeat(s.time, s.length) : Mathf.Clamp(s.time, 0f, s.length));
				if (!ended) continue;
				if (mode == WrapMode.Loop && s.length > 0f) s.time = Mathf.Repeat(s.time, s.length);
				else if (mode == WrapMode.PingPong && s.length > 0f) { s.speed = -s.speed; s.time = Mathf.Clamp(s.time, 0f, s.length); }
				else if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, s.length);
				else Stop(s);
			}
			if (queued.Count > 0 && !isPlaying)
			{
				string next = queued[0];
				queued.RemoveAt(0);
				Play(next);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash, shortNameHash;
		public float normalizedTime, length;
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>Parameters are stored. A trigger enters the state that the behaviours attached to the animator stand
	/// on at the next update, and leaves it once the state's length (from Host.ClipLengths by trigger name, else 0) has run.</summary>
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<StateMachineBehaviour> stateBehaviours = new List<StateMachineBehaviour>();
		readonly List<string> triggers = new List<string>();
		string currentState;
		float stateTime = -1f, stateLength;
		public float speed = 1f;

		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		/// <summary>Attaches a state behaviour (stand-in only: in the engine this comes with the controller asset).</summary>
		internal void AddStateBehaviour(StateMachineBehaviour behaviour) { stateBehaviours.Add(behaviour); }

		public void SetTrigger(string name) { parameters[name] = true; if (!triggers.Contains(name)) triggers.Add(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void Play(string stateName) { Enter(stateName); }
		/// <summary>The blend itself is art: the state is entered at once, as Play does.</summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Enter(stateName); }

		AnimatorStateInfo Info()
		{
			return new AnimatorStateInfo { shortNameHash = StringToHash(currentState), fullPathHash = StringToHash(currentState), length = stateLength };
		}

		void Enter(string state)
		{
			if (currentState != null && stateTime >= 0f) Exit();
			currentState = state;
			float length;
			stateLength = Host.ClipLengths.TryGetValue(state, out length) ? length : 0f;
			stateTime = 0f;
			foreach (var b in stateBehaviours.ToList()) b.OnStateEnter(this, Info(), 0);
		}

		void Exit()
		{
			stateTime = -1f;
			foreach (var b in stateBehaviours.ToList()) b.OnStateExit(this, Info(), 0);
		}

		internal override void EngineUpdate()
		{
			if (stateTime >= 0f)
			{
				stateTime += Time.deltaTime * speed;
				if (stateTime >= stateLength) Exit();
			}
			if (triggers.Count > 0)
			{
				string trigger = triggers[0];
				triggers.RemoveAt(0);
				parameters[trigger] = false;
				Enter(trigger);
			}
		}
	}
}
