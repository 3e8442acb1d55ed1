/*
 * Handles solid collisions with a door. Enemies and player bombs are hit only while the door is
 * closing (state 3), and physics objects other than type 3 are destroyed in any state. A player
 * touching a locked door (state 4) is knocked back, loses 10 health, and triggers touch particles
 * and a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class FixtureDoor_Collider : MonoBehaviour
{
    public FixtureDoor theDoor;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("EnemyTag"))
        {
            if (theDoor.doorState == 3)
            {
                // The enemy's EnemyAI sits on the parent of the colliding object.
                Globals.EnemyController.DamageEnemy(coll.transform.parent.GetComponent<EnemyAI>().EnemySlotNo, -1, false, true, false, 0, 4);
            }

        }

        if (coll.gameObject.CompareTag("PhysObjectTag"))
        {
            if (coll.gameObject.transform.parent.GetComponent<PhysObject>().ObjectType != 3)
            {
                coll.transform.parent.GetComponent<PhysObject>().KillObjectNoAnim(true);
            }
        }

        if (theDoor.doorState == 4)
        {
            if (coll.gameObject.CompareTag("ThePlayerTag"))
            {
                Globals.PlayerController.PlayerInfo.KnockBackStart(theDoor.transform.position.x, theDoor.transform.position.y, 5);
                Globals.PlayerController.PlayerInfo.PlayerReduceHealth(10);

                theDoor.TouchParticles.SetActive(true);
                theDoor.TouchParticles.GetComponent<ParticleSystem>().Play();

                Globals.SoundController.PlaySound(50);
            }
        }

        if (theDoor.doorState == 3)
        {
            if (coll.gameObject.CompareTag("PlayerProjectileTag"))
            {
                // Only ProjectileAI objects of type 4 are removed, through KillBomb.
                if (coll.gameObject.GetComponent<ProjectileAI>())
                {
                    if (coll.gameObject.GetComponent<ProjectileAI>().ProjectileType == 4)
                    {
                        coll.gameObject.GetComponent<ProjectileAI>().KillBomb();
                    }
                }
            }
        }
    }
}
