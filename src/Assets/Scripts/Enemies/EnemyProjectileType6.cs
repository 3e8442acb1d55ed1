/*
 * Holds the pool of sixth-kind projectiles and a per-subtype table, selected by subtype index. The
 * table gives materials, colour gradients and light colours for the projectile body, its trail
 * dust and fire, its glow, and its impact.
 */
using UnityEngine;

public class EnemyProjectileType6 : MonoBehaviour
{
	public EnemyProjectileType6Nav[] TheProjectiles;

	[System.Serializable]
	public class ProjectileSubType
	{
		public Material ProjectileSubTypeMat;
		public Material ProjectileSubTypeMatTrailDust;
		public Gradient ProjectileSubTypeMainColor;
		public Color ProjectileSubTypeGlowColor;
		public Color ProjectileSubTypeTrailGlowColor;
		public Gradient ProjectileSubTypeTrailDustColor;
		public Gradient ProjectileSubTypeTrailFireColor;
		public Color ProjectileSubTypeLight;

		// impact
		public Gradient ProjectileSubTypeImpactColorMain;
		public Color ProjectileSubTypeImpactColorGlow;
		public Gradient ProjectileSubTypeImpactColorDustLinger;
		public Color ProjectileSubTypeImpactLight;
	}

	[SerializeField]
	public ProjectileSubType[] ProjectileSubTypes;
}
