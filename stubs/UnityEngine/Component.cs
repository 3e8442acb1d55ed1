// Stand-in for UnityEngine's Component (engine not available here).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		// Lifecycle state, kept here so that Instantiate (which copies fields below Component) leaves it alone.
		internal bool awoken, started, enabledState;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner?.transform; } }
		public override string name { get { return owner?.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return owner.GetComponentInParent<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && !destroyed && gameObject.activeInHierarchy)
				{
					if (value) EngineLoop.Enable(this);
					else EngineLoop.Disable(this);
				}
			}
		}

		public bool isActiveAndEnabled { get { return enabledState; } }
	}
}
