/*
 * Passes the egg's physical collisions to its controller.
 */
using UnityEngine;

public class EnemyDrakerEggCollider : MonoBehaviour
{
    public EnemyDrakerEggController TheController;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        TheController.OnProjectileCollision(collision.gameObject);
    }
}
