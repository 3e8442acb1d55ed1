/*
 * Stores the per-variant looks of one projectile kind (materials, gradients and light colors) and
 * the pool of EnemyProjectileType1Nav instances that use them. Each nav looks up
 * ProjectileSubTypes by subtype index in its SetNewColor, so any index passed to a nav must exist
 * here. Awake folds each lightning pair of plain gradients into a MinMaxGradient field, and those
 * combined fields are what the navs give their particle systems.
 */
using UnityEngine;

public class EnemyProjectileType1 : MonoBehaviour
{
    public EnemyProjectileType1Nav[] TheProjectiles;
    [SerializeField] public ProjectileSubType[] ProjectileSubTypes;

    private void Awake()
    {
        for (int i = 0; i < ProjectileSubTypes.Length; i++)
        {
            // A MinMaxGradient built from two gradients gives each particle a random color between
            // the pair. Inspector values for the two combined fields are overwritten here, so they
            // are only valid once this Awake has run.
            ProjectileSubTypes[i].ProjectileSubTypeLightningColor = new ParticleSystem.MinMaxGradient(ProjectileSubTypes[i].ProjectileSubTypeLightning1Color, ProjectileSubTypes[i].ProjectileSubTypeLightning2Color);
            ProjectileSubTypes[i].ProjectileSubTypeImpactLightningColor = new ParticleSystem.MinMaxGradient(ProjectileSubTypes[i].ProjectileSubTypeImpactLightning1Color, ProjectileSubTypes[i].ProjectileSubTypeImpactLightning2Color);
        }
    }

    /// <summary>
    /// One visual variant; its position in the array is the subtype number that navs receive.
    /// </summary>
    [System.Serializable]
    public class ProjectileSubType
    {
        public Material ProjectileSubTypeMatLaserBall;
        public Material ProjectileSubTypeMatRadial;
        public Material ProjectileSubTypeMatNova;
        public Material ProjectileSubTypeMatLightning;
        public Material ProjectileSubTypeMatBigGlow;

        public Gradient ProjectileSubTypeShockwaveColor;
        public Gradient ProjectileSubTypeLightning1Color;
        public Gradient ProjectileSubTypeLightning2Color;
        public ParticleSystem.MinMaxGradient ProjectileSubTypeLightningColor;
        public Gradient ProjectileSubTypeTrailColor;

        public Color ProjectileSubTypeLight;

        public Gradient ProjectileSubTypeImpactMainColor;
        public Gradient ProjectileSubTypeImpactGlowColor;
        public Gradient ProjectileSubTypeImpactLightning1Color;
        public Gradient ProjectileSubTypeImpactLightning2Color;
        public ParticleSystem.MinMaxGradient ProjectileSubTypeImpactLightningColor;
        public Gradient ProjectileSubTypeImpactLinesColor;

        public Color ProjectileSubTypeImpactLight;
    }
}
