/*
 * Fades an impact light to zero over `life` seconds after each enable, then tells the projectile
 * controller the impact is done and hides itself when its particle system stops.
 */
using UnityEngine;

public class EnemyProjectileImpact : MonoBehaviour
{
	public EnemyProjectiles TheController;
	public Light li;
	[Header("Seconds to dim the light")]
	public float life = 0.2f;
	private float initIntensity = -1;
	
	private void Awake()
	{
		if (initIntensity == -1)
        {
			initIntensity = li.intensity;
		}
	}
	public void EnableImpact()
    {
		// If the object started inactive, Awake has not run yet, so the light's first intensity is
		// captured here instead.
		if (initIntensity == -1)
		{
			initIntensity = li.intensity;
		}
		else
		{
			li.intensity = initIntensity;
		}
		gameObject.SetActive(true);
    }
	private void Update()
	{
		li.intensity -= initIntensity * (Time.deltaTime/life);
	}
	private void OnParticleSystemStopped()
	{
		TheController.ImpactParticleFinished();
		gameObject.SetActive(false);
	}
}
