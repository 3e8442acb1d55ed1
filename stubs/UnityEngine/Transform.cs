// Stand-in for UnityEngine's Transform: hierarchy and 2D-minded placement (translation, scale, rotation about z) (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = new Vector3(0f, 0f, 0f);
		Vector3 localEuler = new Vector3(0f, 0f, 0f);
		Vector3 scale = new Vector3(1f, 1f, 1f);

		public bool hasChanged { get; set; } = true;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, euler = eulerAngles, lossy = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays)
			{
				position = pos;
				eulerAngles = euler;
				Vector3 ps = parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
				localScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
			}
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive && !isActive) EngineLoop.DeactivateTree(gameObject);
			else if (!wasActive && isActive) EngineLoop.ActivateTree(gameObject);
		}

		// Re-links without touching local values or activation.
		internal void SetParentRaw(Transform parent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			hasChanged = true;
		}

		internal void CopyLocalTo(Transform other)
		{
			other.localPos = localPos;
			other.localEuler = localEuler;
			other.scale = scale;
			CopyRectTo(other);
		}

		internal virtual void CopyRectTo(Transform other) { }

		// Gives parent and children to a transform that replaces this one on its object.
		internal void HandOver(Transform n)
		{
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = n;
			n.parentTransform = parentTransform;
			n.children.AddRange(children);
			foreach (Transform c in children) c.parentTransform = n;
			children.Clear();
			parentTransform = null;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Root objects always report 0 and ignore reordering here, while Unity orders them among
		/// the scene's roots.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (parentTransform == null) return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; hasChanged = true; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEulerAngles = value.eulerAngles; } }
		public Vector3 localScale { get { return scale; } set { scale = value; hasChanged = true; } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentTransform != null ? parentTransform.lossyScale : new Vector3(1f, 1f, 1f);
				return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 p = parentTransform != null ? parentTransform.eulerAngles : new Vector3(0f, 0f, 0f);
				// Parent and local angles are summed per axis, which matches Unity only when
				// rotations are about z alone.
				return new Vector3(Wrap(p.x + localEuler.x), Wrap(p.y + localEuler.y), Wrap(p.z + localEuler.z));
			}
			set
			{
				Vector3 p = parentTransform != null ? parentTransform.eulerAngles : new Vector3(0f, 0f, 0f);
				localEulerAngles = new Vector3(Wrap(value.x - p.x), Wrap(value.y - p.y), Wrap(value.z - p.z));
			}
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public Vector3 position
		{
			get { return parentTransform != null ? parentTransform.TransformPoint(localPos) : localPos; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Vector3 right { get { return Direction(1f, 0f); } }
		public Vector3 up { get { return Direction(0f, 1f); } }

		Vector3 Direction(float x, float y)
		{
			double a = eulerAngles.z * Math.PI / 180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Vector3(c * x - s * y, s * x + c * y, 0f);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			// Only the z angle rotates points here, while Unity applies the full 3D rotation, so x
			// or y angles do not move children's world positions.
			Vector3 q = Rotate(new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z), localEuler.z);
			q = new Vector3(q.x + localPos.x, q.y + localPos.y, q.z + localPos.z);
			return parentTransform != null ? parentTransform.TransformPoint(q) : q;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
			q = Rotate(new Vector3(q.x - localPos.x, q.y - localPos.y, q.z - localPos.z), -localEuler.z);
			return new Vector3(Div(q.x, scale.x), Div(q.y, scale.y), Div(q.z, scale.z));
		}

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			if (degrees == 0f) return v;
			double a = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static float Wrap(float d) { d %= 360f; return d < 0f ? d + 360f : d; }
	}
}
