/*
 * Forwards every 2D trigger entry on this collider to the linked Type10 projectile's TriggerEnter.
 */
using UnityEngine;

public class EnemyProjectileType10Trigger : MonoBehaviour
{
    public EnemyProjectileType10Nav Controller;

    private void OnTriggerEnter2D(Collider2D other)
    {
        Controller.TriggerEnter(other.gameObject);
    }
}
