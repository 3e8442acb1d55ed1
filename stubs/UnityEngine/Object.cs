// Stand-in for UnityEngine's Object (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId;
		int instanceId = --nextInstanceId;
		internal bool destroyed;

		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }

		/// <summary>
		/// Only components on active objects are looked through here, so asking for GameObject
		/// finds nothing, while Unity also returns active GameObjects; FindObjectsOfType below does
		/// the same.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineLoop.AllComponents())
				if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component c in EngineLoop.AllComponents())
				if (c is T t && c.gameObject.activeInHierarchy) found.Add(t);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return (T)(Object)Clone(go, parent, false, default, default);
			if (original is Component comp) return (T)(Object)CloneComponentOf(comp, parent, false, default, default);
			return (T)CloneAsset(original);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return (T)(Object)Clone(go, parent, true, position, rotation);
			if (original is Component comp) return (T)(Object)CloneComponentOf(comp, parent, true, position, rotation);
			return (T)CloneAsset(original);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }

		static Component CloneComponentOf(Component comp, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Clone(comp.gameObject, parent, place, position, rotation, out Dictionary<object, object> map);
			return (Component)map[comp];
		}

		static GameObject Clone(GameObject original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			return Clone(original, parent, place, position, rotation, out _);
		}

		// Copies the whole tree inactive first, then wires fields (remapping references inside the tree), then activates.
		static GameObject Clone(GameObject original, Transform parent, bool place, Vector3 position, Quaternion rotation, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairsFrom = new List<Component>();
			GameObject copy = CopyTree(original, map, pairsFrom);
			copy.name = original.name + "(Clone)";
			foreach (Component from in pairsFrom)
			{
				if (from is Transform) continue;
				CopyFields(from, map[from], map);
			}
			Transform t = copy.transform;
			t.SetParentRaw(parent);
			if (place) { t.position = position; t.rotation = rotation; }
			if (copy.activeInHierarchy) EngineLoop.ActivateTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> from)
		{
			GameObject dst = new GameObject(src.name, src.transform is RectTransform);
			dst.activeSelfRaw = src.activeSelfRaw;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			src.transform.CopyLocalTo(dst.transform);
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				dst.AttachRaw(n);
				map[c] = n;
				from.Add(c);
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map, from);
				cc.transform.SetParentRaw(dst.transform);
			}
			return dst;
		}

		static readonly BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Every instance field that a script class declares is copied here, private and
			// NonSerialized ones included. Unity copies only serialized fields, which are public
			// fields or ones marked SerializeField, and leaves the rest as the new instance's
			// constructor sets them.
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceFields))
				{
					object v = CopyValue(f.GetValue(from), map);
					if (v != Keep) f.SetValue(to, v);
				}
		}

		static readonly object Keep = new object();

		// As the engine serializes: engine objects remapped into the copy (or shared), arrays, lists and serializable
		// classes copied, an event's scene calls kept, plain values as they are; other references (dictionaries ...) keep the new instance's own.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is string || v.GetType().IsValueType && !IsSerializableClass(v.GetType())) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a && a.Rank == 1)
			{
				if (!NeedsDeepCopy(a.GetType().GetElementType())) return a.Clone();
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyElement(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(CopyElement(e, map));
				return n;
			}
			Type vt = v.GetType();
			if (v is Events.UnityEventBase unityEvent)
			{
				Events.UnityEventBase n = (Events.UnityEventBase)Activator.CreateInstance(vt);
				foreach (var (target, method) in unityEvent.persistentCalls) n.persistentCalls.Add(((Object)CopyElement(target, map), method));
				return n;
			}
			if (IsSerializableClass(vt))
			{
				object n = vt.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(InstanceFields)) f.SetValue(n, CopyElement(f.GetValue(v), map));
				return n;
			}
			return vt.IsValueType ? v : Keep;
		}

		static object CopyElement(object e, Dictionary<object, object> map)
		{
			object c = CopyValue(e, map);
			return c == Keep ? e : c;
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(int).Assembly && t.Assembly != typeof(Object).Assembly;
		}

		static bool NeedsDeepCopy(Type e)
		{
			return !(e.IsPrimitive || e.IsEnum || e == typeof(string)) && !(e.IsValueType && e.Assembly == typeof(Object).Assembly);
		}

		/// <summary>
		/// A shallow copy in which only array fields are cloned, one level deep, so lists and other
		/// class fields stay shared with the original; Unity's Instantiate gives the copy its own
		/// serialized lists and classes.
		/// </summary>
		static Object CloneAsset(Object original)
		{
			Object copy = (Object)original.MemberwiseClone();
			copy.instanceId = --nextInstanceId;
			copy.name = original.name + "(Clone)";
			for (Type t = copy.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceFields))
					if (f.GetValue(copy) is Array a) f.SetValue(copy, a.Clone());
			return copy;
		}
	}
}
