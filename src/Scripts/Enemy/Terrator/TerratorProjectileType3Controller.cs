/*
 * Fires a burst of every projectile in the pool upward out of the eat zone, and handles each until
 * it lands or falls out of view. Bursts happen when the timer expires, nothing is in flight and
 * the player is at least 4 units from the eat zone. Colliders turn on only while a projectile is
 * falling near the player's height, fall speed is capped, and projectiles below the screen are
 * retired. Each landing shows an impact and may spawn an enemy there. Direct contact damages the
 * player, and impact particles entering the player add throttled splash damage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TerratorProjectileType3Controller : MonoBehaviour {
	public TerratorSpawner TerratorSpawner;
	public TerratorController TheController;
	public Rigidbody2D[] TheProjectiles;
	public GameObject[] TheProjectilesTrail;
    public ColliderGen[] TheProjectilesColliders;
	public ParticleSystem[] TheImpacts;
	public GameObject LaunchPS;
	public bool DisableOnFinish;

	private Vector3 startPoint, endPoint, midPoint;
	private float nextTime = 0f;
	/// <summary>
	/// Per-slot state, reset for each slot at launch.
	/// </summary>
	private ProjectileData[] projectileInfo;
	private int projectilesActive;

	class ProjectileData {
		public bool Colliding;
		public bool Active;
		public float DamagePlayerTime;
		public int RandomBlocksAbovePlayerCollide;
		public bool HitPlayer;
	}
	
	void Awake() {
		projectileInfo = new ProjectileData[TheProjectiles.Length];
		for(int i = 0; i < projectileInfo.Length; i++) {
			projectileInfo[i] = new ProjectileData();
			TheProjectiles[i].gameObject.SetActive(false);
		}
		gameObject.SetActive(false);

		for(int i = 0; i < TheImpacts.Length; i++)
			TheImpacts[i].trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
	}
	
	void OnEnable() {
		// Integer range excludes its maximum, so the first burst is due 10 to 19 whole seconds
		// after enabling.
		nextTime = Time.time+Random.Range(10, 20);
	}
	
	void Update() {
		if(Time.time > nextTime && projectilesActive == 0 && !DisableOnFinish) {
			// If the player is closer than 4 units, nothing launches, but the timer below is still
			// reset, which postpones the burst.
			if(Vector2.Distance((Vector2)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, (Vector2)TheController.eatZone.transform.position) >= 4f) {
				LaunchPS.transform.position = TheController.eatZone.transform.position;
				LaunchPS.SetActive(true);
				
				// Every slot fires in each burst.
				projectilesActive = TheProjectiles.Length;
				for(int i = 0; i < projectilesActive; i++) {
					// Curve
					TheProjectilesTrail[i].transform.parent = TheProjectiles[i].transform;
					TheProjectilesTrail[i].transform.localPosition = Vector2.zero;
					
					TheProjectiles[i].transform.position = TheController.eatZone.transform.position;
					TheProjectiles[i].gameObject.SetActive(true);
					int left = Random.Range(0, 2) == 0 ? 1 : -1;
					// Example: left = -1 and a roll of 50 give x = -250. Sideways force ranges 0
					// to 399 in either direction, and upward force ranges 600 to 1199.
					float x = (200+Random.Range(-200, 200))*left;
					float y = 900+Random.Range(-300, 300);
					TheProjectiles[i].AddForce(new Vector2(x, y));
					projectileInfo[i].Colliding = false;
					projectileInfo[i].Active = true;
                    projectileInfo[i].DamagePlayerTime = 0f;
					projectileInfo[i].RandomBlocksAbovePlayerCollide = Random.Range(0,5) == 0 ? 3 : 0;
					projectileInfo[i].HitPlayer = false;
				}


			    if (TerratorSpawner.IsPlayerInBossArea()) {
			        Globals.SoundController.PlaySound(67);
			    }
			}
			
            startTime = Time.time;
            // The next attempt comes 7 to 14 s later, whether or not this one launched.
            nextTime = startTime+Random.Range(7, 15);
		}
		
		
		if(projectilesActive > 0) {
			for(int i = 0; i < TheProjectiles.Length; i++) {
				if(projectileInfo[i].Active) {
					// Check if projectile at the right place (and is falling) to do collisions
					if(!projectileInfo[i].Colliding && TheProjectiles[i].velocity.y < 0f && TheProjectiles[i].transform.position.y <= Globals.PlayerController.PlayerInfo.CurrBlockY+2+projectileInfo[i].RandomBlocksAbovePlayerCollide) {
						TheProjectilesColliders[i].Reset(2);
						projectileInfo[i].Colliding = true;
					}
					
					
				    // Fall speed is capped at 10 units per second.
				    if(TheProjectiles[i].velocity.y < -10f)
				        TheProjectiles[i].velocity = new Vector2(TheProjectiles[i].velocity.x,-10f);
				    
	    
				    
					if(TheProjectiles[i].transform.position.y < Globals.PlayerController.PlayerInfo.CurrBlockY-Globals.LevelController.CurrInfo.screenVisY-5)
						KillProjectile(i);
				}
			}
		}
		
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
		
		// The Active check keeps a repeated collision from showing the impact, spawning or
		// decrementing the counter twice.
		if(projectileInfo[p].Active) {
            TheImpacts[p].transform.position = TheProjectiles[p].position;
			TheImpacts[p].gameObject.SetActive(true);

			KillProjectile(p);
			// Play SFX
            if (Globals.Blocks.IsOnScreen(TheProjectiles[p].position, 2f)) {
			    Globals.SoundController.PlaySound(68);
			}

			// Maybe spawn regenerating block enemy
			if(Random.Range(0f, 1f) <= 0.65f && Vector2.Distance((Vector2)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, TheProjectiles[p].position) > 1.5f && Globals.EnemyController.CanEnemySpawnHere(TheProjectiles[p].position.x, TheProjectiles[p].position.y))
				Globals.EnemyController.SpawnEnemyAt(23, TheProjectiles[p].position.x, TheProjectiles[p].position.y, true, null);
		}
		
		
        // Direct hits are checked even for an inactive slot, and mark HitPlayer so the impact
        // splash skips this projectile.
        if (collisionGO.CompareTag("ThePlayerTag")) {
		    TheController.DamagePlayerProjectile(TheProjectiles[p].position);
		    projectileInfo[p].HitPlayer = true;
        }
	}

	private System.Collections.Generic.List<ParticleSystem.Particle> triggerEnter = new System.Collections.Generic.List<ParticleSystem.Particle>(1);
	public void OnImpactTrigger(int p) {
        // Splash applies at most once per second per slot, never after a direct hit, and only when
        // an impact particle just entered the player's collider.
        if (!projectileInfo[p].HitPlayer && Time.time - projectileInfo[p].DamagePlayerTime >= 1f && TheImpacts[p].GetTriggerParticles(ParticleSystemTriggerEventType.Enter, triggerEnter) > 0) {
            TheController.DamagePlayerProjectileSplash();
            projectileInfo[p].DamagePlayerTime = Time.time;
        }
	}
}
