// Replacement for NGUI: EventDelegate, a callback given as a delegate or as (target, method name).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot = false;

	[NonSerialized] Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public EventDelegate(Callback call) { mCallback = call; target = call.Target as MonoBehaviour; methodName = call.Method.Name; }

	public void Execute()
	{
		if (mCallback != null) { mCallback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			// Only a method with no parameters is found, while NGUI's EventDelegate can also call
			// methods that take parameters through its parameter list.
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
		}
	}

	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.mCallback != null && d.mCallback.Equals(callback)) return;
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
	}

	// Runs every delegate in order; one-shot ones are removed after running. Callbacks may change the list.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate d = list[i];
			if (d != null) d.Execute();
			if (i < list.Count && list[i] == d && d != null && d.oneShot) list.RemoveAt(i);
			else ++i;
		}
	}
}
