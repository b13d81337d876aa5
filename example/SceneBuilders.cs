// Registers every scene builder: each static class in Example.Scenes with a Name and a Build().
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class SceneBuilders
	{
		public static void RegisterAll()
		{
			foreach (var type in typeof(SceneBuilders).Assembly.GetTypes().Where(t => t.Namespace == "Example.Scenes" && t.IsAbstract && t.IsSealed))
			{
				var build = type.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
				var names = type.GetField("Names", BindingFlags.Public | BindingFlags.Static);
				if (build == null || names == null) continue;
				foreach (string name in (string[])names.GetValue(null)) Host.Register(name, (Action)Delegate.CreateDelegate(typeof(Action), build));
			}
		}
	}
}
