/*
 * Holds the pool of EnemyProjectileType3Nav instances, a light object with its Light component,
 * and the per-variant materials, gradients and light colors. No Awake runs here, so each entry
 * keeps exactly the values set in the Inspector.
 */
using UnityEngine;

public class EnemyProjectileType3 : MonoBehaviour
{
    public EnemyProjectileType3Nav[] TheProjectiles;

    public GameObject TheLight;
    public Light TheLightLight;

    [SerializeField] public ProjectileSubType[] ProjectileSubTypes;

    /// <summary>
    /// One visual variant; its array position is its subtype number.
    /// </summary>
    [System.Serializable]
    public class ProjectileSubType
    {
        public Material ProjectileSubTypeMatBigGlow;
        public Material ProjectileSubTypeMatBullet;
        public Material ProjectileSubTypeMatLaser;
        public Gradient ProjectileSubTypeCloudWaveColor;
        public Gradient ProjectileSubTypeForceColor;

        public Color ProjectileSubTypeLight;

        public Gradient ProjectileSubTypeImpactMainColor;

        public Gradient ProjectileSubTypeImpactDustColor;

        public Color ProjectileSubTypeImpactLight;
    }
}
