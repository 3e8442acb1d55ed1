/*
 * Forwards every 2D trigger entry on this collider to the linked Type2 projectile's TriggerEnter.
 */
using UnityEngine;

public class EnemyProjectileType2Trigger : MonoBehaviour
{
    public EnemyProjectileType2Nav Controller;

    private void OnTriggerEnter2D(Collider2D other)
    {
        Controller.TriggerEnter(other.gameObject);
    }
}
