// Stand-in for the engine's player loop: the lifecycle messages, coroutines, Invoke timers and deferred Destroy, stepped by the host (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// The project's script execution order: each script type in the order it first woke, which no later load changes.
		static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
		// While Reset destroys everything, the lists are cleared at its end rather than one object at a time.
		static bool resetting;

		// One frame in the engine's order.
		public static void Frame(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();
			RunStarts();
			while (Time.NextFixedStep())
			{
				foreach (MonoBehaviour b in Running()) if (IsRunning(b)) Send(b, "FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				RunStarts();
			}
			Time.EndFixedSteps();
			foreach (MonoBehaviour b in Running()) if (IsRunning(b)) Send(b, "Update");
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (Coroutine c in b.coroutines.ToArray()) if (c.Ready) c.Step();
			RunInvokes();
			ParticleSystem.Simulate(Time.deltaTime);
			foreach (MonoBehaviour b in Running()) if (IsRunning(b)) Send(b, "LateUpdate");
			Renderer.Render();
			// Each key or mouse button pressed this frame comes to every OnGUI as Event.current (joystick buttons are no GUI events).
			foreach (KeyCode key in Input.PressedThisFrame())
			{
				if (key >= KeyCode.JoystickButton0) continue;
				Event.current = key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 ? new Event { type = EventType.MouseDown, button = key - KeyCode.Mouse0 } : new Event { type = EventType.KeyDown, keyCode = key };
				foreach (MonoBehaviour b in behaviours.ToArray()) if (IsRunning(b)) Send(b, "OnGUI");
			}
			Event.current = null;
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (Coroutine c in b.coroutines.ToArray()) if (c.endOfFrame && !c.done) c.Step();
			FlushDestroys();
		}

		// The player closes the game: OnApplicationQuit to every script.
		public static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) Send(b, "OnApplicationQuit");
		}

		// Destroys every object and resets Time and Input (for tests).
		public static void Reset()
		{
			resetting = true;
			foreach (GameObject go in gameObjects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			resetting = false;
			gameObjects.Clear();
			behaviours.Clear();
			executionOrder.Clear();
			pendingDestroy.Clear();
			Time.Reset();
			Input.Reset();
			Event.current = null;
			Application.QuitRequested = false;
			Application.ResetLogHandlers();
			Networking.UnityWebRequest.Sent.Clear();
		}

		static bool IsRunning(MonoBehaviour b) { return b.started && b.enabledState && !b.destroyed; }

		// The scripts running as a pass begins, in the execution order of their types: one switched on during the pass waits for the next frame.
		static MonoBehaviour[] Running() { return behaviours.FindAll(IsRunning).OrderBy(b => executionOrder[b.GetType()]).ToArray(); }

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.started && b.enabledState && !b.destroyed)
					{
						b.started = true;
						any = true;
						Send(b, "Start");
					}
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (MonoBehaviour.InvokeTimer t in b.invokes.ToArray())
				{
					if (b.destroyed || Time.time < t.due || !b.invokes.Contains(t)) continue;
					if (t.repeat > 0f) t.due += t.repeat;
					else b.invokes.Remove(t);
					Send(b, t.method);
				}
		}

		internal static void Register(GameObject go) { gameObjects.Add(go); }
		internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.ToArray(); }
		internal static IEnumerable<Component> AllComponents()
		{
			foreach (GameObject go in gameObjects.ToArray())
				foreach (Component c in go.components.ToArray()) if (!c.destroyed) yield return c;
		}

		// Awake (once) and OnEnable, for a component on an object active in the hierarchy.
		internal static void Activate(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb)
				{
					behaviours.Add(mb);
					if (!executionOrder.ContainsKey(mb.GetType())) executionOrder[mb.GetType()] = executionOrder.Count;
					Send(mb, "Awake");
				}
			}
			if (c is Behaviour b && b.enabled && !b.enabledState && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
			// (a particle system set to play on awake starts as its object comes active)
			if (c is ParticleSystem ps && ps.main.playOnAwake && ps.gameObject.activeInHierarchy) ps.Play(false);
		}

		internal static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Activate(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf && go.activeInHierarchy) ActivateTree(child.gameObject);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b && b.enabledState) Disable(b);
				if (c is MonoBehaviour mb) foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
				// (a particle system switched off loses its particles; a body leaves the simulation and comes back still)
				if (c is ParticleSystem ps) ps.Clear();
				if (c is Rigidbody2D body) body.velocity = Vector2.zero;
			}
		}

		internal static void Enable(Behaviour b)
		{
			b.enabledState = true;
			if (b is MonoBehaviour mb) Send(mb, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			b.enabledState = false;
			if (b is MonoBehaviour mb) Send(mb, "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) if (o) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				DestroyTree(go);
				if (!resetting) gameObjects.RemoveAll(g => g.destroyed);
				go.transform.SetParentRaw(null);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabledState) Disable(b);
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
				mb.invokes.Clear();
				if (mb.awoken) Send(mb, "OnDestroy");
				if (!resetting) behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// Calls a message method by name (any access, declared on the script or a base class); errors are logged as the engine does.
		internal static void Send(MonoBehaviour target, string message)
		{
			MethodInfo m = Lookup(target.GetType(), message);
			if (m == null) return;
			try { if (m.Invoke(target, null) is System.Collections.IEnumerator routine) target.StartCoroutine(routine); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		static MethodInfo Lookup(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null) break;
			}
			methods[(type, name)] = found;
			return found;
		}
	}
}
