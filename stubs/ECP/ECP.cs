// Stand-in for the ECP editor control panel plug-in: the panel's data objects, one per type, with every
// field at its default (every flag false) until a test sets it. The attributes only label the panel.
using System;
using System.Collections.Generic;

public abstract class ECPData<T> where T : ECPData<T>, new()
{
	public static T Get { get { return ECPDataStore.Get<T>(); } }
}

internal static class ECPDataStore
{
	static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
	internal static T Get<T>() where T : new()
	{
		object o;
		if (!instances.TryGetValue(typeof(T), out o)) instances[typeof(T)] = o = new T();
		return (T)o;
	}
	internal static void Reset() { instances.Clear(); }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Method)]
public class ECPRenameAttribute : Attribute { public readonly string name; public ECPRenameAttribute(string name) { this.name = name; } }

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
public class ECPHeaderAttribute : Attribute { public readonly string header; public ECPHeaderAttribute(string header) { this.header = header; } }

[AttributeUsage(AttributeTargets.Method)]
public class ECPMethodAttribute : Attribute { public readonly string label; public ECPMethodAttribute(string label) { this.label = label; } }

[AttributeUsage(AttributeTargets.Field)]
public class ECPToggleGroupAttribute : Attribute { public readonly int group; public ECPToggleGroupAttribute(int group) { this.group = group; } }

[AttributeUsage(AttributeTargets.Field)]
public class ECPRadioButtonAttribute : Attribute { public readonly int group; public ECPRadioButtonAttribute(int group) { this.group = group; } }
