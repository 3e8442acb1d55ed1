/*
 * Forwards the particle system's trigger and stopped callbacks to the linked fourth-kind
 * projectile.
 */
using UnityEngine;

public class EnemyProjectileType4Trigger : MonoBehaviour
{
	public EnemyProjectileType4Nav Controller;

	private void OnParticleTrigger()
	{
		Controller.TriggerEnter();
	}

	private void OnParticleSystemStopped()
	{
		Controller.ParticleStopped();
	}
}
