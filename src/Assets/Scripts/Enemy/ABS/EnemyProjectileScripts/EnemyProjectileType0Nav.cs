/*
 * Drives one pooled homing projectile: FireProjectile aims at the player and arcs toward them
 * along a curve, and Update moves it each frame. Once it passes the target, it flies straight on
 * along its last heading. A flight ends in one of three ways. Hitting the player or a visible
 * block switches it to the impact effect and stops Update; a door or physics block, or one second
 * of flight, hides it at once. The owning EnemyProjectiles counts those endings. While
 * EnemyProjectileData reports liquid, the lights are turned off and the sprite is drawn behind
 * foreground tiles.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileType0Nav : MonoBehaviour
{
    public EnemyProjectiles TheController;
    public EnemyProjectileType0 TheType;

    public GameObject TheProjectile;
    public GameObject TheImpact;
    public SortingGroup TheSortingGroup;

    public ParticleSystem ProjectileParticleMain;
    public ParticleSystem ProjectileParticleGlow;
    public ParticleSystem ProjectileParticleTrial;
    public Light ProjectileLight;

    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleFlare;
    public ParticleSystem ImpactParticleSparks;
    public ParticleSystem ImpactParticleTrail;
    public Light ImpactLight;

    public ParticleSystemRenderer ProjectileParticleTrialRenderer;
    public ParticleSystemRenderer ImpactParticleMainRenderer;
    public ParticleSystemRenderer ImpactParticleSparksRenderer;
    public ParticleSystemRenderer ImpactParticleTrailRenderer;

    /// <summary>
    /// Curve progress per second is speed divided by path length, so with speed 4 and a 2-unit path
    /// the curve ends after 0.5 s.
    /// </summary>
    private float baseSpeed = 4;

    private float currentDuration;
    private Vector3 startPos;
    private Vector3 endPos; 
    private Vector3 cp;
    private float dist;
    private float speed;
    private bool extendedFlight;
    private Vector3 dir;
    private float lt;

    /// <summary>
    /// Particle module structs write through to their particle system, so setting these cached
    /// copies still recolours the live effects.
    /// </summary>
    private ParticleSystem.MainModule ProjectileParticleGlowColor;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleMainCOL;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleTrialCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleFlareCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleSparksCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleTrailCOL;

    /// <summary>
    /// Sub-type whose colours are applied now; -1 forces the first SetNewColor.
    /// </summary>
    private int lastSubType = -1;

    private EnemyProjectileData epd;
    private EnemyProjectileImpact epi;
    private void Awake()
    {
        epd = TheProjectile.GetComponent<EnemyProjectileData>();
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();

        ProjectileParticleGlowColor = ProjectileParticleGlow.main;
        ProjectileParticleMainCOL = ProjectileParticleMain.colorOverLifetime;
        ProjectileParticleTrialCOL = ProjectileParticleTrial.colorOverLifetime;

        ImpactParticleFlareCOL = ImpactParticleFlare.colorOverLifetime;
        ImpactParticleSparksCOL = ImpactParticleSparks.colorOverLifetime;
        ImpactParticleTrailCOL = ImpactParticleTrail.colorOverLifetime;

        // World 2 uses sub-type 1; every other world ID, world 1 included, uses sub-type 0.
        int subType = 0;
        switch (Globals.DataStoreGeneral.CurrWorldID)
        {
            case 1:
                subType = 0;
                break;
            case 2:
                subType = 1;
                break;
        }
        SetNewColor(subType);
        // Pooled projectiles start hidden until FireProjectile activates them.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets every per-flight field, so a pooled instance can be fired again whether its last
    /// flight ended by impact, timeout or trigger.
    /// </summary>
    public void FireProjectile(Vector3 sp, int subType, int pNo)
    {
        if (lastSubType != subType)
        {
            SetNewColor(subType);
        }

        epd.InLiquid = false;
        currentDuration = 0;
        startPos = sp;
        // Aims at a random point up to 0.8 units from the player's body on each axis, so shots in
        // a volley spread out.
        endPos = Globals.PlayerController.PlayerInfo.TheBody.transform.position + new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(-0.8f, 0.8f), 0);
        // Leads the target by one unit when the player is moving away from the firing point
        // horizontally.
        if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x < 0 && Globals.PlayerController.PlayerInfo.TheBody.transform.position.x < startPos.x)
        {
            endPos += new Vector3(-1, 0, 0);
        }
        if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x > 0 && Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
        {
            endPos += new Vector3(1, 0, 0);
        }
        Vector3 mid = startPos + (endPos - startPos) / 2;
        Vector3 cpMID = mid - startPos;
        // A unit vector perpendicular to the start-to-midpoint line. For start (0,0) and end (4,0)
        // it is (0,-1); because the player is to the right it flips to (0,1), giving cp = (2,0.4).
        // With end (-4,0) it is already (0,1), so level shots bow upward either way.
        Vector2 np = new Vector2(mid.y - startPos.y, startPos.x - mid.x) / cpMID.magnitude;
        if (Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
        {
            np = new Vector2(-np.x, -np.y);
        }
        cp = mid + ((Vector3)np * 0.4f);
        dist = Vector2.Distance(startPos, endPos);
        transform.position = startPos;
        transform.eulerAngles = Vector3.zero;
        dir = (endPos - startPos);
        if (dir != Vector3.zero)
        {
            // Subtracting 90 degrees turns the object's up axis, not its right axis, toward the
            // target.
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90, Vector3.forward);
        }
        // Speed varies between 3 and 5 per shot.
        speed = baseSpeed + Random.Range(-1f, 1f);
        extendedFlight = false;
        enabled = true;
        TheProjectile.SetActive(true);
        TheImpact.SetActive(false);
        ProjectileLight.enabled = true;
        ImpactLight.enabled = true;
        TheSortingGroup.sortingLayerName = "Player";
        TheSortingGroup.sortingOrder = 10;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Applies sub-type colours to both lights, the glow start colour and the colour-over-lifetime
    /// gradients, and gives the four particle renderers the sub-type material.
    /// </summary>
    private void SetNewColor(int subType)
    {
        ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;
        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

        ProjectileParticleGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeGlowColor;
        ProjectileParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeColorMain;
        ProjectileParticleTrialCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailColor;

        ImpactParticleFlareCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactFlareColor;
        ImpactParticleSparksCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactSparksColor;
        ImpactParticleTrailCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactTrailColor;


        ProjectileParticleTrialRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleSparksRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;

        lastSubType = subType;
    }
    private void Update()
    {
        // Nothing moves or times out while the game is paused.
        if (Time.timeScale == 0)
        {
            return;
        }
        float calc = 0;
        // Fraction of the curve covered so far, from 0 at launch to 1 at the target.
        calc = (currentDuration * speed) / dist;
        if (calc > 1 && !extendedFlight)
        {
            startPos = endPos;
            endPos += dir * 1000;
            dist = Vector2.Distance(startPos, endPos);
            lt = 0;
            extendedFlight = true;
        }

        Vector3 pos;
        if (extendedFlight)
        {
            // lt advances by distance travelled over the line's length, keeping the same speed in
            // units per second; Vector2.Lerp also sets z to 0.
            lt += Time.deltaTime * speed / dist;
            pos = Vector2.Lerp(startPos, endPos, lt);
        }
        else
        {
            pos = Utils.CalculateBezierPoint(calc, startPos, endPos, cp);
        }
        // The heading is taken from the previous position before moving, and the extension step
        // reuses it as its direction.
        dir = (endPos - transform.position);
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90, Vector3.forward);
        }
        transform.position = pos;
        currentDuration += Time.deltaTime;
        // Coordinates are truncated to ints to index the block grid; the impact happens where the
        // projectile is now.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y))
        {
            DoImpact(transform.position);
        }
        // Every flight lasts at most one second, measured by the same timer that drives the curve.
        if (currentDuration >= 1)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }
        // ProjectileLight.enabled doubles as the record of the current mode, so each branch runs
        // only when the liquid state changes.
        if (epd.InLiquid && ProjectileLight.enabled)
        {
            ProjectileLight.enabled = false;
            ImpactLight.enabled = false;
            TheSortingGroup.sortingLayerName = "TilesFG";
            TheSortingGroup.sortingOrder = -1;
        }
        if (!epd.InLiquid && !ProjectileLight.enabled)
        {
            ProjectileLight.enabled = true;
            ImpactLight.enabled = true;
            TheSortingGroup.sortingLayerName = "Player";
            TheSortingGroup.sortingOrder = 10;
        }
    }
    /// <summary>
    /// Called by EnemyProjectileType0Trigger. Doors and physics blocks remove the projectile with
    /// no impact effect. The player gets an impact at their own position and damage with no
    /// knockback.
    /// </summary>
    public void TriggerEnter(GameObject other)
    {
        if (other.layer == Consts.LAYERS.INDEX.DOORS || other.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
        {
            TheController.OneLessProjectile();
            gameObject.SetActive(false);
        }
        if (other.CompareTag("ThePlayerTag"))
        {
            DoImpact(Globals.PlayerController.transform.position);
            TheController.ProjectileImpactPlayer(false, -1, 0, 0);
        }
    }
    /// <summary>
    /// Update is disabled, but the object stays active so the impact effect can play; its
    /// controller's ImpactParticleFinished then counts the projectile as gone.
    /// </summary>
    private void DoImpact(Vector3 impactPos)
    {
        TheProjectile.SetActive(false);
        epi.EnableImpact();
        TheImpact.transform.position = impactPos;
        enabled = false;
    }
}
