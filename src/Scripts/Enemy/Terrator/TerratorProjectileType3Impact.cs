/*
 * Dims the impact light linearly over life seconds, restores full brightness on each reactivation,
 * and passes particle trigger events to the controller.
 */
using UnityEngine;

public class TerratorProjectileType3Impact : MonoBehaviour {
    public TerratorProjectileType3Controller TheController;
    public int ProjectileNo;
	public Light li;
	[Header("Seconds to dim the light")]
	public float life = 0.2f;

	private float initIntensity;

	void Awake() {
		initIntensity = li.intensity;
	}
	
	void OnEnable()
	{
		li.intensity = initIntensity;
	}
	
	void Update()
	{
		// Example: with life 0.2, the light loses its full starting intensity over 0.2 seconds.
		li.intensity -= (initIntensity*((Time.deltaTime)/life));
	}
	
	void OnParticleTrigger() {
		// Passes the slot index so the controller can apply that projectile's throttled splash
		// damage.
		TheController.OnImpactTrigger(ProjectileNo);
	}
}
