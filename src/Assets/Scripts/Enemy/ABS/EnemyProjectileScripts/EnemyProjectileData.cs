/*
 * Holds one flag, InLiquid, which the flight script clears on each launch and reads every frame.
 */
using UnityEngine;

public class EnemyProjectileData : MonoBehaviour
{
    public bool InLiquid = false;
}
