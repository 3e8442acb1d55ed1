/*
 * Drives one pooled particle-stream projectile. Awake caches the main module, colours it for the
 * current world, registers the player's body collider in trigger slot 0, and hides the object.
 * FireProjectile turns the emitter left or right toward the player and activates it.
 * EnemyProjectileType4Trigger forwards particle callbacks: TriggerEnter reports a player hit at
 * most once per second, and ParticleStopped returns the projectile to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyProjectileType4Nav : MonoBehaviour
{
	public EnemyProjectiles TheController;

	public EnemyProjectileType4 TheType;
	public GameObject TheProjectile;

	public ParticleSystem ProjectileParticleMain;
	private ParticleSystem.MainModule ProjectileParticleMainColor;

	private int lastSubType = -1;
	private Vector2 startPos;
	/// <summary>
	/// A reused buffer for GetTriggerParticles, so trigger checks do not allocate a new list each
	/// call.
	/// </summary>
	private List<ParticleSystem.Particle> triggerEnter = new List<ParticleSystem.Particle>(1);
	private float lastImpactTime;

	private void Awake()
	{
		ProjectileParticleMainColor = ProjectileParticleMain.main;
		int subType = 0;
		// Only worlds 2 and 3 are listed; world 3 selects subtype 1 and every other world selects
		// 0.
		switch (Globals.DataStoreGeneral.CurrWorldID)
		{
			case 2:
				subType = 0;
				break;
			case 3:
				subType = 1;
				break;
		}
		SetNewColor(subType);

		ProjectileParticleMain.trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
		gameObject.SetActive(false);
	}

	public void FireProjectile(Vector3 sp, int subType)
	{
		if (lastSubType != subType)
		{
			SetNewColor(subType);
		}

		startPos = sp;
		// Reset to 0 so that the first contact after a fire passes the one-second gap check.
		lastImpactTime = 0;

		// direction: left or right?
		if (Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x < startPos.x)
		{
			// The x rotation is kept and only the y rotation changes: -90 aims at a player on the
			// left, 90 at one on the right or level.
			ProjectileParticleMain.transform.eulerAngles = new Vector2(
				ProjectileParticleMain.transform.rotation.eulerAngles.x, -90);
		}
		else
		{
			ProjectileParticleMain.transform.eulerAngles = new Vector2(
				ProjectileParticleMain.transform.rotation.eulerAngles.x, 90);
		}

		transform.position = startPos;
		TheProjectile.SetActive(true);
		gameObject.SetActive(true);
	}

	private void SetNewColor(int subType)
	{
		ProjectileParticleMainColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMainColor;

		lastSubType = subType;
	}

	public void TriggerEnter()
	{
		// Both checks must pass: at least 1 s since the last hit, and at least one particle
		// currently inside the player's collider.
		if (Time.time - lastImpactTime >= 1f &&
			ProjectileParticleMain.GetTriggerParticles(ParticleSystemTriggerEventType.Inside, triggerEnter) > 0)
		{
			TheController.ProjectileImpactPlayer(false, -1f, 0f, 0f);
			lastImpactTime = Time.time;
		}
	}

	public void ParticleStopped()
	{
		TheController.OneLessProjectile();
		gameObject.SetActive(false);
	}
}
