/*
 * Drives one pooled enemy shot that flies in a straight line toward where the player stood when it
 * was fired. Awake caches components and particle color modules, applies subtype 0 and hides the
 * object; FireProjectile then resets state, recolors only when the subtype changed, and activates
 * it. Update moves the shot along the line and ends it on a visible block or at the end of the
 * line. TriggerEnter, called from the trigger script, handles doors, physics blocks and the
 * player, and a liquid flag on the data component swaps lights and sorting while submerged.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileType10Nav : MonoBehaviour
{
    public EnemyProjectiles TheController;
    public EnemyProjectileType10 TheType;
    public GameObject TheProjectile;
    public GameObject TheImpact;
    public SortingGroup TheSortingGroup;
    public ParticleSystem ProjectileParticleGlow;
    public Light ProjectileLight;
    public ParticleSystem ImpactParticleGlow;
    public ParticleSystem ImpactParticleDust;
    public Light ImpactLight;
    public ParticleSystemRenderer ProjectileParticleMainRenderer;
    public ParticleSystemRenderer ProjectileParticleTrailRenderer;
    public TrailRenderer ProjectileParticleTrail2Renderer;
    public ParticleSystemRenderer ImpactParticleMainRenderer;
    public ParticleSystemRenderer ImpactParticleDustRenderer;
    private float currentDuration;
    private Vector3 startPos;
    private Vector3 endPos;
    private float dist;
    private EnemyProjectileData epd;
    private EnemyProjectileImpact epi;
    /// <summary>
    /// Units per second along the line; over the fixed 10-unit line a shot lasts about 10 / 8.5 ≈
    /// 1.18 s.
    /// </summary>
    private float speed = 8.5f;
    /// <summary>
    /// Subtype whose colors are applied; -1 only until Awake applies subtype 0.
    /// </summary>
    private int lastSubType = -1;
    /// <summary>
    /// Module handles are cached once; setting .color on them writes straight through to the
    /// particle systems.
    /// </summary>
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleGlowCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleDustCOL;
    
    private void Awake()
    {
        epd = TheProjectile.GetComponent<EnemyProjectileData>();
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();

        ProjectileParticleGlowCOL = ProjectileParticleGlow.colorOverLifetime;
        ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;
        ImpactParticleDustCOL = ImpactParticleDust.colorOverLifetime;

        int currSubType = 0;

        SetNewColor(currSubType);

        gameObject.SetActive(false);
    }

    public void FireProjectile(Vector3 sp, int subType, int pNo)
    {
        // Recoloring touches many renderers and modules, so it is skipped when the same subtype
        // fires again.
        if (lastSubType != subType)
        {
            SetNewColor(subType);
        }

        // Cleared so a reused instance does not start with the previous shot's liquid state.
        epd.InLiquid = false;

        currentDuration = 0;

        startPos = sp;

        endPos = Globals.PlayerController.PlayerInfo.TheBody.transform.position;

        // Only the direction to the player is kept, and the end point is pushed 10 units from the
        // start, so the shot flies past the player. E.g. start (0,0), player (3,4): direction
        // (0.6,0.8), end (6,8).
        Vector3 dirNorm = (endPos - startPos).normalized;
        endPos = startPos + (dirNorm * 10);

        transform.position = startPos;

        dist = Vector2.Distance(startPos, endPos);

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

        ProjectileParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeGlowColor;
        ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;
        ImpactParticleDustCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactDustColor;

        ProjectileParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLaserBall;
        ProjectileParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBigGlow;
        ProjectileParticleTrail2Renderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatTrail;
        ImpactParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBigGlow;
        ImpactParticleDustRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatLaser;

        lastSubType = subType;
    }

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        // Fraction of the line covered. E.g. after 0.5 s at speed 8.5 over 10 units: 4.25 / 10 =
        // 0.425.
        float amountComplete = (currentDuration * speed) / dist;

        // Vector2.Lerp clamps the fraction to 0..1 and drops z, so the shot stops exactly at the
        // end point.
        Vector3 nextPos = Vector2.Lerp(startPos, endPos, amountComplete);

        transform.position = nextPos;

        currentDuration += Time.deltaTime;

        // The tile lookup truncates the position to integers; a visible block stops the shot with
        // an impact effect.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y))
        {
            DoImpact(transform.position);
        }

        // At the end of the line the controller's count is decremented and the shot is hidden with
        // no impact effect.
        if (amountComplete >= 1)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }

        // ProjectileLight.enabled records the current state, so the lights and sorting group
        // change only on the frame the liquid flag flips.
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
        // The script is disabled so Update stops, but the GameObject stays active so the impact
        // can play.
        TheProjectile.SetActive(false);
        epi.EnableImpact();
        TheImpact.transform.position = impactPos;
        enabled = false;
    }
}
