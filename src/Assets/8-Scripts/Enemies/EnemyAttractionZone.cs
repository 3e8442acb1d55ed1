/*
 * Relays 2D trigger enter and exit to EnemyAI's attraction-zone handlers without checking which
 * collider caused them.
 */
using UnityEngine;

public class EnemyAttractionZone : MonoBehaviour
{
    public EnemyAI enemyAI;

    private void OnTriggerEnter2D()
    {
        enemyAI.PlayerAttractionZone_OnTriggerEnter2D();
    }

    private void OnTriggerExit2D()
    {
        enemyAI.PlayerAttractionZone_OnTriggerExit2D();
    }
}
