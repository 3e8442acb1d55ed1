/*
 * Relays 2D trigger enter and exit to EnemyAI's attack-zone handlers without checking which
 * collider caused them.
 */
using UnityEngine;

public class EnemyAttackZone : MonoBehaviour
{
    public EnemyAI enemyAI;

    private void OnTriggerEnter2D()
    {
        enemyAI.PlayerAttackZone_OnTriggerEnter2D();
    }

    private void OnTriggerExit2D()
    {
        enemyAI.PlayerAttackZone_OnTriggerExit2D();
    }
}
