// Stand-in for UnityEngine's 2D physics (engine not available here): colliders and bodies hold their values; bodies move by their velocity (no gravity or contacts) and queries test the colliders' bounds.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2,
	}

	[System.Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezePosition = 3,
		FreezeRotation = 4,
		FreezeAll = 7,
	}

	public class PhysicsMaterial2D : Object
	{
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		// The shape's local box (centre and size) before the offset.
		internal virtual Rect LocalBox { get { return new Rect(0f, 0f, 0f, 0f); } }

		public Bounds bounds
		{
			get
			{
				Vector3 scale = new Vector3(1f, 1f, 1f);
				for (Transform t = transform; t != null; t = t.parent)
					scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
				Rect box = LocalBox;
				Vector3 p = transform.position;
				Vector3 centre = new Vector3(p.x + (offset.x + box.x) * scale.x, p.y + (offset.y + box.y) * scale.y, p.z);
				return new Bounds(centre, new Vector3(System.Math.Abs(box.width * scale.x), System.Math.Abs(box.height * scale.y), 0f));
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return b.Contains(new Vector3(point.x, point.y, b.center.z));
		}

		internal static Rect BoxOf(Vector2[] points)
		{
			if (points == null || points.Length == 0) return new Rect(0f, 0f, 0f, 0f);
			Vector2 min = points[0], max = points[0];
			foreach (Vector2 v in points)
			{
				min = new Vector2(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y));
				max = new Vector2(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y));
			}
			return new Rect((min.x + max.x) / 2f, (min.y + max.y) / 2f, max.x - min.x, max.y - min.y);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		internal override Rect LocalBox { get { return new Rect(0f, 0f, size.x, size.y); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Rect LocalBox { get { return new Rect(0f, 0f, radius * 2f, radius * 2f); } }
	}

	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
		internal override Rect LocalBox { get { return new Rect(0f, 0f, size.x, size.y); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];
		internal override Rect LocalBox { get { return BoxOf(points); } }
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		internal override Rect LocalBox { get { return BoxOf(points); } }
	}

	public class Rigidbody2D : Component
	{
		// The engine's default fixed time step: a force acts for one step.
		const float FixedStep = 0.02f;
		static readonly System.Collections.Generic.List<Rigidbody2D> bodies = new System.Collections.Generic.List<Rigidbody2D>();

		public Rigidbody2D() { bodies.Add(this); }

		// The solver's step after FixedUpdate: a body in the scene moves by its velocity (no gravity, no contacts).
		internal static void Simulate(float dt)
		{
			bodies.RemoveAll(b => b.destroyed);
			foreach (Rigidbody2D b in bodies.ToArray())
			{
				if (b.bodyType == RigidbodyType2D.Static || !b.gameObject.activeInHierarchy) continue;
				Vector2 v = b.velocity;
				if ((b.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
				if ((b.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
				if (v != Vector2.zero) b.position = b.position + v * dt;
			}
		}

		public Vector2 velocity { get; set; }
		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
		public RigidbodyConstraints2D constraints { get; set; }
		public float drag { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public PhysicsMaterial2D sharedMaterial { get; set; }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force)
		{
			if (bodyType == RigidbodyType2D.Dynamic && mass > 0f) velocity = velocity + force / mass * FixedStep;
		}

		public void AddRelativeForce(Vector2 relativeForce) { AddForce(transform.rotation * (Vector3)relativeForce); }
	}

	public struct ContactPoint2D
	{
		public ContactPoint2D(Vector2 point) { this.point = point; }

		public Vector2 point { get; }
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
	}

	// What the engine hands to OnCollision*2D: the other object and the contact points (made by the host or a test).
	public class Collision2D
	{
		readonly ContactPoint2D[] contacts;

		public Collision2D(GameObject gameObject, params ContactPoint2D[] contacts)
		{
			this.gameObject = gameObject;
			this.contacts = contacts;
		}

		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint2D GetContact(int index) { return contacts[index]; }
	}

	public static class Physics2D
	{
		const int DefaultRaycastLayers = -5;

		public static bool autoSyncTransforms { get; set; }

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) { }

		// The active, enabled colliders on the mask's layers (triggers included, as the engine's default settings query them).
		static System.Collections.Generic.IEnumerable<Collider2D> Colliders(int layerMask)
		{
			foreach (Component c in EngineLoop.AllComponents())
				if (c is Collider2D col && col.enabled && col.gameObject.activeInHierarchy && ((1 << col.gameObject.layer) & layerMask) != 0) yield return col;
		}

		static int Fill(Collider2D[] results, int layerMask, System.Func<Bounds, bool> overlaps)
		{
			int n = 0;
			foreach (Collider2D col in Colliders(layerMask))
			{
				if (n == results.Length) break;
				if (overlaps(col.bounds)) results[n++] = col;
			}
			return n;
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return Fill(results, layerMask, b =>
			{
				Vector3 c = b.ClosestPoint(new Vector3(point.x, point.y, b.center.z));
				return Vector2.Distance(new Vector2(c.x, c.y), point) < radius;
			});
		}

		public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return OverlapBoxNonAlloc((pointA + pointB) / 2f, new Vector2(System.Math.Abs(pointB.x - pointA.x), System.Math.Abs(pointB.y - pointA.y)), 0f, results, layerMask);
		}

		// The box turned by angle (degrees) against each collider's bounds: they overlap unless one of the four edge axes separates them.
		public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			float rad = angle * Mathf.Deg2Rad;
			Vector2 u = new Vector2((float)System.Math.Cos(rad), (float)System.Math.Sin(rad)), v = new Vector2(-u.y, u.x);
			Vector2[] axes = { new Vector2(1f, 0f), new Vector2(0f, 1f), u, v };
			return Fill(results, layerMask, b =>
			{
				Vector2 d = new Vector2(b.center.x - point.x, b.center.y - point.y);
				foreach (Vector2 n in axes)
				{
					float reach = size.x / 2f * System.Math.Abs(u.x * n.x + u.y * n.y) + size.y / 2f * System.Math.Abs(v.x * n.x + v.y * n.y) + b.extents.x * System.Math.Abs(n.x) + b.extents.y * System.Math.Abs(n.y);
					if (System.Math.Abs(d.x * n.x + d.y * n.y) >= reach) return false;
				}
				return true;
			});
		}

		// Where the ray first meets each collider's bounds (at the origin if it starts inside), nearest first.
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 dir = direction.normalized;
			System.Collections.Generic.List<float> hits = new System.Collections.Generic.List<float>();
			foreach (Collider2D col in Colliders(layerMask))
			{
				Bounds b = col.bounds;
				float enter = 0f, exit = distance;
				for (int i = 0; i < 2 && enter <= exit; i++)
				{
					float o = i == 0 ? origin.x : origin.y, d = i == 0 ? dir.x : dir.y, c = i == 0 ? b.center.x : b.center.y, e = i == 0 ? b.extents.x : b.extents.y;
					if (d == 0f)
					{
						if (System.Math.Abs(o - c) > e) exit = -1f;
						continue;
					}
					float t1 = (c - e - o) / d, t2 = (c + e - o) / d;
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (enter <= exit) hits.Add(enter);
			}
			hits.Sort();
			int n = System.Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = new RaycastHit2D { point = origin + dir * hits[i] };
			return n;
		}

		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return RaycastNonAlloc(start, end - start, results, (end - start).magnitude, layerMask);
		}
	}
}
