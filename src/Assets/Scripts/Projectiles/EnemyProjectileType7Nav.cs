#pragma warning disable 0649

using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Drives one pooled projectile that falls straight down from its spawn point until it hits a tile,
/// a door or block layer, or the player, or drops far below the player.
/// </summary>
public class EnemyProjectileType7Nav : MonoBehaviour
{ // class

    public EnemyProjectiles TheController;                  // grab the main controller script so we can communicate back to it
    public EnemyProjectileType7 TheType;                    // store the type class on the nav type
    public GameObject TheProjectile;                        // the physical object of the projectile
    public GameObject TheImpact;                            // the physical object of the impact

    public SortingGroup TheSortingGroup;                    // the rendering layer sorting group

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

    private float baseSpeed = 3f;                           // the base speed of projectile
    private float speed;                                    // the speed of the projectile
    private int lastSubType = -1;                           // remember last sub type for switching particle colors

    private ParticleSystem.MainModule ProjectileParticleGlowColor;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleMainCOL;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleTrialCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleFlareCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleSparksCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleTrailCOL;

    private EnemyProjectileData epd;                        // our enemy projectile data for responding to liquid
    private EnemyProjectileImpact epi;                      // our enemy projectile impact class pointer

    /// <summary>
    /// Caches the particle module handles and applies the world's colours, then leaves the object
    /// inactive until fired.
    /// </summary>
    private void Awake()
    { // Awake()
        epd = TheProjectile.GetComponent<EnemyProjectileData>();                                // grab our enemy projectile data component
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();                                  // grab our enemy projectile impact class pointer

        ProjectileParticleGlowColor = ProjectileParticleGlow.main;                              // get ref to main module so we can change the start colour of non alloc particle effect
        ProjectileParticleMainCOL = ProjectileParticleMain.colorOverLifetime;                   // get ref to col module for non alloc type particles
        ProjectileParticleTrialCOL = ProjectileParticleTrial.colorOverLifetime;                 // get ref to col module for non alloc type particles
        ImpactParticleFlareCOL = ImpactParticleFlare.colorOverLifetime;                         // get ref to col module for non alloc type particles
        ImpactParticleSparksCOL = ImpactParticleSparks.colorOverLifetime;                       // get ref to col module for non alloc type particles
        ImpactParticleTrailCOL = ImpactParticleTrail.colorOverLifetime;                         // get ref to col module for non alloc type particles

        int worldID = 0;                                                                         // default to dungeon for now
        // World 1 maps to sub type 0 and world 2 to sub type 1. Any other world keeps 0.
        switch (Globals.DataStoreGeneral.CurrWorldID)
        { // switch
            case 1:                                                                              // dungeon world
                worldID = 0;
                break;
            case 2:                                                                             // ice world
                worldID = 1;
                break;
        } // switch
        SetNewColor(worldID);

        gameObject.SetActive(false);                                                            // all projectiles start off
    } // Awake()

    /// <summary>
    /// Resets the pooled instance for a new fall. subType must index TheType.ProjectileSubTypes.
    /// Rotation is left as it was.
    /// </summary>
    public void FireProjectile(Vector3 sp, int subType, int pNo)
    { // FireProjectile()
        if (lastSubType != subType)
        { // different
            SetNewColor(subType);                                                               // if the sub types are different set the colors
        } // different

        epd.InLiquid = false;                                                                   // tell the enemy projectile data it is not in liquid
        // Fall speed lands between 2 and 4 units per second.
        speed = baseSpeed + UnityEngine.Random.Range(-1f, 1f);                                   // set the speed of the flight

        transform.position = sp;                                                                // set its position

        this.enabled = true;                                                                    // enable the main update and functionality for the projectile
        TheProjectile.SetActive(true);                                                          // make sure the projectile itself is enables
        TheImpact.SetActive(false);                                                             // make sure the impact itself is disabled
        ProjectileLight.enabled = true;                                                         // for toggling on fire to water
        ImpactLight.enabled = true;                                                             // just in case

        // Restores the out-of-liquid layer in case the last fall ended submerged.
        TheSortingGroup.sortingLayerName = "Player";                                            // need to explicitly set the layer
        TheSortingGroup.sortingOrder = 10;                                                      // and the order

        // Activated last so the first Update sees the reset state.
        gameObject.SetActive(true);                                                             // everything good to go, let's do this!
    } // FireProjectile()

    /// <summary>
    /// Applies one sub type's light colours and gradients. The single sub type material goes on the
    /// trail and all three impact renderers.
    /// </summary>
    private void SetNewColor(int subType)
    { // SetNewColor()
        ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;

        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

        ProjectileParticleGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeGlowColor;
        ProjectileParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeColorMain;
        ProjectileParticleTrialCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailColor;

        ImpactParticleFlareCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactFlareColor;

        ImpactParticleSparksCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactSparksColor;

        ImpactParticleTrailCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactTrailColor;

        // Materials all textures
        ProjectileParticleTrialRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;

        ImpactParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleSparksRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;

        lastSubType = subType;
    } // SetNewColor()

    private void Update()
    { // Update()

        if (Time.timeScale == 0f) { return; }                                                               // force stop on time pause effect, would break with Time.deltaTime

        // Moves straight down at speed. x never changes.
        transform.position = new Vector2(transform.position.x, transform.position.y - Time.deltaTime * speed);

        // The int cast picks the tile the projectile is in.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y) == true)
        { // could have instantiated inside an unbreakable/level tile
            DoImpact(transform.position);
        } // could have instantiated inside an unbreakable/level tile

        // Example: with CurrBlockY 20 and screenVisY 12, the projectile is removed once y drops
        // below 20 - 6 - 4 = 10.
        if (transform.position.y < Globals.PlayerController.PlayerInfo.CurrBlockY - Globals.LevelController.CurrInfo.screenVisY / 2 - 4)
        { // projectile fell too far below player, self cull so we don't accumulate forever
            TheController.OneLessProjectile();                                                              // tell the controller this projectile has been destoryed
            gameObject.SetActive(false);                                                                    // deactivate the projectile
        } // projectile fell too far below player, self cull

        // if we've hit liquid, do some sorting layer tricks since we're using the physics projectile and not an fx one
        if (epd.InLiquid == true && ProjectileLight.enabled == true)
        { // turn off light if we're in liquid
            ProjectileLight.enabled = false;
            ImpactLight.enabled = false;                                                                    // just in case
            TheSortingGroup.sortingLayerName = "TilesFG";                                                   // need to explicitly set the layer
            TheSortingGroup.sortingOrder = -1;                                                              // and the order
        } // turn off light if we're in liquid

        if (epd.InLiquid == false && ProjectileLight.enabled == false)
        { // turn on light if we're not in liquid
            ProjectileLight.enabled = true;
            ImpactLight.enabled = true;                                                                     // enable impact light as well
            TheSortingGroup.sortingLayerName = "Player";                                                    // need to explicitly set the layer
            TheSortingGroup.sortingOrder = 10;                                                              // and the order
        } // turn on light if we're not in liquid

    } // Update()

    /// <summary>
    /// Called by EnemyProjectileType7Trigger. There is no return after deactivating, so the player
    /// check still runs for the same contact.
    /// </summary>
    public void TriggerEnter(GameObject other)
    { // TriggerEnter()
        if (other.layer == Consts.LAYERS.INDEX.DOORS || other.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
        { // hit an impervious layer (ie: Breakable block)
            TheController.OneLessProjectile();                                                              // tell the controller this projectile has been destroyed on an unbreakable material
            gameObject.SetActive(false);                                                                    // deactivate the projectile
        } // hit an impervious layer
        if (other.CompareTag("ThePlayerTag"))
        { // the projectile has hit the player, let the bosses controller handle that
            DoImpact(Globals.PlayerController.transform.position);
            TheController.ProjectileImpactPlayer(false);                                                    // tell the enemy projectile handler that player has been hit
        } // the projectile has hit the player, let the bosses controller handle that
    } // TriggerEnter()

    /// <summary>
    /// Shows the impact at impactPos and stops Update. The root object stays active, and the
    /// controller is not notified here.
    /// </summary>
    private void DoImpact(Vector3 impactPos)
    { // DoImpact()
        TheProjectile.SetActive(false);                                                                     // turn off the main projectile
        epi.EnableImpact();                                                                                 // emit the impact explosion
        TheImpact.transform.position = impactPos;                                                           // put it where the projectile is
        this.enabled = false;                                                                               // disable the update on the projectile
    } // DoImpact()

} // class
