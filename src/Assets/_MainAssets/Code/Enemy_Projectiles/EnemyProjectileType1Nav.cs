/*
 * Drives one pooled enemy shot that falls straight down at a slightly randomized speed. Awake
 * caches components and particle color modules, picks a starting subtype from the current world
 * ID, applies it and hides the object; FireProjectile resets state, recolors only on a subtype
 * change and activates it. Update moves the shot down and ends it on a visible block or once it is
 * well below the player's view. TriggerEnter, called from the trigger script, handles doors,
 * physics blocks and the player, and a liquid flag on the data component swaps lights and sorting
 * while submerged.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileType1Nav : MonoBehaviour
{
    public EnemyProjectiles TheController;
    public EnemyProjectileType1 TheType;
    public GameObject TheProjectile;
    public GameObject TheImpact;
    public SortingGroup TheSortingGroup;
    public ParticleSystem ProjectileParticleShockwave;
    public ParticleSystem ProjectileParticleLightning;
    public ParticleSystem ProjectileParticleTrail;
    public Light ProjectileLight;
    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleGlow;
    public ParticleSystem ImpactParticleLightning;
    public ParticleSystem ImpactParticleLines;
    public Light ImpactLight;
    public ParticleSystemRenderer ProjectileParticleMainRenderer;
    public ParticleSystemRenderer ProjectileParticleGlowRenderer;
    public ParticleSystemRenderer ProjectileParticleShockwaveRenderer;
    public ParticleSystemRenderer ProjectileParticleLightningRenderer;
    public ParticleSystemRenderer ProjectileParticleTrailRenderer;
    public ParticleSystemRenderer ImpactParticleGlowRenderer;
    public ParticleSystemRenderer ImpactParticleLightningRenderer;
    public ParticleSystemRenderer ImpactParticleLinesRenderer;
    /// <summary>
    /// Downward units per second, rolled again on every fire.
    /// </summary>
    private float speed;
    private float baseSpeed = 3;
    private EnemyProjectileData epd;
    private EnemyProjectileImpact epi;
    /// <summary>
    /// Set to -1 until Awake applies its starting subtype, then holds the subtype whose colors are
    /// live.
    /// </summary>
    private int lastSubType = -1;
    /// <summary>
    /// Module handles are cached once; setting .color on them writes through to the particle
    /// systems.
    /// </summary>
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleShockwaveCOL;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleLightningCOL;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleTrailCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleLightningCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleLinesCOL;

    private void Awake()
    {
        epd = TheProjectile.GetComponent<EnemyProjectileData>();
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();

        ProjectileParticleShockwaveCOL = ProjectileParticleShockwave.colorOverLifetime;
        ProjectileParticleLightningCOL = ProjectileParticleLightning.colorOverLifetime;
        ProjectileParticleTrailCOL = ProjectileParticleTrail.colorOverLifetime;
        ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
        ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;
        ImpactParticleLightningCOL = ImpactParticleLightning.colorOverLifetime;
        ImpactParticleLinesCOL = ImpactParticleLines.colorOverLifetime;

        int currSubType = 0;

        // World 2 uses subtype 0 and world 3 uses subtype 1; any other world keeps 0. The chosen
        // index must exist in TheType.ProjectileSubTypes.
        switch (Globals.DataStoreGeneral.CurrWorldID)
        {
            case 2:
                currSubType = 0;
                break;
            case 3:
                currSubType = 1;
                break;

        }

        SetNewColor(currSubType);

        // The object stays hidden until FireProjectile activates it from the pool.
        gameObject.SetActive(false);
    }

    public void FireProjectile(Vector3 sp, int subType, int pNo)
    {
        if (lastSubType != subType)
        {
            SetNewColor(subType);
        }
        
        // Reset so a reused instance does not inherit the previous shot's liquid state.
        epd.InLiquid = false;

        // The float Random.Range includes both ends, so the speed lies between 2 and 4 units per
        // second.
        speed = baseSpeed + Random.Range(-1.0f, 1.0f);

        transform.position = sp;

        // Turns Update back on after DoImpact disabled it and shows the flying part instead of the
        // impact.
        this.enabled = true;
        TheProjectile.SetActive(true);
        TheImpact.SetActive(false);
        ProjectileLight.enabled = true;
        ImpactLight.enabled = true;

        TheSortingGroup.sortingLayerName = "Player";
        TheSortingGroup.sortingOrder = 10;

        gameObject.SetActive(true);
    }

    void SetNewColor(int subType)
    {
        ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;
        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

        ProjectileParticleShockwaveCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeShockwaveColor;
        // Uses the two-gradient value that EnemyProjectileType1 builds in its Awake.
        ProjectileParticleLightningCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLightningColor;
        ProjectileParticleTrailCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailColor;
        ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactMainColor;
        ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;
        ImpactParticleLightningCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLightningColor;
        ImpactParticleLinesCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLinesColor;

        ProjectileParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLaserBall;
        ProjectileParticleGlowRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatRadial;
        ProjectileParticleShockwaveRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatNova;
        ProjectileParticleLightningRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLightning;
        ProjectileParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBigGlow;
        ImpactParticleGlowRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatRadial;
        ImpactParticleLightningRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLightning;
        ImpactParticleLinesRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLaserBall;

        // Recorded so FireProjectile can skip this work when the same subtype fires again.
        lastSubType = subType;
    }

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        // Only y changes. E.g. speed 3 at 60 fps moves the shot 0.05 units down per frame.
        transform.position = new Vector2(transform.position.x, transform.position.y - (Time.deltaTime * speed));

        // The tile lookup truncates the position to integers; a visible block stops the shot with
        // an impact effect.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y))
        {
            DoImpact(transform.position);
        }

        // The despawn line lies half the visible screen height plus 4 below the player's block
        // row. E.g. row 100 with screenVisY 20: the shot is removed below y 86, with no impact
        // effect.
        if (transform.position.y < Globals.PlayerController.PlayerInfo.CurrBlockY - (Globals.LevelController.CurrInfo.screenVisY / 2) - 4)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }

        // ProjectileLight.enabled records the state, so the lights and sorting change only when
        // the liquid flag flips; in liquid the shot draws behind foreground tiles.
        if (epd.InLiquid)
        {
            if (ProjectileLight.enabled)
            {
                ProjectileLight.enabled = false;
                ImpactLight.enabled = false;

                TheSortingGroup.sortingLayerName = "TilesFG";
                TheSortingGroup.sortingOrder = -1;
            }
        }

        if (!epd.InLiquid)
        {
            if (!ProjectileLight.enabled)
            {
                ProjectileLight.enabled = true;
                ImpactLight.enabled = true;

                TheSortingGroup.sortingLayerName = "Player";
                TheSortingGroup.sortingOrder = 10;
            }
        }
    }

    public void TriggerEnter(GameObject other)
    {
        // Doors and physics blocks remove the shot at once, with no impact effect.
        if (other.layer == Consts.LAYERS.INDEX.DOORS || other.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }

        // This check runs separately from the layer test; a player hit plays the impact at the
        // player and reports it to the controller.
        if (other.CompareTag("ThePlayerTag"))
        {
            DoImpact(Globals.PlayerController.transform.position);
            TheController.ProjectileImpactPlayer(false, -1f, 0, 0);
        }
    }

    void DoImpact(Vector3 impactPos)
    {
        // The script is disabled but the GameObject stays active so the impact effect can play.
        TheProjectile.SetActive(false);
        epi.EnableImpact();
        TheImpact.transform.position = impactPos;
        enabled = false;
    }
}
