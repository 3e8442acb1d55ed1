/*
 * Drives one pooled projectile of the third kind, which stays where it was fired while its reach
 * toward the player grows. Awake caches the colour modules, applies the colours for the current
 * world and hides the object. FireProjectile places it, sets a ray origin and direction from dir,
 * and activates it. Update advances duration at twice real time. While duration is 1 or less (the
 * first 0.5 s), Update casts a ray at the player and reports a hit to the controller. Once
 * duration passes 1.5 and the main particles have stopped, it deactivates and tells the
 * controller.
 */
using UnityEngine;

public class EnemyProjectileType3Nav : MonoBehaviour
{
	public EnemyProjectiles TheController;
	public EnemyProjectileType3 TheType;
	public GameObject TheProjectile;
	public GameObject TheImpact;
	public int dir;
	public Light ImpactLight;

	// projectile
	public ParticleSystem ProjectileParticleMain;
	public ParticleSystem ProjectileParticleCloudWave;
	public ParticleSystem ProjectileParticleForce;
	private ParticleSystem.ColorOverLifetimeModule ProjectiletParticleCloudWaveCOL;
	private ParticleSystem.ColorOverLifetimeModule ProjectiletParticleForceCOL;
	
	// impact
	public ParticleSystem ImpactParticleMain;
	public ParticleSystem ImpactParticleDust;
	private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
	private ParticleSystem.ColorOverLifetimeModule ImpactParticleDustCOL;

	public ParticleSystemRenderer ProjectileParticleMainRenderer;
	public ParticleSystemRenderer ProjectileParticleCenterRenderer;
	public ParticleSystemRenderer ProjectileParticleForceRenderer;

	public ParticleSystemRenderer ImpactParticleDustRenderer;

	private int lastSubType = -1;
	private int projectilNo;
	private Vector2 startPos;
	private float duration;
	private Vector2 direct;
	private bool wasImpact;
	private float impactTime;

	private void Awake()
	{
		ProjectiletParticleCloudWaveCOL = ProjectileParticleCloudWave.colorOverLifetime;
		ProjectiletParticleForceCOL = ProjectileParticleForce.colorOverLifetime;

		ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
		ImpactParticleDustCOL = ImpactParticleDust.colorOverLifetime;
		
		int subType = 0;
		// World 0 maps to subtype 1, world 1 to subtype 3, and any other world keeps subtype 0.
		switch (Globals.DataStoreGeneral.CurrWorldID)
		{
			case 0: subType = 1; break;
			case 1: subType = 3; break;
		}

		SetNewColor(subType);
		gameObject.SetActive(false);
	}

	public void FireProjectile(Vector3 sp, int subType, int pNo)
	{
		// Colours and materials are copied only when the subtype differs from the last one
		// applied, so repeat fires of the same subtype skip the work.
		if (lastSubType != subType)
		{
			SetNewColor(subType);
		}

		projectilNo = pNo;
		startPos = sp;
		impactTime = 0;
		
		// Only projectile number 0 moves and shows the type's shared light, so a volley lights
		// once; the light keeps its own z.
		if (projectilNo == 0)
		{
			TheType.TheLight.transform.position = (Vector3)startPos + new Vector3(0, 0, TheType.TheLight.transform.position.z);
			TheType.TheLight.SetActive(true);
		}
		transform.position = startPos;

		duration = 0f;
		wasImpact = false;

		// Each case moves the ray origin 3.5 units per axis back against the direction, so the ray
		// starts behind the projectile. A dir outside 0 to 3 leaves direct as it was.
		switch(dir)
		{
			// up
			case 0:
				startPos -= new Vector2(0, 3.5f);
				direct = new Vector2(0, 1);
				break;

			// left
			case 1:
				startPos -= new Vector2(3.5f, 0);
				direct = new Vector2(1, 0);
				break;

			// up-right
			case 2:
				startPos -= new Vector2(3.5f, 3.5f);
				direct = new Vector2(1, 1);
				break;

			// up-left
			case 3:
				startPos -= new Vector2(-3.5f, 3.5f);
				direct = new Vector2(-1, 1);
				break;
		}

		TheProjectile.SetActive(true);
		TheImpact.SetActive(false);
		
		gameObject.SetActive(true);
	}

	private void SetNewColor(int subType)
	{
		TheType.TheLightLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;
		ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

		ProjectiletParticleCloudWaveCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeCloudWaveColor;
		ProjectiletParticleForceCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeForceColor;
		ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactMainColor;
		ImpactParticleDustCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactDustColor;

		ProjectileParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBigGlow;
		ProjectileParticleCenterRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBigGlow;
		ProjectileParticleForceRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
		ImpactParticleDustRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLaser;
		
		lastSubType = subType;
	}

	/// <summary>
	/// A one-slot buffer, so RaycastNonAlloc returns at most the first hit and allocates nothing
	/// per frame.
	/// </summary>
	RaycastHit2D[] theHits = new RaycastHit2D[1];
	private void Update()
    {
		// While paused, the timer and the raycast both stay frozen.
		if (Time.timeScale == 0f)
		{
			return;
		}

		duration += Time.deltaTime * 2f;

		// The lockout lasts 1 s but the hit window lasts only 0.5 s, so one firing can hit the
		// player at most once.
		if (wasImpact && Time.time - impactTime >= 1f)
		{
			wasImpact = false;
		}

		if (!wasImpact && duration <= 1f)
		{
			// The reach grows with time. At duration 0.6 (0.3 s), the scale is 0.5 and hitDist is
			// 3.5, so the hit point must lie within 1.75 units. At duration 0.3, the limit is 3 ×
			// 0.2 = 0.6.
			float durationColliderScale = Mathf.Clamp(duration - 0.1f, 0f, 1f);

			if (Physics2D.RaycastNonAlloc(startPos, direct, theHits, 7f,
				Consts.LAYERS.MASKS.THE_PLAYER) != 0)
			{
				float hitDist = 3f;
				if (duration > 0.5f)
				{
					hitDist = 3.5f;
				}

				// transform.position is not changed in Update, so the distance is measured from
				// the fire point.
				if (Vector2.Distance(transform.position, theHits[0].point) <= hitDist * durationColliderScale)
				{
					TheImpact.SetActive(true);
					TheImpact.transform.position = Globals.PlayerController.transform.position;
					wasImpact = true;
					impactTime = Time.time;
					TheController.ProjectileImpactPlayer(false, -1f, 0f, 0f);
				}
			}
		}

		// Both conditions are needed: at least 0.75 s must have passed and the main particle
		// system must have finished, before the projectile returns to the pool.
		if (duration > 1.5f && !ProjectileParticleMain.isPlaying)
		{
			gameObject.SetActive(false);
			TheController.OneLessProjectile();
		}
	}
}
