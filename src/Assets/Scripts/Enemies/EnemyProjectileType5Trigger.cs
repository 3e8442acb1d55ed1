/*
 * Passes each 2D trigger contact's GameObject to the fifth-kind projectile's TriggerEnter.
 */
using UnityEngine;

public class EnemyProjectileType5Trigger : MonoBehaviour
{
	public EnemyProjectileType5Nav Controller;

	private void OnTriggerEnter2D(Collider2D other)
	{
		Controller.TriggerEnter(other.gameObject);
	}
}
