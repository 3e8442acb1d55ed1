/*
 * Forwards Unity's OnParticleSystemStopped message from this object's particle system to its
 * ProjectileImpact.
 */
using UnityEngine;

public class ProjectileImpactStop : MonoBehaviour 
{
	public ProjectileImpact ImpactController;

	public void OnParticleSystemStopped()
	{
		ImpactController.ParticleSystemHasStopped();	
	}
}
