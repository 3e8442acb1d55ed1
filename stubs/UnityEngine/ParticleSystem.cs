// Stand-in for UnityEngine's ParticleSystem and its modules (engine not available here): no particles are simulated; the values set read back, a system set to play on awake plays as its object comes active, and a playing
// system with its collision or trigger module on reaches the colliders along its direction (startSpeed x startLifetime) as its particles would.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemGradientMode
	{
		Color = 0,
		Gradient = 1,
		TwoColors = 2,
		TwoGradients = 3,
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1,
	}

	public enum ParticleSystemTriggerEventType
	{
		Inside = 0,
		Outside = 1,
		Enter = 2,
		Exit = 3,
	}

	public class ParticleSystem : Component
	{
		static readonly List<ParticleSystem> all = new List<ParticleSystem>();

		public ParticleSystem() { all.Add(this); }

		bool playing, paused;
		bool collisionOn, triggerOn;
		int collisionMask = -1;
		// The particles let out before a stop live on until then.
		float fadingUntil;
		internal bool triggerInside, triggerEntered;
		internal Vector2 triggerAt;
		MinMaxCurve mainStartSpeed = 5f;
		bool mainLoop = true, mainPlayOnAwake = true;
		float mainSimulationSpeed = 1f;
		MinMaxGradient mainStartColor = new MinMaxGradient(Color.white);
		MinMaxCurve mainStartLifetime = 5f, mainStartRotation = 0f, emissionRateOverDistance = 0f;
		MinMaxGradient colorOverLifetimeColor = new MinMaxGradient(Color.white);
		float inheritVelocityCurveMultiplier = 1f;
		readonly List<Component> triggerColliders = new List<Component>();

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
		public InheritVelocityModule inheritVelocity { get { return new InheritVelocityModule(this); } }
		public TriggerModule trigger { get { return new TriggerModule(this); } }
		public CollisionModule collision { get { return new CollisionModule(this); } }

		public bool isPlaying { get { return playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, ps => { ps.playing = true; ps.paused = false; }); }
		public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { Each(withChildren, ps => { ps.playing = false; ps.paused = false; ps.fadingUntil = stopBehavior == ParticleSystemStopBehavior.StopEmitting ? Time.time + ps.mainStartLifetime.constant : 0f; }); }
		public void Pause(bool withChildren = true) { Each(withChildren, ps => { if (ps.playing) { ps.playing = false; ps.paused = true; } }); }

		// No particles live here, so a system is alive only while it plays or is paused.
		public bool IsAlive(bool withChildren = true)
		{
			bool alive = false;
			Each(withChildren, ps => alive |= ps.playing || ps.paused);
			return alive;
		}

		public int GetParticles(Particle[] particles) { return 0; }

		static bool Under(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (t == root) return true;
			return false;
		}

		// Each fixed step: the colliders the particles reach, along the system's direction within startSpeed x startLifetime. The
		// collision module sends OnParticleCollision to both (solid colliders), the trigger module OnParticleTrigger while its colliders are reached.
		internal static void Reach(List<Collider2D> colliders)
		{
			all.RemoveAll(ps => ps.destroyed);
			foreach (ParticleSystem ps in all.ToArray())
			{
				bool wasInside = ps.triggerInside;
				ps.triggerInside = ps.triggerEntered = false;
				if (!(ps.playing || Time.time < ps.fadingUntil) || !(ps.collisionOn || ps.triggerOn) || !ps.gameObject.activeInHierarchy) continue;
				Vector3 forward = ps.transform.rotation * new Vector3(0f, 0f, 1f);
				Vector2 from = ps.transform.position, dir = new Vector2(forward.x, forward.y);
				if (dir.magnitude < 0.01f) continue;
				Vector2 to = from + dir.normalized * ps.mainStartSpeed.constant * ps.mainStartLifetime.constant;
				// (the particles spread a quarter block either side of the line)
				Vector2 spread = new Vector2(-dir.normalized.y, dir.normalized.x) * 0.25f;
				foreach (Collider2D c in colliders)
				{
					Vector2 at = from;
					if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || Under(c.transform, ps.transform)) continue;
					if (!Physics2D.Along(c, from, to, out at) && !Physics2D.Along(c, from + spread, to + spread, out at) && !Physics2D.Along(c, from - spread, to - spread, out at)) continue;
					if (ps.collisionOn && !c.isTrigger && (ps.collisionMask & (1 << c.gameObject.layer)) != 0)
					{
						Physics2D.Message(ps.gameObject, "OnParticleCollision", c.gameObject);
						Physics2D.Message(c.gameObject, "OnParticleCollision", ps.gameObject);
					}
					if (ps.triggerOn && ps.triggerColliders.Contains(c))
					{
						ps.triggerInside = true;
						ps.triggerEntered |= !wasInside;
						ps.triggerAt = at;
					}
				}
				if (ps.triggerInside) Physics2D.Message(ps.gameObject, "OnParticleTrigger", null);
			}
		}

		void Each(bool withChildren, System.Action<ParticleSystem> action)
		{
			action(this);
			if (withChildren) EachChild(transform, action);
		}

		static void EachChild(Transform parent, System.Action<ParticleSystem> action)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				ParticleSystem ps = child.GetComponent<ParticleSystem>();
				if (ps != null) action(ps);
				EachChild(child, action);
			}
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }

			public bool loop { get { return ps.mainLoop; } set { ps.mainLoop = value; } }
			public bool playOnAwake { get { return ps.mainPlayOnAwake; } set { ps.mainPlayOnAwake = value; } }
			public float simulationSpeed { get { return ps.mainSimulationSpeed; } set { ps.mainSimulationSpeed = value; } }
			public MinMaxGradient startColor { get { return ps.mainStartColor; } set { ps.mainStartColor = value; } }
			public MinMaxCurve startLifetime { get { return ps.mainStartLifetime; } set { ps.mainStartLifetime = value; } }
			public MinMaxCurve startSpeed { get { return ps.mainStartSpeed; } set { ps.mainStartSpeed = value; } }
			public MinMaxCurve startRotation { get { return ps.mainStartRotation; } set { ps.mainStartRotation = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }

			public MinMaxCurve rateOverDistance { get { return ps.emissionRateOverDistance; } set { ps.emissionRateOverDistance = value; } }
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem ps;
			internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }

			public MinMaxGradient color { get { return ps.colorOverLifetimeColor; } set { ps.colorOverLifetimeColor = value; } }
		}

		public struct InheritVelocityModule
		{
			readonly ParticleSystem ps;
			internal InheritVelocityModule(ParticleSystem ps) { this.ps = ps; }

			public float curveMultiplier { get { return ps.inheritVelocityCurveMultiplier; } set { ps.inheritVelocityCurveMultiplier = value; } }
		}

		public struct TriggerModule
		{
			readonly ParticleSystem ps;
			internal TriggerModule(ParticleSystem ps) { this.ps = ps; }

			public bool enabled { get { return ps.triggerOn; } set { ps.triggerOn = value; } }

			public void SetCollider(int index, Component collider)
			{
				while (ps.triggerColliders.Count <= index) ps.triggerColliders.Add(null);
				ps.triggerColliders[index] = collider;
			}
		}

		public struct CollisionModule
		{
			readonly ParticleSystem ps;
			internal CollisionModule(ParticleSystem ps) { this.ps = ps; }

			public bool enabled { get { return ps.collisionOn; } set { ps.collisionOn = value; } }
			public int collidesWith { get { return ps.collisionMask; } set { ps.collisionMask = value; } }
		}

		public struct MinMaxCurve
		{
			public float constant { get; set; }

			public MinMaxCurve(float constant) { this.constant = constant; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode { get; set; }
			public Color colorMin { get; set; }
			public Color colorMax { get; set; }
			public Gradient gradientMin { get; set; }
			public Gradient gradientMax { get; set; }

			public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMin = color; colorMax = color; }
			public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
			public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; gradientMin = gradient; gradientMax = gradient; }
			public MinMaxGradient(Gradient min, Gradient max) : this() { mode = ParticleSystemGradientMode.TwoGradients; gradientMin = min; gradientMax = max; }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
		}

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Color32 startColor { get; set; }

			public Color32 GetCurrentColor(ParticleSystem system) { return startColor; }
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public static class ParticlePhysicsExtensions
	{
		// The one particle standing for those that reach the trigger module's colliders: inside while they do, entering on the first step.
		public static int GetTriggerParticles(this ParticleSystem ps, ParticleSystemTriggerEventType type, List<ParticleSystem.Particle> particles)
		{
			particles.Clear();
			if (type == ParticleSystemTriggerEventType.Inside ? ps.triggerInside : type == ParticleSystemTriggerEventType.Enter && ps.triggerEntered)
				particles.Add(new ParticleSystem.Particle { position = ps.triggerAt });
			return particles.Count;
		}
	}
}
