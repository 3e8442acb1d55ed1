/*
 * Holds the pool of fourth-kind projectiles and their per-subtype start colours, indexed by
 * subtype.
 */
using UnityEngine;

public class EnemyProjectileType4 : MonoBehaviour
{
	public EnemyProjectileType4Nav[] TheProjectiles;

	[System.Serializable]
	public class ProjectileSubType
	{
		public Color ProjectileSubTypeMainColor;
	}

	[SerializeField]
	public ProjectileSubType[] ProjectileSubTypes;
}
