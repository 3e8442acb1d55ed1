#pragma warning disable 0649

using UnityEngine;

/// <summary>
/// A two second fuse on an enemy, not a flying shot. It then explodes, kills the enemy, tries to
/// respawn it beside the blast and hits the player within 1.5 units.
/// </summary>
public class EnemyProjectileType8Nav : MonoBehaviour
{ // class

    public EnemyProjectiles TheController;                      // grab the main controller script so we can communicate back to it

    public EnemyProjectileType8 TheType;                        // store the type class on the nav type
    public GameObject TheImpact;                                // the physical object of the impact

    public Light ImpactLight;

    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleGlow;
    public ParticleSystem ImpactParticleSmokeLinger;
    public ParticleSystem ImpactParticleSmokeCircle;
    public ParticleSystem ImpactParticleFirering;

    private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleSmokeLingerCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleSmokeCircleCOL;
    private ParticleSystem.ColorOverLifetimeModule ImpactParticleFireringCOL;

    /// <summary>
    /// -1 means no fuse is running.
    /// </summary>
    private float startTime;
    private EnemyProjectileImpact epi;
    private bool abortExplode;
    private int lastSubType = -1;                               // remember last sub type for switching particle colors

    private Collider2D[] theHits = new Collider2D[1];           // for overlap circle non alloc for player detection

    /// <summary>
    /// -1 means the enemy animation speed has not been read yet. It is read on the first fire only
    /// and reused after that.
    /// </summary>
    private float anim = -1f;                                   // length of an enemy states animation speed
    private int lastAnimFrame;

    /// <summary>
    /// Always applies sub type 0, then leaves the object inactive until fired.
    /// </summary>
    private void Awake()
    { // Awake()
        ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
        ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;
        ImpactParticleSmokeLingerCOL = ImpactParticleSmokeLinger.colorOverLifetime;
        ImpactParticleSmokeCircleCOL = ImpactParticleSmokeCircle.colorOverLifetime;
        ImpactParticleFireringCOL = ImpactParticleFirering.colorOverLifetime;

        epi = TheImpact.GetComponent<EnemyProjectileImpact>();                                  // grab our enemy projectile impact class pointer

        int worldID = 0;                                                                        // default to dungeon for now
        SetNewColor(worldID);

        gameObject.SetActive(false);                                                            // all projectiles start off
    } // Awake()

    /// <summary>
    /// Starts the fuse: Update explodes two seconds after startTime. subType must index
    /// TheType.ProjectileSubTypes.
    /// </summary>
    public void FireProjectile(Vector3 sp, int subType)
    { // FireProjectile()
        if (lastSubType != subType)
        { // different
            SetNewColor(subType);                                                               // if the sub types are different set the colors
        } // different

        abortExplode = false;                                                                   // no abort
        transform.position = sp;                                                                // set its position
        TheImpact.SetActive(false);                                                             // make sure the impact itself is disabled
        gameObject.SetActive(true);                                                             // everything good to go, let's do this!

        TheController.PulseEnemy();                                                             // starts the animation
        // -1 matches no frame, so reaching frame 4 on the first check still plays the sound.
        lastAnimFrame = -1;                                                                     // force new anim frame check
        if (anim == -1f) { anim = TheController.GetEnemyStateAnimSpeed(); }                     // store the original animation speed if we haven't

        startTime = Time.time;                                                                  // record earliest start time
    } // FireProjectile()

    private void SetNewColor(int subType)
    { // SetNewColor()
        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;
        ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactMainColor;
        ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;
        ImpactParticleSmokeLingerCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactSmokeLingerColor;
        ImpactParticleSmokeCircleCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactSmokeCircleColor;
        ImpactParticleFireringCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactFireringColor;

        lastSubType = subType;
    } // SetNewColor()

    /// <summary>
    /// Tries to place a type 1 enemy in the cell at pos plus offset, centred by adding 0.5. The
    /// cell must hold no enemy, be empty and have no physics block under it. A same-row cell
    /// (offset.y 0) needs nothing more. A cell one row up also needs a visible tile under it and no
    /// visible tile at that row in the original column. Returns true only when it spawned.
    /// </summary>
    private bool ReSpawnEnemy(Vector2 pos, Vector2 offset, int slot, bool enemyAttackingRespawn)
    { // ReSpawnEnemy + bool res
        bool res = false;

        int trialSpawnX = (int)(pos.x + offset.x);
        int trialSpawnY = (int)(pos.y + offset.y);

        // is something there and is that the original enemy
        // is the spawn position unoccupied for
        // is there an enemy already on our position
        if (Globals.EnemyController.IsSomethingHereStatic(trialSpawnX, trialSpawnY, -1) == false &&
            Globals.Blocks.IsEmpty(trialSpawnX, trialSpawnY) == true &&
            Globals.Blocks.IsPhysBlock(trialSpawnX, trialSpawnY - 1) == false)
        { // bingo it is empty
          // if we're spawning at spawn point or
          // at spawn point but we're on a platform
            if (offset.y == 0f || offset.y == 1f && Globals.Blocks.IsVisible(trialSpawnX, trialSpawnY - 1) == true)
            { // spawn points above ai
                if (offset.y == 0f || offset.y == 1f && Globals.Blocks.IsVisible((int)pos.x, trialSpawnY) == false)
                { // spawning at top of ai, and ai is not under a block, so we've slam dunked a respawn
                    Globals.EnemyController.SpawnSpecificEnemy(1, new Vector2(trialSpawnX, trialSpawnY) + new Vector2(0.5f, 0.5f), slot, enemyAttackingRespawn, true);
                    res = true;                                                                                                                     // success
                } // spawning at top of ai, and ai is not under a block, so we've slam dunked a respawn
            } // spawn points above ai
        } // bingo it is empty

        return res;
    } // ReSpawnEnemy

    private void Update()
    { // Update()

        // abortExplode stays set until the next FireProjectile, so this branch runs every frame
        // after an abort. Only an abort inside the two second fuse is reported to the controller.
        if (abortExplode == true)
        { // player requested abort of the projectile
            if (Time.time - startTime < 2f)
            { // abort
                TheController.AbortProjectile();                                                                                            // let the pool parent record the abort
            } // abort

            startTime = -1f;                                                                                                                // shut down the code immediately
            return;
        } // player requested abort of the projectile

        if (startTime != -1f)
        { // timer is engaged
            if (Time.time - startTime >= 2f)
            { // explode
                epi.EnableImpact();                                                                                                         // emit the impact explosion
                startTime = -1f;                                                                                                            // make sure we only do this blast once

                // The enemy is killed and removed from the active list before its position is read
                // and before any respawn.
                int enemyKillNo = TheController.DestroyEnemy();                                                                             // kill the original ai
                Globals.EnemyController.EnemiesActiveRemove(enemyKillNo, 1);                                                                // remove it from the active enemies too

                // check if it fell off the screen, if it did pick him up during explode so we don't accidentally spawn a ghost
                int respawnOffscreenSlot = Globals.EnemyController.RemoveEnemyOffScreen(enemyKillNo);

                Vector2 pos = Globals.EnemyController.GetEnemyPos(enemyKillNo);                                                             // get the enemies last position for the spawn
                TheImpact.transform.position = pos;                                                                                         // put the impact where the enemy was

                // Truncated to whole cells, e.g. (5.7, 3.2) becomes (5, 3).
                Vector2 respawnPos = new Vector2((int)pos.x, (int)pos.y);                                                                   // we're going to do lots of tests from the spawn point, we will cast to match what enemy controller does

                // The four attempts cover both sides and both rows in random order. With horizMod
                // -1 and vertMod 1 they try offsets (-1,1), (1,1), (-1,0), (1,0).
                int horizMod = Random.Range(0, 2) == 0 ? -1 : 1;                                                                            // test left/right or right/left
                int horizModOpp = horizMod * -1;                                                                                            // get the opposite side for our next set of if tests

                int vertMod = Random.Range(0, 2) == 0 ? 0 : 1;                                                                              // test below/above or above/below
                int vertModOpp = vertMod == 0 ? 1 : 0;                                                                                      // opposite vertical side for an if list of 4 checks

                bool success = false;
                success = ReSpawnEnemy(respawnPos, new Vector2(horizMod, vertMod), enemyKillNo, true);                                      // remember, this enemy will be the respawn from Controller that triggered this code
                if (success == false)
                { // slot1 failed
                    success = ReSpawnEnemy(respawnPos, new Vector2(horizModOpp, vertMod), enemyKillNo, true);
                    if (success == false)
                    { // slot2 failed
                        success = ReSpawnEnemy(respawnPos, new Vector2(horizMod, vertModOpp), enemyKillNo, true);
                        if (success == false)
                        { // slot3 failed, one more attempt
                            success = ReSpawnEnemy(respawnPos, new Vector2(horizModOpp, vertModOpp), enemyKillNo, true);
                        } // slot3 failed
                    } // slot2 failed
                } // slot1 failed
                // If all four cells fail, the enemy is only re-added to the active list at the
                // blast cell.
                if (success == false)
                { // no luck spawning it back
                    Globals.EnemyController.EnemiesActiveAdd((int)respawnPos.x, (int)respawnPos.y, 1);                                      // put it back regardless
                }

                // A second enemy taken off screen is respawned only when the first succeeded. It
                // uses the same four offsets and false for enemyAttackingRespawn.
                if (success == true && respawnOffscreenSlot != -1)
                { // enemy was killed, but not before finding something safe to spawn in, let's also respawn that one if it's not a ghost
                    success = ReSpawnEnemy(respawnPos, new Vector2(horizMod, vertMod), respawnOffscreenSlot, false);
                    if (success == false)
                    { // same process again for other off screen enemy
                        success = ReSpawnEnemy(respawnPos, new Vector2(horizModOpp, vertMod), respawnOffscreenSlot, false);
                        if (success == false)
                        { // slot2 failed
                            success = ReSpawnEnemy(respawnPos, new Vector2(horizMod, vertModOpp), respawnOffscreenSlot, false);
                            if (success == false)
                            { // slot3 failed, one more attempt
                                success = ReSpawnEnemy(respawnPos, new Vector2(horizModOpp, vertModOpp), respawnOffscreenSlot, false);
                            } // slot3 failed
                        } // slot2 failed
                    } // slot1 failed
                } // enemy was killed, but not before finding something safe to spawn in, let's also respawn that one if it's not a ghost

                // now do the physics box cast to look for the player around the exploding ai
                if (Physics2D.OverlapCircleNonAlloc(transform.position, 1.5f, theHits, Consts.LAYERS.MASKS.THE_PLAYER) != 0)
                { // player's within radius
                    float playerDist = Vector2.Distance(transform.position, Globals.PlayerController.PlayerInfo.TheBody.transform.position);

                    // 1.5 matches the overlap radius above.
                    TheController.ProjectileImpactPlayer(true, playerDist, 0.5f, 1.5f);                                                     // tell the enemy projectile handler that player has been hit
                } // player's within radius
                else
                { // player's out of radius
                    TheController.PlayProjectileFireImpactSound();                                                                          // just play out impact sounds for the visual effect
                } // player's out of radius
            } // explode
            else
            { // abort check still within time, simulate the ai spinning around for the last 2 seconds by slowing it down
                // Slows the enemy animation by 0.08 per second of fuse, clamped to 0.01..1. With a
                // cached speed of 1 it is 0.92 after 1 s and 0.84 after 2 s.
                float speed = Mathf.Clamp(anim - ((Time.time - startTime) * 8f / 100f), 0.01f, 1f);                                         // slow the animation down as the timer runs

                TheController.SetEnemyAnimSpeed(speed);                                                                                     // call the enemy animation to slow everything down

                int currAnimFrame = TheController.EnemyAnimGetCurrFrame();                                                                  // get the current state frame
                // Fires once when frame 4 is entered, not on every frame it is held.
                if (currAnimFrame != lastAnimFrame && currAnimFrame == 4)
                { // the enemy is at the start of the wind up anim, play sound
                    TheController.PlayProjectileFireSound();                                                                                // so a delayed play of the action sound
                }
                lastAnimFrame = currAnimFrame;

            } // abort check still within time
        } // timer is engaged

    } // Update()

    public void AbortEnemyProjectileExplode()
    { // AbortEnemyProjectileExplode()
        abortExplode = true;                                                                                // flag the update to abort the enemy explosion
    } // AbortEnemyProjectileExplode()

    /// <summary>
    /// Called when the impact particles stop. Frees the pool slot and hides the object.
    /// </summary>
    public void ParticleStopped()
    { // ParticleStopped()
        TheController.OneLessProjectile();                                                                  // tell the controller this projectile has been destroyed when the particle system stops
        gameObject.SetActive(false);                                                                        // deactivate the projectile
    } // ParticleStopped()

} // class
