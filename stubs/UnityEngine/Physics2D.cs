// Stand-in for UnityEngine's 2D physics (engine not available here): each fixed step bodies fall by gravity and move by their velocity, stopped box against box (pushed out first if already into one)
// by the solid colliders of other objects (no rotation, friction or bounce); trigger and collision messages go to the scripts; queries test the colliders' bounds.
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
		internal static readonly System.Collections.Generic.List<Collider2D> all = new System.Collections.Generic.List<Collider2D>();

		public Collider2D() { all.Add(this); }

		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public bool isTrigger { get; set; }

		// The body the collider moves with: the nearest Rigidbody2D on its object or above it.
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
				return null;
			}
		}

		// The boxes the solver and the triggers test: the bounds (an edge's segments one by one).
		internal virtual System.Collections.Generic.IEnumerable<Bounds> Boxes() { yield return bounds; }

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
		Vector2[] line = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		// The engine copies the points in and out.
		public Vector2[] points { get { return (Vector2[])line.Clone(); } set { line = (Vector2[])value.Clone(); } }
		internal override Rect LocalBox { get { return BoxOf(line); } }

		internal override System.Collections.Generic.IEnumerable<Bounds> Boxes()
		{
			Vector3 p = transform.position;
			for (int i = 1; i < line.Length; i++)
			{
				Vector2 a = line[i - 1] + offset, b = line[i] + offset;
				yield return new Bounds(new Vector3(p.x + (a.x + b.x) / 2f, p.y + (a.y + b.y) / 2f, p.z), new Vector3(System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y), 0f));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		// The engine's default fixed time step: a force acts for one step.
		const float FixedStep = 0.02f;
		static readonly System.Collections.Generic.List<Rigidbody2D> bodies = new System.Collections.Generic.List<Rigidbody2D>();

		public Rigidbody2D() { bodies.Add(this); }

		// The solver's step after FixedUpdate: a dynamic body gains gravity and moves axis by axis, each move cut where one of its
		// solid colliders would run into another's (that velocity then 0); a kinematic body just moves. Returns the contacts met.
		internal static System.Collections.Generic.List<(Collider2D, Collider2D, Vector2)> Simulate(float dt, System.Collections.Generic.List<Collider2D> colliders, System.Collections.Generic.Dictionary<Collider2D, Rigidbody2D> bodyOf, System.Collections.Generic.Dictionary<Collider2D, Bounds[]> boxes)
		{
			var contacts = new System.Collections.Generic.List<(Collider2D, Collider2D, Vector2)>();
			bodies.RemoveAll(b => b.destroyed);
			foreach (Rigidbody2D b in bodies.ToArray())
			{
				if (b.destroyed || b.bodyType == RigidbodyType2D.Static || !b.gameObject.activeInHierarchy) continue;
				Vector2 v = b.velocity;
				if (b.bodyType == RigidbodyType2D.Dynamic) v = (v + Physics2D.gravity * b.gravityScale * dt) * (1f / (1f + dt * b.drag));
				if ((b.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
				if ((b.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
				Collider2D[] own = b.bodyType == RigidbodyType2D.Dynamic ? colliders.FindAll(c => !c.isTrigger && bodyOf[c] == b).ToArray() : new Collider2D[0];
				Collider2D[] solids = own.Length == 0 ? own : colliders.FindAll(o => !o.isTrigger && bodyOf[o] != b && System.Array.Exists(own, c => Physics2D.Meet(c, o))).ToArray();
				// (a body already into a solid collider is first pushed out of it, as the engine separates them)
				foreach (Collider2D c in own)
					foreach (Collider2D o in solids)
						foreach (Bounds ob in boxes[o])
							if (Physics2D.Meet(c, o)) b.position = b.position + Out(c.bounds, ob);
				foreach (Collider2D c in own) boxes[c] = System.Linq.Enumerable.ToArray(c.Boxes());
				for (int axis = 0; axis < 2; axis++)
				{
					float d = (axis == 0 ? v.x : v.y) * dt;
					if (d == 0f) continue;
					Collider2D hitOwn = null, hit = null;
					Bounds hitBox = default(Bounds);
					foreach (Collider2D c in own)
						foreach (Collider2D o in solids)
						{
							if (!Physics2D.Meet(c, o)) continue;
							foreach (Bounds ob in boxes[o])
								foreach (Bounds cb in boxes[c])
								{
									float cut = Cut(cb, ob, axis, d);
									if (cut != d) { d = cut; hitOwn = c; hit = o; hitBox = ob; }
								}
						}
					b.position = b.position + (axis == 0 ? new Vector2(d, 0f) : new Vector2(0f, d));
					foreach (Collider2D c in own) boxes[c] = System.Linq.Enumerable.ToArray(c.Boxes());
					if (hit == null) continue;
					if (axis == 0) v.x = 0f;
					else v.y = 0f;
					Vector3 point = hitBox.ClosestPoint(hitOwn.bounds.center);
					contacts.Add((hitOwn, hit, new Vector2(point.x, point.y)));
				}
				b.velocity = v;
			}
			return contacts;
		}

		// The move d along the axis of box a, cut where it would run into box b (they must overlap across the axis, and a not be into b already).
		static float Cut(Bounds a, Bounds b, int axis, float d)
		{
			if (!Physics2D.Overlap(a, b, 1 - axis)) return d;
			float aLo = Physics2D.Lo(a, axis), aHi = Physics2D.Hi(a, axis), bLo = Physics2D.Lo(b, axis), bHi = Physics2D.Hi(b, axis);
			const float touch = 0.0001f;
			if (d > 0f && aHi <= bLo + touch && aHi + d > bLo) return Mathf.Max(0f, bLo - aHi);
			if (d < 0f && aLo >= bHi - touch && aLo + d < bHi) return Mathf.Min(0f, bHi - aLo);
			return d;
		}

		// The shortest move that takes box a out of box b (none if they only touch): along the axis they overlap least, away from b's centre (right or up when level).
		static Vector2 Out(Bounds a, Bounds b)
		{
			const float touch = 0.0001f;
			float[] push = new float[2];
			for (int axis = 0; axis < 2; axis++)
			{
				float up = Physics2D.Hi(b, axis) - Physics2D.Lo(a, axis), down = Physics2D.Hi(a, axis) - Physics2D.Lo(b, axis);
				if (up <= touch || down <= touch) return Vector2.zero;
				push[axis] = (axis == 0 ? a.center.x < b.center.x : a.center.y < b.center.y) ? -down : up;
			}
			return System.Math.Abs(push[0]) <= System.Math.Abs(push[1]) ? new Vector2(push[0], 0f) : new Vector2(0f, push[1]);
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

	// What the engine hands to OnCollision*2D: the other object and the contact points (made by the physics step).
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

		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static readonly System.Collections.Generic.HashSet<(Collider2D, Collider2D)> ignored = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();
		static System.Collections.Generic.HashSet<(Collider2D, Collider2D)> touching = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();
		static System.Collections.Generic.HashSet<(Collider2D, Collider2D)> triggered = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();

		public static bool autoSyncTransforms { get; set; }
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
			else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
		}

		// The project's layer collision matrix (set by the host as the project's settings hold it).
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignoredLayers[layer1, layer2] = ignoredLayers[layer2, layer1] = ignore; }

		internal static bool Meet(Collider2D a, Collider2D b) { return !ignoredLayers[a.gameObject.layer, b.gameObject.layer] && !ignored.Contains((a, b)); }
		internal static float Lo(Bounds b, int axis) { return axis == 0 ? b.center.x - b.extents.x : b.center.y - b.extents.y; }
		internal static float Hi(Bounds b, int axis) { return axis == 0 ? b.center.x + b.extents.x : b.center.y + b.extents.y; }
		internal static bool Overlap(Bounds a, Bounds b, int axis) { return Lo(a, axis) < Hi(b, axis) && Lo(b, axis) < Hi(a, axis); }

		static bool Touch(Collider2D a, Collider2D b)
		{
			const float touch = 0.001f;
			foreach (Bounds ab in a.Boxes())
				foreach (Bounds bb in b.Boxes())
					if (Lo(ab, 0) <= Hi(bb, 0) + touch && Lo(bb, 0) <= Hi(ab, 0) + touch && Lo(ab, 1) <= Hi(bb, 1) + touch && Lo(bb, 1) <= Hi(ab, 1) + touch) return true;
			return false;
		}

		// One fixed step of the engine's physics: the bodies move, new contacts send OnCollisionEnter2D, and each pair of
		// overlapping colliders (one a trigger, one moving with a body) sends OnTriggerEnter2D, OnTriggerStay2D, then OnTriggerExit2D.
		internal static void Simulate(float dt)
		{
			Collider2D.all.RemoveAll(c => c.destroyed);
			System.Collections.Generic.List<Collider2D> live = Collider2D.all.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
			var bodyOf = new System.Collections.Generic.Dictionary<Collider2D, Rigidbody2D>();
			var boxes = new System.Collections.Generic.Dictionary<Collider2D, Bounds[]>();
			foreach (Collider2D c in live)
			{
				bodyOf[c] = c.Body;
				boxes[c] = System.Linq.Enumerable.ToArray(c.Boxes());
			}
			var contacts = Rigidbody2D.Simulate(dt, live, bodyOf, boxes);
			var nowTouching = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();
			foreach (var (a, b, point) in contacts)
				if (nowTouching.Add((a, b)) && !touching.Contains((a, b)))
				{
					Message(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject, new ContactPoint2D(point)));
					Message(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject, new ContactPoint2D(point)));
				}
			// (a pair stays in contact, sending no new OnCollisionEnter2D, while their boxes still touch)
			foreach (var (a, b) in touching)
				if (!a.destroyed && !b.destroyed && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && Touch(a, b)) nowTouching.Add((a, b));
			touching = nowTouching;

			live = live.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
			foreach (Collider2D c in live) if (bodyOf[c] != null) boxes[c] = System.Linq.Enumerable.ToArray(c.Boxes());
			var nowTriggered = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
			{
				Collider2D a = live[i];
				if (bodyOf[a] == null) continue;
				for (int j = 0; j < live.Count; j++)
				{
					Collider2D b = live[j];
					if (!(a.isTrigger || b.isTrigger) || bodyOf[b] == bodyOf[a] || bodyOf[b] != null && j < i || !Meet(a, b)) continue;
					bool overlap = false;
					foreach (Bounds ab in boxes[a])
						foreach (Bounds bb in boxes[b]) overlap |= Overlap(ab, bb, 0) && Overlap(ab, bb, 1);
					if (overlap) nowTriggered.Add((a, b));
				}
			}
			foreach (var (a, b) in nowTriggered)
			{
				string message = triggered.Contains((a, b)) || triggered.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Message(a.gameObject, message, b);
				Message(b.gameObject, message, a);
			}
			foreach (var (a, b) in triggered)
				if (!nowTriggered.Contains((a, b)) && !nowTriggered.Contains((b, a)) && !a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					Message(a.gameObject, "OnTriggerExit2D", b);
					Message(b.gameObject, "OnTriggerExit2D", a);
				}
			triggered = nowTriggered;
			ParticleSystem.Reach(live);
		}

		// Whether the segment from a to b meets one of the collider's boxes, and where it first does.
		internal static bool Along(Collider2D c, Vector2 a, Vector2 b, out Vector2 at)
		{
			at = a;
			foreach (Bounds box in c.Boxes())
			{
				float enter = Enter(box, a, b - a, 1f);
				if (enter < 0f) continue;
				at = a + (b - a) * enter;
				return true;
			}
			return false;
		}

		// How far along d (in lengths of d, up to length) a ray from o first meets the box (0 if it starts inside); -1 if it misses.
		static float Enter(Bounds box, Vector2 o, Vector2 d, float length)
		{
			float enter = 0f, exit = length;
			for (int axis = 0; axis < 2 && enter <= exit; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				if (da == 0f)
				{
					if (oa < Lo(box, axis) || oa > Hi(box, axis)) exit = -1f;
					continue;
				}
				float t1 = (Lo(box, axis) - oa) / da, t2 = (Hi(box, axis) - oa) / da;
				enter = Mathf.Max(enter, Mathf.Min(t1, t2));
				exit = Mathf.Min(exit, Mathf.Max(t1, t2));
			}
			return enter <= exit ? enter : -1f;
		}

		// The engine's message to every script on the object (enabled or not), with its argument if the method takes one.
		internal static void Message(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour script) || c.destroyed) continue;
				for (System.Type t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					System.Reflection.MethodInfo m = t.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
					if (m == null) continue;
					try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { arg }); }
					catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
					break;
				}
			}
		}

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
				float enter = Enter(col.bounds, origin, dir, distance);
				if (enter >= 0f) hits.Add(enter);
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
