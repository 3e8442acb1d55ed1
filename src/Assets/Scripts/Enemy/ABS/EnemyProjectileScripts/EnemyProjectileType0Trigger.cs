/*
 * Forwards 2D trigger entries to the projectile's flight script.
 */
using UnityEngine;

public class EnemyProjectileType0Trigger : MonoBehaviour
{
    public EnemyProjectileType0Nav Controller;
	private void OnTriggerEnter2D(Collider2D other)
	{
		Controller.TriggerEnter(other.gameObject);
	}
}
