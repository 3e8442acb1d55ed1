/*
 * Drives one fired projectile from launch to impact, with rifle, web, stasis and bomb behaviour
 * chosen by ProjectileType. FireProjectile resets the pooled object and places it at the player's
 * fire point. It can snap the aim to the nearest valid target, applies a launch force, and for
 * most types kills the shot at once if the tip already overlaps geometry. Update runs the bomb's
 * quickening beep animation and ends the shot when it passes the device's range or lifetime.
 * Trigger and collision callbacks go through DoCollision and HitSomething, which apply direct or
 * area damage and call KillProjectile; KillProjectile can force one area hit at the impact point,
 * and projectileDead stops further updates.
 */
using UnityEngine;

using Debug = UnityEngine.Debug;

public class ProjectileAI : MonoBehaviour
{
	public int ProjectileType = 0;
	public GameObject ColliderObject;
	public Rigidbody2D TheRB;
	public GameObject TheTip;
	public Light TheLight;
	public GameObject TheImpact;
	public bool InLiquid = false;
	public Vector2 LiquidEntryPoint;
	public Water2DTool.Water2D_Simulation LiquidGO;
	public Sprite[] BombSprite;
	public int ProjectileID;
	/// <summary>
	/// Linecast buffer for the launch overlap check; only the first hit point is read.
	/// </summary>
	private RaycastHit2D[] results = new RaycastHit2D[20];
	private Vector2 startPos;
	private float maxDistance, maxDuration;
	/// <summary>
	/// Shared by the auto-aim box query and the area-damage circle query; HitSomething doubles it
	/// whenever a query fills it, so it only grows.
	/// </summary>
	private Collider2D[] _collidersHit = new Collider2D[20];
	/// <summary>
	/// Starts as the player's current device for the range and lifetime lookups, then
	/// FireProjectile overwrites it for types 0 to 4; the damage and area lookups use the
	/// overwritten value.
	/// </summary>
	int deviceType = -1;
	/// <summary>
	/// Set on the first DoCollision for an area device so later contacts in the same flight do no
	/// damage; cleared on each fire.
	/// </summary>
	private bool hitOnceForAoE = false;
	private float projectileStartTime;
	private float projectilesExtentX;
	private int bombCurrSprite;
	private float bombAnimStart;
	private float bombAnimDur;
	/// <summary>
	/// Once true, Update does nothing until the next FireProjectile.
	/// </summary>
	private bool projectileDead = false;
	private SpriteRenderer bombSR;

	/// <summary>
	/// Called each time the pooled projectile is reused; it resets the per-shot fields before it
	/// reads range, lifetime and aim.
	/// </summary>
	public void FireProjectile()
	{
		ColliderObject.SetActive(true);
		gameObject.SetActive(true);
		TheImpact.SetActive(false);
		projectileDead = false;
		ColliderObject.GetComponent<ColliderGen>().Reset(0);
		// The web projectile runs with its ColliderGen disabled; every other type re-enables it
		// after the reset.
		if (ProjectileType == 2)
		{
			ColliderObject.GetComponent<ColliderGen>().enabled = false;
		}
		else
		{
			ColliderObject.GetComponent<ColliderGen>().enabled = true;
		}

		hitOnceForAoE = false;
		InLiquid = false;
        startPos = Globals.PlayerController.TheWeaponFirePoint.position;
		transform.position = startPos;
		// Half-width cached here for the size of the waves the bomb makes when it hits in liquid.
		projectilesExtentX = GetComponent<Collider2D>().bounds.extents.x;
		deviceType = Globals.PlayerController.PlayerInfo.CurrDevice;
		maxDistance = Globals.DataStoreInventory.GetMaxDistance(deviceType);
		maxDuration = Globals.DataStoreInventory.GetMaxDuration(deviceType);
		// The bomb keeps its own rotation because its flight comes from the force vector built
		// below, not from transform.right.
		if (ProjectileType != 4)
		{
			transform.rotation = Quaternion.Euler(0, 0,Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z - 180);
		}

		if (deviceType != 4 || deviceType != 3)
		{
			if (Globals.DataStoreGeneral.IsControllerActive())
			{
				if (Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies || Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings)
				{
					Globals.PlayerController.TheWeaponMuzzles.localRotation = Quaternion.identity;
					// The box starts at the fire point and reaches forward along the flight
					// direction (-transform.right). For maxDistance 9 it is 10 long and 2 wide,
					// centred 5 units ahead.
					int colliders = Physics2D.OverlapBoxNonAlloc(
						Globals.PlayerController.TheWeaponFirePoint.transform.position +
						(-transform.right * ((maxDistance + 1) / 2)),
						new Vector2(maxDistance + 1, 2),
						Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z - 180, _collidersHit,
						Consts.LAYERS.MASKS.ENEMIES_TOUCH_TRIGGER);
					if (colliders != 0)
					{
						int bestIndex = -1;
						float bestDist = 9999;
						Vector3 pos = Vector3.zero;
						// Candidates left at Vector2.zero are skipped. Webs, enemies and live,
						// damageable Terrator segments each need their own auto-aim setting, and
						// the rifles ignore enemies standing on blocks.
						for (int c = 0; c < colliders; c++)
						{
							Vector2 thisPos = Vector2.zero;
							if (_collidersHit[c].CompareTag("EnemyWeb"))
							{
								if (Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies && deviceType == 5)
								{
									thisPos = _collidersHit[c].transform.position;
								}
							}
							else if (_collidersHit[c].CompareTag("EnemyTag"))
							{
								if (Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies)
								{
									if ((deviceType == Consts.INVENTORY.Device_Fishing_Rifle ||
									     deviceType == Consts.INVENTORY.Device_Rail_Rifle) &&
									    _collidersHit[c].GetComponent<EnemyTouchTrigger>().enemyAI.IsOnBlock())
									{
										continue;
									}

									thisPos = _collidersHit[c].GetComponent<EnemyTouchTrigger>().enemyAI.TheBody.transform.position +
									          (Vector3) _collidersHit[c].GetComponent<EnemyTouchTrigger>().enemyAI._EnemyCollider
										          .offset;
								}
							}
							else if (_collidersHit[c].CompareTag("TerratorSegmentTag"))
							{
								if (Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings &&
								    !_collidersHit[c].GetComponent<TerratorTouchTrigger>().TheSegment.IsSegmentDead())
								{
									if (!_collidersHit[c].GetComponent<TerratorTouchTrigger>().TheSegment.IsHead() ||
									    _collidersHit[c].GetComponent<TerratorTouchTrigger>().TheSegment.IsHeadCanDamage())
									{
										thisPos = _collidersHit[c].GetComponent<TerratorTouchTrigger>().TheSegment.transform.position;
									}
								}
							}

							if (thisPos != Vector2.zero)
							{
								float dist = Vector2.Distance(Globals.PlayerController.TheWeaponFirePoint.transform.position, thisPos);
								if (dist < bestDist)
								{
									bestDist = dist;
									bestIndex = c;
									pos = thisPos;
								}
							}
						}

						// Targets nearer than half a unit leave the weapon's aim unchanged.
						if (bestIndex != -1 && bestDist > 0.5f)
						{
							Vector2 leDif =
								Globals.PlayerController.TheWeaponFirePoint.transform.position - pos;
							// leDif points from the target back to the fire point, so
							// transform.right faces away from the target and the -right launch
							// force flies toward it; the muzzle is turned 180 degrees from that.
							float angle = Mathf.Atan2(leDif.y, leDif.x) * Mathf.Rad2Deg; 
							transform.rotation = Quaternion.Euler(0, 0, angle);
							Globals.PlayerController.TheWeaponMuzzles.rotation = Quaternion.Euler(0, 0, angle-180);
						}
					}
				}
			}
		}

		projectileStartTime = Time.time;
        // Stopping before Play restarts the muzzle burst from its beginning even if the previous
        // burst is still running.
        if (Globals.PlayerController.TheWeaponMuzzleParticles[ProjectileType] != null)
		{
			Globals.PlayerController.TheWeaponMuzzleParticles[ProjectileType].GetComponent<ParticleSystem>().Stop();
			Globals.PlayerController.TheWeaponMuzzleParticles[ProjectileType].SetActive(true);
			Globals.PlayerController.TheWeaponMuzzleParticles[ProjectileType].GetComponent<ParticleSystem>().Play();
		}

		Vector3 fireForce = Vector3.zero;
		switch (ProjectileType)
		{
			case 0:
				deviceType = Consts.INVENTORY.Device_Fishing_Rifle;
				Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.FISH_RIFLE_FIRE);
				fireForce = transform.right * -7;
				break;
			case 1:
				deviceType = Consts.INVENTORY.Device_Rail_Rifle;
				Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.RAIL_RIFLE_FIRE);
				fireForce = transform.right * -7;
				break;
			case 2:
				deviceType = 6;
				Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.ENEMY_WEB_LAUNCH);
				fireForce = transform.right * -7;
				break;
			case 3:
				deviceType = 5;
				Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.STASIS_LOOP, true);
				fireForce = transform.right * -7;
				break;
			case 4:
				deviceType = 4;
				Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.SWARM_BOMB_LAUNCH);
				// Need to figure out direction
				float y=0, x=0;
				int dirX = 1;
				int dirY = 1;
				// The weapon angle is split into quadrants, and x and y are linear fractions
				// across each 90 degrees. In the two quadrants from 180 degrees up, dirY is 0, so
				// the bomb gets no vertical force.
				if (Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z < 90)
				{
					x = (Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z / 90);
					y = (1.0f - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z / 90);
				}
				else if (Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z < 180)
				{
					x = ((180 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90) ;
					y = (1.0f - (180 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90);
					dirX = -1;
				}
				else if (Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z < 270)
				{
					x = 1.0f - ((270 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90);
					y = ((270 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90);
					dirX = -1;
					dirY = 0;
				}
				else
				{
					x = ((360 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90);
					y = 1.0f - ((360 - Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z) / 90);
					dirY = 0;
				}

				// The vector is built as (yF, xF), so y drives the horizontal force, capped at 7,
				// and x the vertical force, capped at 5. At z=45 both fractions are 0.5, giving
				// (5, 5)*mul; at z=300, x=0.67 and y=0.33, giving (3.33, 0)*mul.
				float yF = Mathf.Min(y * 10, 7) * dirX;
				float xF = Mathf.Min(x * 10, 5) * dirY;

				// mul runs from 1 to 4 as the KeyUseBeenDownFor value rises to its 1.5 cap; a
				// value of 0.5 doubles the force.
				float mul = 1.0f + Mathf.Min(Globals.PlayerController.KeyUseBeenDownFor(false), 1.5f) * 2;
				fireForce = new Vector2(yF, xF) * mul;
				bombSR = GetComponent<SpriteRenderer>();
				bombSR.sprite = BombSprite[0];
				bombCurrSprite = 0;
				bombAnimStart = Time.time;
				bombAnimDur = 0.4f;
				
				break;
		}

		TheRB.AddForce(fireForce);
		// After the force is applied, a shot whose tip already lies in a visible block or crosses
		// geometry is killed at once; the web type skips this check.
		if (ProjectileType != 2)
		{
			// Check if we have hit anything
			int numHits =
				Physics2D.LinecastNonAlloc(startPos, TheTip.transform.position, results,
					Consts.LAYERS.MASKS.GEOM_COLLIDERS);
			if (Globals.Blocks.IsVisible((int) TheTip.transform.position.x, (int) TheTip.transform.position.y) ||
			    numHits != 0)
			{
				// If the fire point itself is in a visible block, the impact is placed there;
				// otherwise it goes at the first linecast hit.
				if (Globals.Blocks.IsVisible((int) startPos.x, (int) startPos.y))
				{
					KillProjectile(true, false, false, startPos, false, false, true);
				}
				else
				{
					Vector2 diff = startPos - (Vector2) TheTip.transform.position;
					Vector2 offset = Vector2.zero;
					// The 0.0001 nudge moves the point along x back toward the start: a tip to the
					// right of the start gives -0.0001.
					if (diff.x < 0)
					{
						offset = new Vector2(-0.0001f, 0);
					}
					else
					{
						offset = new Vector2(0.0001f, 0);
					}

					// The last argument, forceCollision, makes KillProjectile run an area hit at
					// this point.
					KillProjectile(true, false, false, results[0].point + offset, false, false, true);
				}
			}
		}

		if (TheLight)
		{
			// Firing from inside liquid turns the light off and marks the shot as in liquid for
			// the whole flight.
			if (Globals.Blocks.IsActuallyInLiquid(Globals.PlayerController.TheWeaponFirePoint.position))
			{
				TheLight.enabled = false;
				InLiquid = true;
			}
			else
			{
				TheLight.enabled = true;
			}
		}
    }

	// Update is called once per frame
	void Update()
	{
		if (projectileDead)
		{
			return;
		}

		if (ProjectileType == 4)
		{
			// Each sprite change cuts the interval by 13 percent, down to a 0.06 floor: 0.4,
			// 0.348, 0.303 and so on, reaching the floor after 14 steps. Sprites wrap back to the
			// first after the last.
			if (Time.time - bombAnimStart > bombAnimDur)
			{
				bombAnimStart = Time.time;
				bombCurrSprite++;
				bombAnimDur = bombAnimDur * 0.87f;
				if (bombAnimDur < 0.06f)
				{
					bombAnimDur = 0.06f;
				}
				if (bombCurrSprite == BombSprite.Length)
				{
					bombCurrSprite = 0;
				}
				bombSR.sprite = BombSprite[bombCurrSprite];
				// ProjectileID offsets the beep sound id, so each bomb can use its own beep.
				Globals.SoundController.PlaySound(
					Consts.AUDIO.EFFECTS.SWARM_BOMB_BEEP + ProjectileID,
					transform.position, 5);
			}
		}

		// A zero or negative limit disables that check.
		if (maxDistance > 0.0f)
		{
			if (Vector2.Distance(startPos, transform.position) >= maxDistance)
			{
				// Running out of range ends the shot without an impact, so only the collider
				// object is hidden.
				KillProjectile(false, false, false, Vector2.zero, false, false, true);
			}
		}

		if (maxDuration > 0.0f)
		{
			if (Time.time - projectileStartTime >= maxDuration)
			{
				// When the lifetime runs out, the impact is placed at the tip and an area hit is
				// forced there.
				KillProjectile(true, false, false, Vector2.zero, false, false, true);
			}
		}

		if (InLiquid)
		{
			if (TheLight)
				TheLight.enabled = false;
			// dont need light if we are in the water
		}
	}

	/// <summary>
	/// Detonates the projectile at its tip, the same way as lifetime expiry.
	/// </summary>
	public void KillBomb()
	{
		KillProjectile(true, false, false, Vector2.zero, false, false, true);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// Bomb triggers react only to enemies and Terrator segments; liquid, spike and drop
		// triggers are ignored for every type.
		if (ProjectileType == 4)
		{
			if (!collider.CompareTag("EnemyTag") && !collider.CompareTag("TerratorSegmentTag"))
			{
				// Bomb can only hit enemies or terrator segment.
				return;
			}
		}

		if (collider.CompareTag("LiquidTag") || collider.CompareTag("JaxerSpikeTag") || collider.CompareTag("LiquidDropTag"))
		{
			return;
		}

		// Should only hit terrain on Terrain layer for E Web.
		if (ProjectileType == 2)
		{
			if (collider.gameObject.layer == Consts.LAYERS.INDEX.GEOM || collider.gameObject.layer == Consts.LAYERS.INDEX.DOORS || collider.gameObject.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
			{
				return;
			}
		}

		// Dead Terrator segments and enemy webs never reach DoCollision through a trigger.
		bool segmentDead = false;
		if (collider.CompareTag("TerratorSegmentTag"))
		{
			if (collider.transform.parent.GetComponent<TerratorSegment>().IsSegmentDead())
			{
				segmentDead = true;
			}
		}

		if (!collider.CompareTag("EnemyWeb") && !segmentDead)
		{
			DoCollision(collider.gameObject , (Vector2)collider.bounds.ClosestPoint(transform.position), false);
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		// Solid collisions count for the bomb only when they are enemies; the hit point is the
		// first contact.
		if (ProjectileType == 4)
		{
			if (!collision.gameObject.CompareTag("EnemyTag"))
			{
				// Bomb can only hit enemies. 
				return;
			}
		}

		DoCollision(collision.gameObject, (Vector2)collision.GetContact(0).point, false);
	}

	/// <summary>
	/// For area devices only the first contact of a flight deals damage; direct-hit devices pass
	/// every contact through. collisionForced is true only when the call comes from KillProjectile.
	/// </summary>
	private void DoCollision(GameObject theObjectHit, Vector2 hitPoint, bool collisionForced)
	{
		bool doAoE = true;
		if (Globals.DataStoreInventory.GetDeviceAoE(deviceType))
		{
			if (hitOnceForAoE)
			{
				doAoE = false;
			}

			hitOnceForAoE = true;
		}

		if (doAoE)
		{
			HitSomething(theObjectHit, hitPoint, collisionForced);
		}
	}

	private void HitSomething(GameObject objectHit, Vector2 hitPoint , bool collisionForced)
	{
		bool didDamage = false;
		bool didTerrDamage = false;
		bool tookDamage = false;
		bool terrClawKilled = false;
		bool hitEnemyAoE = false;
		bool doProjKill = false; 
		bool projKillImpact = false;
		bool projKillWithEnemy = false;
		bool projKillEnemyDead = false;
		Vector2 projKillExpPos = Vector2.zero;
		bool projKillTerrator = false;
		bool projKillShield = false;
		bool projKillForce = false;
		bool terrShieldHit = false;

		if (Globals.DataStoreInventory.GetDeviceAoE(deviceType))
		{
			// Repeats the circle query until it returns fewer colliders than the buffer holds,
			// doubling the buffer each time it fills (20, then 40), so no collider in range is
			// missed.
			int len = _collidersHit.Length;
			while (len == _collidersHit.Length)
			{
				int mask = Consts.LAYERS.MASKS.AOE_DAMAGE_MASK;
				if (Globals.DataStoreInventory.GetDeviceAoEIncPlayer(deviceType))
				{
					mask = Consts.LAYERS.MASKS.AOE_PLAYER_DAMAGE_MASK;
				}

				len = Physics2D.OverlapCircleNonAlloc(hitPoint,
					Globals.DataStoreInventory.GetDeviceAoERadiusOuter(deviceType), _collidersHit, mask);
				if (len == _collidersHit.Length)
				{
					System.Array.Resize(ref _collidersHit, _collidersHit.Length * 2);
					len = _collidersHit.Length;
					continue;
				}

				for (int c = 0; c < len; c++)
				{
					// Webs dissolve, enemies and Terrator segments take falloff damage, and the
					// player is hurt only for devices whose area includes the player. A Terrator
					// segment is recognised by its parent's tag.
					if (_collidersHit[c].CompareTag("EnemyWeb"))
					{
						int damageType = Consts.ENEMIES.CURE_DAMAGE_TYPE_E_WEB_LAUNCH;
						if (ProjectileType == 4)
						{
							damageType = Consts.ENEMIES.CURE_DAMAGE_TYPE_SWARM_LAUNCH_SPORE;
						}
						_collidersHit[c].GetComponent<Webs>().DisolveNow(damageType);
					}
					else if (_collidersHit[c].CompareTag("EnemyTag"))
					{
						didDamage = Globals.EnemyController.DamageEnemy(
							_collidersHit[c].GetComponent<EnemyTouchTrigger>().enemyAI.EnemySlotNo,
							DamageWithFalloff(Globals.DataStoreInventory.GetDeviceBaseDamageAmt(deviceType),
								Vector2.Distance(hitPoint, _collidersHit[c].bounds.ClosestPoint(hitPoint))), true,
							true, true, 0f, 1);
						hitEnemyAoE = true;
						if (didDamage)
						{
							tookDamage = true;
						}
					}
					else if (Globals.DataStoreInventory.GetDeviceAoEIncPlayer(deviceType) &&
					         _collidersHit[c].CompareTag("ThePlayerTag"))
					{
						float dmgAmt = DamageWithFalloff(
							Globals.DataStoreInventory.GetDeviceAoEPlayerDamageAmt(deviceType),
							Vector2.Distance(hitPoint,
								_collidersHit[c].bounds.ClosestPoint(hitPoint)));
						// Player damage that truncates to 0 (below 1) causes neither knockback nor
						// health loss.
						if ((int) dmgAmt != 0)
						{
							Globals.PlayerController.PlayerInfo.KnockBackStart(hitPoint.x, hitPoint.y,
								Globals.DataStoreInventory.GetDeviceAoEPlayerKnockback(deviceType));
							Globals.PlayerController.PlayerInfo.PlayerReduceHealth(dmgAmt);
						}
					}
					else if (_collidersHit[c].transform.parent.CompareTag("TerratorSegmentTag"))
					{
						int dmgVal = _collidersHit[c].GetComponent<TerratorTouchTrigger>().TheSegment
							.DamageTerrator(deviceType, DamageWithFalloff(
								Globals.DataStoreInventory.GetDeviceBaseDamageAmt(deviceType),
								Vector2.Distance(hitPoint,
									_collidersHit[c].bounds.ClosestPoint(hitPoint))), 0f);
						didTerrDamage = true;
						hitEnemyAoE = true;
						// A return of 3 from DamageTerrator is recorded as a claw kill, and 2 as a
						// shield hit.
						if (dmgVal == 3)
						{
							terrClawKilled = true;
						}

						if (dmgVal == 2)
						{
							terrShieldHit = true;
						}
					}
				}
			}

			// Lets clear the Crackable blocks if its a swarm spore
			if (ProjectileType == 4)
			{
				// Tests the eight cells around the integer cell of the hit point; count is passed
				// to each mining call and rises by one per mined cell.
				int aX = (int) hitPoint.x;
				int aY = (int) hitPoint.y;
				int count = 0;

				if (Globals.Blocks.IsCrackableBlock(aX - 1, aY))
				{
					Globals.Blocks.MineCrackedBlock(aX - 1, aY, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX + 1, aY))
				{
					Globals.Blocks.MineCrackedBlock(aX + 1, aY, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX, aY - 1))
				{
					Globals.Blocks.MineCrackedBlock(aX, aY - 1, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX, aY + 1))
				{
					Globals.Blocks.MineCrackedBlock(aX, aY + 1, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX - 1, aY - 1))
				{
					Globals.Blocks.MineCrackedBlock(aX - 1, aY - 1, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX - 1, aY + 1))
				{
					Globals.Blocks.MineCrackedBlock(aX - 1, aY + 1, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX + 1, aY - 1))
				{
					Globals.Blocks.MineCrackedBlock(aX + 1, aY - 1, count++);
				}

				if (Globals.Blocks.IsCrackableBlock(aX + 1, aY + 1))
				{
					Globals.Blocks.MineCrackedBlock(aX + 1, aY + 1, count++);
				}
				// Sound 100 is stopped and the mining sound played only when at least one cell was
				// mined.
				if (count != 0)
				{
					Globals.SoundController.StopSound(100);
					Globals.SoundController.PlaySound(Consts.AUDIO.EFFECTS.SWARM_BOMB_MINING);
				}
			}

			// Lets move the water
			if (ProjectileType == 4)
			{
				// Makes waves at the surface, at the bomb's x-position, only when the bomb is in
				// liquid and the surface is at most 2 units above it.
				float dif = LiquidEntryPoint.y - transform.position.y;
				if (InLiquid && dif <= 2)
				{
					LiquidGO.GenerateWavesFromPos(
						new Vector2(transform.position.x, LiquidEntryPoint.y),
						projectilesExtentX, -7);
				}
			}

			// When choosing how the impact is reported, Terrator damage takes priority over other
			// enemy hits; every area hit ends with an impact at the hit point.
			if (didTerrDamage)
			{
				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = true;
				projKillEnemyDead = terrClawKilled;
				projKillExpPos = hitPoint;
				projKillTerrator = true;
				projKillShield = terrShieldHit;
				projKillForce = false;
			}
			else if (hitEnemyAoE)
			{
				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = true;
				projKillEnemyDead = tookDamage;
				projKillExpPos = hitPoint;
				projKillTerrator = false;
				projKillShield = false;
				projKillForce = false;
			}
			else
			{
				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = false;
				projKillEnemyDead = false;
				projKillExpPos = hitPoint;
				projKillTerrator = false;
				projKillShield = false;
				projKillForce = false;
			}
		}
		else if(objectHit != null)
		{
			// Only device 6 damages enemies standing on a block directly; other devices fall
			// through to the plain impact branch below.
			if (objectHit.CompareTag("EnemyTag") &&
			    (!objectHit.GetComponent<EnemyTouchTrigger>().enemyAI.IsOnBlock() || deviceType == 6))
			{
				didDamage = Globals.EnemyController.DamageEnemy(
					objectHit.GetComponent<EnemyTouchTrigger>().enemyAI.EnemySlotNo,
					CalcDamage(), true, true, true, 0f, 0);

				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = true;
				projKillEnemyDead = didDamage;
				projKillExpPos = hitPoint;
				projKillTerrator = false;
				projKillShield = false;
				projKillForce = false;
			}
			else if (objectHit.CompareTag("TerratorSegmentTag"))
			{
				// We are hitting a segment of the terrator
				int value = objectHit.GetComponent<TerratorTouchTrigger>().TheSegment
					.DamageTerrator(deviceType, CalcDamage(), 0f);

				// Dead, Terror claw killed, shield is enabled

				if (value == 3)
				{
					didDamage = true;
				}

				if (value == 2)
				{
					terrShieldHit = true;
				}

				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = true;
				projKillEnemyDead = didDamage;
				projKillExpPos = hitPoint;
				projKillTerrator = true;
				projKillShield = terrShieldHit;
				projKillForce = false;
			}
			else
			{
				doProjKill = true;
				projKillImpact = true;
				projKillWithEnemy = false;
				projKillEnemyDead = false;
				projKillExpPos = hitPoint;
				projKillTerrator = false;
				projKillShield = false;
				projKillForce = false;
			}
		}
		
		// A forced call from KillProjectile does not kill again, which keeps KillProjectile and
		// HitSomething from recursing.
		if (doProjKill && !collisionForced)
		{
			KillProjectile(projKillImpact, projKillWithEnemy, projKillEnemyDead, projKillExpPos, projKillTerrator, projKillShield, projKillForce);
		}
	}

	/// <summary>
	/// Damage is full inside the full radius, then falls linearly to zero at the outer radius and
	/// never goes below zero. With full radius 1, outer radius 3 and distance 2: perc = 100 -
	/// 1/2*100 = 50, so half damage.
	/// </summary>
	private float DamageWithFalloff(float damage, float dist)
	{
		float newDamage = damage;
		float perc = 0f;
		if (dist > Globals.DataStoreInventory.GetDeviceAoERadiusFull(deviceType))
		{
			dist -= Globals.DataStoreInventory.GetDeviceAoERadiusFull(deviceType);
			perc = 100f - ((dist) /
			               (Globals.DataStoreInventory.GetDeviceAoERadiusOuter(deviceType) -
			                Globals.DataStoreInventory.GetDeviceAoERadiusFull(deviceType)) * 100f);
			newDamage = newDamage * (perc / 100f);
			if (newDamage < 0f)
			{
				newDamage = 0f;
			}
		}

		return newDamage;
	}

	/// <summary>
	/// Damage is full up to the falloff distance, then drops linearly to base * falloffMul at
	/// maxDistance. With base 10, falloff 4, maxDistance 8, mul 0.5 and distance 6: z = 8, factor
	/// 0.75, damage 7.5.
	/// </summary>
	private float CalcDamage()
	{
		float dist = Vector2.Distance(startPos, transform.position);
		float damage = Globals.DataStoreInventory.GetDeviceBaseDamageAmt(deviceType);
		if (dist > Globals.DataStoreInventory.GetDeviceDamageFalloff(deviceType))
		{
			float x = maxDistance - Globals.DataStoreInventory.GetDeviceDamageFalloff(deviceType);
			float y = dist - Globals.DataStoreInventory.GetDeviceDamageFalloff(deviceType);
			float z = x / (100.0f - Globals.DataStoreInventory.GetDeviceDamageFalloffMul(deviceType) * 100) * 100.0f;
			float newz = (100.0f - (y / z * 100.0f)) / 100f;
			damage = damage * newz;
		}

		return damage;
	}

	/// <summary>
	/// With impact, the impact object is placed at expPos (or at the tip when expPos is zero) and
	/// this object is deactivated; without impact only the collider object is hidden. In both cases
	/// ColliderGen is disabled and the shot is marked dead.
	/// </summary>
	private void KillProjectile(bool impact, bool withEnemy, bool enemyDead, Vector2 expPos, bool terrator, bool shield, bool forceCollision)
	{
		if (ProjectileType == 3)
		{
			Globals.SoundController.StopSound(Consts.AUDIO.EFFECTS.STASIS_LOOP);
		}

		if (ProjectileType == 4)
		{
			// Play sound bomb explode
			Globals.SoundController.PlaySound(100,
				transform.position, 5);   
		}
		if (impact)
		{
			if (expPos == Vector2.zero)
			{
				TheImpact.transform.position = TheTip.transform.position;
			}
			else
			{
				TheImpact.transform.position = expPos;
			}

			// Shield hits play no impact sound. The rail rifle is silent when no enemy was hit,
			// and the bomb has no case here.
			if (!shield)
			{
				int soundId = -1;
				switch (ProjectileType)
				{
					// f
					case 0:
					{
						if (withEnemy)
						{
							soundId = Consts.AUDIO.EFFECTS.FISH_RIFLE_IMPACT_ENEMY;
						}
						else
						{
							soundId = Consts.AUDIO.EFFECTS.FISH_RIFLE_IMPACT;
                        }

						break;
					}

					// r
					case 1:
					{
						if (withEnemy)
						{
							soundId = Consts.AUDIO.EFFECTS.RAIL_RIFLE_IMPACT_ENEMY;
						}

						break;
					}

					// w
					case 2:
					{
						if (withEnemy)
						{
							soundId = Consts.AUDIO.EFFECTS.ENEMY_WEB_IMPACT_ENEMY;
						}
						else
						{
							soundId = Consts.AUDIO.EFFECTS.ENEMY_WEB_IMPACT;
						}

						break;
					}

					// s
					case 3:
					{
						if (withEnemy)
						{
							soundId = Consts.AUDIO.EFFECTS.STASIS_IMPACT_ENEMY;
						}
						else
						{
							soundId = Consts.AUDIO.EFFECTS.STASIS_IMPACT;
                        }

						break;
					}
				}

				if (soundId != -1)
				{
                    Globals.SoundController.PlaySound(soundId);
				}
			}

			TheImpact.GetComponent<ProjectileImpact>().EnableImpact(terrator);
			gameObject.SetActive(false);
			// The forced collision runs after deactivation with a null object, so only area
			// devices do anything in HitSomething.
			if (forceCollision)
			{
				DoCollision(null, TheImpact.transform.position, true);
			}
		}
		else
		{
			ColliderObject.SetActive(false);
		}

        ColliderObject.GetComponent<ColliderGen>().Disable();
		projectileDead = true;
    }
}
