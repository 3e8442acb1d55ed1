/*
 * Passes 2D trigger entries on this collider to its EnemyProjectileType9Nav.
 */
using UnityEngine;

public class EnemyProjectileType9Trigger : MonoBehaviour
{
    public EnemyProjectileType9Nav Controller;


    void OnTriggerEnter2D(Collider2D other)
    {
        Controller.TriggerEnter(other.gameObject);

    }
}
