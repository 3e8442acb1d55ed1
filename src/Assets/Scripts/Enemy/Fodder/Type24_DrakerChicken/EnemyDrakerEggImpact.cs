/*
 * Dims the burst's light from its starting intensity over `life` seconds each time it is enabled,
 * and forwards particle trigger and stop events to the egg controller.
 */
using UnityEngine;

public class EnemyDrakerEggImpact : MonoBehaviour
{
	public EnemyDrakerEggController TheController;
	public Light li;
	[Header("Seconds to dim the light")]
	public float life = 0.2f;
	private float initIntensity;
	
	private void Awake()
	{
		initIntensity = li.intensity;
	}
	private void OnEnable()
	{
		li.intensity = initIntensity;
	}
	private void Update()
	{
		// The light loses its full starting intensity per `life` seconds, so 2 with life 0.2 drops
		// by 10 per second.
		li.intensity -= initIntensity * (Time.deltaTime/life);
	}
	private void OnParticleTrigger()
	{
		TheController.OnImpactTrigger();
	}
	private void OnParticleSystemStopped()
	{
		TheController.OnImpactFinished();
	}
}
