// Builder of "ObjectiveScreen", which the game selector loads on top of itself at the start of a two-player
// match: ObjectiveScreen with its own camera, the two characters and its three waves of animations. The sound
// and voice players are the selector's; sendMessageDone is set by the selector.
using UnityEngine;

namespace Example.Scenes
{
	public static class ObjectiveScreenScene
	{
		public static readonly string[] Names = { "ObjectiveScreen" };

		public static void Build()
		{
			var screen = Kit.Obj("ObjectiveScreen").AddComponent<ObjectiveScreen>();
			var t = screen.transform;
			var camera = Kit.Obj("ObjectiveCamera", t, new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = Screen.height / 2f / Kit.PixelsPerUnit;
			screen.objectiveScreenCamera = camera;
			screen.spine1 = Kit.Add<SkeletonAnimation>("Ladybomb", t);
			screen.spine2 = Kit.Add<SkeletonAnimation>("Bomberjack", t);
			screen.playOnStart = Wave("OnStart", t);
			screen.playOnImpact = Wave("OnImpact", t);
			screen.playAfterImpact = Wave("AfterImpact", t);
		}

		static Animation[] Wave(string name, Transform parent)
		{
			var wave = new Animation[2];
			for (int i = 0; i < wave.Length; i++)
			{
				wave[i] = Kit.Add<Animation>(name + i, parent);
				wave[i].gameObject.SetActive(false);
			}
			return wave;
		}
	}
}
