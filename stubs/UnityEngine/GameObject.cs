// Stand-in for UnityEngine's GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true;
		internal bool isPrefab;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			AttachRaw(transform);
			EngineLoop.Register(this);
		}

		internal void AttachRaw(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelfRaw || t.gameObject.isPrefab) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			bool was = activeInHierarchy;
			activeSelfRaw = value;
			// (OnDisable already sees the object off, as the engine has it)
			if (was) EngineLoop.DeactivateTree(this);
			else if (activeInHierarchy) EngineLoop.ActivateTree(this);
		}

		// Host side: a prefab, kept out of the scene (no messages, not found) with its children; Instantiate makes live copies.
		public static GameObject CreatePrefab(string name, params Type[] components)
		{
			GameObject go = new GameObject(name, Array.IndexOf(components, typeof(RectTransform)) >= 0) { isPrefab = true };
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) go.AddComponent(t);
			return go;
		}

		/// <summary>
		/// A plain string compare, so an undefined tag just gives false here, where Unity reports
		/// that the tag is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(transform is RectTransform)) ReplaceTransform(new RectTransform());
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachRaw(c);
			if (activeInHierarchy) EngineLoop.Activate(c);
			return c;
		}

		void ReplaceTransform(Transform n)
		{
			Transform old = transform;
			old.CopyLocalTo(n);
			n.gameObject = this;
			components[components.IndexOf(old)] = n;
			transform = n;
			old.HandOver(n);
			old.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform c in t.children.ToArray()) Collect(c, includeInactive, list);
		}
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				foreach (GameObject go in EngineLoop.AllGameObjects())
					if (go.transform.parent == null && go.activeInHierarchy)
					{
						string p = name.TrimStart('/');
						int i = p.IndexOf('/');
						if (i < 0 ? go.name == p : go.name == p.Substring(0, i))
						{
							Transform t = i < 0 ? go.transform : go.transform.Find(p.Substring(i + 1));
							if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
						}
					}
				return null;
			}
			foreach (GameObject go in EngineLoop.AllGameObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
