/*
 * Runs periodic volleys of falling projectiles around the player. When the timer expires and no
 * projectile is in flight, Update places a random number from a fixed pool above the visible
 * screen. Each frame it then turns on a projectile's collider once it drops near player height,
 * caps its fall speed and retires it below the screen. Collision callbacks from the per-projectile
 * collider scripts show the matching impact, retire the projectile and damage the player directly
 * or by splash. All per-projectile arrays are indexed by the same slot number and need at least as
 * many entries as TheProjectiles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TerratorProjectileType0Controller : MonoBehaviour {
	public TerratorSpawner TerratorSpawner;
	public TerratorController TheController;
	public Rigidbody2D[] TheProjectiles;
	public GameObject[] TheProjectilesTrail;
    public ColliderGen[] TheProjectilesColliders;
	public ParticleSystem[] TheImpacts;
	public bool DisableOnFinish;

	/// <summary>
	/// Time after which the next volley may launch.
	/// </summary>
	private float nextTime = 0f;
	private ProjectileData[] projectileInfo;
	/// <summary>
	/// Projectiles currently in flight; a new volley launches only when this is zero.
	/// </summary>
	private int projectilesActive;
    private CameraFollow theCameraFollow;

    /// <summary>
    /// Per-slot state, reset for each slot when a volley launches.
    /// </summary>
    class ProjectileData {
        public bool Colliding;
        public bool Active;
        public float VelX;
        /// <summary>
        /// Extra height of 0 or 3 above the player at which this projectile's collider switches on.
        /// </summary>
        public int RandomBlocksAbovePlayerCollide;
        /// <summary>
        /// Time of the last splash damage, used to limit splash damage to once per second.
        /// </summary>
        public float DamagePlayerTime;
        /// <summary>
        /// Set on a direct hit so the impact splash does not damage the player a second time.
        /// </summary>
        public bool HitPlayer;
    }

	void Awake() {
        theCameraFollow = Globals.LevelController._playerCameraFollow;

		projectileInfo = new ProjectileData[TheProjectiles.Length];
		for(int i = 0; i < projectileInfo.Length; i++) {
			projectileInfo[i] = new ProjectileData();
			TheProjectiles[i].gameObject.SetActive(false);
		}
		// The controller starts inactive, so volleys begin only after something enables it;
		// OnEnable then sets the first delay.
		gameObject.SetActive(false);

		for(int i = 0; i < TheImpacts.Length; i++)
			TheImpacts[i].trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
	}
	
	void OnEnable() {
		// The integer overload excludes its maximum, so the first volley comes 10 to 14 whole
		// seconds after enabling.
		nextTime = Time.time+Random.Range(10, 15);
	}
	
	void Update() {
		// DisableOnFinish blocks new volleys while the ones in flight are allowed to finish.
		if(Time.time > nextTime && projectilesActive == 0 && !DisableOnFinish) {
            theCameraFollow.StartShake(1.5f, 0.07f);
        
			// Uses the first N slots, with N between 3 and TheProjectiles.Length inclusive.
			projectilesActive = Random.Range(3, TheProjectiles.Length+1);
			for(int i = 0; i < projectilesActive; i++) {
				// Curve
				TheProjectilesTrail[i].transform.parent = TheProjectiles[i].transform;
				TheProjectilesTrail[i].transform.localPosition = Vector2.zero;
				
				float dist = Globals.LevelController.CurrInfo.screenVisX+2;
				// Example: with screenVisX 10, x falls within 12 units either side of the player;
				// y is 3 to 12 units above the top of the visible area.
				TheProjectiles[i].transform.position = new Vector2(Globals.PlayerController.PlayerInfo.CurrBlockX+Random.Range(-dist, dist), Globals.PlayerController.PlayerInfo.CurrBlockY+Globals.LevelController.CurrInfo.screenVisY+Random.Range(3, 13));
				TheProjectiles[i].gameObject.SetActive(true);
				projectileInfo[i].Colliding = false;
                projectileInfo[i].Active = true;
                // One chance in five that the collider switches on 3 blocks higher than normal.
                projectileInfo[i].RandomBlocksAbovePlayerCollide = Random.Range(0,5) == 0 ? 3 : 0;
                projectileInfo[i].DamagePlayerTime = 0f;
                projectileInfo[i].HitPlayer = false;
				
				// 3 groups, Left of center, center, to the right of center
				if(TheProjectiles[i].transform.position.x <= Globals.PlayerController.PlayerInfo.CurrBlockX-Globals.LevelController.CurrInfo.screenVisX+2) // Left
    				projectileInfo[i].VelX = Random.Range(0f,3f);
				else if(TheProjectiles[i].transform.position.x >= Globals.PlayerController.PlayerInfo.CurrBlockX+Globals.LevelController.CurrInfo.screenVisX-2) // Right
    				projectileInfo[i].VelX = Random.Range(-3f,0f);
				else // Center
    				projectileInfo[i].VelX = Random.Range(-3f,3f);
			}


		    if (TerratorSpawner.IsPlayerInBossArea()) {
		        Globals.SoundController.PlaySound(84);
		    }

            startTime = Time.time;
            // The next volley is due 4 to 9 s after this one, but it still waits until every
            // projectile is gone.
            nextTime = startTime+Random.Range(4, 10);
        }
		
		
		if(projectilesActive > 0) {

			for(int i = 0; i < TheProjectiles.Length; i++) {
				if(projectileInfo[i].Active) {
					// Check if projectile at the right place to do collisions
					if(!projectileInfo[i].Colliding && TheProjectiles[i].transform.position.y <= Globals.PlayerController.PlayerInfo.CurrBlockY+2+projectileInfo[i].RandomBlocksAbovePlayerCollide) {
						TheProjectilesColliders[i].Reset(2);
						projectileInfo[i].Colliding = true;
					}
					
					
				    // Fall speed is capped at 5 units per second.
				    if(TheProjectiles[i].velocity.y < -5f)
				        TheProjectiles[i].velocity = new Vector2(TheProjectiles[i].velocity.x,-5f);
				    
	    
					// Projectiles that miss everything are retired 5 units below the bottom of the
					// visible area.
					if(TheProjectiles[i].transform.position.y < Globals.PlayerController.PlayerInfo.CurrBlockY-Globals.LevelController.CurrInfo.screenVisY-5)
						KillProjectile(i);
				}
			}
		}
		
		// Once DisableOnFinish is set and the last projectile is gone, Update stops running.
		if(projectilesActive == 0 && DisableOnFinish)
			enabled = false;
	}
	
	void KillProjectile(int p) {
		// Detaching the trail keeps it from being deactivated along with the projectile.
		TheProjectilesTrail[p].transform.parent = transform.parent;
		TheProjectiles[p].gameObject.SetActive(false);
		TheProjectilesColliders[p].Disable();
		projectileInfo[p].Active = false;
		projectilesActive--;
	}
	
	private float startTime = -1f;
	public void OnProjectileCollision(int p, GameObject collisionGO) {
		
		// The Active check keeps a repeated collision from showing the impact again or
		// decrementing the counter twice.
		if(projectileInfo[p].Active) {
            TheImpacts[p].transform.position = TheProjectiles[p].position;
			TheImpacts[p].gameObject.SetActive(true);

			KillProjectile(p);

			// Play SFX
            if (TerratorSpawner.IsPlayerInBossArea() && Globals.Blocks.IsOnScreen(TheProjectiles[p].position, 2f)) {
                Globals.SoundController.PlaySound(85);
            }
		}
		
		
        // The player checks below run even if the slot was already inactive; a direct hit marks
        // HitPlayer so impact splash is skipped.
        if (collisionGO.CompareTag("ThePlayerTag")) {
		    TheController.DamagePlayerProjectile(TheProjectiles[p].position);
		    projectileInfo[p].HitPlayer = true;
		    return;
        }
        // It's possible this collision registered with the player's box collider, but the player was touching a fence at the time meaning the collider missed - do an OverlapCircle
		if (Physics2D.OverlapCircleNonAlloc(TheProjectiles[p].position, Consts.TERRATOR.PROJECTILE_DAMAGE_RAYCAST_RADIUS[Globals.DataStoreGeneral.CurrWorldID], collisions, Consts.LAYERS.MASKS.THE_PLAYER) != 0) {
            TheController.DamagePlayerProjectileSplash();
            projectileInfo[p].HitPlayer = true;
        }
	}
	
	private System.Collections.Generic.List<ParticleSystem.Particle> triggerEnter = new System.Collections.Generic.List<ParticleSystem.Particle>(1);
	private Collider2D[] collisions = new Collider2D[1];
	public void OnImpactTrigger(int p) {
        // Splash damage applies only without a prior direct hit, at most once per second per slot,
        // and only if an impact particle just entered the player's collider.
        if (!(!projectileInfo[p].HitPlayer && Time.time - projectileInfo[p].DamagePlayerTime >= 1f && TheImpacts[p].GetTriggerParticles(ParticleSystemTriggerEventType.Enter, triggerEnter) > 0)) return;
        
        TheController.DamagePlayerProjectileSplash();
        projectileInfo[p].DamagePlayerTime = Time.time;
    }
}
