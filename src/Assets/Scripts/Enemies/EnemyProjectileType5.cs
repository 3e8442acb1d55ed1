/*
 * Holds the pool of fifth-kind projectiles and a per-subtype table of materials, colours,
 * gradients and light colours. EnemyProjectileType5Nav.SetNewColor copies an entry onto its
 * particles, trail and lights whenever a projectile fires with a new subtype.
 */
using UnityEngine;

public class EnemyProjectileType5 : MonoBehaviour
{
	public EnemyProjectileType5Nav[] TheProjectiles;

	[System.Serializable]
	public class ProjectileSubType
	{
		public Material ProjectileSubTypeMat;
		public Material ProjectileSubTypeMatTrail;
		public Color ProjectileSubTypeGlowColor;
		public Color ProjectileSubTypeTrailLingerColor;
		public Color ProjectileSubTypeLight;

		// impact
		public Gradient ProjectileSubTypeImpactColorMain;
		public Gradient ProjectileSubTypeImpactGlowColor;
		public Gradient ProjectileSubTypeImpactDustColor;
		public Color ProjectileSubTypeImpactLight;
	}

	[SerializeField]
	public ProjectileSubType[] ProjectileSubTypes;
}
