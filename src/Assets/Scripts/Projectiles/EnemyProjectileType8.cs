/*
 * Stores the type 8 impact palettes that each EnemyProjectileType8Nav copies onto its particle
 * color modules and impact light in SetNewColor.
 */
#pragma warning disable 0649

using UnityEngine;

public class EnemyProjectileType8 : MonoBehaviour
{ // class

    public EnemyProjectileType8Nav[] TheProjectiles;            // the available projectile navigation scripts

    [System.Serializable]
    public class ProjectileSubType
    { // ProjectileSubType
        public Gradient ProjectileSubTypeImpactMainColor;
        public Gradient ProjectileSubTypeImpactGlowColor;
        public Gradient ProjectileSubTypeImpactSmokeLingerColor;
        public Gradient ProjectileSubTypeImpactSmokeCircleColor;
        public Gradient ProjectileSubTypeImpactFireringColor;
        public Color ProjectileSubTypeImpactLight;
    } // ProjectileSubType

    /// <summary>
    /// Indexed directly by subType, so it needs entry 0 for Awake and an entry for every subType
    /// fired.
    /// </summary>
    [SerializeField]
    public ProjectileSubType[] ProjectileSubTypes;                  // the sub types to possibly distribute

} // class
