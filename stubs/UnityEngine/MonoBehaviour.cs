// Stand-in for the Unity engine (UnityEngine.CoreModule): MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal override void EngineAwake() { Engine.SendMessage(this, "Awake"); }
		internal override void EngineEnable() { Engine.SendMessage(this, "OnEnable"); }
		internal override void EngineDisable() { Engine.SendMessage(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.SendMessage(this, "OnDestroy"); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var routine = Engine.InvokeMethod(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.root == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		// What the routine waits for: the frame it may go on, a scaled time, the end of the frame, or an object.
		internal int resumeFrame;
		internal float resumeTime = -1f;
		internal bool atEndOfFrame;
		internal object waitingOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool finished;
		bool allow = true;

		public bool isDone { get { return finished; } }
		public float progress { get { return finished ? 1f : 0.9f; } }
		public int priority { get; set; }
		/// <summary>While false, a scene load waits at 90%; setting it loads the scene at the end of the frame.</summary>
		public bool allowSceneActivation
		{
			get { return allow; }
			set { allow = value; }
		}
	}
}
