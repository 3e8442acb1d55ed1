/*
 * Runs one segmented burrowing enemy: it lays a path, moves every body segment along it each
 * frame, and plays the mouth, flame, player-swallow and death sequences. TerratorInit wires the
 * head's parts once. Summon arms a delay, after which Update calls ReallySummon, which sets scale
 * and direction, places the segments through Reset, and builds the path through BuildWaypoints,
 * SmoothIt and CalcSmoothPoints. All segments share the smoothedWayPoints array, and each one
 * keeps only its span index and fraction in SEGMENT_DATA. Trigger callbacks from the head decide
 * whether the mouth opens and the player is eaten, and KillHim or RemoveHim end a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The spawn type changes behaviour throughout. NORMAL runs on a background layer with colliders
/// and eat zones off, while SEMI_BOSS and BOSS can be fought, eat the player and use flames.
/// </summary>
public class TerratorController : MonoBehaviour
{
    /// <summary>
    /// Path shared by every segment, with a fixed 2300 entries. Smoothing subdivides the main
    /// points in place, so its output has to fit in this array.
    /// </summary>
    private TerratorController.WAYPOINT_DATA[] smoothedWayPoints = new TerratorController.WAYPOINT_DATA[2300];

    /// <summary>
    /// Index of the last smoothed waypoint a segment may head toward. Reaching it removes a
    /// non-boss run or loops a boss back.
    /// </summary>
    private int lastUsedWP = -1;

    /// <summary>
    /// Index among the main, unsmoothed points where the boss path closes. TerratorInit sets it to
    /// 4, and BuildWaypoints copies main points 4 to 7 onto the end of the boss path.
    /// </summary>
    private int loopBackWP = -1;

    /// <summary>
    /// Smoothed index a boss segment jumps to on reaching lastUsedWP. It is -1 until SmoothIt finds
    /// it, and Reset clears it before each path build.
    /// </summary>
    private int loopBackSmoothWP = -1;

    /// <summary>
    /// SpeedChangeMul under the head on the previous frame. A boss speed blend starts only when
    /// this marker changes.
    /// </summary>
    private float previousSpeedMul = -1f;

    /// <summary>
    /// Progress from 0 to 1 of the current speed blend. At 1 the speed is settled and no blending
    /// runs.
    /// </summary>
    private float speedLerp = 1f;

    public TerratorSpawner TerratorSpawner;

    public GameObject body;

    public Transform swallowPoint;

    public GameObject mouthOpenZone;

    public CapsuleCollider2D eatZone;

    public GameObject theParticles;

    /// <summary>
    /// Count of living segments, written by segment code and zeroed in Reset. Update and CalcSpeed
    /// treat 1 as only the head being left.
    /// </summary>
    public int segmentsAlive;

    private float zoomLerpDur = 2f;

    public TerratorFlameController Flames;

    public bool AminateDeath;

    public GameObject TheHead;

    public bool TESTING_CONSTANT_FLAMES;

    public ParticleSystem[] TerratorExplodingRocks;

    public Transform[] theSegmentsTransform;

    public TerratorSegment[] theSegmentsScript;

    public SpriteAnimator[] theSegmentsShieldAnim;

    public MeshRenderer[] theSegmentsShieldMR;

    public Transform[] theSegmentsHealthBarTransform;


    /// <summary>
    /// Time of the last pickup drop allowed by CanWeDropPickupAgain.
    /// </summary>
    private float timeOfLastPickupDrop;

    /// <summary>
    /// Time.time at which a summoned run begins. Update does nothing before it.
    /// </summary>
    private float timeToStart;

    /// <summary>
    /// One entry per child of body, with the head at index 0.
    /// </summary>
    private TerratorController.SEGMENT_DATA[] segments;

    /// <summary>
    /// -1 until the player is pulled toward the swallow point. After that it holds the 0-to-1 blend
    /// of the player's rotation.
    /// </summary>
    private float eatPlayerRotationLerp = -1f;

    private float speedFrom;

    private float speedTo;

    /// <summary>
    /// 1 for fightable spawns and 0.4 to 0.8 for NORMAL. It scales segment sizes and spacing, body
    /// length and every eat distance.
    /// </summary>
    private float enemyScale;

    private float speed;

    /// <summary>
    /// Speed chosen in Reset. CalcSpeed multiplies from this value, not from the current blended
    /// speed.
    /// </summary>
    private float defaultSpeed;

    public bool DEVCONSOLE_logPath;

    public bool DEVCONSOLE_logMovement;

    private Transform trackGO;

    private SpriteAnimator HeadAnim;

    private float lastDamageTime;

    private float lastFlameDamageTime;

    /// <summary>
    /// +1 or -1. Segments are mirrored by this sign through their x scale, and GetAngle adds 180
    /// degrees when it is -1.
    /// </summary>
    private float travelDirX = 1f;

    private float travelDirY = 1f;

    private Transform _cachePlayerTransform;

    /// <summary>
    /// True while the player is being pulled into the mouth. Every player-damage method skips its
    /// work while it is set.
    /// </summary>
    private bool eatScene;

    private float zoomLerpTime;

    /// <summary>
    /// Set by the eat-zone trigger when the player's position is inside the eat collider. Update
    /// consumes it to start the eat scene.
    /// </summary>
    private bool inEatZone;

    private bool zoomIn;

    private bool mouthOpen;

    /// <summary>
    /// Set only when the mouth opened for an eat attempt, and cleared by CloseMouth.
    /// </summary>
    private bool canEat;

    private float mouthOpenStartTime;

    private bool mouthClosing;

    private Quaternion eatPlayerStartRotation;

    private Quaternion eatPlayerEndRotation;

    private float eatPlayerPosLerp;

    private Vector2 eatPlayerStartPos;

    /// <summary>
    /// Non-boss only. Once a 1-in-3 roll sets this, later mouth-open triggers are ignored until
    /// Reset.
    /// </summary>
    private bool notThisTime;

    private bool moveTowardsSwallowPoint;

    /// <summary>
    /// 0 means ReallySummon has not yet run for this summon. Update reads it as the signal to call
    /// ReallySummon.
    /// </summary>
    private float spawnTime;

    /// <summary>
    /// 0 marks an eat attempt, which keeps the mouth open 1 second. Any other value uses the
    /// world's ROAR_TIME.
    /// </summary>
    private int mouthOpenReason;

    private int roarSound;

    /// <summary>
    /// The partner boss's roar in world 0, so the two never start roaring over each other. It is 0
    /// when there is no partner.
    /// </summary>
    private int otherRoarSound;

    private int roarSound2;

    /// <summary>
    /// Holds the time the last roar ends, not when it started.
    /// </summary>
    private float lastRoarTime;

    private bool roarSound2Done;

    private bool active;

    /// <summary>
    /// Time a lock-jaw item blocked an eat. Mouth triggers are ignored for the next 3 seconds.
    /// </summary>
    private float timeEatSkipStart;

    private bool flameAttack;

    private bool delaying;

    private float expandSegLerp;

    private bool expandSeg;

    private Vector3 expandStartScale;

    private Vector3 expandEndScale;

    private float bodyLength;

    private float bodyLengthScaled;

    private int headSprite;

    /// <summary>
    /// Index of the last main point before smoothing. SmoothIt passes one more than this as the
    /// point count.
    /// </summary>
    private int numMainPoints;

    /// <summary>
    /// 0 enters from the side and 1 from above or below. It also selects the waypoint template
    /// list.
    /// </summary>
    private int wpDir;

    private bool soundOnce;

    /// <summary>
    /// 0 means the next boss flame still has to be scheduled. Otherwise it holds the Time.time when
    /// that flame is due.
    /// </summary>
    private float nextTimeForFlames;

    private int headSizeX;

    private int headSizeY;

    /// <summary>
    /// Sibling index under the parent. It tells terrators apart for the shared eating slot, boss
    /// roles and roar pairs.
    /// </summary>
    private int terratorNo;

    private bool terratorFrozen;

    /// <summary>
    /// Time of the last unfreeze. ImuneToEat blocks eating for 2 seconds after it.
    /// </summary>
    private float terratorDeFreezeStart;

    /// <summary>
    /// Ring index into TerratorExplodingRocks, advanced before each use.
    /// </summary>
    private int lastTerratorExplodingRockUsed;

    /// <summary>
    /// -1 when idle, 0 while time is slowed for the head-only phase, and 1 while time is restored.
    /// Update returns early in both active states, so the body does not move during them.
    /// </summary>
    private int freezingForHead = -1;

    /// <summary>
    /// Makes the head-only slow-down happen once per run.
    /// </summary>
    private bool doneFreezingForHead;

    /// <summary>
    /// Called once before any Summon. It points the head's triggers and flames at this controller,
    /// sizes the segment arrays and draw order from body's children, then hides the body and
    /// disables Update until Summon.
    /// </summary>
    public void TerratorInit()
    {
        TheHead.GetComponent<TerratorSegment>().TheController = this;
        TheHead.GetComponent<TerratorHead>().eatZone.GetComponent<TerratorEatPlayerTrigger>().TheController = this;
        TheHead.GetComponent<TerratorHead>().mouthOpenZone.GetComponent<TerratorMouthOpenTrigger>().TheController = this;
        TheHead.GetComponent<TerratorHead>().Flames.TheController = this;
        // The head is moved under body as its first child, so body's child count includes it and
        // it matches index 0 of the segment arrays.
        TheHead.transform.parent = body.transform;
        TheHead.transform.SetAsFirstSibling();
        swallowPoint = TheHead.GetComponent<TerratorHead>().swallowPoint;
        mouthOpenZone = TheHead.GetComponent<TerratorHead>().mouthOpenZone;
        eatZone = TheHead.GetComponent<TerratorHead>().eatZone.GetComponent<CapsuleCollider2D>();
        theParticles = TheHead.GetComponent<TerratorHead>().theParticles;
        Flames = TheHead.GetComponent<TerratorHead>().Flames;
        PickRoarSound();
        if (Globals.DataStoreGeneral.CurrWorldID == 3)
        {
            // In world 3 the particle trigger is given the player's body collider, so the
            // particles can react to the player.
            theParticles.GetComponent<ParticleSystem>().trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
        }
        terratorNo = base.transform.GetSiblingIndex();
        loopBackWP = 4;
        // Every waypoint object is allocated here once. Later code overwrites fields, except the
        // eat scene, which replaces three entries.
        for (int i = 0; i < smoothedWayPoints.Length; i++)
        {
            smoothedWayPoints[i] = new TerratorController.WAYPOINT_DATA();
        }
        // bodyLength is 1 plus every spacing entry. For example, spacings 1.5, 1.2 and 1.0 give
        // 4.7, which ReallySummon later scales by enemyScale.
        bodyLength = 1f;
        for (int i = 0; i < Consts.TERRATOR.SEG_SPACING[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
        {
            bodyLength += Consts.TERRATOR.SEG_SPACING[Globals.DataStoreGeneral.CurrWorldID][i];
        }
        segments = new TerratorController.SEGMENT_DATA[body.transform.childCount];
        float maxSegCollider = 0f;
        float baseLightningScale = theSegmentsScript[1].TheLightning.transform.localScale.x;
        // Largest collider radius among the body segments, used as the reference when scaling
        // lightning effects.
        for (int j = 0; j < segments.Length - 1; j++)
        {
            if (Consts.TERRATOR.SEG_COLLIDER[Globals.DataStoreGeneral.CurrWorldID][j] > maxSegCollider)
            {
                maxSegCollider = Consts.TERRATOR.SEG_COLLIDER[Globals.DataStoreGeneral.CurrWorldID][j];
            }
        }
        for (int i = 0; i < segments.Length; i++)
        {
            if (i == 0)
            {
                theSegmentsTransform[i] = TheHead.transform;
                theSegmentsScript[i] = theSegmentsTransform[i].GetComponent<TerratorSegment>();
                theSegmentsShieldAnim[i] = theSegmentsScript[i].TheShield;
                theSegmentsShieldMR[i] = theSegmentsShieldAnim[i].GetComponent<MeshRenderer>();
                theSegmentsHealthBarTransform[i] = theSegmentsScript[i].HealthBar.transform;
            }
            else if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)
            {
                // In world 0 on a terrator level, each segment's lightning scales with its
                // collider relative to the largest. A radius of 0.6 against a largest of 0.8 gives
                // 0.75 of the base scale.
                float lightningScale = baseLightningScale * (Consts.TERRATOR.SEG_COLLIDER[Globals.DataStoreGeneral.CurrWorldID][i - 1] / maxSegCollider);
                theSegmentsScript[i].TheLightning.transform.localScale = new Vector3(lightningScale, lightningScale, lightningScale);
            }
            theSegmentsTransform[i].gameObject.SetActive(true);
            segments[i] = new TerratorController.SEGMENT_DATA();
            // Draw order puts the head on top. With 8 segments the head gets 14 and the tail 0,
            // and each shield draws one above its own segment.
            theSegmentsTransform[i].GetComponent<MeshRenderer>().sortingOrder = (segments.Length - i - 1) * 2;
            theSegmentsScript[i].TheShield.GetComponent<MeshRenderer>().sortingOrder = theSegmentsTransform[i].GetComponent<MeshRenderer>().sortingOrder + 1;
            if (i != 0)
            {
                // Body segment i reads collider entry i-1, because the collider tables have no
                // entry for the head.
                theSegmentsTransform[i].GetComponent<CircleCollider2D>().radius = Consts.TERRATOR.SEG_COLLIDER[Globals.DataStoreGeneral.CurrWorldID][i - 1];
                theSegmentsScript[i].TheTouchTrigger.radius = Consts.TERRATOR.SEG_COLLIDER[Globals.DataStoreGeneral.CurrWorldID][i - 1];
            }
            theSegmentsScript[i].InitLoad();
        }
        HeadAnim = theSegmentsTransform[0].GetComponent<SpriteAnimator>();
        headSizeX = Globals.DataStoreEnemy.GetEnemyData(39 + Globals.DataStoreGeneral.CurrWorldID).SizeX;
        headSizeY = Globals.DataStoreEnemy.GetEnemyData(39 + Globals.DataStoreGeneral.CurrWorldID).SizeY;
        // The head mesh is built at twice the enemy data's size.
        HeadAnim.AnimationAddMesh(headSizeX * 2, headSizeY * 2, true);
        this._cachePlayerTransform = Globals.PlayerController.transform;
        lastTerratorExplodingRockUsed = -1;
        freezingForHead = -1;
        roarSound2Done = false;
        doneFreezingForHead = false;
        // The body stays hidden and Update stays off until Summon enables the component.
        body.SetActive(false);
        base.enabled = false;
    }

    public bool IsFreezingForHead()
    {
        return freezingForHead != -1;
    }

    /// <summary>
    /// Re-parents the particle object to the head, keeping its local offsets because
    /// worldPositionStays is false.
    /// </summary>
    public void ResetParticles()
    {
        theParticles.transform.SetParent(TheHead.transform, false);
    }

    /// <summary>
    /// Ends a run by hiding the body, disabling Update and decrementing the spawner's active count.
    /// When the run ended in a kill, it records the kill, and if that was the last active terrator
    /// it issues the world's message and achievement.
    /// </summary>
    public void RemoveHim(bool killed)
    {
        // For fightable spawns the particles stop emitting and are moved off the head onto this
        // controller, so particles already emitted are left to expire.
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.NORMAL)
        {
            theParticles.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
            theParticles.transform.SetParent(transform, false);
        }
        body.SetActive(false);
        base.enabled = false;
        active = false;
        if (DEVCONSOLE_logPath && trackGO.gameObject)
        {
            GameObject.Destroy(trackGO.gameObject);
        }
        TerratorSpawner.TerratorsActive--;
        if (killed)
        {
            Globals.DataStoreGeneral.TerratorsKilled++;
            // Only the kill that leaves no active terrator triggers the world message, the chest
            // shield removal in world 0 and the per-world achievement.
            if (TerratorSpawner.TerratorsActive == 0)
            {
                if (Globals.DataStoreGeneral.CurrWorldID == 0)
                {
                    Globals.DataStorePirateMessages.IssueMsg(49, false, false);
                    Globals.PhysBlockController.RemoveChestFrozenShield();
                }
                switch (Globals.DataStoreGeneral.CurrWorldID)
                {
                    case 0:
                        Globals.Achievements.AchievementUnlock(9);
                        break;
                    case 1:
                        Globals.Achievements.AchievementUnlock(7);
                        break;
                    case 2:
                        Globals.Achievements.AchievementUnlock(6);
                        break;
                    case 3:
                        Globals.Achievements.AchievementUnlock(8);
                        break;
                }
            }
            if (!Globals.DataStoreGeneral.KilledDuringBossFight)
            {
                Globals.Achievements.AchievementUnlock(22);
            }
        }
        AminateDeath = false;
    }

    /// <summary>
    /// Coroutine for a fightable terrator's death. It keeps running after enabled is set to false,
    /// because disabling a MonoBehaviour does not stop its coroutines. The order is: open the mouth
    /// with flames and roar, slow time to 0.2, kill every segment, wait until none is dying,
    /// restore time, give rewards, then call RemoveHim(true).
    /// </summary>
    public IEnumerator KillHim()
    {
        active = false;
        AminateDeath = true;
        // On a terrator level, the freezers are switched off when IsTerratorActive(2) reports
        // false.
        if (Globals.DataStoreGeneral.IsTerratorLevel && !Globals.LevelController.TerratorSpawner.IsTerratorActive(2))
        {
            for (int i = 0; i < Globals.LevelController.TheFreezers.Count; i++)
            {
                Globals.LevelController.TheFreezers[i].DisableFreezer();
            }
        }
        TerratorSpawner.ProjectilesStatus(false, false);
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.NORMAL)
        {
            theParticles.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
            theParticles.transform.SetParent(transform, false);
        }
        Flames.transform.parent = transform;
        base.enabled = false;
        Globals.SoundController.FadeOut(92 + Globals.DataStoreGeneral.CurrWorldID, 0.1f, null, true);
        if (mouthOpen && !Flames.IsFlaming())
        {
            Flames.StartFlame();
        }
        // Waits for CloseMouth's animation callback to clear mouthClosing, so the open-mouth swap
        // below is not overwritten by the closing one.
        if (mouthClosing)
        {
            while (mouthClosing)
            {
                yield return null;
            }
        }
        if (!mouthOpen)
        {
            // RunDuringFreeze keeps the head animating while time is slowed.
            HeadAnim.RunDuringFreeze = true;
            OpenMouth(1, true);
            Flames.StartFlame();
            nextTimeForFlames = 0f;
        }
        if (Globals.SoundController.IsPlaying(roarSound))
        {
            Globals.SoundController.FadeOut(roarSound, 0.25f, null, false);
        }
        if (Globals.SoundController.IsPlaying(otherRoarSound))
        {
            Globals.SoundController.FadeOut(otherRoarSound, 0.25f, null, false);
        }
        Globals.SoundController.PlaySound(roarSound2);
        lastRoarTime = Time.time + Globals.SoundController.GetLength(roarSound2);
        // The long shake lasts until StopShake runs once every segment has finished dying.
        Globals.LevelController._playerCameraFollow.StartShake(9999f, 0.07f);
        // SEG_SIZE is the tail's index, not a count, so this loop covers the head and every body
        // segment.
        for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
        {
            theSegmentsScript[i].DamageOffSeg();
        }
        float whileStart = Time.unscaledTime;
        // Each frame lowers timeScale by half the unscaled frame time, so going from 1 to 0.2
        // takes about 1.6 real seconds. The loop runs at least 1 second and ends only at exactly
        // 0.2, which the clamp guarantees. A timeScale of 0, meaning paused, is left alone.
        while (Time.unscaledTime - whileStart < 1f || Time.timeScale != 0.2f)
        {
            if (Time.timeScale != 0f)
            {
                float timeStep = Time.unscaledDeltaTime / 2f;
                if (Time.timeScale - timeStep > 0.2f)
                {
                    Time.timeScale -= timeStep;
                }
                else
                {
                    Time.timeScale = 0.2f;
                }
            }
            yield return null;
        }
        for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
        {
            theSegmentsScript[i].KillSegment();
        }
        bool stillOneSegDying = true;
        bool swappedHeadToBones = false;
        // Polls until no segment reports IsDying. The first frame the head's death starts, its
        // flames stop, it takes a dead sprite, and its animator is disabled so that sprite stays.
        while (stillOneSegDying)
        {
            stillOneSegDying = false;
            for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
            {
                if (theSegmentsScript[i].IsDying())
                {
                    stillOneSegDying = true;
                    break;
                }
            }
            if (!swappedHeadToBones && theSegmentsScript[0].DeathActuallyStarted())
            {
                Flames.StopFlameImmediate();
                UpdateHeadDeadSprite();
                theSegmentsTransform[0].GetComponent<SpriteAnimator>().enabled = false;
                swappedHeadToBones = true;
            }
            yield return null;
        }
        Globals.LevelController._playerCameraFollow.StopShake();
        Globals.SoundController.PlaySound(48);
        // Outside world 0, the player receives the world's last teleporter token and a message.
        if (Globals.DataStoreGeneral.CurrWorldID != 0)
        {
            Globals.GUI_Backpack.AddToBackpack(29, Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.DataStoreGeneral.CurrWorldID], 1, false, -1, true, 2);
            Globals.DataStorePirateMessages.IssueMsg(34 + Globals.DataStoreGeneral.CurrWorldID, true, false);
        }
        whileStart = Time.unscaledTime;
        // Raises timeScale by half the unscaled frame time per frame back to exactly 1, and runs
        // at least 3.5 real seconds.
        while (Time.unscaledTime - whileStart < 3.5f || Time.timeScale < 1f)
        {
            if (Time.timeScale != 0f)
            {
                float timeStep = Time.unscaledDeltaTime / 2f;
                if (Time.timeScale + timeStep < 1f)
                {
                    Time.timeScale += timeStep;
                }
                else
                {
                    Time.timeScale = 1f;
                }
            }
            yield return null;
        }
        // Skipped if the player has died. If IsTerratorActive(2) is true, sound 92 plus the world
        // id fades back in. Otherwise the boss area is cleared and sound 88 plus the world id
        // plays.
        if (!Globals.PlayerController.PlayerKilled())
        {
            if (TerratorSpawner.IsTerratorActive(2))
            {
                Globals.SoundController.PlaySoundFadeIn(92 + Globals.DataStoreGeneral.CurrWorldID, 0.25f);
            }
            else
            {
                Globals.LevelController.TerratorSpawner.SetBossArea(false);
                Globals.EnemyController.ResetPlanetEffectTime();
                Globals.SoundController.PlaySoundFadeIn(88 + Globals.DataStoreGeneral.CurrWorldID, 0.25f);
            }
        }
        RemoveHim(true);
        yield break;
    }

    public bool IsActive()
    {
        return active && TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.NORMAL && !AminateDeath;
    }

    public void TerratorBackRoar()
    {
        Globals.SoundController.PlaySound(roarSound, 0.3f);
    }

    /// <summary>
    /// A boss roars only while the player is in the boss area. With enforceMinTime, more than 1
    /// second must have passed since the previous roar ended. Nothing starts while this terrator's
    /// roar or its partner's is still playing.
    /// </summary>
    private void TerratorRoar(bool enforceMinTime)
    {
        if ((TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS && TerratorSpawner.IsPlayerInBossArea()) || TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            if (!enforceMinTime || (enforceMinTime && Time.time - lastRoarTime > 1f))
            {
                if (!Globals.SoundController.IsPlaying(roarSound))
                {
                    if (otherRoarSound == 0 || !Globals.SoundController.IsPlaying(otherRoarSound))
                    {
                        Globals.SoundController.PlaySound(roarSound);
                        Globals.LevelController._playerCameraFollow.StartShake(1.5f, 0.07f);
                        lastRoarTime = Time.time + Globals.SoundController.GetLength(roarSound);
                    }
                }
            }
        }
    }

    public bool IsDelaying()
    {
        return delaying;
    }

    /// <summary>
    /// Arms a run. Update waits until timeToStart, and because spawnTime is 0 its first frame after
    /// that calls ReallySummon. For fightable spawns, terrator 0 roars now and the others roar when
    /// they appear.
    /// </summary>
    public void Summon(float delayTime)
    {
        timeToStart = Time.time + delayTime;
        delaying = true;
        spawnTime = 0f;
        active = false;
        terratorFrozen = false;
        terratorDeFreezeStart = 0f;
        base.enabled = true;
        PickRoarSound();
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.NORMAL && terratorNo == 0)
        {
            TerratorRoar(false);
        }
    }

    /// <summary>
    /// Sets scale, entry side, direction, start point and center point, then runs Reset before
    /// BuildWaypoints. That order matters: Reset needs bodyLengthScaled and the travel directions,
    /// and it clears loopBackSmoothWP, which SmoothIt then fills.
    /// </summary>
    private void ReallySummon()
    {
        delaying = false;
        spawnTime = Time.time;
        active = true;
        timeEatSkipStart = 0f;
        soundOnce = false;
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.NORMAL)
        {
            enemyScale = Random.Range(0.4f, 0.8f);
            theParticles.SetActive(false);
            TerratorSpawner.SetBossArea(false);
        }
        else
        {
            ResetParticles();
            // The spawn count rises before Reset, which reads BODY_SPEED_MOD at TerratorSpawns -
            // 1, so that index is at least 0.
            Globals.DataStoreGeneral.TerratorSpawns++;
            enemyScale = 1f;
            theParticles.GetComponent<ParticleSystem>().Play();
            theParticles.SetActive(true);
            if (terratorNo != 0)
            {
                TerratorRoar(false);
            }
        }
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            TerratorSpawner.SetBossArea(true);
        }
        bodyLengthScaled = bodyLength * enemyScale;
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS || Globals.DataStoreGeneral.TutorialStage == 1)
        {
            wpDir = 0;
        }
        else
        {
            wpDir = Random.Range(0, 2);
        }
        float startOffsetX = 0f;
        float startOffsetY = 0f;
        float offscreenMargin = 5f;
        // Side entry starts off screen: the x offset is half the visible width plus 5 plus the
        // body length, so the whole body starts hidden. The y offset is random within the visible
        // height, widened by 9 on each side.
        if (wpDir == 0)
        {
            startOffsetX = Globals.LevelController.CurrInfo.screenVisX + offscreenMargin + bodyLengthScaled;
            startOffsetY = Random.Range(-(Globals.LevelController.CurrInfo.screenVisY + 9), Globals.LevelController.CurrInfo.screenVisY + 9);
            travelDirX = ((Random.Range(0, 2) != 0) ? 1 : -1);
            travelDirY = 1f;
            // In world 0 the boss pair always travels in opposite directions, terrator 0 going
            // right.
            if (Globals.DataStoreGeneral.CurrWorldID == 0 && TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
            {
                if (terratorNo == 0)
                {
                    travelDirX = 1f;
                }
                else
                {
                    travelDirX = -1f;
                }
            }
        }
        else
        {
            startOffsetX = Random.Range((float)(Globals.LevelController.CurrInfo.screenVisX) + bodyLengthScaled + 1f, -((float)Globals.LevelController.CurrInfo.screenVisX - bodyLengthScaled));
            startOffsetY = (float)Globals.LevelController.CurrInfo.screenVisY + offscreenMargin;
            travelDirY = ((Random.Range(0, 2) == 0) ? -1 : 1);
            travelDirX = 1f;
        }
        Vector2 centerPoint = Globals.PlayerController.PlayerInfo.CachePlayerTransform.position;
        if (Globals.DataStoreGeneral.CurrWorldID == 0 && TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            centerPoint = new Vector2((float)(Globals.LevelController.CurrInfo.levelSizeWidth / 2), (float)(Globals.LevelController.CurrInfo.levelSizeHeight / 2 - 2));
            startOffsetX += 30f;
            startOffsetY += 10f;
        }
        // The center is kept at least screenVisX and screenVisY from the level edges. With a level
        // width of 200 and screenVisX of 20, x ends up between 20 and 180.
        centerPoint.x = Mathf.Clamp(centerPoint.x, (float)Globals.LevelController.CurrInfo.screenVisX, (float)(Globals.LevelController.CurrInfo.levelSizeWidth - Globals.LevelController.CurrInfo.screenVisX));
        centerPoint.y = Mathf.Clamp(centerPoint.y, (float)Globals.LevelController.CurrInfo.screenVisY, (float)(Globals.LevelController.CurrInfo.levelSizeHeight - Globals.LevelController.CurrInfo.screenVisY));
        if (Globals.DataStoreGeneral.TutorialStage == 1)
        {
            centerPoint = Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.TERRATOR_SPAWN;
            startOffsetX += 15f;
            travelDirX = -1f;
            travelDirY = 1f;
        }
        // The start is the center minus the signed offset, so rightward travel (+1) starts left of
        // center. With center x 100, offset 40 and direction +1, the start x is 60.
        Vector2 startPoint = centerPoint - new Vector2(startOffsetX * travelDirX, startOffsetY * travelDirY);
        Reset(startPoint);
        BuildWaypoints(startPoint, centerPoint);
        HeadAnim.AnimationStart();
        if ((terratorNo == 0) && (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS))
        {
            TerratorSpawner.ProjectilesStatus(true, false);
        }
        Flames.StopFlameImmediate();
        flameAttack = false;
        // A SEMI_BOSS gets a one-shot flame attack on a 50% roll, or always when its sub type is
        // 1.
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.SEMI_BOSS)
        {
            flameAttack = (Random.Range(0, 2) == 0);
        }
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.SEMI_BOSS && TerratorSpawner.SpawnSubType == 1)
        {
            flameAttack = true;
        }
        body.SetActive(true);
    }

    /// <summary>
    /// Swaps the head shield's sprite and then restores the enabled flag read before the swap, so
    /// shield visibility is left as it was.
    /// </summary>
    private void SetShieldSprite(int sprite)
    {
        bool shieldEnabled = theSegmentsShieldMR[0].enabled;
        theSegmentsShieldAnim[0].FreezeOnLastFrame(true);
        theSegmentsShieldAnim[0].SwapSprite(19, 0, sprite, 0.05f, false);
        theSegmentsShieldMR[0].enabled = shieldEnabled;
    }

    /// <summary>
    /// The head freezes on the last frame, so the open-mouth sprite holds, and the shield swaps to
    /// its matching sprite. Unless noRoar is set it roars, subject to the 1-second rule.
    /// </summary>
    private void OpenMouth(int reason, bool noRoar)
    {
        mouthOpen = true;
        mouthOpenStartTime = Time.time;
        HeadAnim.FreezeOnLastFrame(true);
        mouthOpenReason = reason;
        HeadAnim.SwapSprite(19, 0, 6, 0.05f, false);
        SetShieldSprite(8);
        if (!noRoar)
        {
            TerratorRoar(true);
        }
    }

    /// <summary>
    /// Does nothing during the death animation or the head-only freeze, so the open mouth and
    /// flames there stay. Otherwise it plays the closing frames, and the callback then restores
    /// headSprite and clears mouthClosing, which KillHim and Update wait on. It also frees the
    /// spawner's eating slot if this terrator held it.
    /// </summary>
    private void CloseMouth()
    {
        if (AminateDeath || freezingForHead != -1)
        {
            return;
        }
        mouthOpen = false;
        mouthClosing = true;
        canEat = false;
        HeadAnim.FreezeOnLastFrame(true);
        HeadAnim.SetFreezeOnLastFrameCallBack(delegate
        {
            HeadAnim.SwapSprite(19, 0, headSprite, 0f, false);
            SetShieldSprite(9);
            mouthClosing = false;
        });
        HeadAnim.SwapSprite(19, 0, 1, 0.05f, false);
        SetShieldSprite(3);
        if (Flames.IsFlaming())
        {
            Flames.StopFlame();
        }
        if (TerratorSpawner.TerratorEating == terratorNo)
        {
            TerratorSpawner.TerratorEating = -1;
        }
    }

    /// <summary>
    /// Picks the dead head sprite from the mouth state. Closing takes precedence over open, and the
    /// closed one is the default.
    /// </summary>
    private void UpdateHeadDeadSprite()
    {
        int sprite = 5;
        if (mouthOpen)
        {
            sprite = 7;
        }
        if (mouthClosing)
        {
            sprite = 2;
        }
        HeadAnim.SwapAnimIdenitcalSet(19, 0, sprite);
    }

    /// <summary>
    /// Chooses roar sound ids per world. The world 0 boss pair get mirrored ids, each holding the
    /// other's as otherRoarSound. Worlds outside 0 to 3 leave all three at 0.
    /// </summary>
    private void PickRoarSound()
    {
        roarSound = 0;
        otherRoarSound = 0;
        roarSound2 = 0;
        switch (Globals.DataStoreGeneral.CurrWorldID)
        {
            case 0:
                if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
                {
                    if (terratorNo == 0)
                    {
                        roarSound = 63;
                        otherRoarSound = 83;
                        roarSound2 = 141;
                    }
                    else
                    {
                        roarSound = 83;
                        otherRoarSound = 63;
                        roarSound2 = 142;
                    }
                }
                else
                {
                    roarSound = ((Random.Range(0, 2) != 0) ? 83 : 63);
                    roarSound2 = 141;
                }
                break;
            case 1:
                if (Random.Range(0, 2) == 0)
                {
                    roarSound = 64;
                }
                else
                {
                    roarSound = 116;
                }
                roarSound2 = 143;
                break;
            case 2:
                roarSound = 20;
                roarSound2 = 144;
                break;
            case 3:
                roarSound = 65;
                roarSound2 = 145;
                break;
        }
    }

    /// <summary>
    /// Lines the segments up behind headStartPos, which equals smoothedWayPoints[1], against the
    /// travel direction. It sets speed, layers, colliders and sprites for the spawn type, and gives
    /// every segment a LerpNum on span 0 to 1.
    /// </summary>
    private void Reset(Vector2 startPoint)
    {
        Vector2 headStartPos = startPoint + new Vector2(bodyLengthScaled * travelDirX, 0f);
        Vector2 segPos = Vector2.zero;
        float segX = headStartPos.x;
        float segY = headStartPos.y;
        segmentsAlive = 0;
        AminateDeath = false;
        previousSpeedMul = -1f;
        speedLerp = 1f;
        headSprite = 0;
        int segSprite = 10;
        int layer;
        string sortingLayerName;
        bool playCentered = false;
        // NORMAL gets a random speed of 2 to 4, a background layer, head sprite 4, offset segment
        // sprites, no eat or mouth zones, and the sorting group off.
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.NORMAL)
        {
            speed = Random.Range(2f, 4f);
            layer = Consts.LAYERS.INDEX.BACKGROUND_CAMERA_NO_LIGHT;
            sortingLayerName = "BackgroundFar";
            headSprite = 4;
            segSprite += Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID];
            swallowPoint.gameObject.SetActive(false);
            eatZone.gameObject.SetActive(false);
            mouthOpenZone.SetActive(false);
            playCentered = true;
            base.GetComponent<UnityEngine.Rendering.SortingGroup>().enabled = false;
        }
        else
        {
            if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
            {
                if (terratorNo == 0)
                {
                    // Boss terrator 0 moves at 6 times the world's boss multiplier. The other boss
                    // moves at 6 plus or minus 0.1 to 0.5.
                    speed = 6f * Consts.TERRATOR.BOSS_BODY_SPPED_MUL[Globals.DataStoreGeneral.CurrWorldID];
                }
                else
                {
                    speed = 6f + ((Random.Range(0, 2) == 0) ? Random.Range(-0.5f, -0.1f) : Random.Range(0.5f, 0.1f));
                }
            }
            else
            {
                speed = 7f;
                // SEMI_BOSS speed is 7, scaled by BODY_SPEED_MOD[spawns - 1] while the spawn count
                // is below the table length and plain 7 after that. A nonzero developer speed
                // replaces it.
                if (TerratorSpawner.DEVCONSOLE_TerratorSpeed == 0f)
                {
                    if (Globals.DataStoreGeneral.TerratorSpawns < Consts.TERRATOR.BODY_SPEED_MOD[Globals.DataStoreGeneral.CurrWorldID].Length)
                    {
                        speed *= Consts.TERRATOR.BODY_SPEED_MOD[Globals.DataStoreGeneral.CurrWorldID][Globals.DataStoreGeneral.TerratorSpawns - 1];
                    }
                }
                else
                {
                    speed = TerratorSpawner.DEVCONSOLE_TerratorSpeed;
                }
                base.GetComponent<UnityEngine.Rendering.SortingGroup>().enabled = false;
            }
            layer = Consts.LAYERS.INDEX.FLOAT_ENEMIES;
            sortingLayerName = "Terrator";
            swallowPoint.gameObject.SetActive(true);
            eatZone.gameObject.SetActive(true);
            mouthOpenZone.SetActive(true);
        }
        HeadAnim.AnimationSet(19, 0, headSprite, 0f, 0f, true, false, false, 2, playCentered, headSizeX, headSizeY, 0f);
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            HeadAnim.AnimationSetFlashMat();
        }
        for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
        {
            if (i != 0)
            {
                theSegmentsTransform[i].GetComponent<SpriteAnimator>().AnimationSet(19, 0, segSprite, 0f, 0f, false, false, false, 2, playCentered, 1, 1, 0f);
                if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
                {
                    theSegmentsTransform[i].GetComponent<SpriteAnimator>().AnimationSetFlashMat();
                }
                // Consecutive body segments take consecutive sprite ids.
                segSprite++;
                // Each segment sits its spacing, times enemyScale, behind the one before it,
                // against travelDirX.
                segX -= Consts.TERRATOR.SEG_SPACING[Globals.DataStoreGeneral.CurrWorldID][i - 1] * travelDirX * enemyScale;
            }
            segPos = new Vector2(segX, segY);
            bool collidersEnabled = true;
            if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.NORMAL)
            {
                collidersEnabled = false;
            }
            if (i == 0)
            {
                theSegmentsTransform[i].GetComponent<BoxCollider2D>().enabled = collidersEnabled;
            }
            else
            {
                theSegmentsTransform[i].GetComponent<CircleCollider2D>().enabled = collidersEnabled;
            }
            theSegmentsScript[i].TheTouchTrigger.enabled = collidersEnabled;
            theSegmentsTransform[i].position = segPos;
            // The sign of the scale mirrors segments for leftward or downward travel.
            theSegmentsTransform[i].localScale = new Vector3(enemyScale * travelDirX, enemyScale * travelDirY, 1f);
            theSegmentsTransform[i].rotation = Quaternion.identity;
            theSegmentsTransform[i].gameObject.layer = layer;
            theSegmentsTransform[i].GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
            theSegmentsScript[i].InitSeg(travelDirX);
            // LerpNum is 1 minus the distance from the head start divided by the body length. The
            // head gets 1, sitting at waypoint 1, and a segment 4 units back on a 10-unit body
            // gets 0.6.
            segments[i].LerpNum = 1f - Vector2.Distance(segPos, headStartPos) / bodyLengthScaled;
            segments[i].NextWP = 1;
        }
        // In world 3 the flames are turned 180 degrees about y when travelling left.
        if (Globals.DataStoreGeneral.CurrWorldID == 3)
        {
            if (travelDirX == -1f)
            {
                Flames.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            }
            else
            {
                Flames.transform.rotation = Quaternion.identity;
            }
        }
        lastDamageTime = 0f;
        lastFlameDamageTime = 0;
        notThisTime = false;
        moveTowardsSwallowPoint = false;
        mouthOpen = false;
        mouthClosing = false;
        canEat = false;
        loopBackSmoothWP = -1;
        nextTimeForFlames = 0f;
        // defaultSpeed is stored only after every spawn-type branch has picked speed.
        defaultSpeed = speed;
    }

    private void Update()
    {
        // While paused, nothing runs, including the time ramps below.
        if (Time.timeScale == 0f)
        {
            return;
        }
        if (Time.time < timeToStart)
        {
            return;
        }
        // The first frame after the delay only performs the real summon.
        if (spawnTime == 0f)
        {
            ReallySummon();
            return;
        }
        if (freezingForHead != -1)
        {
            if (freezingForHead == 0)
            {
                // The head-only phase waits for any closing animation before opening the mouth.
                if (mouthClosing)
                {
                    return;
                }
                if (mouthOpen && !Flames.IsFlaming())
                {
                    Flames.StartFlame();
                }
                if (!mouthOpen)
                {
                    HeadAnim.RunDuringFreeze = true;
                    OpenMouth(1, true);
                    Flames.StartFlame();
                    nextTimeForFlames = 0f;
                }
                if (Globals.SoundController.IsPlaying(roarSound))
                {
                    Globals.SoundController.FadeOut(roarSound, 0.25f, null, false);
                }
                if (Globals.SoundController.IsPlaying(otherRoarSound))
                {
                    Globals.SoundController.FadeOut(otherRoarSound, 0.25f, null, false);
                }
                if (!roarSound2Done)
                {
                    Globals.SoundController.PlaySound(roarSound2);
                    lastRoarTime = Time.time + Globals.SoundController.GetLength(roarSound2);
                    Globals.LevelController._playerCameraFollow.StartShake(1.5f, 0.07f);
                    roarSound2Done = true;
                }
                // Lowers timeScale by half the unscaled frame time toward 0.2, about 1.6 real
                // seconds from 1, and skips movement until it gets there.
                float timeStep = Time.unscaledDeltaTime / 2f;
                if (Time.timeScale - timeStep > 0.2f)
                {
                    Time.timeScale -= timeStep;
                }
                else
                {
                    Time.timeScale = 0.2f;
                }
                if (Time.timeScale > 0.2f)
                {
                    return;
                }
                // Falls straight into the restore step in the same frame.
                freezingForHead = 1;
            }
            if (freezingForHead == 1)
            {
                float timeStep = Time.unscaledDeltaTime / 2f;
                if (Time.timeScale + timeStep < 1f)
                {
                    Time.timeScale += timeStep;
                }
                else
                {
                    Time.timeScale = 1f;
                }
                if (Time.timeScale < 1f)
                {
                    return;
                }
                HeadAnim.RunDuringFreeze = false;
                // Once time is back to 1, speed blends toward CalcSpeed, which gives the head-only
                // speed-up.
                speedFrom = speed;
                speedTo = CalcSpeed();
                speedLerp = 0f;
                freezingForHead = -1;
            }
        }
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            // Schedules the next boss flame a random delay between the world's FREQ_MIN and
            // FREQ_MAX. The testing flag uses -0.1, so a flame is due every frame.
            if (nextTimeForFlames == 0f || TESTING_CONSTANT_FLAMES)
            {
                float flameDelay = Random.Range(Consts.TERRATOR.FLAME_DAMAGE.FREQ_MIN[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.FLAME_DAMAGE.FREQ_MAX[Globals.DataStoreGeneral.CurrWorldID]);
                if (TESTING_CONSTANT_FLAMES)
                {
                    flameDelay = -0.1f;
                }
                nextTimeForFlames = Time.time + flameDelay;
            }
            // When a flame is due and no roar is playing, an open mouth pushes it back 3 seconds.
            // Otherwise the mouth opens with flames and the timer resets to 0 to be rescheduled.
            if (Time.time > nextTimeForFlames && !Globals.SoundController.IsPlaying(roarSound))
            {
                if (mouthOpen)
                {
                    nextTimeForFlames += 3f;
                }
                else if (!mouthClosing)
                {
                    OpenMouth(1, false);
                    Flames.StartFlame();
                    nextTimeForFlames = 0f;
                }
            }
        }
        // The one-shot flame attack fires when the swallow point comes within 5 units of the
        // player with the mouth fully shut.
        if (flameAttack && Vector2.Distance(swallowPoint.position, Globals.PlayerController.PlayerInfo.CachePlayerTransform.position) < 5f && !mouthOpen && !mouthClosing)
        {
            OpenMouth(1, false);
            Flames.StartFlame();
            flameAttack = false;
        }
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            // The first time only the head is left, the freeze phase starts and this frame's
            // movement is skipped.
            if (segmentsAlive == 1 && !doneFreezingForHead)
            {
                freezingForHead = 0;
                doneFreezingForHead = true;
                return;
            }
            else
            {
                // A speed marker on the head's current span starts a 1-second blend from the
                // current speed to CalcSpeed. From 6 to 9, the speed reads 7.5 after 0.5 seconds.
                if (smoothedWayPoints[segments[0].NextWP - 1].SpeedChangeMul != 0f && previousSpeedMul != smoothedWayPoints[segments[0].NextWP - 1].SpeedChangeMul)
                {
                    speedFrom = speed;
                    speedTo = CalcSpeed();
                    speedLerp = 0f;
                }
                if (speedLerp != 1f)
                {
                    speedLerp += Time.deltaTime;
                    if (speedLerp > 1f)
                    {
                        speedLerp = 1f;
                    }
                    speed = Mathf.Lerp(speedFrom, speedTo, speedLerp);
                }
                previousSpeedMul = smoothedWayPoints[segments[0].NextWP - 1].SpeedChangeMul;
            }
        }
        // Each segment spends the frame's time along successive spans, carrying leftover time into
        // the next span, so fast movement never skips a waypoint.
        for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
        {
            float remainingTime = Time.deltaTime;
            while (remainingTime > 0f)
            {
                float lerpNum = segments[i].LerpNum;
                segments[i].LerpNum += remainingTime * speed / smoothedWayPoints[segments[i].NextWP - 1].NextWPDist;
                if (segments[i].LerpNum <= 1f)
                {
                    remainingTime = 0f;
                }
                else
                {
                    // This is the time needed to finish the current span. At speed 6 on a span of
                    // 0.5 with LerpNum 0.9 and a frame of 0.1, LerpNum overshoots to 2.1.
                    // Finishing takes (0.1 / 6) × 0.5 ≈ 0.0083 s, which leaves ≈ 0.0917 s for the
                    // next span.
                    float timeToNextWP = (1f - lerpNum) / speed * smoothedWayPoints[segments[i].NextWP - 1].NextWPDist;
                    remainingTime -= timeToNextWP;
                    segments[i].NextWP++;
                    segments[i].LerpNum = 0f;
                    // At the end of the path a boss wraps to loopBackSmoothWP. Other spawns park
                    // at the end of their last span: body segments wait there, and the run is
                    // removed when the tail arrives.
                    if (segments[i].NextWP >= lastUsedWP)
                    {
                        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
                        {
                            segments[i].NextWP = loopBackSmoothWP;
                            segments[i].LerpNum = 0f;
                        }
                        else
                        {
                            segments[i].NextWP--;
                            segments[i].LerpNum = 1f;
                            if (i != Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID])
                            {
                                break;
                            }
                            RemoveHim(false);
                            return;
                        }
                    }
                }
            }
            // Positions are set in local space, so the path is expressed in the parent's
            // coordinates.
            theSegmentsTransform[i].localPosition = Vector2.Lerp(smoothedWayPoints[segments[i].NextWP - 1].Position, smoothedWayPoints[segments[i].NextWP].Position, segments[i].LerpNum);
            // A boss head with its mouth open digs while the player is in the boss area. It eats
            // the block it is in, plus the neighbour when within 0.2 of a cell edge, so x 12.85
            // clears cells 12 and 13.
            if (i == 0 && TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS && TerratorSpawner.IsPlayerInBossArea())
            {
                if (mouthOpen)
                {
                    int blockX = (int)theSegmentsTransform[i].position.x;
                    int blockY = (int)theSegmentsTransform[i].position.y;
                    if (Globals.Blocks.TerratorEatBlock(blockX, blockY))
                    {
                        PlayExplodingRocks(theSegmentsTransform[i].position);
                    }
                    if (theSegmentsTransform[i].position.x % 1f >= 0.8f)
                    {
                        if (Globals.Blocks.TerratorEatBlock(blockX + 1, blockY))
                        {
                            PlayExplodingRocks(theSegmentsTransform[i].position + new Vector3(1f, 0f));
                        }
                    }
                    else if (theSegmentsTransform[i].position.x % 1f <= 0.2f && Globals.Blocks.TerratorEatBlock(blockX - 1, blockY))
                    {
                        PlayExplodingRocks(theSegmentsTransform[i].position + new Vector3(-1f, 0f));
                    }
                    if (theSegmentsTransform[i].position.y % 1f >= 0.8f)
                    {
                        if (Globals.Blocks.TerratorEatBlock(blockX, blockY + 1))
                        {
                            PlayExplodingRocks(theSegmentsTransform[i].position + new Vector3(0f, 1f));
                        }
                    }
                    else if (theSegmentsTransform[i].position.y % 1f <= 0.2f && Globals.Blocks.TerratorEatBlock(blockX, blockY - 1))
                    {
                        PlayExplodingRocks(theSegmentsTransform[i].position + new Vector3(0f, -1f));
                    }
                }
            }
            // Rotation blends from the previous span's angle to the current one by LerpNum, so
            // turns spread across a span. This needs NextWP ≥ 2 for the previous span to exist,
            // and the health bar is reset to stay upright.
            if (segments[i].NextWP >= 2 && segments[i].LerpNum != 0f)
            {
                theSegmentsTransform[i].rotation = Quaternion.Lerp(Quaternion.AngleAxis(smoothedWayPoints[segments[i].NextWP - 2].NextWPAngle, Vector3.forward), Quaternion.AngleAxis(smoothedWayPoints[segments[i].NextWP - 1].NextWPAngle, Vector3.forward), segments[i].LerpNum);
                theSegmentsHealthBarTransform[i].rotation = Quaternion.identity;
            }
        }
        if (DEVCONSOLE_logMovement && speed != 0f)
        {
            GameObject trackDot = new GameObject("track");
            SpriteRenderer spriteRenderer = trackDot.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = Globals.GUIController.TerratorTrackDot;
            spriteRenderer.color = Color.blue;
            trackDot.transform.parent = trackGO;
            trackDot.transform.position = theSegmentsTransform[0].position;
            spriteRenderer.sortingLayerName = "Terrator";
            spriteRenderer.sortingOrder = 22;
        }
        // Non-boss runs older than 3 seconds are removed once the head is more than 30 blocks
        // horizontally or 20 blocks vertically from the player.
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.BOSS && Time.time - spawnTime > 3f)
        {
            if (Mathf.Abs((float)theSegmentsTransform[0].position.x - Globals.PlayerController.PlayerInfo.CurrBlockX) > 30f || Mathf.Abs((float)theSegmentsTransform[0].position.y - Globals.PlayerController.PlayerInfo.CurrBlockY) > 20f)
            {
                RemoveHim(false);
                return;
            }
        }
        if (eatScene)
        {
            // On the first eat-scene frame, movement resumes at speed 3 and nothing else runs.
            if (zoomIn)
            {
                zoomLerpTime += Time.deltaTime;
                zoomIn = false;
                speed = 3f;
                return;
            }
            else
            {
                // The pull starts once the player is within 0.8 × enemyScale of the head.
                if (!moveTowardsSwallowPoint && Vector2.Distance(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, theSegmentsTransform[0].position) <= 0.8f * enemyScale)
                {
                    moveTowardsSwallowPoint = true;
                }
                if (moveTowardsSwallowPoint)
                {
                    // One-time setup of the pull. The end rotation faces the swallow point, turned
                    // 90 degrees one way or the other depending on whether the point is above the
                    // player and on travelDirX.
                    if (eatPlayerRotationLerp == -1f)
                    {
                        eatPlayerRotationLerp = 0f;
                        eatPlayerStartRotation = Globals.PlayerController.PlayerInfo.CachePlayerTransform.rotation;
                        eatPlayerStartPos = Globals.PlayerController.PlayerInfo.CachePlayerTransform.position;
                        eatPlayerPosLerp = 0f;
                        float stopAngle = GetAngle(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, swallowPoint.position);
                        if (swallowPoint.position.y > Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.y)
                        {
                            stopAngle -= 90f * travelDirX;
                        }
                        else
                        {
                            stopAngle += 90f * travelDirX;
                        }
                        eatPlayerEndRotation = Quaternion.Euler(0f, 0f, stopAngle);
                    }
                    // The rotation completes in 1/8 second and the position in 1/3 second, since
                    // Lerp clamps past 1.
                    eatPlayerRotationLerp += Time.deltaTime * 8f;
                    Globals.PlayerController.PlayerInfo.CachePlayerTransform.rotation = Quaternion.Lerp(eatPlayerStartRotation, eatPlayerEndRotation, eatPlayerRotationLerp);
                    eatPlayerPosLerp += Time.deltaTime * 3f;
                    Globals.PlayerController.PlayerInfo.CachePlayerTransform.position = Vector2.Lerp(eatPlayerStartPos, swallowPoint.position, eatPlayerPosLerp);
                    float distToSwallowPoint = Vector2.Distance(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, swallowPoint.position);
                    // Within 1 × enemyScale the mouth closes with a gulp sound, pitched down to
                    // 0.8 for non-boss spawns.
                    if (mouthOpen && distToSwallowPoint <= 1f * enemyScale)
                    {
                        CloseMouth();
                        float pitch = 1f;
                        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
                        {
                            pitch = 0.8f;
                        }
                        Globals.SoundController.PlaySound(51, pitch);
                    }
                    // Within 0.4 × enemyScale the flames stop and the segment behind the head
                    // swells to 1 + 0.2 / enemyScale of its size in about 1/40 second. At scale
                    // 0.5 that is 1.4 times.
                    if (distToSwallowPoint <= 0.4f * enemyScale && !expandSeg)
                    {
                        Flames.StopFlame();
                        expandSeg = true;
                        expandSegLerp = 0f;
                        expandStartScale = theSegmentsTransform[1].localScale;
                        expandEndScale = expandStartScale * (1f + 0.2f / enemyScale);
                    }
                    if (expandSeg)
                    {
                        theSegmentsTransform[1].localScale = Vector3.Lerp(expandStartScale, expandEndScale, expandSegLerp);
                        expandSegLerp += Time.deltaTime * 40f;
                    }
                    // On arrival, speed returns to 6, the eat scene ends, boss flames are pushed
                    // far into the future, and the swallow sequence starts.
                    if (distToSwallowPoint < 0.01 * enemyScale)
                    {
                        speed = 6f;
                        inEatZone = false;
                        eatScene = false;
                        nextTimeForFlames = Time.time + 99999f;
                        StartCoroutine(SwallowRoutine());
                        return;
                    }
                }
            }
        }
        else
        {
            // The eat scene needs canEat, the eat-zone flag and an open mouth together.
            if (canEat && inEatZone && mouthOpen)
            {
                eatScene = true;
                inEatZone = false;
                zoomIn = true;
                TerratorSpawner.ProjectilesStatus(false, true);
                Globals.PlayerController.PlayerInfo.FreezePlayer();
                Globals.PlayerController.PlayerInfo.PosWhenEaten = Globals.PlayerController.PlayerInfo.CachePlayerTransform.position;
                Globals.LevelController.LightsPlayerSpotClose.GetComponent<LightFader2>().enabled = true;
                Globals.PlayerController.PreDeath();
                Globals.PlayerController.OffsetItems.SetActive(false);
                // Speed 0 holds the body still during next frame's movement step, before the zoom
                // frame sets it to 3.
                speed = 0f;
                if (!Flames.IsFlaming())
                {
                    Flames.StartFlame();
                }
                // Three waypoints are rewritten: the head's position, the player's position, and a
                // point past the player along the same direction by the level width plus 20. The
                // head then runs straight through the player and on.
                TerratorController.WAYPOINT_DATA wp = new TerratorController.WAYPOINT_DATA
                {
                    Position = theSegmentsTransform[0].position,
                    NextWPAngle = 0f,
                    NextWPDist = 0f
                };
                smoothedWayPoints[segments[0].NextWP - 1] = wp;
                wp = new TerratorController.WAYPOINT_DATA
                {
                    Position = Globals.PlayerController.PlayerInfo.CachePlayerTransform.position,
                    NextWPAngle = 0f,
                    NextWPDist = 0f
                };
                smoothedWayPoints[segments[0].NextWP] = wp;
                Vector2 eatDir = (smoothedWayPoints[segments[0].NextWP].Position - (Vector2)theSegmentsTransform[0].position).normalized;
                wp = new TerratorController.WAYPOINT_DATA
                {
                    Position = smoothedWayPoints[segments[0].NextWP].Position + eatDir * (float)(Globals.LevelController.CurrInfo.levelSizeWidth + 20),
                    NextWPAngle = 0f,
                    NextWPDist = 0f
                };
                smoothedWayPoints[segments[0].NextWP + 1] = wp;
                // Recomputing starts at NextWP - 2 because the rotation blend reads the span
                // before the current one.
                for (int k = segments[0].NextWP - 2; k <= segments[0].NextWP + 1; k++)
                {
                    smoothedWayPoints[k].NextWPDist = Vector2.Distance(this.smoothedWayPoints[k].Position, this.smoothedWayPoints[k + 1].Position);
                    smoothedWayPoints[k].NextWPAngle = GetAngle(this.smoothedWayPoints[k].Position, this.smoothedWayPoints[k + 1].Position);
                    if (DEVCONSOLE_logPath)
                    {
                        GameObject trackDot = new GameObject("eatWP_" + k);
                        SpriteRenderer spriteRenderer = trackDot.AddComponent<SpriteRenderer>();
                        spriteRenderer.sprite = Globals.GUIController.TerratorTrackDot;
                        spriteRenderer.color = Color.green;
                        trackDot.transform.parent = trackGO;
                        trackDot.transform.position = smoothedWayPoints[k].Position;
                        spriteRenderer.sortingLayerName = "Terrator";
                        spriteRenderer.sortingOrder = 26;
                    }
                }
                // The head restarts on its new span. Segments 1 and 2 get a LerpNum from their
                // distance to their span's end, measured against the rewritten span lengths.
                segments[0].LerpNum = 0f;
                segments[1].LerpNum = (smoothedWayPoints[segments[1].NextWP - 1].NextWPDist - Vector2.Distance(theSegmentsTransform[1].position, smoothedWayPoints[segments[1].NextWP].Position)) / smoothedWayPoints[segments[1].NextWP - 1].NextWPDist;
                segments[2].LerpNum = (smoothedWayPoints[segments[2].NextWP - 1].NextWPDist - Vector2.Distance(theSegmentsTransform[2].position, smoothedWayPoints[segments[2].NextWP].Position)) / smoothedWayPoints[segments[2].NextWP - 1].NextWPDist;
                return;
            }
            if (mouthOpen)
            {
                // An eat attempt (reason 0) keeps the mouth open 1 second, and other reasons use
                // the world's ROAR_TIME.
                float mouthOpenDuration = (float)((mouthOpenReason != 0) ? Consts.TERRATOR.ROAR_TIME[Globals.DataStoreGeneral.CurrWorldID] : 1);
                if (Time.time - mouthOpenStartTime > mouthOpenDuration)
                {
                    CloseMouth();
                }
            }
        }
    }

    /// <summary>
    /// Hides the player and waits one frame. Then EatEnd runs every 0.5 seconds, starting 0.1
    /// seconds later.
    /// </summary>
    private IEnumerator SwallowRoutine()
    {
        Globals.PlayerController.HidePlayerSprite();
        yield return null;
        InvokeRepeating("EatEnd", 0.1f, 0.5f);
        yield break;
    }

    /// <summary>
    /// Uses the rock effects as a ring of ten, indices 0 to 9, reusing the oldest each time.
    /// </summary>
    private void PlayExplodingRocks(Vector2 pos)
    {
        lastTerratorExplodingRockUsed = ((lastTerratorExplodingRockUsed == 9) ? 0 : (lastTerratorExplodingRockUsed + 1));
        TerratorExplodingRocks[lastTerratorExplodingRockUsed].transform.position = pos;
        TerratorExplodingRocks[lastTerratorExplodingRockUsed].Play();
    }

    /// <summary>
    /// Plays the gulp once per run, since soundOnce is cleared in ReallySummon. When the tail's
    /// renderer is no longer visible to any camera, it kills the player and cancels every invoke on
    /// this component.
    /// </summary>
    private void EatEnd()
    {
        if (!soundOnce)
        {
            Globals.SoundController.PlaySound(52);
            soundOnce = true;
        }
        if (!theSegmentsTransform[Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]].GetComponent<MeshRenderer>().isVisible)
        {
            Globals.PlayerController.InstaKill(1);
            base.CancelInvoke();
        }
    }

    /// <summary>
    /// True only when both the head and the tail renderers are visible.
    /// </summary>
    public bool IsOnScreen()
    {
        return theSegmentsTransform[0].GetComponent<MeshRenderer>().isVisible && theSegmentsTransform[Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]].GetComponent<MeshRenderer>().isVisible;
    }

    /// <summary>
    /// Fills the main points, then smooths them. Points 0 to 2 are a straight run, points from 3 on
    /// come from a spawner template, and a closing tail is added that depends on spawn type.
    /// </summary>
    private void BuildWaypoints(Vector2 startPoint, Vector2 centerPoint)
    {
        int wpType;
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            wpType = 1;
        }
        else
        {
            wpType = 0;
        }
        // A random template from the list for this type and direction, except the tutorial, which
        // always uses the first.
        int pathIndex = Random.Range(0, TerratorSpawner.WayPoints[wpType][wpDir].Count);
        if (Globals.DataStoreGeneral.TutorialStage == 1)
        {
            pathIndex = 0;
        }
        // The body initially occupies span 0 to 1, which is exactly one body length, and then runs
        // 2 more units straight.
        smoothedWayPoints[0].Position = startPoint;
        smoothedWayPoints[1].Position = startPoint + new Vector2(bodyLengthScaled * travelDirX, 0f);
        smoothedWayPoints[2].Position = startPoint + new Vector2((bodyLengthScaled + 2f) * travelDirX, 0f);
        // Template entries from index 3 on are mirrored by the travel signs and jittered up to 1
        // unit each way. Template entries 0 to 2 are not read.
        for (int i = 3; i < TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count; i++)
        {
            smoothedWayPoints[i].Position = centerPoint + new Vector2(TerratorSpawner.WayPoints[wpType][wpDir][pathIndex][i].position.x * travelDirX + Random.Range(-1f, 1f), TerratorSpawner.WayPoints[wpType][wpDir][pathIndex][i].position.y * travelDirY + Random.Range(-1f, 1f));
            smoothedWayPoints[i].SpeedChangeMul = TerratorSpawner.WayPoints[wpType][wpDir][pathIndex][i].speedChangeMul;
        }
        // Non-boss paths end with one point past the level edge in the travel direction, offset
        // from the center by the distance to that edge plus the body length and 10. That makes the
        // tail leave before the run ends.
        if (wpType == 0)
        {
            if (wpDir == 0)
            {
                if (travelDirX == 1f)
                {
                    smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count].Position = centerPoint + new Vector2((float)(Globals.LevelController.CurrInfo.levelSizeWidth) - Globals.PlayerController.PlayerInfo.CurrBlockX + bodyLengthScaled + 10f, 0f);
                }
                else
                {
                    smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count].Position = centerPoint - new Vector2(Globals.PlayerController.PlayerInfo.CurrBlockX + bodyLengthScaled + 10f, 0f);
                }
            }
            else if (travelDirY == 1f)
            {
                smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count].Position = centerPoint + new Vector2(0f, (float)(Globals.LevelController.CurrInfo.levelSizeHeight - Globals.PlayerController.PlayerInfo.CurrBlockY + 10));
            }
            else
            {
                smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count].Position = centerPoint - new Vector2(0f, (float)(Globals.PlayerController.PlayerInfo.CurrBlockY + 10));
            }
            numMainPoints = TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count;
        }
        else
        {
            // Boss paths copy main points loopBackWP to loopBackWP + 3 after the template, so the
            // route can loop. numMainPoints is then the index of the last copy.
            smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count].Position = smoothedWayPoints[loopBackWP].Position;
            smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count + 1].Position = smoothedWayPoints[loopBackWP + 1].Position;
            smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count + 2].Position = smoothedWayPoints[loopBackWP + 2].Position;
            smoothedWayPoints[TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count + 3].Position = smoothedWayPoints[loopBackWP + 3].Position;
            numMainPoints = TerratorSpawner.WayPoints[wpType][wpDir][pathIndex].Count + 3;
        }
        if (DEVCONSOLE_logPath)
        {
            trackGO = new GameObject("Tracks").transform;
            trackGO.transform.parent = base.transform;
            trackGO.transform.position = new Vector2(0f, 0f);
            trackGO.transform.localScale = new Vector3(1f, 1f, 1f);
            // Hides the previous debug track object when it is the sibling just before the new
            // one.
            if (transform.GetChild(trackGO.GetSiblingIndex() - 1).name == "Tracks")
            {
                transform.GetChild(trackGO.GetSiblingIndex() - 1).gameObject.SetActive(false);
            }
            for (int i = 0; i < numMainPoints + 1; i++)
            {
                GameObject trackDot = new GameObject("wpmain_" + i);
                SpriteRenderer spriteRenderer = trackDot.AddComponent<SpriteRenderer>();
                spriteRenderer.sprite = Globals.GUIController.TerratorTrackDot;
                trackDot.transform.parent = trackGO;
                trackDot.transform.position = smoothedWayPoints[i].Position;
                spriteRenderer.color = Color.red;
                spriteRenderer.sortingLayerName = "Terrator";
                spriteRenderer.sortingOrder = 22;
            }
        }
        SmoothIt();
    }

    public void TrackOff()
    {
        if (trackGO)
        {
            GameObject.Destroy(trackGO.gameObject);
        }
    }

    /// <summary>
    /// Runs four smoothing rounds, then stores each span's length and angle. A boss drops its last
    /// 2^(smooth-1) = 8 smoothed points, and the first point matching the new end position becomes
    /// the loop-back target.
    /// </summary>
    private void SmoothIt()
    {
        int smooth = 4;
        lastUsedWP = CalcSmoothPoints(numMainPoints + 1, smooth);
        if (TerratorSpawner.SpawnType == TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            lastUsedWP -= (int)Mathf.Pow(2f, (float)(smooth - 1));
        }
        for (int i = 0; i <= lastUsedWP; i++)
        {
            smoothedWayPoints[i].NextWPDist = Vector2.Distance(smoothedWayPoints[i].Position, smoothedWayPoints[i+1].Position);
            smoothedWayPoints[i].NextWPAngle = GetAngle(smoothedWayPoints[i].Position, smoothedWayPoints[i+1].Position);
            // Exact equality is used, so the loop target is found only where a point's position
            // matches the end point's exactly.
            if (loopBackSmoothWP == -1 && smoothedWayPoints[i].Position == smoothedWayPoints[lastUsedWP].Position)
            {
                loopBackSmoothWP = i;
            }

            if (DEVCONSOLE_logPath)
            {
                GameObject trackDot = new GameObject("wpsmooth_" + i);
                SpriteRenderer spriteRenderer = trackDot.AddComponent<SpriteRenderer>();
                spriteRenderer.sprite = Globals.GUIController.TerratorTrackDot;
                trackDot.transform.parent = trackGO;
                trackDot.transform.position = smoothedWayPoints[i].Position;
                spriteRenderer.sortingLayerName = "Terrator";
                spriteRenderer.sortingOrder = 21;
            }
        }
    }

    /// <summary>
    /// Corner-cutting smoothing done in place. Each source point from index 2 up to the one before
    /// the last becomes two points, a quarter of the way toward its previous and next neighbours.
    /// Points 0 and 1 are never written, and the final point is restored after each round.
    /// </summary>
    private int CalcSmoothPoints(int NumMainPoints, int smooth)
    {
        // The last point is saved because each round's writes pass over its slot.
        Vector2 lastPoint = this.smoothedWayPoints[NumMainPoints - 1].Position;
        int srcIndex = NumMainPoints - 2;
        int pointMul = 2;
        int endIndex = 0;
        for (int i = 1; i <= smooth; i++)
        {
            // endIndex grows each round. With NumMainPoints 10 it goes 15, 29, 57, then 113, and
            // the method returns 114, the index of the final point.
            endIndex = (NumMainPoints - 3) * pointMul + 1;
            Vector2 nextQuarter = (this.smoothedWayPoints[srcIndex + 1].Position - this.smoothedWayPoints[srcIndex].Position) * 0.25f;
            // Writes go from the top down. Source s lands at 2s-2 and 2s-1, both ≥ s, so sources
            // below s are still unread when needed.
            for (int j = endIndex; j > 2; j -= 2)
            {
                // For points (0,0), (4,0), (4,4), the middle one becomes (3,0) and (4,1).
                Vector2 prevQuarter = (this.smoothedWayPoints[srcIndex].Position - this.smoothedWayPoints[srcIndex - 1].Position) * 0.25f;
                // A speed marker survives only on the first point of each pair, so a speed change
                // triggers once.
                this.smoothedWayPoints[j].SpeedChangeMul = 0f;
                this.smoothedWayPoints[j - 1].SpeedChangeMul = this.smoothedWayPoints[srcIndex].SpeedChangeMul;
                this.smoothedWayPoints[j].Position = this.smoothedWayPoints[srcIndex].Position + nextQuarter;
                this.smoothedWayPoints[j - 1].Position = this.smoothedWayPoints[srcIndex].Position - prevQuarter;
                // The next source's forward quarter reuses this value, computed before its
                // neighbour was overwritten.
                nextQuarter = prevQuarter;
                srcIndex--;
            }
            // The next round reads this round's output, with the saved last point placed right
            // after it.
            srcIndex = endIndex;
            this.smoothedWayPoints[srcIndex + 1].Position = lastPoint;
            pointMul *= 2;
        }
        return endIndex + 1;
    }

    /// <summary>
    /// Gives the angle in degrees, adding 180 for leftward travel because mirrored segments already
    /// face left. From (0,0) to (-1,0) that is 180 + 180, so there is no visible turn.
    /// </summary>
    private float GetAngle(Vector2 p1, Vector2 p2)
    {
        Vector2 delta = p2 - p1;
        return Mathf.Atan2(delta.y, delta.x) * 57.29578f + (float)(travelDirX == -1f ? 180 : 0);
    }

    /// <summary>
    /// The speed is defaultSpeed times the head span's marker, with 0 counting as 1. With only the
    /// head left and no marker, the boss multiplier is divided out and HEAD_SPEED_UP applied, so 6
    /// × m becomes 6 × HEAD_SPEED_UP.
    /// </summary>
    private float CalcSpeed()
    {
        float speedMul = 1f;
        if (smoothedWayPoints[segments[0].NextWP - 1].SpeedChangeMul != 0f)
        {
            speedMul = smoothedWayPoints[segments[0].NextWP - 1].SpeedChangeMul;
        }
        float result = defaultSpeed * speedMul;
        if (speedMul == 1f && segmentsAlive == 1)
        {
            result = defaultSpeed / Consts.TERRATOR.BOSS_BODY_SPPED_MUL[Globals.DataStoreGeneral.CurrWorldID] * Consts.TERRATOR.HEAD_SPEED_UP[Globals.DataStoreGeneral.CurrWorldID];
        }
        return result;
    }

    /// <summary>
    /// Contact damage applies at most every 0.5 seconds, and not within 1 second of flame damage.
    /// Knockback pushes away from the touching segment, and damage comes from that segment's entry.
    /// </summary>
    public void DamagePlayer(int segID)
    {
        if (!eatScene && Time.time - lastDamageTime > 0.5f && Time.time - lastFlameDamageTime > 1f)
        {
            Globals.PlayerController.PlayerInfo.KnockBackStart(theSegmentsTransform[segID].position.x, theSegmentsTransform[segID].position.y, Consts.PLAYER.KNOCKBACK_FORCE.TERRATOR.BODY[Globals.DataStoreGeneral.CurrWorldID]);
            Globals.PlayerController.PlayerInfo.PlayerReduceHealth((float)Consts.TERRATOR.SEG_DAMAGE[Globals.DataStoreGeneral.CurrWorldID][segID]);
            lastDamageTime = Time.time;
        }
    }

    /// <summary>
    /// Projectile hits have no cooldown. Poison is added when the world's poison value is 0 or
    /// more.
    /// </summary>
    public void DamagePlayerProjectile(Vector2 pos)
    {
        if (!eatScene)
        {
            Globals.PlayerController.PlayerInfo.KnockBackStart(pos.x, pos.y, Consts.PLAYER.KNOCKBACK_FORCE.TERRATOR.PROJECTILE[Globals.DataStoreGeneral.CurrWorldID]);
            Globals.PlayerController.PlayerInfo.PlayerReduceHealth((float)Consts.TERRATOR.PROJECTILE_DAMAGE[Globals.DataStoreGeneral.CurrWorldID]);
            if (Consts.TERRATOR.PROJECTILE_POISON[Globals.DataStoreGeneral.CurrWorldID] >= 0)
            {
                Globals.PlayerController.PlayerInfo.ProlongedDamage(Consts.TERRATOR.PROJECTILE_POISON_DUR[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.PROJECTILE_POISON[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.PROJECTILE_DAMAGE_TYPE[Globals.DataStoreGeneral.CurrWorldID]);
            }
        }
    }

    public void DamagePlayerProjectileSplash()
    {
        if (!eatScene)
        {
            Globals.PlayerController.PlayerInfo.ProlongedDamage(Consts.TERRATOR.PROJECTILE_POISON_DUR[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.PROJECTILE_POISON[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.PROJECTILE_DAMAGE_TYPE[Globals.DataStoreGeneral.CurrWorldID]);
        }
    }

    /// <summary>
    /// Flame damage is lasting damage, limited by the world's REDAMAGE_TIME. The time it records
    /// also delays contact damage.
    /// </summary>
    public void DamagePlayerFlame()
    {
        if (!eatScene && Time.time - lastFlameDamageTime > Consts.TERRATOR.FLAME_DAMAGE.REDAMAGE_TIME[Globals.DataStoreGeneral.CurrWorldID])
        {
            Globals.PlayerController.PlayerInfo.ProlongedDamage(Consts.TERRATOR.FLAME_DAMAGE.POISON_DUR[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.FLAME_DAMAGE.POISON_AMT[Globals.DataStoreGeneral.CurrWorldID], Consts.TERRATOR.FLAME_DAMAGE.POISON_TYPE[Globals.DataStoreGeneral.CurrWorldID]);
            lastFlameDamageTime = Time.time;
        }
    }

    /// <summary>
    /// Decides whether the mouth opens to eat. First comes a 1-in-3 chance to skip, then a
    /// protective item lowers the odds further: (28,5) blocks 3 in 4, (28,4) 1 in 2, and (28,3) 1
    /// in 4. Only the highest item held is checked. With no item the chance is 2/3, and with (28,5)
    /// it is 2/3 × 1/4 = 1/6.
    /// </summary>
    public void TerratorMouthOpenOnTriggerEnter2D(Collider2D collider)
    {
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.BOSS && notThisTime)
        {
            return;
        }
        if (Time.time - timeEatSkipStart < 3f)
        {
            return;
        }
        if (ImuneToEat())
        {
            return;
        }
        if (segmentsAlive == 1)
        {
            return;
        }
        // Only one terrator can hold the eating slot, and a mouth that is already open or closing
        // is left alone.
        if (!mouthOpen && !mouthClosing && TerratorSpawner.TerratorEating == -1 && !TerratorSpawner.DEVCONSOLE_TerratorNoEat)
        {
            if (Random.Range(0, 3) == 0)
            {
                notThisTime = true;
            }
            else
            {
                if (Globals.DataStoreInventory.GetItem(28, 5).ItemInvCount > 0)
                {
                    if (Random.Range(0, 4) != 3)
                    {
                        timeEatSkipStart = Time.time;
                        Globals.PlayerController.LockJawParticle.SetActive(true);
                        Globals.SoundController.PlaySound(160);
                        Globals.LevelController.ftGroup.StartFT(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, 11, "");
                        return;
                    }
                }
                else if (Globals.DataStoreInventory.GetItem(28, 4).ItemInvCount > 0)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        timeEatSkipStart = Time.time;
                        Globals.PlayerController.LockJawParticle.SetActive(true);
                        Globals.SoundController.PlaySound(160);
                        Globals.LevelController.ftGroup.StartFT(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, 11, "");
                        return;
                    }
                }
                else if (Globals.DataStoreInventory.GetItem(28, 3).ItemInvCount > 0)
                {
                    if (Random.Range(0, 4) == 0)
                    {
                        timeEatSkipStart = Time.time;
                        Globals.PlayerController.LockJawParticle.SetActive(true);
                        Globals.SoundController.PlaySound(160);
                        Globals.LevelController.ftGroup.StartFT(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, 11, "");
                        return;
                    }
                }
                TerratorSpawner.TerratorEating = terratorNo;
                canEat = true;
                OpenMouth(0, false);
                if (!Flames.IsFlaming())
                {
                    bool startFlames = true;
                    // In world 0 the eat attempt comes without flames half the time.
                    if (Globals.DataStoreGeneral.CurrWorldID == 0 && Random.Range(0, 2) == 0)
                    {
                        startFlames = false;
                    }
                    if (startFlames)
                    {
                        Flames.StartFlame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Eating is blocked in an ice block, while invincible, whenever the tutorial stage is not 99,
    /// while frozen, and for 2 seconds after an unfreeze.
    /// </summary>
    private bool ImuneToEat()
    {
        return Globals.PlayerController.PlayerInfo.InIceBlock || Globals.PlayerController.PlayerInfo.IsInvincible() || Globals.DataStoreGeneral.TutorialStage != 99 || (terratorDeFreezeStart != 0f && Time.time - terratorDeFreezeStart < 2f) || terratorFrozen;
    }

    /// <summary>
    /// Runs each physics step the player stays in the trigger. The eat-zone flag is set only when
    /// the player's position itself lies inside the eat collider.
    /// </summary>
    public void TerratorEatPlayerOnTriggerStay2D(Collider2D collider)
    {
        if (ImuneToEat())
        {
            return;
        }
        if (canEat && mouthOpen)
        {
            if (TerratorSpawner.TerratorEating == -1 || TerratorSpawner.TerratorEating == terratorNo)
            {
                if (eatZone.OverlapPoint(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position))
                {
                    inEatZone = true;
                    TerratorSpawner.TerratorEating = terratorNo;
                    if (!Flames.IsFlaming())
                    {
                        Flames.StartFlame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants a drop at most once per second for a boss and twice per second otherwise. A true
    /// result records the time, so each call that succeeds uses up the window.
    /// </summary>
    public bool CanWeDropPickupAgain()
    {
        bool result = false;
        float delayMul = 1f;
        if (TerratorSpawner.SpawnType != TerratorSpawner.TERRATORSPAWNTYPE.BOSS)
        {
            delayMul = 0.5f;
        }
        if (Time.time - timeOfLastPickupDrop > 1f * delayMul)
        {
            result = true;
            timeOfLastPickupDrop = Time.time;
        }
        return result;
    }

    /// <summary>
    /// Type 0 kills every active body segment and leaves the head at 10 health. Type 1 kills
    /// everything. Type 2 leaves segment 1 at 10 health, kills the rest of the body and spares the
    /// head.
    /// </summary>
    public void DEBUG_Kill(int type)
    {
        if (type == 0)
        {
            for (int i = 1; i < body.transform.childCount; i++)
            {
                if (theSegmentsTransform[i].gameObject.activeInHierarchy)
                {
                    theSegmentsScript[i].DamageTerrator(1, 999f, 0f);
                }
            }
            theSegmentsScript[0].DamageTerrator(1, theSegmentsScript[0].GetCurrHealth() - 10f, 0f);
        }
        if (type == 1)
        {
            for (int i = 1; i < body.transform.childCount; i++)
            {
                if (theSegmentsTransform[i].gameObject.activeInHierarchy)
                {
                    theSegmentsScript[i].DamageTerrator(1, 999f, 0f);
                }
            }
            theSegmentsScript[0].DamageTerrator(1, 999f, 0f);
        }
        if (type == 2)
        {
            for (int i = 1; i < body.transform.childCount; i++)
            {
                if (theSegmentsTransform[i].gameObject.activeInHierarchy)
                {
                    if (i == 1)
                    {
                        theSegmentsScript[i].DamageTerrator(1, theSegmentsScript[i].GetCurrHealth() - 10f, 0f);
                    }
                    else
                    {
                        theSegmentsScript[i].DamageTerrator(1, 999f, 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Freezing disables Update, so the body stops, and turns the lightning effects on. Unfreezing
    /// starts the 2-second eat immunity.
    /// </summary>
    public void FreezeSingleTerrator(bool freeze)
    {
        base.enabled = !freeze;
        terratorFrozen = freeze;
        for (int i = 0; i <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; i++)
        {
            if (freeze)
            {
                theSegmentsScript[i].TheLightning.Play(true);
                theSegmentsScript[i].TheLightningLight.SetActive(true);
            }
            else
            {
                theSegmentsScript[i].TheLightning.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                theSegmentsScript[i].TheLightningLight.SetActive(false);
            }
        }
        if (!freeze)
        {
            terratorDeFreezeStart = Time.time;
        }
    }

    public bool IsTerratorEating()
    {
        return eatScene;
    }

    /// <summary>
    /// Position of one segment along the span from NextWP - 1 to NextWP, with LerpNum from 0 at the
    /// span's start to 1 at its end.
    /// </summary>
    private class SEGMENT_DATA
    {
        public float LerpNum;

        public int NextWP;
    }

    /// <summary>
    /// One path point. The distance and angle describe the span to the next point, and a nonzero
    /// SpeedChangeMul marks a boss speed change.
    /// </summary>
    private class WAYPOINT_DATA
    {
        public Vector2 Position;

        public float NextWPDist;

        public float NextWPAngle;

        public float SpeedChangeMul;
    }

    private class MOVEMENT_TYPE
    {
        public const int DOWN = 0;

        public const int UP = 1;

        public const int LEFT = 2;

        public const int RIGHT = 3;
    }
}
