/*
 * Drives one pooled enemy shot that flies in one of five fixed directions for one second. Awake
 * caches components and particle modules, picks a starting subtype from the world ID, applies it
 * and hides the object; FireProjectile stores the shot number that sets the direction, rolls a
 * speed and activates the shot. Update moves it, stops it on a visible block and removes it after
 * one second. TriggerEnter, called from the trigger script, handles doors, physics blocks and the
 * player, and a liquid flag on the data component swaps lights and sorting while submerged.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileType2Nav : MonoBehaviour
{
    public EnemyProjectiles TheController;
    public EnemyProjectileType2 TheType;
    public GameObject TheProjectile;
    public GameObject TheImpact;
    public SortingGroup TheSortingGroup;
    public Light ProjectileLight;
    public Light ImpactLight;
    public ParticleSystem ProjectileParticleMain;
    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleSparks;
    public ParticleSystem ImpactParticleLines;
    public ParticleSystem ImpactParticleLinesTrail;
    public ParticleSystem ImpactParticleGlow;
    public ParticleSystemRenderer ProjectileParticleTrailRenderer;
    public ParticleSystemRenderer ImpactParticleSparksRenderer;
    public ParticleSystemRenderer ImpactParticleLinesRenderer;
    public ParticleSystemRenderer ImpactParticleLinesTrailRenderer;
    private float speed;
    private float baseSpeed = 3;
    /// <summary>
    /// Shot number from FireProjectile; Update maps 0 to 4 onto a direction.
    /// </summary>
    private int projectilNo;
    /// <summary>
    /// Scaled game seconds since firing; the shot is removed once this passes 1.
    /// </summary>
    private float currentDuration;
    private EnemyProjectileData epd;
    private EnemyProjectileImpact epi;
    private int lastSubType = -1;
    private ParticleSystem.MainModule ProjectileParticleMainColor;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleSparksCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleLinesCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleLinesTrailCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;

    private void Awake()
    {
        epd = TheProjectile.GetComponent<EnemyProjectileData>();
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();

        ProjectileParticleMainColor = ProjectileParticleMain.main;
        ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
        ImpactParticleSparksCOL = ImpactParticleSparks.colorOverLifetime;
        ImpactParticleLinesCOL = ImpactParticleLines.colorOverLifetime;
        ImpactParticleLinesTrailCOL = ImpactParticleLinesTrail.colorOverLifetime;
        ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;

        int currSubType = 0;

        // World 2 uses subtype 0, world 0 uses subtype 3 and world 1 uses subtype 1; other worlds
        // keep 0. World 0 therefore needs at least four entries.
        switch (Globals.DataStoreGeneral.CurrWorldID)
        {
            case 2:
                currSubType = 0;
                break;
            case 0:
                currSubType = 3;
                break;
            case 1:
                currSubType = 1;
                break;

        }

        SetNewColor(currSubType);

        gameObject.SetActive(false);
    }

    public void FireProjectile(Vector3 sp, int subType, int pNo)
    {
        if (lastSubType != subType)
        {
            SetNewColor(subType);
        }
        
        epd.InLiquid = false;
        projectilNo = pNo;

        // The speed is rolled between 2.4 and 3.6 units per second, both ends included.
        speed = baseSpeed + Random.Range(-0.6f, 0.6f);
        currentDuration = 0;

        transform.position = sp;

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
        ProjectileLight.intensity = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLightIntensity;
        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;
        ImpactLight.intensity = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLightIntensity;

        // startColor affects only particles emitted from now on; those already alive keep their
        // color.
        ProjectileParticleMainColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeColorMain;

        ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactMainColor;
        ImpactParticleSparksCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactSparksColor;
        ImpactParticleLinesCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLinesColor;
        ImpactParticleLinesTrailCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLinesTrailColor;
        ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;

        // The same bullet material goes on all four renderers.
        ProjectileParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleSparksRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleLinesRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleLinesTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;

        lastSubType = subType;
    }

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        Vector3 dirToGo = Vector2.zero;

        // 0 is left, 1 up-left, 2 up, 3 up-right and 4 right. Any other number leaves the zero
        // vector, so the shot stays in place until its second runs out.
        switch (projectilNo)
        {
            case 0:
                dirToGo = Vector2.left;
                break;
            case 1:
                // Diagonal vectors have length about 0.707, so at speed 3 a diagonal shot covers
                // about 2.12 units per second.
                dirToGo = new Vector2(-0.5f, 0.5f);
                break;
            case 2:
                dirToGo = Vector2.up;
                break;
            case 3:
                dirToGo = new Vector2(0.5f, 0.5f);
                break;
            case 4:
                dirToGo = Vector2.right;
                break;
        }

        // E.g. speed 3 heading right at 60 fps moves 0.05 units per frame.
        transform.position += (dirToGo * (Time.deltaTime * speed));

        currentDuration += Time.deltaTime;

        // The tile lookup truncates the position to integers; a visible block stops the shot with
        // an impact effect.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y))
        {
            DoImpact(transform.position);
        }

        // After one second of flight the shot is removed with no impact effect; at speed 3
        // straight, that is about 3 units of travel.
        if (currentDuration > 1)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }

        // ProjectileLight.enabled records the state, so the lights and sorting change only on the
        // frame the liquid flag flips.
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
        // Update stops once the script is disabled, but the GameObject stays active so the impact
        // can play.
        TheProjectile.SetActive(false);
        epi.EnableImpact();
        TheImpact.transform.position = impactPos;
        enabled = false;
    }
}
