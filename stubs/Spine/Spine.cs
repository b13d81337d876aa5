// Stand-in for the Spine runtime for Unity (Esoteric Software's skeletal animation): the skeleton keeps its
// skin, the animation state keeps what plays on each track and moves on to queued animations.
// The art is missing, so an animation lasts no time: a queued one follows on the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class TrackEntry
	{
		public string Name { get; internal set; }
		public bool Loop { get; set; }
		public float Delay { get; set; }
		public float Time { get; set; }
		public float TimeScale { get; set; } = 1f;
	}

	/// <summary>Spine's animation state (not UnityEngine.AnimationState).</summary>
	public class AnimationState
	{
		readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();
		public float TimeScale { get; set; } = 1f;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = new TrackEntry { Name = animationName, Loop = loop };
			current[trackIndex] = entry;
			Queue(trackIndex).Clear();
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var entry = new TrackEntry { Name = animationName, Loop = loop, Delay = delay };
			if (GetCurrent(trackIndex) == null) current[trackIndex] = entry;
			else Queue(trackIndex).Enqueue(entry);
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry e;
			return current.TryGetValue(trackIndex, out e) ? e : null;
		}


		Queue<TrackEntry> Queue(int track)
		{
			Queue<TrackEntry> q;
			if (!queued.TryGetValue(track, out q)) queued[track] = q = new Queue<TrackEntry>();
			return q;
		}

		/// <summary>A non-looping animation gives way to the next queued one once its delay has run.</summary>
		public void Update(float delta)
		{
			foreach (int track in new List<int>(current.Keys))
			{
				TrackEntry entry = current[track];
				entry.Time += delta * TimeScale * entry.TimeScale;
				var q = Queue(track);
				if (q.Count > 0 && !entry.Loop && entry.Time >= q.Peek().Delay) current[track] = q.Dequeue();
			}
		}
	}

	public class Skin
	{
		public string Name { get; private set; }
		public Skin(string name) { Name = name; }
	}

	public class Skeleton
	{
		public Skin Skin { get; private set; }
		public void SetSkin(string skinName) { Skin = new Skin(skinName); }
	}
}

namespace Spine.Unity
{
	public class SkeletonRenderer : MonoBehaviour
	{
		public Spine.Skeleton skeleton = new Spine.Skeleton();
	}
}

/// <summary>In the global namespace: some of the game's files use it with no using.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
	public Spine.AnimationState state = new Spine.AnimationState();
	public float timeScale = 1f;
	public bool loop;

	/// <summary>The animation playing on track 0.</summary>
	public string AnimationName
	{
		get { var e = state.GetCurrent(0); return e == null ? null : e.Name; }
		set { state.SetAnimation(0, value, loop); }
	}

	void Update() { state.Update(Time.deltaTime * timeScale); }
}
