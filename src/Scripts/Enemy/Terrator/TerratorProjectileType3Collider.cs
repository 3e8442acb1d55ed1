/*
 * Forwards this projectile's collisions, tagged with its slot index, to the Type3 controller that
 * owns the projectile slots.
 */
using UnityEngine;

public class TerratorProjectileType3Collider : MonoBehaviour {
    public TerratorProjectileType3Controller TheController;
    public int ProjectileNo;

    void OnCollisionEnter2D(Collision2D collision) {
        TheController.OnProjectileCollision(ProjectileNo, collision.gameObject);
    }
}
