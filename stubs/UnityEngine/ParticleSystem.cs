// Stand-in for UnityEngine's ParticleSystem and its modules (engine not available here): a playing system lets out particles (its first as it starts, then
// 10 a second, the emission's default rate) that fly from it along its direction at startSpeed and live startLifetime; one not looping stops letting them out after its
// duration, and once its last particle is gone it ends and does its stop action. A system set to play on awake plays as its object comes active, and one
// playing with its collision or trigger module on reaches the colliders along its direction (startSpeed x startLifetime) as its particles would.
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

	public enum ParticleSystemStopAction
	{
		None = 0,
		Disable = 1,
		Destroy = 2,
		Callback = 3,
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

		// Playing: from Play until the system ends (its emission over and its last particle gone); emitting: letting particles out.
		bool playing, paused, emitting;
		float playedFor, toEmit;
		readonly List<Particle> live = new List<Particle>();
		bool collisionOn, triggerOn;
		int collisionMask = -1;
		internal bool triggerInside, triggerEntered;
		internal Vector2 triggerAt;
		MinMaxCurve mainStartSpeed = 5f;
		bool mainLoop = true, mainPlayOnAwake = true;
		float mainDuration = 5f, mainSimulationSpeed = 1f;
		ParticleSystemStopAction mainStopAction;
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

		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			Each(withChildren, ps =>
			{
				// (starting, it lets out its first particle at once)
				if (!ps.emitting && !ps.paused) { ps.emitting = true; ps.playedFor = ps.toEmit = 0f; ps.Emit(); }
				ps.playing = true;
				ps.paused = false;
			});
		}
		public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
		{
			Each(withChildren, ps =>
			{
				ps.emitting = ps.paused = false;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.live.Clear();
				if (ps.playing && ps.live.Count == 0) ps.End();
			});
		}
		public void Pause(bool withChildren = true) { Each(withChildren, ps => ps.paused |= ps.playing); }

		public bool IsAlive(bool withChildren = true)
		{
			bool alive = false;
			Each(withChildren, ps => alive |= ps.playing);
			return alive;
		}

		public int GetParticles(Particle[] particles)
		{
			int n = System.Math.Min(live.Count, particles.Length);
			live.CopyTo(0, particles, 0, n);
			return n;
		}

		// Each frame: the particles of every playing system on an active object age, move and die, and new ones are let out.
		internal static void Simulate(float deltaTime)
		{
			all.RemoveAll(ps => ps.destroyed);
			foreach (ParticleSystem ps in all.ToArray())
				if (ps.playing && !ps.paused && !ps.destroyed && ps.gameObject.activeInHierarchy) ps.Step(deltaTime * ps.mainSimulationSpeed);
		}

		void Step(float dt)
		{
			for (int i = live.Count - 1; i >= 0; i--)
			{
				Particle p = live[i];
				p.age += dt;
				p.position += p.velocity * dt;
				if (p.age >= p.lifetime) live.RemoveAt(i);
				else live[i] = p;
			}
			if (emitting)
			{
				float until = mainLoop ? playedFor + dt : System.Math.Min(playedFor + dt, mainDuration);
				toEmit += (until - playedFor) * 10f;
				playedFor += dt;
				for (; toEmit >= 1f; toEmit -= 1f) Emit();
				emitting = mainLoop || playedFor < mainDuration;
			}
			if (!emitting && live.Count == 0) End();
		}

		void Emit()
		{
			Vector3 forward = transform.rotation * new Vector3(0f, 0f, 1f);
			// Start color, start rotation, color over lifetime and inherit velocity are stored by
			// their modules but never reach the particles here, while Unity applies each of them
			// to the particles it emits.
			live.Add(new Particle { position = transform.position, velocity = forward * mainStartSpeed.constant, lifetime = mainStartLifetime.constant });
		}

		// The system has ended: its stop action (Callback: OnParticleSystemStopped to the scripts on its object).
		void End()
		{
			playing = paused = false;
			if (mainStopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
			else if (mainStopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
			else if (mainStopAction == ParticleSystemStopAction.Callback) Physics2D.Message(gameObject, "OnParticleSystemStopped", null);
		}

		internal void Clear() { playing = paused = emitting = false; live.Clear(); }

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
				if (!ps.isPlaying || !(ps.collisionOn || ps.triggerOn) || !ps.gameObject.activeInHierarchy) continue;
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
					// Messages go out whenever the module is on and the layer matches, while Unity
					// sends OnParticleCollision only when the collision module's
					// sendCollisionMessages is set, a setting this CollisionModule lacks.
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

			public float duration { get { return ps.mainDuration; } set { ps.mainDuration = value; } }
			public bool loop { get { return ps.mainLoop; } set { ps.mainLoop = value; } }
			public bool playOnAwake { get { return ps.mainPlayOnAwake; } set { ps.mainPlayOnAwake = value; } }
			public float simulationSpeed { get { return ps.mainSimulationSpeed; } set { ps.mainSimulationSpeed = value; } }
			public MinMaxGradient startColor { get { return ps.mainStartColor; } set { ps.mainStartColor = value; } }
			public MinMaxCurve startLifetime { get { return ps.mainStartLifetime; } set { ps.mainStartLifetime = value; } }
			public MinMaxCurve startSpeed { get { return ps.mainStartSpeed; } set { ps.mainStartSpeed = value; } }
			public MinMaxCurve startRotation { get { return ps.mainStartRotation; } set { ps.mainStartRotation = value; } }
			public ParticleSystemStopAction stopAction { get { return ps.mainStopAction; } set { ps.mainStopAction = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }

			/// <summary>
			/// Stored only, because emission here never reads it, while Unity lets out particles
			/// for each unit of distance the system moves.
			/// </summary>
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

		/// <summary>
		/// Holds a single constant only, while Unity's MinMaxCurve also has curve and
		/// random-between-two modes.
		/// </summary>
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
			internal Vector3 velocity;
			internal float age, lifetime;

			public Vector3 position { get; set; }
			public Color32 startColor { get; set; }

			/// <summary>
			/// Returns the stored start color unchanged, and Emit never sets it, so live particles
			/// give a zeroed Color32; Unity combines the start color with the color modules over
			/// the particle's life.
			/// </summary>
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
			// Exit and Outside always give no particles here, while Unity lists the particles
			// leaving or lying outside the colliders.
			if (type == ParticleSystemTriggerEventType.Inside ? ps.triggerInside : type == ParticleSystemTriggerEventType.Enter && ps.triggerEntered)
				particles.Add(new ParticleSystem.Particle { position = ps.triggerAt });
			return particles.Count;
		}
	}
}
