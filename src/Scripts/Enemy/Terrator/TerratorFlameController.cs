/*
 * Runs a flame attack as a light and particle effect. StartFlame starts the particles, shows the
 * light at zero intensity and enables the component. Update then fades the light in, counts live
 * particles and moves the light to their average position. Once the count falls below half its
 * peak, or StopFlame is called, the light fades out and the component disables itself. Because of
 * this, the enabled flag is what IsFlaming reports. Particle collisions with the player apply
 * flame damage, and any other hit damages an enemy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TerratorFlameController : MonoBehaviour {
	public TerratorController TheController;

	public ParticleSystem thePS;
	public Light theLight;
	[Header("Seconds to fade to full")]
	public float toFull = 0.3f;
	[Header("Seconds to fade to off")]
	public float toOff = 0.8f;
	
	/// <summary>
	/// GetParticles copies at most this many particles, so the count used in Update never exceeds
	/// 200.
	/// </summary>
	private ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[200];
	private float initIntensity;
	/// <summary>
	/// 0 fades in, 1 holds at full intensity (Update has no case for it), 2 fades out.
	/// </summary>
	private int lightState;
	/// <summary>
	/// Peak particle count seen since the last StartFlame, used to detect when emission has died
	/// down.
	/// </summary>
	private int maxP;
	private ParticleSystem.InheritVelocityModule theInheritVel;
	private float inheritVelMul;
	
	private void Awake() {
		initIntensity = theLight.intensity;
		// Update runs only while enabled, so the fade logic is idle until StartFlame.
		enabled  = false;
		theLight.gameObject.SetActive(false);

		// The module struct writes through to the particle system, so keeping it lets Update lower
		// the multiplier and StartFlame restore the stored starting value.
		theInheritVel = thePS.inheritVelocity;
	    inheritVelMul = theInheritVel.curveMultiplier;
	}

	public bool IsFlaming() {
		return enabled ;
	}
	
	public void StartFlame() {
		thePS.Play();

		theLight.intensity = 0f;
		theLight.gameObject.SetActive(true);

	    theInheritVel.curveMultiplier = inheritVelMul;
        lightState = 0;
        
		enabled  = true;
		maxP = 0;

		// The sound plays for any non-boss spawner, and for a boss spawner only while the player
		// is inside the boss area; its id is offset by the current world id.
		if((Globals.LevelController.TerratorSpawner.SpawnType == (int)Consts.TERRATOR.SPAWNER_TYPE.BOSS && Globals.LevelController.TerratorSpawner.IsPlayerInBossArea())
		   || Globals.LevelController.TerratorSpawner.SpawnType != (int)Consts.TERRATOR.SPAWNER_TYPE.BOSS) {
		  Globals.SoundController.PlaySound(118+Globals.DataStoreGeneral.CurrWorldID);
		}
	}
	
	public void StopFlame() {
		// Only emission stops; live particles play out while state 2 fades the light, and Update
		// disables the component when intensity reaches zero.
		thePS.Stop(true, ParticleSystemStopBehavior.StopEmitting);

		lightState = 2;

		Globals.SoundController.FadeOut(118+Globals.DataStoreGeneral.CurrWorldID, 1f);
	}
	
	/// <summary>
	/// Cuts the light and disables the component at once instead of fading, though particles
	/// already emitted still finish.
	/// </summary>
	public void StopFlameImmediate() {
		thePS.Stop(true, ParticleSystemStopBehavior.StopEmitting);
		
		lightState = 0;
		theLight.intensity = 0f;
		enabled  = false;
		theLight.gameObject.SetActive(false);	

		Globals.SoundController.FadeOut(118+Globals.DataStoreGeneral.CurrWorldID, 1f);
	}
	
	void Update() {
		int i;
		switch(lightState) {
			case 0:
				// Example: initIntensity 2 and toFull 0.3 at 60 fps add about 0.11 per frame, so
				// full intensity is reached in about 0.3 s.
				theLight.intensity += (initIntensity*((Time.deltaTime)/toFull));
				if(theLight.intensity >= initIntensity) {
					theLight.intensity = initIntensity;
					lightState++;
				}
				break;
			
			case 2:
				theLight.intensity -= (initIntensity*((Time.deltaTime)/toOff));
				if(theLight.intensity <= 0f) {
					theLight.intensity = 0f;
					enabled  = false;
					theLight.gameObject.SetActive(false);
				}
				break;
		}
		
		
		// Returning on zero particles skips the average below, which would otherwise divide by
		// zero.
		i = thePS.GetParticles(m_Particles);
		if(i == 0)
			return;
		
		if(i > maxP)
			maxP = i;
		
		// Example: with a peak of 200, once fewer than 100 remain, a light at full starts fading
		// out and the sound fades. The velocity-inheritance multiplier also drops by 4 per second,
		// clamped to 0..1, so it goes from 1 to 0 in a quarter second.
		if(i < maxP/2) {
			if(lightState == 1) {
				lightState++;
				Globals.SoundController.FadeOut(118+Globals.DataStoreGeneral.CurrWorldID, 1f);
			}
			
			theInheritVel.curveMultiplier -= (Time.deltaTime*4f);
			theInheritVel.curveMultiplier = Mathf.Clamp(theInheritVel.curveMultiplier, 0f, 1f);
		}

	    // The light follows the centroid of the live particles, pinned at z = -2.
	    lightPos = Vector3.zero;
	    for(var j = 0; j < i; j++) {
	        lightPos += m_Particles[j].position;
	    }

	    lightPos /= i;
	    lightPos.z = -2f;
		theLight.transform.position = lightPos;
    }

	private Vector3 lightPos;
	void OnParticleCollision(GameObject other) {
		
		// Anything not tagged as the player is treated as an enemy, so its parent must carry an
		// EnemyAI.
		if(other.tag == "ThePlayerTag") {
		    TheController.DamagePlayerFlame();
			return;
		}

		Globals.EnemyController.DamageEnemy(other.transform.parent.GetComponent<EnemyAI>().EnemySlotNo, -1f, false, true, true, 0f, 10);
	}
}
