// Stand-in for NGUI's EventDelegate: a callback, or a target behaviour and the name of its method.
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	internal Callback call;
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(Callback call) { this.call = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	// Runs the callback or the target's parameterless method (public or not); true if something ran.
	public bool Execute()
	{
		if (call != null) { call(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		var m = EngineLoop.FindMethod(target.GetType(), methodName);
		if (m == null) return false;
		m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		return true;
	}
}
