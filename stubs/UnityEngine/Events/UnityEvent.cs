// Stand-in for UnityEngine.Events' UnityAction and UnityEvent, and the editor's UnityEventTools that puts a scene's calls on an
// event (engine not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
		// The calls the scene file keeps (a method of one of its objects, no argument), run before the listeners added at run time;
		// an object copied by Instantiate calls the copy's.
		internal readonly List<(Object target, MethodInfo method)> persistentCalls = new List<(Object, MethodInfo)>();

		protected void InvokePersistent()
		{
			foreach (var (target, method) in persistentCalls.ToArray()) if (target) ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method))();
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			InvokePersistent();
			foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent();
			foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
		}
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		// The scene's call of a script's method with no argument (the call's target must be an engine object).
		public static void AddVoidPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.persistentCalls.Add(((UnityEngine.Object)call.Target, call.Method));
		}
	}
}
