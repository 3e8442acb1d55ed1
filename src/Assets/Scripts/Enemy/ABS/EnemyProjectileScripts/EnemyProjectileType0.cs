/*
 * Holds the projectile pool for this type and one colour-and-material set per sub-type; each
 * pooled flight script reads ProjectileSubTypes[subType], so every sub-type index used must exist
 * here.
 */
using UnityEngine;

public class EnemyProjectileType0 : MonoBehaviour
{
	public EnemyProjectileType0Nav[] TheProjectiles;
	[SerializeField] public ProjectileSubType[] ProjectileSubTypes;
	[System.Serializable]
	public class ProjectileSubType
	{
		public Material ProjectileSubTypeMat;
		public Gradient ProjectileSubTypeColorMain;
		public Color ProjectileSubTypeGlowColor;
		public Gradient ProjectileSubTypeTrailColor;
		public Color ProjectileSubTypeLight;
		/*
		 * Impact colors
		 */
		public Gradient ProjectileSubTypeImpactFlareColor;
		public Gradient ProjectileSubTypeImpactSparksColor;
		public Gradient ProjectileSubTypeImpactTrailColor;
		public Color ProjectileSubTypeImpactLight;
	}

}
