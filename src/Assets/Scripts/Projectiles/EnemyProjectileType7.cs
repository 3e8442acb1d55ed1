#pragma warning disable 0649

using UnityEngine;

public class EnemyProjectileType7 : MonoBehaviour
{ // class

    public EnemyProjectileType7Nav[] TheProjectiles;            // the available projectile navigation scripts

    /// <summary>
    /// One entry per sub type. FireProjectile's subType and the world mapping in
    /// EnemyProjectileType7Nav.Awake index this array, so world 2 needs at least two entries.
    /// </summary>
    [System.Serializable]
    public class ProjectileSubType
    { // ProjectileSubType
        public Material ProjectileSubTypeMat;                       // material overrides for subtypes
        public Gradient ProjectileSubTypeColorMain;
        public Color ProjectileSubTypeGlowColor;
        public Gradient ProjectileSubTypeTrailColor;
        public Color ProjectileSubTypeLight;
        public Gradient ProjectileSubTypeImpactFlareColor;
        public Gradient ProjectileSubTypeImpactSparksColor;
        public Gradient ProjectileSubTypeImpactTrailColor;
        public Color ProjectileSubTypeImpactLight;
    } // ProjectileSubType

    [SerializeField]
    public ProjectileSubType[] ProjectileSubTypes;                  // the sub types to possibly distribute

} // class
