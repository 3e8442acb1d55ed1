/*
 * Launches an enemy's volley and keeps the shared state behind it. Fire stores the enemy slot and
 * projectile type, sets a count of live projectiles and hands each fire point to one pooled
 * projectile of that type. Projectiles report back through OneLessProjectile or
 * ImpactParticleFinished; when the count reaches zero, the enemy's attack is stopped. The
 * remaining methods forward calls to Globals.EnemyController for the stored slot. Each Fire call
 * overwrites the slot, type and count, so one instance tracks one volley at a time.
 */
using UnityEngine;

public class EnemyProjectiles : MonoBehaviour
{
	public EnemyProjectileType0 TheProjectileType0;
	public EnemyProjectileType1 TheProjectileType1;
	public EnemyProjectileType2 TheProjectileType2;
	public EnemyProjectileType3 TheProjectileType3;
	public EnemyProjectileType4 TheProjectileType4;
	public EnemyProjectileType5 TheProjectileType5;
	public EnemyProjectileType6 TheProjectileType6;
	public EnemyProjectileType7 TheProjectileType7;
	public EnemyProjectileType8 TheProjectileType8;
	public EnemyProjectileType9 TheProjectileType9;
	public EnemyProjectileType10 TheProjectileType10;

	public AudioSource AudioSourceFire;
	public AudioSource AudioSourceFireImpact;
	public EnemyAI TheEnemyAI;
	/// <summary>
	/// Projectiles of the current volley not yet reported finished; the attack ends when this
	/// reaches zero.
	/// </summary>
	private int numberFiring;
	private int enemySlotNo;
	private int projectileType;
	/// <summary>
	/// Fire point i always uses pooled projectile i of the chosen type, so that type's
	/// TheProjectiles array needs at least firePoints.Length entries.
	/// </summary>
	public void Fire(Vector2 enemyPos, int bType, int subType, int e, Vector2[] firePoints, bool facingLeft)
	{
		enemySlotNo = e;
		projectileType = bType;
		numberFiring = firePoints.Length;

		for (int i = 0; i < numberFiring; i++)
		{
			// Fire-point x offsets are kept when facing left and mirrored when facing right. For
			// example, an enemy at (10,5) with point (0.5,1) facing right fires from (9.5,6).
			Vector3 instPos = enemyPos+ new Vector2(firePoints[i].x * (facingLeft ? 1: -1), firePoints[i].y);
			// Type 8 plays no fire sound here; every other type plays one per projectile launched.
			if (projectileType != 8)
			{
				Globals.EnemyController.PlayProjectileFireSound(enemySlotNo);
			}
			switch (projectileType)
			{
				case 0:
					{
						TheProjectileType0.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 1:
					{
						TheProjectileType1.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 2:
					{
						TheProjectileType2.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 3:
					{
						TheProjectileType3.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 4:
					{
						// Types 4, 5, 6 and 8 take no projectile index.
						TheProjectileType4.TheProjectiles[i].FireProjectile(instPos, subType);
					}
					break;
				case 5:
					{
						TheProjectileType5.TheProjectiles[i].FireProjectile(instPos, subType);
					}
					break;
				case 6:
					{
						TheProjectileType6.TheProjectiles[i].FireProjectile(instPos, subType);
					}
					break;
				case 7:
					{
						TheProjectileType7.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 8:
					{
						TheProjectileType8.TheProjectiles[i].FireProjectile(instPos, subType);
					}
					break;
				case 9:
					{
						TheProjectileType9.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
				case 10:
					{
						TheProjectileType10.TheProjectiles[i].FireProjectile(instPos, subType, i);
					}
					break;
			}
		}
	}
	/// <summary>
	/// Pauses or resumes the current volley: each script's Update is toggled, and its particle
	/// system and child systems are paused or played.
	/// </summary>
	public void DEVCONSOLE_Freeze(bool freeze)
	{
		// Loops over the first numberFiring entries, the count still outstanding, not the size the
		// volley started with.
		for (int i = 0; i < numberFiring; i++)
		{
			switch (projectileType)
			{
				case 0:
					{
						TheProjectileType0.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType0.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType0.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 1:
					{
						TheProjectileType1.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType1.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType1.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 2:
					{
						TheProjectileType2.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType2.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType2.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 3:
					{
						TheProjectileType3.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType3.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType3.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 4:
					{
						TheProjectileType4.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType4.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType4.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 5:
					{
						TheProjectileType5.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType5.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType5.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 6:
					{
						TheProjectileType6.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType6.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType6.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 7:
					{
						TheProjectileType7.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType7.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType7.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 8:
					{
						TheProjectileType8.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							// Type 8 pauses the particle system on its impact object rather than
							// on its projectile.
							TheProjectileType8.TheProjectiles[i].TheImpact.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType8.TheProjectiles[i].TheImpact.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 9:
					{
						TheProjectileType9.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType9.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType9.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
				case 10:
					{
						TheProjectileType10.TheProjectiles[i].enabled = !freeze;
						if (freeze)
						{
							TheProjectileType10.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Pause(true);
						}
						else
						{
							TheProjectileType10.TheProjectiles[i].TheProjectile.GetComponent<ParticleSystem>().Play(true);
						}
					}
					break;
			}
		}
	}
	/// <summary>
	/// Called once per finished projectile. At zero the enemy slot's attack stops, and for type 3
	/// the type's shared light is hidden as well.
	/// </summary>
	public void OneLessProjectile()
    {
		numberFiring--;
		if (numberFiring == 0)
        {
			Globals.EnemyController.AttackStop(enemySlotNo);
			if (projectileType == 3)
            {
				TheProjectileType3.TheLight.SetActive(false);
			}
        }
    }
	/// <summary>
	/// Defaults of -1, 0 and 0 are passed through unchanged when a projectile supplies no damage
	/// range.
	/// </summary>
	public void ProjectileImpactPlayer(bool knockBack, float damageRangeCurr = -1f, float damageRangeMax = 0f, float damageRangeMin = 0f)
    {
		Globals.EnemyController.ProjectileDamagePlayer(enemySlotNo, knockBack, damageRangeCurr, damageRangeMax, damageRangeMin);
    }
	public int DestroyEnemy()
    {
		// Returns the slot after requesting the damage, so the caller still knows which enemy it
		// was after the request.
		Globals.EnemyController.DamageEnemy(enemySlotNo, -1, false, false, false, 0, 11);
		return enemySlotNo;
	}
	public void PulseEnemy()
    {
		Globals.EnemyController.SetEnemyPulse(enemySlotNo, true);
    }
	public void SetEnemyAnimSpeed(float speed)
    {
		Globals.EnemyController.SetEnemyAnimSpeed(enemySlotNo, speed);
    }
	public int EnemyAnimGetCurrFrame()
    {
		return Globals.EnemyController.GetEnemyAnimCurrFrame(enemySlotNo);
    }
	public float GetEnemyStateAnimSpeed()
    {
		return Globals.EnemyController.GetEnemyStateAnimSpeed(Globals.EnemyController.GetEnemyType(enemySlotNo), 0);
    }
	public void PlayProjectileFireSound()
	{
		Globals.EnemyController.PlayProjectileFireSound(enemySlotNo);
	}
	public void PlayProjectileFireImpactSound()
	{
		Globals.EnemyController.PlayProjectileFireImpactSound(enemySlotNo);
	}
	public void AbortProjectile()
    {
		Globals.EnemyController.RemoveEnemyWhenNotAttacking(enemySlotNo);
	}
	/// <summary>
	/// Type 3 does not count a finished impact effect as a finished projectile; every other type
	/// does.
	/// </summary>
	public void ImpactParticleFinished()
    {
		if (projectileType != 3)
		{
            OneLessProjectile();
		}
	}
}
