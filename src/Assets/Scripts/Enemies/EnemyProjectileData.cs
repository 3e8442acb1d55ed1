/*
 * Flags on a projectile object; the fifth-kind projectile clears InLiquid on each fire and polls
 * it every frame.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileData : MonoBehaviour
{
	public bool IsProjectile1 = false;
	public bool IsProjectile2 = false;
	public bool IsProjectile3 = false;
	public bool IsProjectile4 = false;
	public bool InLiquid = false;
}
