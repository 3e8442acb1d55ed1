/*
 * Holds the pool of EnemyProjectileType2Nav instances and the per-variant looks: a bullet material
 * shared by several renderers, a start color, light colors with intensities, and impact gradients.
 * Navs pick entries by subtype index.
 */
using UnityEngine;

public class EnemyProjectileType2 : MonoBehaviour
{
    public EnemyProjectileType2Nav[] TheProjectiles;
    [SerializeField] public ProjectileSubType[] ProjectileSubTypes;

    [System.Serializable]
    public class ProjectileSubType
    {
        public Material ProjectileSubTypeMatBullet;

        public Color ProjectileSubTypeColorMain;

        public Color ProjectileSubTypeLight;

        /// <summary>
        /// Applied with the light color whenever a nav switches subtype.
        /// </summary>
        public float ProjectileSubTypeLightIntensity;

        public Gradient ProjectileSubTypeImpactMainColor;
        public Gradient ProjectileSubTypeImpactSparksColor;
        public Gradient ProjectileSubTypeImpactLinesColor;
        public Gradient ProjectileSubTypeImpactLinesTrailColor;
        public Gradient ProjectileSubTypeImpactGlowColor;

        public Color ProjectileSubTypeImpactLight;

        public float ProjectileSubTypeImpactLightIntensity;
    }
}
