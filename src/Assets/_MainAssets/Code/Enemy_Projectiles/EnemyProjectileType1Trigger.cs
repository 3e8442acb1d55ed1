/*
 * Forwards every 2D trigger entry on this collider to the linked Type1 projectile's TriggerEnter.
 */
using UnityEngine;

public class EnemyProjectileType1Trigger : MonoBehaviour
{
    public EnemyProjectileType1Nav Controller;

    private void OnTriggerEnter2D(Collider2D other)
    {
        Controller.TriggerEnter(other.gameObject);
    }
}
