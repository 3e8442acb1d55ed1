/*
 * Holds the pool of EnemyProjectileType10Nav instances and the per-variant materials, gradients
 * and light colors they apply; a nav looks up ProjectileSubTypes by subtype index in its
 * SetNewColor.
 */
using UnityEngine;

public class EnemyProjectileType10 : MonoBehaviour
{
    public EnemyProjectileType10Nav[] TheProjectiles;
    [SerializeField] public ProjectileSubType[] ProjectileSubTypes;

    /// <summary>
    /// Array position is the subtype number passed to FireProjectile.
    /// </summary>
    [System.Serializable]
    public class ProjectileSubType
    {
        public Material ProjectileSubTypeMatLaserBall;
        public Material ProjectileSubTypeMatBigGlow;
        public Material ProjectileSubTypeMatTrail;
        public Material ProjectileSubTypeMatLaser;

        public Gradient ProjectileSubTypeGlowColor;

        public Color ProjectileSubTypeLight;

        public Gradient ProjectileSubTypeImpactGlowColor;
        public Gradient ProjectileSubTypeImpactDustColor;

        public Color ProjectileSubTypeImpactLight;
    }
}
