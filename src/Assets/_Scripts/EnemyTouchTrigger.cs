/*
 * Forwards every frame of 2D trigger contact to the linked EnemyAI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;


public class EnemyTouchTrigger : MonoBehaviour
{

    public EnemyAI enemyAI;

    void OnTriggerStay2D(Collider2D collision)
    {
        enemyAI.Enemy_OnTriggerStay2D(collision);
    }
}
