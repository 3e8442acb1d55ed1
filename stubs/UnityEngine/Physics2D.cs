// Stand-in for UnityEngine's 2D physics (engine not available here): colliders and bodies hold their values; bodies move by their velocity (no gravity or contacts) and queries find nothing.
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

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers) { return 0; }
		public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers) { return 0; }
		public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers) { return 0; }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return 0; }
		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers) { return 0; }
	}
}
