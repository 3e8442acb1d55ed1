#pragma warning disable 0649

using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Drives one pooled projectile on an arc: it flies a curve from the spawn point toward a point
/// near the player, continues in a straight line if the curve ends early, and lives at most one
/// second.
/// </summary>
public class EnemyProjectileType6Nav : MonoBehaviour
{ // class

    public EnemyProjectiles TheController;                      // grab the main controller script so we can communicate back to it
    public EnemyProjectileType6 TheType;                        // store the type class on the nav type
    public GameObject TheProjectile;                            // the physical object of the projectile
    public GameObject TheImpact;                                // the physical object of the impact

    public SortingGroup TheSortingGroup;                        // the rendering layer sorting group

    public ParticleSystem ProjectileParticleMain;
    public ParticleSystem ProjectileParticleGlow;
    public ParticleSystem ProjectileParticleTrailGlow;

    public ParticleSystem ProjectileParticleTrailDust;          
    public ParticleSystem ProjectileParticleTrailFire;

    public Light ProjectileLight;

    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleGlow;

    public ParticleSystem ImpactParticleDustLinger;
    public Light ImpactLight;

    public ParticleSystemRenderer ProjectileParticleMainRenderer;
    public ParticleSystemRenderer ProjectileParticleTrailDustRenderer;
    public ParticleSystemRenderer ProjectileParticleTrailFireRenderer;
    public ParticleSystemRenderer ImpactParticleMainRenderer;
    public ParticleSystemRenderer ImpactParticleDustLingerRenderer;

    private float currentDuration;                              // how long the projectile has been alive
    private Vector3 startPos;                                   // the start position of the projectile
    private Vector3 endPos;                                     // the end position of the projectile
    private Vector3 cp;                                         // the control point of the bezier curve path
    private float dist;                                         // the distance between the start and end position of the projectile
    private float speed;                                        // the speed of the projectile
    private bool extendedFlight;                                // the projectile "missed" and is going off screen
    private Vector3 dir;                                        // for rotating the projectile
    private float lt;                                           // after bezier has ended leftover time for new leg of lerp flight

    private ParticleSystem.ColorOverLifetimeModule ProjectileParticleMainCOL;
    private ParticleSystem.MainModule ProjectileParticleGlowColor;
    private ParticleSystem.MainModule ProjectileParticleTrailGlowColor;

    private ParticleSystem.ColorOverLifetimeModule ProjectileParticlTrailDustCOL;
    private ParticleSystem.ColorOverLifetimeModule ProjectileParticlTrailFireCOL;

    private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
    private ParticleSystem.MainModule ImpactParticleGlowColor;

    private ParticleSystem.ColorOverLifetimeModule ImpactParticleDustLingerCOL;

    private EnemyProjectileData epd;                            // our enemy projectile data for responding to liquid
    private EnemyProjectileImpact epi;                          // our enemy projectile impact class pointer
    private float baseSpeed = 5f;                               // base flight speed of projectile
    private int lastSubType = -1;                               // remember last sub type for switching particle colors

    /// <summary>
    /// Caches the particle modules and applies sub type 0 colours, then leaves the object inactive
    /// until FireProjectile activates it.
    /// </summary>
    private void Awake()
    { // Awake()
        epd = TheProjectile.GetComponent<EnemyProjectileData>();                                            // grab our enemy projectile data component
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();                                              // grab our enemy projectile impact class pointer

        // ParticleSystem modules are struct handles onto the system, so setting colours through
        // these cached copies still changes the live system.
        ProjectileParticleMainCOL = ProjectileParticleMain.colorOverLifetime;                               // get ref to col module for non alloc type particles
        ProjectileParticleGlowColor = ProjectileParticleGlow.main;                                          // get ref to main module to change start color of non alloc type particle effect
        ProjectileParticleTrailGlowColor = ProjectileParticleTrailGlow.main;                                // get fer to main module to change start coolor of non alloc type particle effect

        ProjectileParticlTrailDustCOL = ProjectileParticleTrailDust.colorOverLifetime;                      // get ref to col module for non alloc type particles
        ProjectileParticlTrailFireCOL = ProjectileParticleTrailFire.colorOverLifetime;                      // get ref to col module for non alloc type particles

        ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
        ImpactParticleGlowColor = ImpactParticleGlow.main;

        ImpactParticleDustLingerCOL = ImpactParticleDustLinger.colorOverLifetime;

        // Only world 0 is mapped, so every world gets sub type 0 here.
        int worldID = 0;                                                                                    // default to dungeon for now
        switch (Globals.DataStoreGeneral.CurrWorldID)
        { // sw
            case 0:                                                                                         // dungeon
                worldID = 0;
                break;
        } // sw
        SetNewColor(worldID);                                                                               // go set new particle colors

        gameObject.SetActive(false);                                                                        // all projectiles start off
    } // Awake()

    /// <summary>
    /// Resets all per-flight state so a pooled instance can be reused. subType indexes
    /// TheType.ProjectileSubTypes and must be in range.
    /// </summary>
    public void FireProjectile(Vector3 sp, int subType)
    { // FireProjectile()
        // SetNewColor records the sub type, so firing the same sub type again skips the colour and
        // material writes.
        if (lastSubType != subType)
        { // different
            SetNewColor(subType);                                                                           // if the sub types are different set the colors
        } // different

        // A reused instance may still carry the liquid state of its last flight.
        epd.InLiquid = false;                                                                               // tell the enemy projectile data it is not in liquid
        currentDuration = 0f;                                                                               // reset the current duration of the projectile
        // get player pos plus projectile offsetss
        startPos = sp;                                                                                      // store the starting position for the projectile
        // The target scatters up to 0.8 units on each axis around the player's current position.
        endPos = Globals.PlayerController.PlayerInfo.TheBody.transform.position + new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(-0.8f, 0.8f), 0f);     // store the end pos, where the player is now
        // Leads the target by one unit when the player is moving horizontally away from the spawn
        // point.
        if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x < 0f && Globals.PlayerController.PlayerInfo.TheBody.transform.position.x < startPos.x)
        { // player moving and to the left of spawn point
            endPos += new Vector3(-1f, 0f, 0f);                                                             // move the endpos to the left
        } // player moving and to the left of spawn point
        if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x > 0f && Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
        { // player moving and to the right of spawn point
            endPos += new Vector3(1f, 0f, 0f);                                                              // move the endpos to the right
        } // player moving and to the right of spawn point
        // n is half the chord, so perp below is a unit vector at right angles to it. Example:
        // start (0,0) and end (4,0) give midpoint (2,0), n (2,0) and perp (0,-1).
        Vector3 midpoint = startPos + (endPos - startPos) / 2f;
        Vector3 n = midpoint - startPos;
        Vector2 perp = new Vector2(midpoint.y - startPos.y, startPos.x - midpoint.x) / n.magnitude;
        // Puts the bow on the other side for a player on the right. In the example above perp
        // becomes (0,1) and cp is (2,0.4).
        if (Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
        { // player is to the right
            perp *= -1;
        } // player is to the right
        cp = midpoint + (Vector3)(perp * 0.4f);
        // The straight chord length stands in for the curve length when timing progress along the
        // curve.
        dist = Vector2.Distance(startPos, endPos);

        transform.position = startPos;                                                                      // make sure the projectile aligns to the start position
        transform.eulerAngles = Vector3.zero;                                                               // reset the rotation on the projectile
        dir = endPos - startPos;
        if (dir != Vector3.zero)                                                                            // if the line is not zero
        { // rotate
            // The -90 turns the object's local up axis onto dir. For dir (1,0) Atan2 gives 0 and
            // the rotation is -90 degrees, so up points right.
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f, Vector3.forward);        // rotate the projectile accordingly     
        } // rotate
        // Speed lands between 4 and 6 units per second.
        speed = baseSpeed + UnityEngine.Random.Range(-1f, 1f);                                               // set the speed of the flight
        extendedFlight = false;                                                                             // no extended flight yet

        this.enabled = true;                                                                                // enable the main update and functionality for the projectile
        TheProjectile.SetActive(true);                                                                      // make sure the projectile itself is enables
        TheImpact.SetActive(false);                                                                         // make sure the impact itself is disabled
        ProjectileLight.enabled = true;                                                                     // for toggling on fire to water
        ImpactLight.enabled = true;                                                                         // just in case

        // Restores the out-of-liquid layer in case the last flight ended submerged.
        TheSortingGroup.sortingLayerName = "Player";                                                        // need to explicitly set the layer
        TheSortingGroup.sortingOrder = 10;                                                                  // and the order

        // Activated last so the first Update sees the fully reset state.
        gameObject.SetActive(true);                                                                         // everything good to go, let's do this!
    } // FireProjectile()

    /// <summary>
    /// Applies every colour, gradient and material of one sub type. An index outside
    /// ProjectileSubTypes throws.
    /// </summary>
    private void SetNewColor(int subType)
    { // SetNewColor()
        ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;

        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

        ProjectileParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMainColor;
        ProjectileParticleGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeGlowColor;
        ProjectileParticleTrailGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailGlowColor;

        ProjectileParticlTrailDustCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailDustColor;
        ProjectileParticlTrailFireCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailFireColor;

        ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactColorMain;
        ImpactParticleGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactColorGlow;

        ImpactParticleDustLingerCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactColorDustLinger;

        ProjectileParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ProjectileParticleTrailDustRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatTrailDust;
        ProjectileParticleTrailFireRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
        ImpactParticleDustLingerRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatTrailDust;

        lastSubType = subType;
    } // SetNewColor()

    /// <summary>
    /// Curve progress is elapsed time times speed over dist. With dist 3 and speed 5 the curve ends
    /// at 0.6 s. Any flight ends at 1 s whatever the distance.
    /// </summary>
    private void Update()
    { // Update()
        if (Time.timeScale == 0f) { return; }                   // force stop on time pause effect, would break with Time.deltaTime

        // first check if we should be doing a bezier path, or skipping off screen

        float lerpAmount = 0f;

        lerpAmount = currentDuration * speed / dist;            // how much to move between the points
        // Runs once per flight. When the curve is finished the projectile continues along its last
        // heading. dir here is the last endPos minus position, so the new end point lies 1000
        // times that vector further on.
        if (lerpAmount > 1f && !extendedFlight)
        { // the bezier was a bummer, so recalculate everything and extend it to off the screen!
            startPos = endPos;
            endPos += dir * 1000f;
            dist = Vector2.Distance(startPos, endPos);
            lt = 0f;
            extendedFlight = true;
        } // the bezier was a bummer, so recalculate everything and extend it to off the screen!
        Vector3 newPos = Vector3.zero;
        if (extendedFlight)
        { // it is extended flight
            // Adding deltaTime times speed over the new distance keeps the same speed in world
            // units on the straight leg.
            lt += Time.deltaTime * speed / dist;                // get leftover time
            newPos = Vector2.Lerp(startPos, endPos, lt);        // second leg continue lerping to new end point
        } // it is extendedf flight
        else
        { // it is a bezier path
            newPos = Utils.CalculateBezierPoint(lerpAmount, startPos, endPos, cp);
                                                                // following bezier path, get new position on projectile
        } // it is a bezier path
        // dir is taken before the position update, so it points from last frame's position to the
        // end point.
        dir = endPos - transform.position;
        if (dir != Vector3.zero)                                                                            // if the line is not zero
        { // rotate
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f, Vector3.forward);        // rotate the projectile accordingly     
        } // rotate

        transform.position = newPos;                            // store the new position of the projectile on the flight path
        currentDuration += Time.deltaTime;                      // increment the current duration of the projectile flight

        // The int cast picks the tile the projectile is in. DoImpact stops Update, but the
        // lifetime check below still runs this frame.
        if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y) == true)
        { // could have instantiated inside an unbreakable/level tile
            DoImpact(transform.position);
        } // could have instantiated inside an unbreakable/level tile

        // Lifetime is one second from firing, counted only in unpaused frames.
        if (currentDuration >= 1f)
        { // the projectile has lived out it's duration
            TheController.OneLessProjectile();                  // tell the controller this projectile has been destroyed
            gameObject.SetActive(false);                        // deactivate the projectile
        } // the projectile has lived out it's duration

        // ProjectileLight.enabled doubles as the record of which visual state is applied. Each
        // branch runs only when InLiquid changes, and at most one runs per frame.
        if (epd.InLiquid == true && ProjectileLight.enabled == true)
        { // turn off light if we're in liquid
            ProjectileLight.enabled = false;
            ImpactLight.enabled = false;                                                                        // just in case
            TheSortingGroup.sortingLayerName = "TilesFG";                                                       // need to explicitly set the layer
            TheSortingGroup.sortingOrder = -1;                                                                  // and the order
        } // turn off light if we're in liquid

        if (epd.InLiquid == false && ProjectileLight.enabled == false)
        { // turn on light if we're not in liquid
            ProjectileLight.enabled = true;
            ImpactLight.enabled = true;                                                                         // enable impact light as well
            TheSortingGroup.sortingLayerName = "Player";                                                        // need to explicitly set the layer
            TheSortingGroup.sortingOrder = 10;                                                                  // and the order
        } // turn on light if we're not in liquid
    } // Update()

    /// <summary>
    /// Called by EnemyProjectileType6Trigger. The two checks are independent. There is no return
    /// after deactivating, so a player tag on the same object is still handled.
    /// </summary>
    public void TriggerEnter(GameObject other)
    { // TriggerEnter()
        if (other.layer == Consts.LAYERS.INDEX.DOORS || other.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
        { // hit an impervious layer (ie: Breakable block)
            TheController.OneLessProjectile();                  // tell the controller this projectile has been destroyed on an unbreakable material
            gameObject.SetActive(false);                        // deactivate the projectile
        } // hit an impervious layer
        if (other.CompareTag("ThePlayerTag"))
        { // the projectile has hit the player, let the bosses controller handle that
            DoImpact(Globals.PlayerController.transform.position);
            TheController.ProjectileImpactPlayer(false);        // tell the enemy projectile handler that player has been hit
        } // the projectile has hit the player, let the bosses controller handle that
    } // TriggerEnter()

    /// <summary>
    /// Swaps the projectile body for the impact effect at impactPos and stops Update. Nothing here
    /// deactivates the root object or notifies the controller.
    /// </summary>
    private void DoImpact(Vector3 impactPos)
    { // DoImpact()
        TheProjectile.SetActive(false);                                                                     // turn off the main projectile
        epi.EnableImpact();                                                                                 // emit the impact explosion
        TheImpact.transform.position = impactPos;                                                           // put it where the projectile is
        this.enabled = false;                                                                               // disable the update on the projectile
    } // DoImpact()

} // class
