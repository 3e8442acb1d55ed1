/*
 * Throws one egg in an arc toward the player's side and handles what it hits.
 * DrakerEggProjectileInit must run first so the impact particles can detect the player.
 * StartDrakerEggProjectile arms a launch that Update performs 0.1 s later. Update then enables the
 * egg's collider once it falls near the player's height, and removes it if it drops far below the
 * screen. A collision turns it into an impact burst; a direct player hit deals damage once,
 * otherwise the burst deals repeated damage no more than once per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDrakerEggController : MonoBehaviour
{
	public PhysObject ThePhysObject;
	public Rigidbody2D TheProjectile;
	public GameObject TheProjectilesTrail;
	public ColliderGen TheProjectilesCollider;
	public ParticleSystem TheImpact;
	public GameObject LaunchPS;
	private float startTime;
	private Vector2 startPos;
	private bool projectileDataColliding;
	private bool projectileDataFire;
	private bool projectileDataActive;
	private float projectileDataDamagePlayerTime;
	private bool projectileDataHitPlayer;
	private List<ParticleSystem.Particle> triggerEnter = new List<ParticleSystem.Particle>(1);

	public void DrakerEggProjectileInit()
    {
		// Registers the player's body collider as trigger slot 0, so OnImpactTrigger can detect
		// particles entering it.
		TheImpact.trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
    }
	public void StartDrakerEggProjectile(Vector2 sp)
	{
		// The trail is reattached under the egg for this throw after KillProjectile detached it.
		TheProjectilesTrail.transform.parent = TheProjectile.transform;
		TheProjectilesTrail.transform.localPosition = Vector2.zero;
		startPos = sp;
		projectileDataColliding = false;
		projectileDataFire = true;
		projectileDataActive = false;
		projectileDataDamagePlayerTime = 0f;
		projectileDataHitPlayer = false;
		startTime = Time.time;
		Globals.SoundController.PlaySound(147, startPos, -1f);
		gameObject.SetActive(true);
    }
	private void Update()
	{
		if (projectileDataActive)
		{
			// The collider is reset only once per throw, when the egg is falling and within two
			// blocks above the player's row or lower.
			if (!projectileDataColliding && TheProjectile.velocity.y < 0 && TheProjectile.transform.position.y <= Globals.PlayerController.PlayerInfo.CurrBlockY+2)
			{
				TheProjectilesCollider.Reset(2);
				projectileDataColliding = true;
			}
			// Falling speed is capped at 10 units per second.
			if (TheProjectile.velocity.y < -10)
			{
				TheProjectile.velocity = new Vector2(TheProjectile.velocity.x, -10);
			}
			// For example, with the player on block row 50 and screenVisY 12, an egg below y 33 is
			// removed with no impact.
			if (TheProjectile.transform.position.y < Globals.PlayerController.PlayerInfo.CurrBlockY - Globals.LevelController.CurrInfo.screenVisY - 5)
            {
				KillProjectile();
				OnImpactFinished();
            }
		}
		else if (projectileDataFire && Time.time - startTime > 0.1f)
		{
			LaunchPS.transform.position = startPos;
			LaunchPS.SetActive(true);
			int fireDir = 1;
			if (Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x < startPos.x)
			{
				fireDir = -1;
			}
			TheProjectile.transform.position = startPos;
			TheProjectile.gameObject.SetActive(true);
			// Random.Range with ints excludes the maximum, so horizontal force is 100 to 299
			// toward the player and vertical force is 700 to 1099.
			float forceX = (200 + Random.Range(-100, 100)) * fireDir;
			float forceY = 900 + Random.Range(-200, 200);
			TheProjectile.AddForce(new Vector2(forceX, forceY));
			projectileDataActive = true;
			projectileDataFire = false;
		}
    }
	private void KillProjectile()
	{
		// Moving the trail off the egg stops it from being deactivated along with the egg.
		TheProjectilesTrail.transform.parent = transform.parent;
		TheProjectile.gameObject.SetActive(false);
		TheProjectilesCollider.Disable();
		projectileDataActive = false;
	}
	public void OnProjectileCollision(GameObject collisionGO)
	{
		// Only an egg still in flight spawns the impact burst at its position. The player check
		// below runs whether or not the egg is in flight.
		if (projectileDataActive)
		{
			TheImpact.transform.position = TheProjectile.position;
			TheImpact.gameObject.SetActive(true);
			KillProjectile();
			Globals.SoundController.PlaySound(148, TheProjectile.position, -1f);
		}
		if (collisionGO.CompareTag("ThePlayerTag"))
		{
			Globals.PlayerController.PlayerInfo.PlayerReduceHealth(Globals.DataStoreEnemy.GetEnemyData(10).DamageAmtProjectile, true);
			Globals.PlayerController.PlayerInfo.KnockBackStart(transform.position.x, transform.position.y, 8f);
			// A direct hit blocks the burst from also dealing damage in OnImpactTrigger.
			projectileDataHitPlayer = true;
		}
    }
	public void OnImpactTrigger()
	{
		// The damage time starts at 0, so the first contact counts once Time.time reaches 1; after
		// that, contacts are at least one second apart.
		if (!projectileDataHitPlayer && Time.time - projectileDataDamagePlayerTime >= 1)
		{
			if (TheImpact.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, triggerEnter) > 0)
			{
				Globals.PlayerController.PlayerInfo.ProlongedDamage(3, 2, 1);
                projectileDataDamagePlayerTime = Time.time;
			}
		}
	}
	/// <summary>
	/// Hides the controller, the burst and the PhysObject together, ending this egg.
	/// </summary>
	public void OnImpactFinished()
    {
		gameObject.SetActive(false);
		TheImpact.gameObject.SetActive(false);
		ThePhysObject.gameObject.SetActive(false);
	}
}
