/*
 * Runs a pooled enemy population around the player. LoadData builds a fixed-size pool of enemy
 * objects, each with its own explosion, projectile controller and web, and then starts the
 * EnemySpawner coroutine. About every half second, that loop despawns enemies that have drifted
 * outside a box around the player and picks a reusable slot. It then searches outward from a
 * random cell in a ring just beyond the visible screen, using TrySpawn, until an enemy type fits
 * there. The same loop times Terrator summons and roars, and runs the Uffith aura and the Tartarus
 * fire streams with their firefly spawns. Slots are indexes shared by three parallel lists, and
 * other components use the public slot-based helpers to damage, remove, respawn or query one
 * enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyController : MonoBehaviour
{
    private const float MAX_MOVEMENT_MOD = 0.2f;
    
    /// <summary>
    /// Shaken when a Tartarus planet effect starts and when an enemy dies on screen close to the
    /// player.
    /// </summary>
    public CameraFollow ThePlayerCamera;
    /// <summary>
    /// Checked at the top of every spawner pass. Once true, the coroutine breaks out and ends, and
    /// clearing the flag later does not restart it, because only LoadData starts EnemySpawner.
    /// </summary>
    public bool StopEnemiesSpawning;
    /// <summary>
    /// Blocks only the normal spawn into a free slot. Despawning, Terrator timing and the planet
    /// effects keep running while it is set.
    /// </summary>
    public bool DEVCONSOLE_EnemiesStopSpawning;
    public bool DEVCONSOLE_TerratorNoSpawn;
    public bool DEVCONSOLE_EnemiesFreeze;
    public AudioClip[] EnemyAudioAmbient;
    public AudioClip[] EnemyAudioEvent0;
    public AudioClip[] EnemyAudioEvent1;
    public AudioClip[] EnemyAudioFire;
    public AudioClip[] EnemyAudioFireImpact;
    public AudioClip[] EnemyAudioDeath;
    /// <summary>
    /// Starts the current world's planet effect on the next spawner pass without waiting for its
    /// timer, then clears itself. On Uffith the player must still be outside a puzzle area for it
    /// to take effect.
    /// </summary>
    public bool DEBUG_StartPlanetEffect;
    /// <summary>
    /// Scales the pool size built in LoadData. With a base maximum of 12 and a value of 2, LoadData
    /// creates 24 slots.
    /// </summary>
    public int maxEnemySpawnMultipler = 1;
    /// <summary>
    /// The value -1 means normal selection. Any other value makes TrySpawn use that type directly,
    /// skipping templates and the active-enemy cap, and stops the spawner from evicting an
    /// off-screen enemy for a template type.
    /// </summary>
    public int DEBUG_emenyToSpawn = -1;
    
    /// <summary>
    /// One-shot request that lets the Terrator branch run even when AllowTerrator is false. It is
    /// cleared after that branch runs once.
    /// </summary>
    private bool spawnTerratorNow;
    /// <summary>
    /// Time.time at which the foreground Summon(1, 0) fires. The value 0 means unscheduled, and the
    /// next allowed pass sets it from GetTerratorSpawnTime.
    /// </summary>
    private float terratorForeNextSpawnTime;
    /// <summary>
    /// Time.time at which the background Summon(0, -1) fires. The value 0 means unscheduled.
    /// </summary>
    private float terratorBackNextSpawnTime;
    /// <summary>
    /// Time.time of the next background roar. It starts at 0, so the first due check only schedules
    /// a roar and does not play one.
    /// </summary>
    private float terratorBackNextRoar;
    /// <summary>
    /// Enemy type ids whose Distribution bit for the current world is set, gathered in LoadData.
    /// </summary>
    private List<int> CanBeSpawned = new List<int>();
    /// <summary>
    /// Slot GameObjects. This list, _gameObjectsPoolEnemyAI and _gameObjectsPoolColliderGenObject
    /// are appended together in LoadData and never shrink, so one index names the same enemy in all
    /// three.
    /// </summary>
    private List<GameObject> _gameObjectsPool = new List<GameObject>();
    private List<EnemyAI> _gameObjectsPoolEnemyAI = new List<EnemyAI>();
    /// <summary>
    /// Per slot, the ColliderGen object whose transform the spawner and GetEnemyPos read as the
    /// enemy's position.
    /// </summary>
    private List<GameObject> _gameObjectsPoolColliderGenObject = new List<GameObject>();
    /// <summary>
    /// Count of live enemies, raised by EnemiesActiveAdd and lowered by EnemiesActiveRemove.
    /// TrySpawn compares it against GetSpawnMax to cap the population.
    /// </summary>
    private int enemiesActive;
    /// <summary>
    /// Index into the TERRATOR.SPAWN_RATES and TERRATOR_SPAWN_MOD tables. CalcSpawnRate only ever
    /// raises it, as the number of blocks seen grows.
    /// </summary>
    private int terratorSpawnRateLevel;
    /// <summary>
    /// Index into LEVEL_TOTAL_VAL that GetSpawnMax uses for the active-enemy cap.
    /// </summary>
    private int spawnRateTotalLevel;
    
    /// <summary>
    /// Set to 999 on Terrator levels. Otherwise it is one past the last LEVEL_MAX threshold that
    /// the blocks-seen count has passed.
    /// </summary>
    public int spawnRateLevel;
    /// <summary>
    /// The nonSpawn box is the player's block plus or minus spawnMinX and spawnMinY. It is
    /// recomputed before each spawn search, and TrySpawn rejects any cell inside it, so enemies
    /// never appear within the visible half-extent plus border.
    /// </summary>
    private int nonSpawnMinX;
    private int nonSpawnMaxX;
    private int nonSpawnMinY;
    private int nonSpawnMaxY;
    /// <summary>
    /// The spawnEdge box is the nonSpawn box grown by spawnXSize and spawnYSize. CanEnemySpawnHere
    /// rejects cells outside it, so spawns land in a ring 5 blocks thick around the no-spawn box.
    /// </summary>
    private int spawnEdgeMinX;
    private int spawnEdgeMaxX;
    private int spawnEdgeMinY;
    private int spawnEdgeMaxY;
    
    /// <summary>
    /// Added to the visible half-extents in CalcSpawnArea, so the no-spawn box reaches one block
    /// past what is on screen.
    /// </summary>
    private int spawnYOffscreenBorder = 1;
    private int spawnXOffscreenBorder = 1;
    /// <summary>
    /// Thickness of the spawn ring on each side, used both for the spawnEdge box and for the
    /// despawn distance.
    /// </summary>
    private int spawnYSize = 5;
    private int spawnXSize = 5;
    /// <summary>
    /// Extra margin past the spawn ring before an enemy is despawned. This keeps freshly spawned
    /// enemies from being culled on the next pass.
    /// </summary>
    private int despawnXOffset = 3;
    private int despawnYOffset = 3;
    
    /// <summary>
    /// Cached at the end of LoadData. Until then both are 0, and CanEnemySpawnHere rejects every
    /// cell.
    /// </summary>
    private int levelSizeWidth;
    private int levelSizeHeight;
    /// <summary>
    /// Half-extents of the no-spawn box, set by CalcSpawnArea from the level's visible screen size.
    /// </summary>
    private int spawnMinX;
    private int spawnMinY;
    
    /// <summary>
    /// Planet effect state: 0 means not scheduled (the loop schedules it if the world has a start
    /// delay), a positive value is the time to start, and -1 means the effect is running.
    /// </summary>
    private float planetEnvEffectNextTime;
    /// <summary>
    /// Uffith only: the time at which the running aura ends.
    /// </summary>
    private float planetEnvEffectEndTime;
    /// <summary>
    /// Particle alpha that counts down from 1 to 0 over about 3 seconds after the Uffith aura ends.
    /// </summary>
    private float planetEnvEffectAuraFade;
    /// <summary>
    /// Time at which the aura-edge colour blend starts. The value 0 means no blend is pending.
    /// </summary>
    private float planetEnvEffectAuraEdgeStart;
    /// <summary>
    /// Per-stream arrays sized to TartarusEnvEffect.Length when EnemySpawner starts. FireStreamTime
    /// is when to place stream i (0 means none pending), FireStreamEnd is when to stop it (0 means
    /// not running), and FireStreamPos is the block it occupies, set to (-1, -1) on reset.
    /// </summary>
    private float[] tartarusEnvEffectFireStreamTime;
    private float[] tartarusEnvEffectFireStreamEnd;
    private Vector2[] tartarusEnvEffectFireStreamPos;
    /// <summary>
    /// Six firefly timers and positions. The size matches the upper bound of Random.Range(3, 7),
    /// which gives at most 6 checks per frame.
    /// </summary>
    private float[] tartarusEnvEffectEnemySpawnTime = new float[6];
    private Vector2[] tartarusEnvEffectEnemySpawnPos = new Vector2[6];
    /// <summary>
    /// Number of fire streams placed and not yet stopped. When StopTartarusFireStream brings it to
    /// 0, the Tartarus sound fades and the effect is rescheduled.
    /// </summary>
    private float tartarusEnvEffectsRunning;
    /// <summary>
    /// Round-robin index into TartarusEnvEffect that picks which active stream the next firefly
    /// appears at.
    /// </summary>
    private int tartarusEnvEffectFireStreamNum;
    /// <summary>
    /// TrySpawn calls made in the current search. More than 500 makes the spawner yield a frame.
    /// </summary>
    private int spawnTries;
    /// <summary>
    /// Steps outward through offsets while searching for a fire-stream cell. It is reset for each
    /// stream.
    /// </summary>
    private Utils.Spiral theSpiral = new Utils.Spiral();
    
    /// <summary>
    /// Side of the no-spawn box that the random start cell is drawn from. The values 0 to 3 match
    /// Random.Range(0, 4).
    /// </summary>
    private static class SpawnBox
    {
        public const int Top = 0;
        public const int Right = 1;
        public const int Bottom = 2;
        public const int Left = 3;
    }
    
    /// <summary>
    /// Result of one TrySpawn call. CanBeSpawned is true only when every test passed. EnemySelected
    /// carries the chosen type into the next attempt, AbortSpawning reports that the cap was
    /// reached, and ForceBigEnemy marks a forced multi-block type with no template at that cell.
    /// </summary>
    private struct SpawnData
    {
        public bool CanBeSpawned;
        public int EnemySelected;
        public bool AbortSpawning;
        public bool BagiceStaticHanging;
        public bool ForceBigEnemy;
    }

    /// <summary>
    /// Registers this instance in Globals, which is how other components such as EnemyAI reach the
    /// slot helpers.
    /// </summary>
    public void Awake()
    {
        Globals.EnemyController = this;
    }

    /// <summary>
    /// Backdating the foreground time by one second makes the next Terrator pass see it as due. The
    /// flag lets that pass run even when AllowTerrator is false.
    /// </summary>
    public void SpawnTerratorNow()
    {
        spawnTerratorNow = true;
        terratorForeNextSpawnTime = Time.time - 1.0f;
    }
    
    /// <summary>
    /// Uses the current visible extent of the level. With screenVisX 12 and a border of 1,
    /// spawnMinX becomes 13.
    /// </summary>
    private void CalcSpawnArea()
    {
        spawnMinY = Globals.LevelController.CurrInfo.screenVisY + spawnYOffscreenBorder;
        spawnMinX = Globals.LevelController.CurrInfo.screenVisX + spawnXOffscreenBorder;
    }

    /// <summary>
    /// Passes -1 damage with no display, sound or drop. DamageEnemy removes a slot only when
    /// TakeDamage reports a kill.
    /// </summary>
    public void KillAll()
    {
        for (int i = 0; i < _gameObjectsPool.Count; i++)
        {
            if (_gameObjectsPool[i].activeInHierarchy)
            {
                DamageEnemy(i, -1.0f, false, false, false, 0.0f, 99);
            }
        }
    }

    /// <summary>
    /// Returns true with probability one half.
    /// </summary>
    public bool BagiceStaticHangingChance()
    {
        if (Random.Range(0, 2) != 0)        //  flip a coin!
        {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// A cell passes only if it lies inside the spawnEdge box, both ends inclusive, and inside the
    /// level. With spawnEdgeMinX 10 and levelSizeWidth 40, x = 9 fails the first test and x = 40
    /// fails the second.
    /// </summary>
    public bool CanEnemySpawnHere(float x, float y)
    {
        if (x < spawnEdgeMinX || x > spawnEdgeMaxX || y < spawnEdgeMinY || y > spawnEdgeMaxY)
        {
            return false;
        }
        
        if (x < 0 || x > levelSizeWidth - 1 || y < 0 || y > levelSizeHeight - 1)
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Tests one anchor cell in a fixed order: player distance, ring and level bounds, world and
    /// puzzle rules, choice of enemy type, every footprint cell, occupancy by another enemy, and
    /// finally support above or below. enemyToForce -1 means choose a type here. Early rejections
    /// return enemyToForce, so a search that starts with -1 keeps reselecting until a type is
    /// actually chosen.
    /// </summary>
    private SpawnData TrySpawn(int x, int y, int enemyToForce)
    {
        // Counted toward the 500-try yield in the spawner's search loop.
        spawnTries++;
        
        // Reject cells inside the no-spawn box, which is too close to the player.
        if (x >= nonSpawnMinX && x <= nonSpawnMaxX && y >= nonSpawnMinY && y <= nonSpawnMaxY)
        {
            return new SpawnData() { EnemySelected = enemyToForce, CanBeSpawned = false };
        }
        if (!CanEnemySpawnHere(x, y))
        {
            return new SpawnData() { EnemySelected = enemyToForce, CanBeSpawned = false };
        }

        // On Uffith Terrator levels, while the player stands outside a puzzle area, only cells
        // that IsAuraCentralArea accepts can take an enemy.
        if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.UFFITH)
        {
            if (Globals.DataStoreGeneral.IsTerratorLevel && !Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY) && !Globals.Blocks.IsAuraCentralArea(x, y))
            {
                return new SpawnData() { EnemySelected = enemyToForce, CanBeSpawned = false };
            }
        }

        // On all other levels, puzzle-area cells are refused unless DifficultyLevel is 3.
        if (Globals.DataStoreGeneral.CurrWorldID != Consts.WORLD.ID.UFFITH || !Globals.DataStoreGeneral.IsTerratorLevel)
        {
            if (Globals.Blocks.IsPuzzleArea(x, y) && Globals.DataStoreGeneral.DifficultyLevel != 3)
            {
                return new SpawnData() { EnemySelected = enemyToForce, CanBeSpawned = false };
            }
        }

        int EnemySelected = -1;
        bool BagiceStaticHanging;
        if (DEBUG_emenyToSpawn == -1)
        {
            // A spawn template may demand a type for this cell; -1 means none. The demand is
            // dropped for types flagged DontSpawnDuringBossFight while the player is in the boss
            // area.
            int spawnTo = Globals.DataStoreEnemy.EnemyToSpawnForTemplate(x, y);
            if (spawnTo != -1 && Globals.DataStoreEnemy.GetEnemyData(spawnTo).DontSpawnDuringBossFight && Globals.LevelController.TerratorSpawner.IsPlayerInBossArea())
            {
                spawnTo = -1;
            }
            // The cap is GetSpawnMax at the total level times the cell's multiplier. With a cap of
            // 10 and a multiplier of 1.5, 15 active enemies abort the whole search for this pass,
            // but a template type is still allowed through.
            if (enemiesActive >= GetSpawnMax(spawnRateTotalLevel) * Globals.Blocks.GetEnemiesSpawnMultipler(x, y) && spawnTo == -1)
            {
                return new SpawnData() { AbortSpawning = true, EnemySelected = enemyToForce, CanBeSpawned = false};
            }
            
            // Priority is template type first, then the forced type, then a random type from the
            // data store.
            EnemySelected = enemyToForce;
            if (enemyToForce == -1)
            {
                EnemySelected = Globals.DataStoreEnemy.GetRandomEnemyToSpawn(x, y);
            }

            if (spawnTo != -1)
            {
                EnemySelected = spawnTo;
            }
            else
            {
                // A forced type wider than one block with no template at this cell is refused with
                // ForceBigEnemy set. The spawner uses that flag to give up once its search passes
                // level 5.
                if (enemyToForce != -1 && Globals.DataStoreEnemy.GetEnemyData(enemyToForce).SizeX > 1) //  i.e. is big enemy
                {
                    return new SpawnData() { AbortSpawning = false, EnemySelected = EnemySelected, CanBeSpawned = false, ForceBigEnemy = true };
                }
            }

            // GetRandomEnemyToSpawn returned no type for this cell.
            if (EnemySelected == -1)
            {
                return new SpawnData() { EnemySelected = enemyToForce, CanBeSpawned = false };
            }
        }
        else
        {
            // The debug override skips templates, the cap and random selection entirely.
            EnemySelected = DEBUG_emenyToSpawn;
        }

        // The hanging flag comes from the enemy data, except for Bagice, which flips a coin on
        // every attempt. A Bagice can therefore be tried as hanging at one cell and standing at
        // the next.
        BagiceStaticHanging = Globals.DataStoreEnemy.GetEnemyData(EnemySelected).StaticHanging;
        if (EnemySelected == Consts.ENEMY.TYPE.BAGICE)
        {
            BagiceStaticHanging = BagiceStaticHangingChance();
        }

        
        // The footprint grows right and up from the anchor cell. For example, a 2 by 2 type at (5,
        // 8) checks (5..6, 8..9). No footprint cell may be liquid, and each must be either empty
        // or of an allowed block group.
        for (int yy = y; yy < y + Globals.DataStoreEnemy.GetEnemyData(EnemySelected).SizeY; yy++)
        {
            for (int xx = x; xx < x + Globals.DataStoreEnemy.GetEnemyData(EnemySelected).SizeX; xx++)
            {
                if (Globals.Blocks.IsLiquid(xx, yy))
                {
                    return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
                }
                // Static types also may not sit on fixtures, may not have a Jaxer block directly
                // below, and, unless hanging, may not have a phys block below.
                if (Globals.DataStoreEnemy.GetEnemyData(EnemySelected).Static)
                {
                    if (Globals.DataStoreEnemy.GetEnemyData(EnemySelected).Static && Globals.Blocks.IsFixture(xx, yy))
                    {
                        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false };
                    }
                    // The yy > 0 guard avoids reading a row below the bottom of the level.
                    if (yy > 0 && Globals.Blocks.IsJaxerBlock(xx, yy - 1))
                    {
                        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
                    }
                    if (yy > 0 && !BagiceStaticHanging && Globals.Blocks.IsPhysBlock(xx, yy - 1))
                    {
                        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
                    }
                }
                if (Globals.DataStoreEnemy.GetEnemyData(EnemySelected).OnBlocks == Consts.BLOCKS.GROUPS.NONE)
                {
                    if (!Globals.Blocks.IsEmpty(xx, yy))
                    {
                        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
                    }
                }
                else
                {
                    if (!Globals.Blocks.CanSpawnOnBlock(xx, yy, Globals.DataStoreEnemy.GetEnemyData(EnemySelected).OnBlocks))
                    {
                        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
                    }
                }
            }
        }
        
        // Only the anchor cell is checked against other active enemies, not the whole footprint.
        if (IsSomethingHere(x, y))
        {
            return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false};
        }

        // A hanging Bagice needs a ceiling: the row above must be the level top or a block that is
        // not a phys block, and it may not be a Jaxer block.
        if (BagiceStaticHanging)
        {
            if ((y == levelSizeHeight || Globals.Blocks.IsBlockAndNotPhysBlock(x, y + 1)) && !Globals.Blocks.IsJaxerBlock(x, y + 1))
            {
                return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = true, BagiceStaticHanging = BagiceStaticHanging };
            }
        }
        else
        {
            // For types with OnBlocks 0, every cell in the row below the footprint must pass
            // IsVisible before the spawn is accepted.
            bool AllSpawnable = true;
            if (Globals.DataStoreEnemy.GetEnemyData(EnemySelected).OnBlocks == 0)
            {
                for (int xx = x; xx < x + Globals.DataStoreEnemy.GetEnemyData(EnemySelected).SizeX; xx++)
                {
                    if (!Globals.Blocks.IsVisible(xx, y - 1))
                    {
                        AllSpawnable = false;
                        break;
                    }
                }
            }

            if (AllSpawnable)
            {
                return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = true, BagiceStaticHanging = BagiceStaticHanging };
            }
        }

        // Reached when a hanging Bagice finds no ceiling or a ground check fails.
        return new SpawnData() { EnemySelected = EnemySelected, CanBeSpawned = false };
    }

    /// <summary>
    /// Linear scan over all active slots. TrySpawn calls it for every candidate cell that gets this
    /// far, so the cost grows with pool size.
    /// </summary>
    public bool IsSomethingHere(int x, int y)
    {
        bool FoundEnemyHere = false;
        for (int i = 0; i < _gameObjectsPoolEnemyAI.Count; i++)
        { 
            if (_gameObjectsPoolEnemyAI[i].EnemyIsActive)
            {
                if (_gameObjectsPoolEnemyAI[i].IsEnemyInBlock(x, y))
                {
                    FoundEnemyHere = true;
                    break;
                }
            }
        }
        return FoundEnemyHere;
    }
    
    /// <summary>
    /// Considers only static enemies and skips enemySlot, so the slot about to be reused does not
    /// block its own respawn.
    /// </summary>
    public bool IsSomethingHereStatic(int x, int y, int enemySlot)
    {
        bool FoundEnemyHere = false;
        for (int i = 0; i < _gameObjectsPoolEnemyAI.Count; i++)
        { 
            if (i != enemySlot && _gameObjectsPoolEnemyAI[i].EnemyIsActive && _gameObjectsPoolEnemyAI[i].IsStatic() && _gameObjectsPoolEnemyAI[i].IsEnemyInBlock(x, y))
            {
                FoundEnemyHere = true;
                break;
            }
        }
        return FoundEnemyHere;
    }

    /// <summary>
    /// The +0.5 centres the enemy in its block. Toggling the object off and on makes Unity run its
    /// OnDisable and OnEnable handlers again after EnemyInit.
    /// </summary>
    public void DEBUG_Spawn(int e, int slot, float posX, float posY)
    {
        _gameObjectsPoolEnemyAI[slot].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(e), posX + 0.5f, posY + 0.5f, slot, false, false, false);
        
        _gameObjectsPoolEnemyAI[slot].gameObject.SetActive(false);
        _gameObjectsPoolEnemyAI[slot].gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs only while no enemies are active, filling fixed slots 0 and 1 if they are free. The
    /// normal spawner stays idle during the tutorial, so these slots are otherwise unused.
    /// </summary>
    public void TutorialSpawnFirstEnemy()
    {
        if (enemiesActive == 0)
        {
            if (!_gameObjectsPoolEnemyAI[0].gameObject.activeInHierarchy)
            {
                _gameObjectsPoolEnemyAI[0].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(Consts.INVENT.TUTORIAL.ENEMY.WORM), Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.FIRST_ENEMY.x, Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.FIRST_ENEMY.y, 0, false, false, false);
            }
            if (!_gameObjectsPoolEnemyAI[1].gameObject.activeInHierarchy)
            {
                _gameObjectsPoolEnemyAI[1].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(Consts.INVENT.TUTORIAL.ENEMY.CAVE0), Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.FIRST_ENEMY_CONSOLE.x, Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.FIRST_ENEMY_CONSOLE.y, 1, false, false, false);
            }

            // Resets the tutorial fire counter once the first enemies are placed.
            Globals.DataStoreGeneral.TutorialControllerFirePressed = 0;
        }
    }
    
    /// <summary>
    /// Uses fixed slots 2 and 3. Unlike the first stage, it does not require that no enemies are
    /// active.
    /// </summary>
    public void TutorialSpawnSecondEnemies()
    {
        if (!_gameObjectsPoolEnemyAI[2].gameObject.activeInHierarchy)
        {
            _gameObjectsPoolEnemyAI[2].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(Consts.INVENT.TUTORIAL.ENEMY.WORM), Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.SECOND_ENEMY.x, Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.SECOND_ENEMY.y, 2, false, false, false);
        }
        if (!_gameObjectsPoolEnemyAI[3].gameObject.activeInHierarchy)
        {
            _gameObjectsPoolEnemyAI[3].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(11), Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.THIRD_ENEMY.x, Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.THIRD_ENEMY.y, 3, false, false, false);
        }
    }

    public int EnemiesActiveGet()
    {
        return enemiesActive;
    }

    /// <summary>
    /// Marks an enemy of this type as present in the spawn template found at the block, then counts
    /// it. EnemiesActiveRemove undoes both steps.
    /// </summary>
    public void EnemiesActiveAdd(int x, int y, int enemyType)
    {
        int SpawnTemplateId = Globals.Blocks.GetEnemiesSpawnTemplate(x, y, 1);
        Globals.DataStoreEnemy.SetSpawnTemplateEnemies(SpawnTemplateId, true, enemyType);
        enemiesActive++;
    }

    /// <summary>
    /// Takes the template id from the slot's EnemyAI rather than from a block position, so the same
    /// template is released even if the enemy has moved since it spawned.
    /// </summary>
    public void EnemiesActiveRemove(int slotNo, int enemyType)
    {
        int SpawnTemplateId = _gameObjectsPoolEnemyAI[slotNo].GetEnemySpawnTemplateID();
        Globals.DataStoreEnemy.SetSpawnTemplateEnemies(SpawnTemplateId, false, enemyType);
        enemiesActive--;
    }
    
    /// <summary>
    /// Waits 1 second, sizes the fire-stream arrays, then runs one pass per frame. Enemy, despawn
    /// and Terrator work is throttled to every 0.5 seconds, while planet effects are checked every
    /// frame.
    /// </summary>
    private IEnumerator EnemySpawner()
    {
        yield return new WaitForSeconds(1.0f);
        // StopTartarusFireStream indexes these arrays, so it cannot run before this point.
        tartarusEnvEffectFireStreamTime = new float[Globals.LevelController.TartarusEnvEffect.Length];
        tartarusEnvEffectFireStreamEnd = new float[Globals.LevelController.TartarusEnvEffect.Length];
        tartarusEnvEffectFireStreamPos = new Vector2[Globals.LevelController.TartarusEnvEffect.Length];
        
        float lastEnemyProcess = 0.0f;
        while (true)
        {
            // Breaking ends the coroutine for good; only LoadData starts it again.
            if (StopEnemiesSpawning)
            {
                break;
            }
            
            // Any TutorialStage other than 99 idles the whole loop, one frame at a time.
            if (Globals.DataStoreGeneral.TutorialStage != 99)     //  Tutorial Level!
            {
                yield return null;
                continue;
            }
            
            // Schedules the planet effect whenever it is unscheduled and the world has a nonzero
            // minimum start delay. Dividing by the difficulty mods shortens the delay as the mods
            // grow: a minimum of 60 with a mod of 2 gives 30 seconds.
            if (planetEnvEffectNextTime == 0 && Consts.PLANET_ENV.START_DELAY_MIN[Globals.DataStoreGeneral.CurrWorldID] != 0)
            {
                planetEnvEffectNextTime = Time.time + Random.Range(Consts.PLANET_ENV.START_DELAY_MIN[Globals.DataStoreGeneral.CurrWorldID] / Consts.GAME_DIFFICULTY.PLANET_EFFECT_MIN_MOD[Globals.DataStoreGeneral.CurrWorldID],
                    Consts.PLANET_ENV.START_DELAY_MAX[Globals.DataStoreGeneral.CurrWorldID] / Consts.GAME_DIFFICULTY.PLANET_EFFECT_MAX_MOD[Globals.DataStoreGeneral.CurrWorldID]);
            }
            
            // Throttles the heavy enemy work to at most once every 0.5 seconds.
            if (Time.time - lastEnemyProcess > 0.5f)
            {
                CalcSpawnArea();
                
                // The despawn box reaches past the spawn ring by despawnXOffset. With spawnMinX
                // 13, ring 5 and offset 3, it spans the player's x plus or minus 21 blocks.
                int despawnMinX = Globals.PlayerController.PlayerInfo.CurrBlockX - spawnMinX - spawnXSize - despawnXOffset;
                int despawnMaxX = Globals.PlayerController.PlayerInfo.CurrBlockX + spawnMinX + spawnXSize + despawnXOffset;
                int despawnMinY = Globals.PlayerController.PlayerInfo.CurrBlockY - spawnMinY - spawnYSize - despawnYOffset;
                int despawnMaxY = Globals.PlayerController.PlayerInfo.CurrBlockY + spawnMinY + spawnYSize + despawnYOffset;

                int freeSlot = -1;
                int enemyOffScreen = -1;
                Vector2 bigEnemyPos = Vector2.zero;
                bool forceBigEnemy = false;
                int forceSpawnEnemy = -1;
                
                // Active enemies outside the despawn box are removed, with a frame yield after
                // each, and their slot becomes free. An inactive slot is reusable once its death
                // cooldown has passed. The last qualifying slot in the scan wins.
                for (int i = 0; i < _gameObjectsPool.Count; i++)
                {
                    if (_gameObjectsPoolEnemyAI[i].EnemyIsActive)
                    {
                        if (_gameObjectsPoolColliderGenObject[i].transform.position.x < despawnMinX || _gameObjectsPoolColliderGenObject[i].transform.position.x > despawnMaxX || _gameObjectsPoolColliderGenObject[i].transform.position.y < despawnMinY || _gameObjectsPoolColliderGenObject[i].transform.position.y > despawnMaxY)
                        {
                            RemoveEnemy(i);
                            // Yielding here spreads removals over frames, so the pool can change
                            // while the loop is suspended.
                            yield return null;
                            freeSlot = i;
                        }

                        // Remembers the first active enemy that is off screen by a margin of 2,
                        // not attacking and not big, as a candidate for eviction.
                        if (enemyOffScreen == -1 && !_gameObjectsPoolEnemyAI[i].IsAttacking() && !Globals.DataStoreEnemy.IsBigEnemy(_gameObjectsPoolEnemyAI[i].GetEnemyType()) && !Globals.Blocks.IsOnScreen(_gameObjectsPoolEnemyAI[i].TheBody.transform.position, 2.0f))
                        {
                            enemyOffScreen = i;
                        }

                        // Keeps the position of the last big enemy seen, which anchors a forced
                        // template spawn.
                        if (Globals.DataStoreEnemy.IsBigEnemy(_gameObjectsPoolEnemyAI[i].GetEnemyType()))
                        {
                            bigEnemyPos = _gameObjectsPoolEnemyAI[i].TheBody.transform.position;
                        }
                    }
                    else
                    {
                        // An inactive slot is reused only after ENEMY_EXP_DURATION has passed
                        // since its death cooldown began, so its explosion plays out first.
                        if (Time.time - _gameObjectsPoolEnemyAI[i].EnemyDeathCoolDownStart > Consts.GLOBAL.ENEMY_EXP_DURATION)
                        {
                            freeSlot = i;
                        }
                    }
                }

                // Recomputed each pass so spawn levels follow the growing blocks-seen count.
                CalcSpawnRate();

                // With no free slot, a pending template enemy may replace the off-screen
                // candidate. forceBigEnemy then moves the search start to the big enemy's
                // position.
                if (freeSlot == -1)
                {
                    if (enemyOffScreen != -1 && DEBUG_emenyToSpawn == -1)
                    {
                        forceSpawnEnemy = Globals.DataStoreEnemy.ChkToSpawnTemplateEnemy();
                        if (forceSpawnEnemy != -1)
                        {
                            RemoveEnemy(enemyOffScreen);
                            freeSlot = enemyOffScreen;
                            forceBigEnemy = true;
                        }
                    }
                }
                
                if (freeSlot != -1 && !DEVCONSOLE_EnemiesStopSpawning)
                {
                    // Rebuilds the no-spawn and spawn-edge boxes around the player's current block
                    // before any TrySpawn call reads them.
                    nonSpawnMinX = Globals.PlayerController.PlayerInfo.CurrBlockX - spawnMinX;
                    nonSpawnMaxX = Globals.PlayerController.PlayerInfo.CurrBlockX + spawnMinX;
                    nonSpawnMinY = Globals.PlayerController.PlayerInfo.CurrBlockY - spawnMinY;
                    nonSpawnMaxY = Globals.PlayerController.PlayerInfo.CurrBlockY + spawnMinY;
                    
                    spawnEdgeMinX = nonSpawnMinX - spawnXSize;
                    spawnEdgeMaxX = nonSpawnMaxX + spawnXSize;
                    spawnEdgeMinY = nonSpawnMinY - spawnYSize;
                    spawnEdgeMaxY = nonSpawnMaxY + spawnYSize;
                    
                    int SpawnMinX = 0;
                    int SpawnMaxX = 0;
                    int SpawnMinY = 0;
                    int SpawnMaxY = 0;
                    
                    // The side is random unless the player moves faster than 0.5 along the
                    // dominant axis. In that case the box ahead of the movement is used: velocity
                    // (3, -1) has |x| > |y| and x > 0.5, so the Right box is chosen.
                    int SpawnBoxToUse = Random.Range(0, 4);
                    Vector2 PlayerVelocity = Globals.PlayerController.PlayerRB.velocity;
                    if (Mathf.Abs(PlayerVelocity.x) > Mathf.Abs(PlayerVelocity.y))
                    {
                        if (PlayerVelocity.x > 0.5f)
                        {
                            SpawnBoxToUse = SpawnBox.Right;
                        }
                        else if (PlayerVelocity.x < -0.5f)
                        {
                            SpawnBoxToUse = SpawnBox.Left;
                        }
                    }
                    else
                    {
                        if (PlayerVelocity.y > 0.5f)
                        {
                            SpawnBoxToUse = SpawnBox.Top;
                        }
                        else if (PlayerVelocity.y < -0.5f)
                        {
                            SpawnBoxToUse = SpawnBox.Bottom;
                        }
                    }

                    // Top and Bottom span only the no-spawn width, while Left and Right span the
                    // full ring height, so the ring's corner areas belong to the side boxes.
                    switch (SpawnBoxToUse)
                    {
                        case SpawnBox.Top:
                            SpawnMinX = nonSpawnMinX;
                            SpawnMaxX = nonSpawnMaxX;
                            SpawnMinY = nonSpawnMaxY + 1;
                            SpawnMaxY = spawnEdgeMaxY;
                            break;
                        case SpawnBox.Bottom:
                            SpawnMinX = nonSpawnMinX;
                            SpawnMaxX = nonSpawnMaxX;
                            SpawnMinY = nonSpawnMinY - 1;
                            SpawnMaxY = spawnEdgeMinY;
                            break;
                        case SpawnBox.Left:
                            SpawnMinX = spawnEdgeMinX;
                            SpawnMaxX = nonSpawnMinX - 1;
                            SpawnMinY = spawnEdgeMinY;
                            SpawnMaxY = spawnEdgeMaxY;
                            break;
                        case SpawnBox.Right:
                            SpawnMinX = nonSpawnMaxX + 1;
                            SpawnMaxX = spawnEdgeMaxX;
                            SpawnMinY = spawnEdgeMinY;
                            SpawnMaxY = spawnEdgeMaxY;
                            break;
                    }

                    // Clamping keeps the random start cell inside the level near its edges.
                    SpawnMinX = Mathf.Clamp(SpawnMinX, 0, levelSizeWidth - 1);
                    SpawnMaxX = Mathf.Clamp(SpawnMaxX, 0, levelSizeWidth - 1);
                    SpawnMinY = Mathf.Clamp(SpawnMinY, 0, levelSizeHeight - 1);
                    SpawnMaxY = Mathf.Clamp(SpawnMaxY, 0, levelSizeHeight - 1);

                    // The integer Random.Range excludes its maximum, hence the +1.
                    int randomPosX = Random.Range(SpawnMinX, SpawnMaxX + 1);
                    int randomPosY = Random.Range(SpawnMinY, SpawnMaxY + 1);
                    int spawnX = -1;
                    int spawnY = -1;
                    bool found = false;
                    
                    // maxLevel is the greatest distance from the start cell to a ring edge on
                    // either axis. With a ring from x = 10 to 50 and a start at 45, DistPosX is
                    // max(35, 5) = 35, so the search can reach the far side of the ring.
                    int DistPosX = Mathf.Max(randomPosX - spawnEdgeMinX, spawnEdgeMaxX - randomPosX);
                    int DistPosY = Mathf.Max(randomPosY - spawnEdgeMinY, spawnEdgeMaxY - randomPosY);
                    
                    int maxLevel = Mathf.Max(DistPosX, DistPosY);
                    
                    spawnTries = 0;
                    int enemyToForce = -1;
                    // A forced template spawn starts from the big enemy's block instead of the
                    // random cell.
                    if (forceBigEnemy)
                    {
                        randomPosX = (int)bigEnemyPos.x;
                        randomPosY = (int)bigEnemyPos.y;
                        enemyToForce = forceSpawnEnemy;
                    }
                    
                    //  0: top, 1: right, 2: bottom, 3: left
                    SpawnData spawnData = TrySpawn(randomPosX, randomPosY, enemyToForce);
                    
                    // If the first try hit the population cap, nothing is spawned this pass.
                    if (!spawnData.AbortSpawning)
                    {                        
                        if (spawnData.CanBeSpawned)
                        {
                            spawnX = randomPosX;
                            spawnY = randomPosY;
                        
                            found = true;
                        }

                        if (!found)
                        {
                            // Searches square rings of growing radius around the start cell. Each
                            // level tries the four axis points, then the top and bottom rows at
                            // plus or minus len, then from len 2 the side columns at rows plus or
                            // minus (len - 1). At level 2 that is 4 + 8 + 4 = 16 cells, the full
                            // border of a 5 by 5 square. Passing spawnData.EnemySelected keeps the
                            // type chosen by the first successful selection.
                            for (int level = 1; level <= maxLevel; level++)
                            {
                                spawnData = TrySpawn(randomPosX, randomPosY + level, spawnData.EnemySelected);
                                if (spawnData.CanBeSpawned)
                                {
                                    spawnX = randomPosX;
                                    spawnY = randomPosY + level;
                                
                                    found = true;
                                    break;
                                }

                                spawnData = TrySpawn(randomPosX, randomPosY - level, spawnData.EnemySelected);
                                if (spawnData.CanBeSpawned)
                                {
                                    spawnX = randomPosX;
                                    spawnY = randomPosY - level;
                                
                                    found = true;
                                    break;
                                }

                                spawnData = TrySpawn(randomPosX - level, randomPosY, spawnData.EnemySelected);
                                if (spawnData.CanBeSpawned)
                                {
                                    spawnX = randomPosX - level;
                                    spawnY = randomPosY;
                                
                                    found = true;
                                    break;
                                }

                                spawnData = TrySpawn(randomPosX + level, randomPosY, spawnData.EnemySelected);
                                if (spawnData.CanBeSpawned)
                                {
                                    spawnX = randomPosX + level;
                                    spawnY = randomPosY;
                                
                                    found = true;
                                    break;
                                }
                            
                                // A break inside this inner loop leaves only this loop. The found
                                // check after it leaves the level loop.
                                for (int len = 1; len <= level; len++)
                                {
                                    spawnData = TrySpawn(randomPosX - len, randomPosY + level, spawnData.EnemySelected);
                                    if (spawnData.CanBeSpawned)
                                    {
                                        spawnX = randomPosX - len;
                                        spawnY = randomPosY + level;
                                    
                                        found = true;
                                        break;
                                    }
                                
                                    spawnData = TrySpawn(randomPosX - len, randomPosY - level, spawnData.EnemySelected);
                                    if (spawnData.CanBeSpawned)
                                    {
                                        spawnX = randomPosX - len;
                                        spawnY = randomPosY - level;
                                    
                                        found = true;
                                        break;
                                    }
                                
                                    spawnData = TrySpawn(randomPosX + len, randomPosY + level, spawnData.EnemySelected);
                                    if (spawnData.CanBeSpawned)
                                    {
                                        spawnX = randomPosX + len;
                                        spawnY = randomPosY + level;
                                    
                                        found = true;
                                        break;
                                    }
                                
                                    spawnData = TrySpawn(randomPosX + len, randomPosY - level, spawnData.EnemySelected);
                                    if (spawnData.CanBeSpawned)
                                    {
                                        spawnX = randomPosX + len;
                                        spawnY = randomPosY - level;
                                    
                                        found = true;
                                        break;
                                    }
                                    // Skipping len 1 avoids retesting the axis points already
                                    // tried at rows plus or minus 0.
                                    if (len != 1)
                                    {
                                        spawnData = TrySpawn(randomPosX - level, randomPosY + len - 1, spawnData.EnemySelected);
                                        if (spawnData.CanBeSpawned)
                                        {
                                            spawnX = randomPosX - level;
                                            spawnY = randomPosY + len - 1;
                                        
                                            found = true;
                                            break;
                                        }
                                    
                                        spawnData = TrySpawn(randomPosX - level, randomPosY - len + 1, spawnData.EnemySelected);
                                        if (spawnData.CanBeSpawned)
                                        {
                                            spawnX = randomPosX - level;
                                            spawnY = randomPosY - len + 1;
                                        
                                            found = true;
                                            break;
                                        }
                                    
                                        spawnData = TrySpawn(randomPosX + level, randomPosY + len - 1, spawnData.EnemySelected);
                                        if (spawnData.CanBeSpawned)
                                        {
                                            spawnX = randomPosX + level;
                                            spawnY = randomPosY + len - 1;
                                        
                                            found = true;
                                            break;
                                        }
                                    
                                        spawnData = TrySpawn(randomPosX + level, randomPosY - len + 1, spawnData.EnemySelected);
                                        if (spawnData.CanBeSpawned)
                                        {
                                            spawnX = randomPosX + level;
                                            spawnY = randomPosY - len + 1;
                                        
                                            found = true;
                                            break;
                                        }
                                    }
                                }

                                // Stops at a found cell, or gives up after level 5 when the latest
                                // result flagged a forced big enemy with no template.
                                if (found || (level > 5 && spawnData.ForceBigEnemy))
                                {
                                    break;
                                }

                                // The try count is checked only once per level, so one level may
                                // run past 500 tries before the yield. The yield spreads long
                                // searches across frames.
                                if (spawnTries > 500)
                                {
                                    yield return null;
                                    spawnTries = 0;
                                }
                            }
                        }
                    }

                    // The hanging flag from the winning attempt is applied before EnemyInit. The
                    // +0.5 centres the enemy in its block.
                    if (found)
                    {
                        if (spawnData.EnemySelected == Consts.ENEMY.TYPE.BAGICE)
                        {
                            _gameObjectsPoolEnemyAI[freeSlot].SetBagiceStaticHanging(spawnData.BagiceStaticHanging);
                        }
                        _gameObjectsPoolEnemyAI[freeSlot].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(spawnData.EnemySelected), spawnX + 0.5f, spawnY + 0.5f, freeSlot, false, false, false);
                    }
                }

                // Terrators are barred while the player is in a non-boss puzzle area that is
                // unfinished, or whose chest still holds a token on a non-Terrator level. They are
                // also barred during the tutorial, on Terrator levels, while one is active, once
                // the world's kill quota is met, or when the rolled spawn time is 0.
                bool AllowTerrator = true;
                //  No Terrators allowed in unfinished puzzle areas or where a chest still holds a token!
                int PuzzleId = Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY);
                if (PuzzleId != Consts.BLOCKS.PUZZLE.ID.NO_PUZZLE && PuzzleId != Consts.BLOCKS.PUZZLE.ID.BOSS_AREA)
                {
                    if (!Globals.PhysBlockController.IsPuzzleComplete(PuzzleId) ||
                        ((!Globals.DataStoreGeneral.IsTerratorLevel && Globals.PhysBlockController.ChestHasTokenIn(PuzzleId))))
                    {
                        AllowTerrator = false;
                    }
                }

                if (Globals.DataStoreGeneral.TutorialStage != 99)
                {
                    AllowTerrator = false;
                }

                if (Globals.DataStoreGeneral.IsTerratorLevel)
                {
                    AllowTerrator = false;
                }

                if (Globals.LevelController.TerratorSpawner.TerratorsActive > 0)
                {
                    AllowTerrator = false;
                }

                if (Globals.DataStoreGeneral.TerratorsKilled == Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID])
                {
                    AllowTerrator = false;
                }

                // Rolled on every pass, but used only when the foreground timer is unscheduled. A
                // result of 0 disables Terrator spawning for this pass.
                int terratorSpawnTime = GetTerratorSpawnTime();
                if (terratorSpawnTime == 0)
                {
                    AllowTerrator = false;
                }
                    
                if (AllowTerrator || spawnTerratorNow)
                {
                    if (terratorForeNextSpawnTime == 0)
                    {
                        terratorForeNextSpawnTime = Time.time + terratorSpawnTime;
                    }

                    if (terratorBackNextSpawnTime == 0)
                    {
                        float nextTime;
                        // Background intervals are 120 to 180 seconds at rate level 0 and 6 to 20
                        // seconds above it, both ends inclusive.
                        if (terratorSpawnRateLevel == 0)
                        {
                            nextTime = Random.Range(2 * 60, 3 * 60 + 1);
                        }
                        else
                        {
                            nextTime = Random.Range(6, 21);
                        }
                        terratorBackNextSpawnTime = Time.time + nextTime;
                    }

                    // On Voidps the first due summon is replaced by pirate message 10. The
                    // foreground is pushed back 5 seconds and the background 5 seconds after that,
                    // so the message plays before any Terrator appears. Otherwise the summon
                    // happens and the timer is cleared for rescheduling.
                    if (Time.time >= terratorForeNextSpawnTime)
                    {
                        if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.VOIDPS && !Globals.DataStoreGeneral.MsgFirstSeenTerrator)
                        {
                            Globals.DataStoreGeneral.MsgFirstSeenTerrator = true;
                            Globals.DataStorePirateMessages.IssueMsg(10);
                            terratorForeNextSpawnTime += 5;
                            terratorBackNextSpawnTime = terratorForeNextSpawnTime + 5;
                        }
                        else
                        {
                            Globals.LevelController.TerratorSpawner.Summon(1, 0);
                            terratorForeNextSpawnTime = 0;
                        }
                    }
                    else if (Globals.DataStoreGeneral.MsgFirstSeenTerrator && Time.time >= terratorBackNextSpawnTime)
                    {
                        Globals.LevelController.TerratorSpawner.Summon(0, -1);
                        terratorBackNextSpawnTime = 0;
                    }
                    spawnTerratorNow = false;
                }
                else
                {
                    // When Terrators are not allowed, the foreground timer is kept only while a
                    // Terrator with SpawnType 0 is active. The background timer is always reset.
                    if (!(Globals.LevelController.TerratorSpawner.TerratorsActive > 0 && Globals.LevelController.TerratorSpawner.SpawnType == 0))
                    {
                        terratorForeNextSpawnTime = 0;
                    }
                    terratorBackNextSpawnTime = 0;
                }

                // Roars are scheduled 100 to 300 seconds apart. One plays only if this is not the
                // first scheduling and the foreground summon is more than 5 seconds away. With the
                // foreground unscheduled at 0, 0 - Time.time is negative, so no roar plays.
                if (Globals.DataStoreGeneral.TerratorsKilled < Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID] && Globals.DataStoreGeneral.TutorialStage == 99)  // stop roaring when after last terrator was killed
                {
                    if (Globals.LevelController.TerratorSpawner.SpawnType == 0 || (Globals.LevelController.TerratorSpawner.SpawnType == 2 && !Globals.LevelController.TerratorSpawner.IsPlayerInBossArea()))
                    {
                        if (Time.time > terratorBackNextRoar)
                        {
                            if (terratorBackNextRoar != 0 && terratorForeNextSpawnTime - Time.time > 5)
                            {
                                Globals.LevelController.TerratorSpawner.TerratorBackRoar();
                            }

                            terratorBackNextRoar = Time.time + Random.Range(100.0f, 300.0f);
                        }
                    }
                }

                lastEnemyProcess = Time.time;
            }
            
            // The Uffith aura runs every frame, outside the half-second throttle, so its colour
            // blends and fades stay smooth.
            if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.UFFITH)
            {
                if (!Globals.LevelController.TerratorSpawner.IsPlayerInBossArea() || Globals.DataStoreGeneral.DifficultyLevel == Consts.GAME_DIFFICULTY.ID.SERIOUSSAM)
                {
                    if (!Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY))
                    {
                        // Starting sets each particle tint to full alpha and plays the particles
                        // and the aura sound. It marks the effect as running (-1), ends it in 10
                        // to 30 seconds, and starts the icing edge blend 2 seconds later.
                        if ((planetEnvEffectNextTime > 0 && Time.time > planetEnvEffectNextTime) || DEBUG_StartPlanetEffect)
                        {
                            DEBUG_StartPlanetEffect = false;
                            
                            for (int i = 0; i < Globals.LevelController.ThePlanetEffectsParticles.Length; i++)
                            {
                                Color col = Globals.LevelController.ThePlanetEffectsParticles[i].GetComponent<ParticleSystemRenderer>().material.GetColor(Consts.SHADER.PROPERTY.COLOR.TINT);
                                col.a = 1.0f;
                                Globals.LevelController.ThePlanetEffectsParticles[i].GetComponent<ParticleSystemRenderer>().material.SetColor(Consts.SHADER.PROPERTY.COLOR.TINT, col);
                            
                                Globals.LevelController.ThePlanetEffectsParticles[i].Play();
                            }
                            
                            Globals.SoundController.PlaySound(Consts.SOUND.ID.PLANET_EFFECTS_AURA);
                            
                            planetEnvEffectNextTime = -1;
                            planetEnvEffectEndTime = Time.time + Random.Range(10.0f, 30.0f);
                            planetEnvEffectAuraEdgeStart = Time.time + 2.0f;
                        }
                    }
                }

                // While the aura is idle, standing in a puzzle area keeps clearing the schedule.
                // The top of the loop then rerolls the delay every frame, so the effect can only
                // start after the player leaves.
                if (planetEnvEffectNextTime != -1)
                {
                    if (Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY))
                    {
                        planetEnvEffectNextTime = 0;
                    }
                }

                // The edge colour blends over 3 seconds: after 1.2 seconds Lerp is 0.4, and past 3
                // seconds it is capped at 1 and the blend ends. Sliding switches on, or back off,
                // once the blend passes its midpoint at 1.5 seconds.
                if (planetEnvEffectAuraEdgeStart != 0 && Time.time > planetEnvEffectAuraEdgeStart)
                {
                    float Lerp = (Time.time - planetEnvEffectAuraEdgeStart) / 3.0f;
                    if (Lerp > 1)
                    {
                        planetEnvEffectAuraEdgeStart = 0;
                        Lerp = 1.0f;
                    }
                    
                    if (planetEnvEffectNextTime == -1)
                    {
                        Globals.LevelController.SpriteAtlasEmis[0].SetColor(Consts.SHADER.PROPERTY.COLOR.EMISSION, Color.Lerp(Consts.PLANET_ENV.AURA_EDGE_NORMAL, Consts.PLANET_ENV.AURA_EDGE_ICED, Lerp));
                        if (Lerp > 0.5f)
                        {
                            Globals.PlayerController.SlidingActive = true;
                        }
                    }
                    else
                    {
                        Globals.LevelController.SpriteAtlasEmis[0].SetColor(Consts.SHADER.PROPERTY.COLOR.EMISSION, Color.Lerp(Consts.PLANET_ENV.AURA_EDGE_ICED, Consts.PLANET_ENV.AURA_EDGE_NORMAL, Lerp));
                        if (Lerp > 0.5f)
                        {
                            Globals.PlayerController.SlidingActive = false;
                        }
                    }
                }

                // The ending starts a 3-second particle fade and schedules the reverse edge blend
                // 13 seconds later. Setting the time to 0 lets the next pass schedule a new aura.
                if (planetEnvEffectNextTime == -1 && Time.time > planetEnvEffectEndTime)
                {
                    planetEnvEffectAuraFade = 1.0f;
                    planetEnvEffectAuraEdgeStart = Time.time + 3.0f + 10.0f;
                    
                    Globals.SoundController.FadeOut(Consts.SOUND.ID.PLANET_EFFECTS_AURA, 0.5f);

                    planetEnvEffectNextTime = 0;
                }

                // The alpha drops by deltaTime / 3 each frame, about 3 seconds in total. Particles
                // are stopped and cleared once it reaches 0.
                if (planetEnvEffectAuraFade > 0)
                {
                    planetEnvEffectAuraFade -= Time.deltaTime / 3.0f;
                    for (int i = 0; i < Globals.LevelController.ThePlanetEffectsParticles.Length; i++)
                    {
                        Color col = Globals.LevelController.ThePlanetEffectsParticles[i].GetComponent<ParticleSystemRenderer>().material.GetColor(Consts.SHADER.PROPERTY.COLOR.TINT);
                        col.a = planetEnvEffectAuraFade;
                        Globals.LevelController.ThePlanetEffectsParticles[i].GetComponent<ParticleSystemRenderer>().material.SetColor(Consts.SHADER.PROPERTY.COLOR.TINT, col);
                        if (planetEnvEffectAuraFade <= 0)
                        {
                            Globals.LevelController.ThePlanetEffectsParticles[i].Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                        }
                    }
                }
            } 
            
            if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.TARTARUS)
            {
                if (!Globals.LevelController.TerratorSpawner.IsPlayerInBossArea() || Globals.DataStoreGeneral.DifficultyLevel == Consts.GAME_DIFFICULTY.ID.SERIOUSSAM)
                {
                    // Starting shakes the camera, plays both sounds, and gives each fire stream a
                    // start 0.7 to 1.3 seconds ahead and each firefly timer 1 to 4 seconds ahead.
                    // Fire streams and fireflies are then handled by the timers below.
                    if ((!Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY) && planetEnvEffectNextTime > 0 && Time.time > planetEnvEffectNextTime) || DEBUG_StartPlanetEffect)
                    {
                        DEBUG_StartPlanetEffect = false;
                        
                        ThePlayerCamera.StartShake(5.0f, 0.05f);
                        Globals.SoundController.PlaySound(Consts.SOUND.ID.PLANET_EFFECTS);
                        Globals.SoundController.PlaySound(Consts.SOUND.ID.PLANET_EFFECTS_TARTARUS);

                        for (int i = 0; i < tartarusEnvEffectFireStreamTime.Length; i++)
                        {
                            tartarusEnvEffectFireStreamTime[i] = Time.time + Random.Range(0.7f, 1.3f);
                            tartarusEnvEffectFireStreamPos[i] = new Vector2(-1, -1);
                        }

                        for (int i = 0; i < tartarusEnvEffectEnemySpawnTime.Length; i++)
                        {
                            tartarusEnvEffectEnemySpawnTime[i] = Time.time + Random.Range(1.0f, 4.0f);
                            tartarusEnvEffectEnemySpawnPos[i] = new Vector2(-1, -1);
                        }

                        planetEnvEffectNextTime = -1;
                    }
                }
                
                // Same puzzle-area reset as on Uffith: the Tartarus effect cannot be scheduled
                // while the player stands in a puzzle area.
                if (planetEnvEffectNextTime != -1)
                {
                    if (Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY))
                    {
                        planetEnvEffectNextTime = 0;
                    }
                }

                // For each due stream, a start cell is picked on one side of the player on each
                // axis: from the screen edge up to 2 blocks away on the low side, or from 3 blocks
                // past the player to the screen edge on the high side. The integer Random.Range
                // excludes its upper end.
                for (int i = 0; i < tartarusEnvEffectFireStreamTime.Length; i++)
                {
                    if (tartarusEnvEffectFireStreamTime[i] != 0 && Time.time > tartarusEnvEffectFireStreamTime[i])
                    {
                        int PosXStart = Mathf.Max(0, Globals.PlayerController.PlayerInfo.CurrBlockX - Globals.LevelController.CurrInfo.screenVisX + 1);
                        int PosXEnd = Mathf.Max(0, Globals.PlayerController.PlayerInfo.CurrBlockX - 2);
                        int PosXStart2 = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeWidth - 1, Globals.PlayerController.PlayerInfo.CurrBlockX + 3);
                        int PosXEnd2 = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeWidth - 1, Globals.PlayerController.PlayerInfo.CurrBlockX + Globals.LevelController.CurrInfo.screenVisX - 1);
                        int PosXToUse = Random.Range(0, 2) == 0 ? Random.Range(PosXStart, PosXEnd) : Random.Range(PosXStart2, PosXEnd2);

                        int PosYStart = Mathf.Max(0, Globals.PlayerController.PlayerInfo.CurrBlockY - Globals.LevelController.CurrInfo.screenVisY + 1);
                        int PosYEnd = Mathf.Max(0, Globals.PlayerController.PlayerInfo.CurrBlockY - 2);
                        int PosYStart2 = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight - 1, Globals.PlayerController.PlayerInfo.CurrBlockY + 3);
                        int PosYEnd2 = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight - 1, Globals.PlayerController.PlayerInfo.CurrBlockY + Globals.LevelController.CurrInfo.screenVisY - 1);
                        int PosYToUse = Random.Range(0, 2) == 0 ? Random.Range(PosYStart, PosYEnd) : Random.Range(PosYStart2, PosYEnd2);
                        
                        theSpiral.Reset();
                        bool placeFound = false;
                        int spiralStep = 0;
                        // The spiral is capped at 1.5 times the screen's block area. With
                        // screenVisX 12 and screenVisY 7 that is 24 * 14 * 1.5 = 504 steps.
                        int spiralStepMax = Mathf.CeilToInt(Globals.LevelController.CurrInfo.screenVisX * 2 * ((Globals.LevelController.CurrInfo.screenVisY * 2)) * 1.5f);
                        
                        while (!placeFound && spiralStep < spiralStepMax)
                        {
                            int altPosX = PosXToUse + theSpiral.x;
                            int altPosY = PosYToUse + theSpiral.y;
                            
                            if (altPosX >= 0 && altPosX < Globals.LevelController.CurrInfo.levelSizeWidth && altPosY >= 0 && altPosY < Globals.LevelController.CurrInfo.levelSizeHeight)
                            {
                                if (Globals.Blocks.IsPlaceForTartarusFlame(altPosX, altPosY))
                                {
                                    if (Globals.Blocks.IsOnScreen(new Vector2(altPosX, altPosY), -1))
                                    {
                                        // A cell is accepted if it is a flame place on screen, not
                                        // within one block of the player in the player's own row,
                                        // and not already used by another stream.
                                        if (altPosY != Globals.PlayerController.PlayerInfo.CurrBlockY || (altPosY == Globals.PlayerController.PlayerInfo.CurrBlockY && Mathf.Abs(altPosX - Globals.PlayerController.PlayerInfo.CurrBlockX) > 1))
                                        {
                                            bool FireStreamExists = false;
                                            for (int j = 0; j < tartarusEnvEffectFireStreamPos.Length; j++)
                                            {
                                                if (altPosX == tartarusEnvEffectFireStreamPos[j].x && altPosY == tartarusEnvEffectFireStreamPos[j].y)
                                                {
                                                    FireStreamExists = true;
                                                }
                                            }

                                            if (!FireStreamExists)
                                            {
                                                placeFound = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (!placeFound)
                            {
                                theSpiral.Next();
                                spiralStep++;

                                // Yields once, halfway through a long spiral, to limit the work
                                // done in one frame.
                                if (spiralStep == spiralStepMax / 2)
                                {
                                    yield return null;
                                }
                            }
                        }

                        // A placed stream runs 5 to 12 seconds and sits at a random x within its
                        // block. Its block is recorded both here and in Blocks, so later
                        // placements skip it and StopTartarusFireStream can clear it.
                        if (placeFound)
                        {
                            tartarusEnvEffectFireStreamEnd[i] = Time.time + Random.Range(5.0f, 12.0f);
                            
                            Globals.LevelController.TartarusEnvEffect[i].SetActive(true);
                            Globals.LevelController.TartarusEnvEffect[i].GetComponent<FireStream>().TheLight.gameObject.SetActive(true);
                            Globals.LevelController.TartarusEnvEffect[i].transform.position = new Vector2(PosXToUse + theSpiral.x + Random.Range(0.1f, 0.9f), PosYToUse + theSpiral.y - 0.1f);
                            tartarusEnvEffectFireStreamPos[i] = new Vector2(PosXToUse + theSpiral.x, PosYToUse + theSpiral.y);
                            Globals.Blocks.SetTartarusFireStream((int)Globals.LevelController.TartarusEnvEffect[i].transform.position.x, (int)Globals.LevelController.TartarusEnvEffect[i].transform.position.y, i);
                            tartarusEnvEffectsRunning++;
                        }
                        else
                        {
                            tartarusEnvEffectFireStreamEnd[i] = 0;
                            Globals.LevelController.TartarusEnvEffect[i].SetActive(false);
                        }

                        // Clearing the start time keeps the stream from being placed again until
                        // the next effect start.
                        tartarusEnvEffectFireStreamTime[i] = 0;
                        yield return null;
                    }

                    if (tartarusEnvEffectFireStreamEnd[i] != 0 && Time.time > tartarusEnvEffectFireStreamEnd[i])
                    {
                        StopTartarusFireStream(i);
                    }
                }
                
                // The count is rerolled every frame, so timers with a higher index are only
                // checked in frames that roll high enough. The maximum of 6 matches the array
                // size.
                int enemySpawns = Random.Range(3, 7);
                for (int i = 0; i < enemySpawns; i++)
                {
                    if (tartarusEnvEffectEnemySpawnTime[i] != 0 && Time.time > tartarusEnvEffectEnemySpawnTime[i])
                    {
                        // Takes the first inactive slot, otherwise the last active enemy that is
                        // fully off screen (margin 0).
                        int slotPos = -1;
                        for (int j = 0; j < _gameObjectsPool.Count; j++)
                        {
                            if (_gameObjectsPoolEnemyAI[j].EnemyIsActive)
                            {
                                if (!Globals.Blocks.IsOnScreen(new Vector2(_gameObjectsPoolColliderGenObject[j].transform.position.x, _gameObjectsPoolColliderGenObject[j].transform.position.y), 0.0f))
                                {
                                    slotPos = j;
                                }
                            }
                            else
                            {
                                slotPos = j;
                                break;
                            }
                        }

                        // With no such slot, the first slot whose enemy is not a Tartarus firefly
                        // is damaged with -1 (playing its death sound) and reused. If every slot
                        // holds a firefly, this timer is dropped.
                        if (slotPos == -1)
                        {
                            for (int j = 0; j < _gameObjectsPool.Count; j++)
                            {
                                if (_gameObjectsPoolEnemyAI[j].GetEnemyType() != Consts.ENEMY.TYPE.TARTARUS_FIREFLY)
                                {
                                    DamageEnemy(j, -1.0f, false, true, false, 0.0f, 9);
                                    slotPos = j;
                                    yield return null;
                                    break;
                                }
                            }

                            if (slotPos == -1)
                            {
                                tartarusEnvEffectEnemySpawnTime[i] = 0;
                                yield return null;
                                continue;
                            }
                        }
                        else if (_gameObjectsPoolEnemyAI[slotPos].EnemyIsActive)
                        {
                            RemoveEnemy(slotPos);
                            yield return null;
                        }
                        
                        for (int loop = 0; loop <= Globals.LevelController.TartarusEnvEffect.Length; loop++)
                        {
                            // The firefly appears at the next stream in round-robin order. Its y
                            // puts the hitbox just above the stream's rounded row, using half the
                            // hitbox height, minus the hitbox offset, plus 0.1.
                            if (Globals.LevelController.TartarusEnvEffect[tartarusEnvEffectFireStreamNum].activeInHierarchy)
                            {
                                float PosX = Globals.LevelController.TartarusEnvEffect[tartarusEnvEffectFireStreamNum].transform.position.x;
                                float PosY			= Mathf.RoundToInt(Globals.LevelController.TartarusEnvEffect[tartarusEnvEffectFireStreamNum].transform.position.y) + Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxSize.y / 2 - Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxOffset.y + 0.1f;
                                float PosXb			= PosX + + Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxSize.x / 2f;
                                float PosXa			= PosX - Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxSize.x / 2f;
                                
                                // Shifts x away from a visible block on either side. With a hitbox
                                // half-width of 0.3 and a stream at x = 10.x, a visible right
                                // neighbour gives 10.6, leaving the hitbox's right edge at 10.9.
                                if (Globals.Blocks.IsVisible((int)PosXb, (int)PosY))
                                {
                                    PosX = (int)PosX + 1 - Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxSize.x / 2f - 0.1f;
                                }
                                else if (Globals.Blocks.IsVisible((int)PosXa, (int)PosY))
                                {
                                    PosX = (int)PosX + Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY).HitBoxSize.x / 2f + 0.1f;
                                }
                                
                                tartarusEnvEffectEnemySpawnPos[i] = new Vector2(PosX, PosY);
                                
                                // The fifth argument, forceGrow, is true for fireflies.
                                _gameObjectsPoolEnemyAI[slotPos].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(Consts.ENEMY.TYPE.TARTARUS_FIREFLY), tartarusEnvEffectEnemySpawnPos[i].x, tartarusEnvEffectEnemySpawnPos[i].y, slotPos, true, false, false);
                
                                tartarusEnvEffectFireStreamNum++;
                                if (tartarusEnvEffectFireStreamNum >= Globals.LevelController.TartarusEnvEffect.Length)
                                {
                                    tartarusEnvEffectFireStreamNum = 0;
                                }
                                break;
                            }
                        }
                        // The timer is cleared, so each firefly timer spawns at most once per
                        // effect start.
                        tartarusEnvEffectEnemySpawnTime[i] = 0;
                        yield return null;
                    }
                }
            }
            else if (planetEnvEffectNextTime == -1)
            {
                for (int i = 0; i < tartarusEnvEffectFireStreamTime.Length; i++)
                {
                    if (tartarusEnvEffectFireStreamEnd[i] != 0 && Time.time > tartarusEnvEffectFireStreamEnd[i])
                    {
                        StopTartarusFireStream(i);
                    }
                }
            }

            // Ends the pass; the loop resumes next frame.
            yield return null;
        }
    }

    /// <summary>
    /// Picks a slot the same way as the firefly spawn, evicting an active off-screen enemy if
    /// needed, and returns the slot or -1. With reposition, y snaps to a block row and x is nudged
    /// off neighbouring visible blocks. The call then fails if the cell is not empty or, for static
    /// types, another static enemy is already there.
    /// </summary>
    public int SpawnEnemyAt(int enemy, float x, float y, bool reposition, JaxerSpawner jaxerSpawer)
    {
        int SpawnedSlot = -1;

        for (int i = 0; i < _gameObjectsPool.Count; i++)
        {
            if (_gameObjectsPoolEnemyAI[i].EnemyIsActive)
            {
                if (!Globals.Blocks.IsOnScreen(new Vector2(_gameObjectsPoolColliderGenObject[i].transform.position.x, _gameObjectsPoolColliderGenObject[i].transform.position.y), 0.0f))
                {
                    SpawnedSlot = i;
                }
            }
            else
            {
                SpawnedSlot = i;
                break;
            }
        }
        
        if (SpawnedSlot != -1)
        {
            if (_gameObjectsPoolEnemyAI[SpawnedSlot].EnemyIsActive)
            {
                RemoveEnemy(SpawnedSlot);
            }
            
            float PosX = x;
            float PosY = y;

            bool EasyInit = false;		        		
            if (reposition)
            {
                EasyInit = true;

                float HitBoxSizeHalfY = Globals.DataStoreEnemy.GetEnemyData(enemy).HitBoxSize.y / 2.0f;
                float HitBoxSizeHalfX = Globals.DataStoreEnemy.GetEnemyData(enemy).HitBoxSize.x / 2.0f;
                
                // The row is found first and then lifted by half the hitbox height, so the hitbox
                // bottom rests on the row.
                PosY = (int) (PosY + Consts.GLOBAL.LOCATION_OFFSET);
                PosY = PosY + HitBoxSizeHalfY + Consts.GLOBAL.LOCATION_OFFSET;

                float PosXa = PosX - HitBoxSizeHalfX;
                if (Globals.Blocks.IsVisible((int)PosXa, (int)PosY))
                {
                    PosX = (int)PosX + HitBoxSizeHalfX;
                }
                
                float PosXb = PosX + HitBoxSizeHalfX;
                if (Globals.Blocks.IsVisible((int)PosXb, (int)PosY))
                {
                    PosX = (int)PosX + 1 - HitBoxSizeHalfX;
                }
                
                if (!Globals.Blocks.IsEmpty((int)PosX, (int)PosY))
                {
                    return -1;
                }

                if (Globals.DataStoreEnemy.IsStatic(enemy) && IsSomethingHereStatic((int)PosX, (int)PosY, SpawnedSlot))
                {
                    return -1;
                }
            }
                    
            // Subtracting the hitbox offset places the hitbox, not the object pivot, at PosX and
            // PosY. EasyInit is passed as true only for repositioned spawns.
            _gameObjectsPoolEnemyAI[SpawnedSlot].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(enemy), PosX - Globals.DataStoreEnemy.GetEnemyData(enemy).HitBoxOffset.x, PosY - Globals.DataStoreEnemy.GetEnemyData(enemy).HitBoxOffset.y, SpawnedSlot, false, false, EasyInit);
            
            // A life lantern keeps its spawner so that RemoveEnemy can call JaxerRemoved.
            if (enemy == Consts.ENEMY.TYPE.TARTARUS_LIFE_LANTERN)
            {
                _gameObjectsPoolEnemyAI[SpawnedSlot].SetJaxerSpawner(jaxerSpawer);
            }
        }

        return SpawnedSlot;
    }

    /// <summary>
    /// Stops emitting but lets particles already in flight finish, switches the light off, and
    /// clears the stream's mark in Blocks with -1. When the last running stream stops, the Tartarus
    /// sound fades and the planet effect becomes unscheduled again.
    /// </summary>
    public void StopTartarusFireStream(int e)
    {
        tartarusEnvEffectFireStreamEnd[e] = 0;
        tartarusEnvEffectsRunning--;
        
        Globals.LevelController.TartarusEnvEffect[e].GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        Globals.LevelController.TartarusEnvEffect[e].GetComponent<FireStream>().TheLight.SetState(Consts.PHYSICS.LIGHT.STATE.OFF);

        Globals.Blocks.SetTartarusFireStream((int)Globals.LevelController.TartarusEnvEffect[e].transform.position.x, (int)Globals.LevelController.TartarusEnvEffect[e].transform.position.y, -1);

        if (tartarusEnvEffectsRunning == 0)
        {
            Globals.SoundController.FadeOut(Consts.SOUND.ID.PLANET_EFFECTS_TARTARUS, 0.5f);
            planetEnvEffectNextTime = 0;
        }
    }

    /// <summary>
    /// Setting 0 lets the spawner schedule a fresh planet effect delay on its next pass.
    /// </summary>
    public void ResetPlanetEffectTime()
    {
        planetEnvEffectNextTime = 0;
    }
    
    /// <summary>
    /// The object is deactivated at once and its block flags are cleared. The enemy count and slot
    /// release wait while the enemy is attacking, and the slot stays EnemyIsActive, so the spawner
    /// will not reuse it until RemoveEnemyWhenNotAttacking is called.
    /// </summary>
    public void RemoveEnemy(int e)
    {
        _gameObjectsPool[e].SetActive(false);
        _gameObjectsPoolEnemyAI[e].RemoveBlockFlags();

        // An attacking enemy of type 1 also aborts the first projectile of its type-8 projectile
        // set.
        if (_gameObjectsPoolEnemyAI[e].GetEnemyType() == 1 && _gameObjectsPoolEnemyAI[e].IsAttacking())
        {
            _gameObjectsPoolEnemyAI[e].Projectiles.TheProjectileType8.TheProjectiles[0].AbortEnemyProjectileExplode();
        }
        
        if (_gameObjectsPoolEnemyAI[e].GetEnemyType() == Consts.ENEMY.TYPE.TARTARUS_LIFE_LANTERN)
        {
            _gameObjectsPoolEnemyAI[e].jaxerSpawner.JaxerRemoved();
        }

        if (!_gameObjectsPoolEnemyAI[e].IsAttacking())
        {
            RemoveEnemyWhenNotAttacking(e);
        }
    }
    
    /// <summary>
    /// Frees the slot and starts the death cooldown that the spawner measures against
    /// ENEMY_EXP_DURATION before reusing it.
    /// </summary>
    public void RemoveEnemyWhenNotAttacking(int e)
    {
        EnemiesActiveRemove(e, _gameObjectsPoolEnemyAI[e].GetEnemyType());
        _gameObjectsPoolEnemyAI[e].EnemyIsActive = false;
        _gameObjectsPoolEnemyAI[e].EnemyDeathCoolDownStart = Time.time;
    }

    public void DEVCONSOLE_EnemyFire(int e, float dur)
    {
        StartCoroutine(_gameObjectsPoolEnemyAI[e].DEVCONSOLE_EnemyFire(dur));
    }
    
    /// <summary>
    /// Turning on adds a TextMeshPro label showing the slot number under each body, named after the
    /// slot. Turning off finds each label by that name and destroys it, so it expects labels
    /// created by the on path.
    /// </summary>
    public void DEVCONSOLE_EnemyNumbers(bool on)
    {
        if (on)
        {
            for (int i = 0; i < _gameObjectsPoolEnemyAI.Count; i++)
            {
                GameObject textGameObject = new GameObject($"DEVCONSOLE_ENEMY_TEXT_{i}");
                textGameObject.AddComponent<TextMeshPro>();

                textGameObject.GetComponent<TextMeshPro>().text = i.ToString();
                textGameObject.GetComponent<TextMeshPro>().fontSize = 3;
                textGameObject.GetComponent<TextMeshPro>().alignment = TextAlignmentOptions.Center;
                textGameObject.transform.parent = _gameObjectsPoolEnemyAI[i].TheBody.transform;
                textGameObject.GetComponent<RectTransform>().anchoredPosition = _gameObjectsPoolEnemyAI[i]._EnemyCollider.offset;
                textGameObject.GetComponent<TextMeshPro>().sortingLayerID = Consts.LAYERS.SORTING_INDEX.UI;
            }
        }
        else
        {
            for (int i = 0; i < _gameObjectsPoolEnemyAI.Count; i++)
            {
                Destroy(_gameObjectsPoolEnemyAI[i].TheBody.transform.Find($"DEVCONSOLE_ENEMY_TEXT_{i}").gameObject);
            }
        }
    }
    
    /// <summary>
    /// TakeDamage decides whether the enemy dies. On a kill, the explosion starts at the enemy's
    /// centre and, if on screen with a margin of 1, the death sound and a small shake follow. For
    /// damage sources 5 and 10, an enemy more than 5 units from the player counts as distant: it
    /// uses the screenVisX overload of PlayEnemyDeath and skips the shake. The return value reports
    /// the kill.
    /// </summary>
    public bool DamageEnemy(int e, float damage, bool displayDamage, bool playDieSound, bool allowDrop, float timeBetweenDamages, int damageSource)
    {
        bool Killed = false;
        if (_gameObjectsPoolEnemyAI[e].TakeDamage(damage, displayDamage, allowDrop, timeBetweenDamages))
        {
            _gameObjectsPoolEnemyAI[e].ExpAnim.AnimationStart(_gameObjectsPoolEnemyAI[e].EnemyCenterX(), _gameObjectsPoolEnemyAI[e].EnemyCenterY());
                    
            if (Globals.Blocks.IsOnScreen(_gameObjectsPoolEnemyAI[e].EnemyCenter(), 1.0f))
            {
                bool CloseDist = true;
                if (damageSource == 5 || damageSource == 10)
                {
                    if (Vector2.Distance(_gameObjectsPoolEnemyAI[e].TheBody.transform.position, Globals.PlayerController.PlayerInfo.CachePlayerTransform.position) > 5.0f)
                    {
                        CloseDist = false;
                    }
                }

                if (playDieSound)
                {
                    if (CloseDist)
                    {
                        _gameObjectsPoolEnemyAI[e].PlayEnemyDeath();
                    }
                    else
                    {
                        _gameObjectsPoolEnemyAI[e].PlayEnemyDeath(Globals.LevelController.CurrInfo.screenVisX);
                    }
                }

                if (CloseDist)
                {
                    ThePlayerCamera.StartShake(0.2f, 0.05f);
                }
            }

            RemoveEnemy(e);

            Killed = true;
        }
        return Killed;
    }

    /// <summary>
    /// These slot-indexed helpers forward straight to the slot's EnemyAI, so callers must pass a
    /// valid pool index.
    /// </summary>
    public void ProjectileDamagePlayer(int e, bool knockBack, float damageRangeCurr, float damageRangeMax, float damageRangeMin)
    {
        _gameObjectsPoolEnemyAI[e].DamagePlayerOnProjectile(knockBack, damageRangeCurr, damageRangeMax, damageRangeMin);
    }
    
    public void AttackStop(int e)
    {
        _gameObjectsPoolEnemyAI[e].AttackStop();
    }

    public void PlayProjectileFireSound(int e)
    {
        _gameObjectsPoolEnemyAI[e].PlayProjectileFireSound();
    }

    public void PlayProjectileFireImpactSound(int e)
    {
        _gameObjectsPoolEnemyAI[e].PlayProjectileFireImpactSound();
    }

    public void SetEnemyTouch(int e, bool enabled)
    {
        _gameObjectsPoolEnemyAI[e].EnemyTouchTrigger.enabled = enabled;
    }
    
    /// <summary>
    /// Prepares all enemy data and the pool for the current world, then starts EnemySpawner. mSize
    /// marks every SizeX by SizeY footprint used by any enemy type, so each sprite animator gets a
    /// mesh for every size; sizes must stay below 10 to fit the array.
    /// </summary>
    public IEnumerator LoadData()
    {
        bool[,] mSize = new bool[10, 10];
        mSize[1, 1] = true;     //  normal size!
        for (int i = 0; i < Globals.DataStoreEnemy.GetEnemyTypeCount(); i++)
        {
            mSize[Globals.DataStoreEnemy.GetEnemyData(i).SizeX, Globals.DataStoreEnemy.GetEnemyData(i).SizeY] = true;
        }
        
        spawnRateLevel = 0;
        terratorSpawnRateLevel = 0;
        spawnRateTotalLevel = 0;
        // In the demo environment, the world's LEVEL_MAX and LEVEL_TOTAL_VAL tables are
        // overwritten in place with demo values. The LEVEL_TOTAL_VAL set depends on whether a
        // scavenger scope is owned, and the overwrite changes those shared arrays for everything
        // that reads them.
        if (Consts.ENV_DEMO)
        {
            for (int i = spawnRateLevel; i < Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
            {
                Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID][i] = Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_MAX_DEMO[i];
            }

            if (Globals.DataStoreInventory.GetItem(Consts.LOCATIONS.TYPE.KATOR_DEVICE, Consts.DEVICES.KATOR_DEVICE_ID.SCAVENGERSCOPE).ItemInvCount == 0)
            {
                for (int i = spawnRateLevel; i < Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
                {
                    Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID][i] = Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL_DEMO_1[i];
                }
            }
            else
            {
                for (int i = spawnRateLevel; i < Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
                {
                    Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID][i] = Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL_DEMO_2[i];
                }
            }
        }
        
        // Runs before the pool is built so spawn levels are already set when the spawner starts.
        CalcSpawnRate();
        
        // The four prefab loads run one after another, each awaited before the next begins.
        ResourceRequest resRequest = Resources.LoadAsync($"Prefabs/Enemy");

        yield return resRequest;
        GameObject enemyGO = resRequest.asset as GameObject;
        resRequest = Resources.LoadAsync($"Prefabs/EnemyExpAnim");
        
        yield return resRequest;
        GameObject enemyAnim = resRequest.asset as GameObject;
        resRequest = Resources.LoadAsync($"Prefabs/EnemyProjectilesController");
        
        yield return resRequest;
        GameObject enemyProjectilesController = resRequest.asset as GameObject;
        resRequest = Resources.LoadAsync($"Prefabs/EnemyWeb");

        yield return resRequest;
        GameObject enemyWeb = resRequest.asset as GameObject;
        
        // Templates are loaded before the spawner starts, since TrySpawn and
        // ChkToSpawnTemplateEnemy read them.
        Globals.DataStoreEnemy.LoadEnemySpawnTemplates();
        
        // Marks which of the 11 projectile types (ID_0 to ID_10) this world's enemies use, so only
        // those prefabs are loaded and instantiated.
        bool[] projectilTypes = new bool[11];
        for (int i = 0; i < Globals.DataStoreEnemy.GetEnemyTypeCount(); i++)
        {
            if (Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(i).Distribution, Globals.DataStoreGeneral.CurrWorldID))
            {
                CanBeSpawned.Add(i);
                if (Globals.DataStoreEnemy.GetEnemyData(i).ProjectileType != Consts.ENEMY.TYPE.NONE)
                {
                    projectilTypes[Globals.DataStoreEnemy.GetEnemyData(i).ProjectileType] = true;
                }
            }
        }

        GameObject[] theTypes = new GameObject[projectilTypes.Length];
        for (int i = 0; i < projectilTypes.Length; i++)
        {
            if (projectilTypes[i])
            {
                resRequest = Resources.LoadAsync($"Prefabs/EnemyProjectiles_Type{i}");
                yield return resRequest;
                theTypes[i] = resRequest.asset as GameObject;
            }
        }
        
        // Shares the loading time slice with LevelController, yielding a frame once
        // LOAD_YIELD_TIME has passed since the last yield.
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.GLOBAL.LOAD_YIELD_TIME)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        
        //  Enemies
        for (int i = 0; i < GetSpawnMax(Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID].Length - 1) * maxEnemySpawnMultipler; i++)
        {
            // The pool size is GetSpawnMax at the highest total level, including the difficulty
            // mod, times maxEnemySpawnMultipler. Slot i is created here with index i in all three
            // lists.
            GameObject g = Instantiate(enemyGO, gameObject.transform);
            g.name = $"Enemy_{i}";
            _gameObjectsPoolEnemyAI.Add(g.GetComponent<EnemyAI>());
            _gameObjectsPoolColliderGenObject.Add(g.GetComponent<ColliderGen>().TheObject);
            g.SetActive(false);
            _gameObjectsPool.Add(g);

            // Voidps and Uffith replace the default polygon collider and touch trigger shapes with
            // world-specific ones.
            if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.VOIDPS)
            {
                _gameObjectsPoolEnemyAI[i]._EnemyPolygonCollider.points = Consts.ENEMY.POLYGON_COLLIDERS.EFF.POINTS[Consts.ENEMY.POLYGON_COLLIDERS.EFF.DEFAULT];
                _gameObjectsPoolEnemyAI[i]._EnemyPolygonCollider.offset = Consts.ENEMY.POLYGON_COLLIDERS.EFF.OFFSET;
                _gameObjectsPoolEnemyAI[i].EnemyPolygonTouchTrigger.points = Consts.ENEMY.POLYGON_COLLIDERS.EFF.POINTS[Consts.ENEMY.POLYGON_COLLIDERS.EFF.DEFAULT];
                _gameObjectsPoolEnemyAI[i].EnemyPolygonTouchTrigger.offset = Consts.ENEMY.POLYGON_COLLIDERS.EFF.OFFSET;
            }
            if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.ID.UFFITH)
            {
                _gameObjectsPoolEnemyAI[i]._EnemyPolygonCollider.points = Consts.ENEMY.POLYGON_COLLIDERS.UFF.POINTS[Consts.ENEMY.POLYGON_COLLIDERS.UFF.DEFAULT];
                _gameObjectsPoolEnemyAI[i]._EnemyPolygonCollider.offset = Consts.ENEMY.POLYGON_COLLIDERS.UFF.OFFSET;
                _gameObjectsPoolEnemyAI[i].EnemyPolygonTouchTrigger.points = Consts.ENEMY.POLYGON_COLLIDERS.UFF.POINTS[Consts.ENEMY.POLYGON_COLLIDERS.UFF.DEFAULT];
                _gameObjectsPoolEnemyAI[i].EnemyPolygonTouchTrigger.offset = Consts.ENEMY.POLYGON_COLLIDERS.UFF.OFFSET;
            }
            
            // Each slot gets its own sorting orders: explosion and web use i, and health bars use
            // 2i and 2i + 1. This way no two slots draw at the same order.
            GameObject explosion = Instantiate(enemyAnim, gameObject.transform);
            explosion.name = $"Enemy_{i}_ExpAmin";
            _gameObjectsPoolEnemyAI[i].ExpAnim = explosion.GetComponent<SpriteAnimator>();
            _gameObjectsPoolEnemyAI[i].TheSoundDeath = explosion.GetComponent<AudioSource>();
            explosion.GetComponent<MeshRenderer>().sortingLayerName = "SortLayerEnemyExp";
            explosion.GetComponent<MeshRenderer>().sortingOrder = i;
            _gameObjectsPoolEnemyAI[i].HealthBar.GetComponent<SpriteRenderer>().sortingOrder = i * 2;
            _gameObjectsPoolEnemyAI[i].HealthBarDamage.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
            // The explosion's first child serves as the slot's Kator hit effect, kept hidden until
            // needed.
            _gameObjectsPoolEnemyAI[i].KatorHitExp = explosion.gameObject.transform.GetChild(0).gameObject;
            _gameObjectsPoolEnemyAI[i].KatorHitExp.SetActive(false);
            
            // The projectile controller and the EnemyAI reference each other, and the AI takes its
            // fire and impact audio sources from the controller.
            GameObject projectiles = Instantiate(enemyProjectilesController, gameObject.transform);
            projectiles.name = $"Enemy_{i}_ProjectilesController";
            projectiles.GetComponent<EnemyProjectiles>().TheEnemyAI = _gameObjectsPoolEnemyAI[i];
            _gameObjectsPoolEnemyAI[i].Projectiles = projectiles.GetComponent<EnemyProjectiles>();
            _gameObjectsPoolEnemyAI[i].TheSoundFire = projectiles.GetComponent<EnemyProjectiles>().AudioSourceFire;
            _gameObjectsPoolEnemyAI[i].TheSoundFireImpact = projectiles.GetComponent<EnemyProjectiles>().AudioSourceFireImpact;

            AddProjectileTypes(theTypes, projectiles);
            
            GameObject web = Instantiate(enemyWeb, gameObject.transform);
            web.name = $"Enemy_{i}_Web";
            web.GetComponent<Webs>().TheEnemyAI = _gameObjectsPoolEnemyAI[i];
            _gameObjectsPoolEnemyAI[i].TheWeb = web.GetComponent<Webs>();
            _gameObjectsPoolEnemyAI[i].TheWeb.GetComponent<MeshRenderer>().sortingOrder = i;
            
            // The Monodon particle trigger's first collider is the player's body collider.
            g.GetComponent<EnemyAI>().MonodonParticleEffect.GetComponent<ParticleSystem>().trigger.SetCollider(0, Globals.PlayerController.TheBodyCollider);
            
            for (int x = 0; x < mSize.GetLength(0); x++)
            {
                for (int y = 0; y < mSize.GetLength(1); y++)
                {
                    if (mSize[x, y])
                    {
                        _gameObjectsPoolEnemyAI[i].TheEnemySprite.GetComponent<SpriteAnimator>().AnimationAddMesh(x, y);
                    }
                }
            }
            
            // Configures each slot's explosion animation once at load time; DamageEnemy later
            // starts it with AnimationStart.
            explosion.GetComponent<SpriteAnimator>().AnimationSet(1, 0, 1, 0.035f, 0, false, false, true, 1, false, 1, 1, 0.0f);
            
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.GLOBAL.LOAD_YIELD_TIME)
            {
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }
        }

        // The level size and spawn area are set only after the pool exists, then the spawner
        // starts, so EnemySpawner never runs against an empty pool.
        levelSizeWidth = Globals.LevelController.CurrInfo.levelSizeWidth;
        levelSizeHeight = Globals.LevelController.CurrInfo.levelSizeHeight;

        CalcSpawnArea();
        StartCoroutine(EnemySpawner());
    }

    /// <summary>
    /// For every loaded projectile prefab, instantiates it under the controller, stores its typed
    /// component in the matching field, and points each projectile and its impact back at the
    /// controller. Type 4 wires only the projectiles, not impacts.
    /// </summary>
    private void AddProjectileTypes(GameObject[] types, GameObject theC)
    {
        for (int i = 0; i < types.Length; i++)
        {
            if (types[i])
            {
                GameObject type = Instantiate(types[i], theC.transform);
                switch (i)
                {
                    case Consts.PROJECTILE.TYPE.ID.ID_0:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType0 = type.GetComponent<EnemyProjectileType0>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType0>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType0>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType0>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;
                    case Consts.PROJECTILE.TYPE.ID.ID_1:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType1 = type.GetComponent<EnemyProjectileType1>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType1>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType1>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType1>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_2:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType2 = type.GetComponent<EnemyProjectileType2>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType2>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType2>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType2>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_3:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType3 = type.GetComponent<EnemyProjectileType3>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType3>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType3>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType3>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_4:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType4 = type.GetComponent<EnemyProjectileType4>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType4>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType4>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_5:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType5 = type.GetComponent<EnemyProjectileType5>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType5>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType5>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType5>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_6:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType6 = type.GetComponent<EnemyProjectileType6>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType6>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType6>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType6>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_7:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType7 = type.GetComponent<EnemyProjectileType7>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType7>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType7>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType7>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_8:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType8 = type.GetComponent<EnemyProjectileType8>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType8>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType8>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType8>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;	    
                    case Consts.PROJECTILE.TYPE.ID.ID_9:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType9 = type.GetComponent<EnemyProjectileType9>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType9>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType9>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType9>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;
                    case Consts.PROJECTILE.TYPE.ID.ID_10:
                        theC.GetComponent<EnemyProjectiles>().TheProjectileType10 = type.GetComponent<EnemyProjectileType10>();
                        for (int j = 0; j < type.GetComponent<EnemyProjectileType10>().TheProjectiles.Length; j++)
                        {
                            type.GetComponent<EnemyProjectileType10>().TheProjectiles[j].TheController = theC.GetComponent<EnemyProjectiles>();
                            type.GetComponent<EnemyProjectileType10>().TheProjectiles[j].TheImpact.GetComponent<EnemyProjectileImpact>().TheController = theC.GetComponent<EnemyProjectiles>();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// On Terrator levels the levels are fixed: the top total level, or 3 when the spawn type is
    /// BOSS, and the last Terrator level. Otherwise each loop starts at the current level and moves
    /// it to one past the last threshold that blocks seen exceeds, so levels never drop. With
    /// thresholds [100, 300, 600] and 350 blocks seen, a level of 0 becomes 2.
    /// </summary>
    private void CalcSpawnRate()
    {
        if (Globals.DataStoreGeneral.IsTerratorLevel)
        {
            spawnRateLevel = 999;
            spawnRateTotalLevel = Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID].Length - 1;
            
            if (Globals.LevelController.TerratorSpawner.SpawnType == Consts.TERRATOR.SPAWN_POINT.TYPE.BOSS)
            {
                spawnRateTotalLevel = 3;
            }
            
            terratorSpawnRateLevel = Consts.TERRATOR.SPAWN_RATES.LEVEL_VAL_MIN[Globals.DataStoreGeneral.CurrWorldID].Length - 1;
        }
        else
        {
            for (int i = spawnRateLevel; i < Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
            {
                if (Globals.DataStoreStats.NumBlocksSeen[Globals.DataStoreGeneral.CurrWorldID] > Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID][i])
                {
                    spawnRateLevel = i + 1;
                }
            }

            for (int i = spawnRateTotalLevel; i < Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_MAX[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
            {
                if (Globals.DataStoreStats.NumBlocksSeen[Globals.DataStoreGeneral.CurrWorldID] > Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_MAX[Globals.DataStoreGeneral.CurrWorldID][i])
                {
                    spawnRateTotalLevel = i + 1;
                }
            }

            for (int i = terratorSpawnRateLevel; i < Consts.TERRATOR.SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID].Length; i++)
            {
                if (Globals.DataStoreStats.NumBlocksSeen[Globals.DataStoreGeneral.CurrWorldID] > Consts.TERRATOR.SPAWN_RATES.LEVEL_MAX[Globals.DataStoreGeneral.CurrWorldID][i])
                {
                    terratorSpawnRateLevel = i + 1;
                }
            }
        }
    }

    /// <summary>
    /// Base count times the difficulty mod, rounded up, then halved with integer division above
    /// RELAXED during a Terrator boss spawn. A base of 7 with mod 1.5 gives ceil(10.5) = 11, halved
    /// to 5.
    /// </summary>
    private int GetSpawnMax(int lvl)
    {
        int ReturnSpawnMax = Consts.ENEMY.ENEMY_SPAWN_RATES.LEVEL_TOTAL_VAL[Globals.DataStoreGeneral.CurrWorldID][lvl];
        ReturnSpawnMax = Mathf.CeilToInt(ReturnSpawnMax * Consts.GAME_DIFFICULTY.ENEMY_SPAWN_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
        
        if (Globals.DataStoreGeneral.DifficultyLevel > Consts.GAME_DIFFICULTY.ID.RELAXED && Globals.DataStoreGeneral.IsTerratorLevel && Globals.LevelController.TerratorSpawner.SpawnType == Consts.TERRATOR.SPAWN_POINT.TYPE.BOSS)
        {
            ReturnSpawnMax /= 2;
        }
        return ReturnSpawnMax;
    }

    /// <summary>
    /// Returns a whole number of seconds between ceil(min * mod) and ceil(max * mod), inclusive.
    /// With min 60, max 90 and mod 0.8 that is 48 to 72.
    /// </summary>
    private int GetTerratorSpawnTime()
    {
        float mod = Consts.GAME_DIFFICULTY.TERRATOR_SPAWN_MOD[Globals.DataStoreGeneral.DifficultyLevel][terratorSpawnRateLevel];
        return Random.Range(Mathf.CeilToInt(Consts.TERRATOR.SPAWN_RATES.LEVEL_VAL_MIN[Globals.DataStoreGeneral.CurrWorldID][terratorSpawnRateLevel] * mod), Mathf.CeilToInt(Consts.TERRATOR.SPAWN_RATES.LEVEL_VAL_MAX[Globals.DataStoreGeneral.CurrWorldID][terratorSpawnRateLevel] * mod) + 1);
    }

    /// <summary>
    /// Scales the device's base damage by the difficulty's flamethrower mod.
    /// </summary>
    public float GetFlameThrowerDamage()
    {
        return Globals.DataStoreInventory.GetDeviceBaseDamageAmt(Consts.DEVICES.TYPE.ID.FLAMETHROWER) * Consts.GAME_DIFFICULTY.FLAME_THROWER_MOD[Globals.DataStoreGeneral.DifficultyLevel];
    }

    public void SetEnemyPulse(int e, bool enable)
    {
        _gameObjectsPoolEnemyAI[e].SetEnemyPulse(enable);
    }

    public void SetEnemyAnimSpeed(int e, float speed)
    {
        _gameObjectsPoolEnemyAI[e].SetEnemyAnimSpeed(speed);
    }

    public int GetEnemyAnimCurrFrame(int e)
    {
        return _gameObjectsPoolEnemyAI[e].GetEnemyAnimCurrFrame();
    }

    /// <summary>
    /// Stops ambient, fire, impact and both event sources for every slot. Death sounds are left
    /// playing.
    /// </summary>
    public void SoundStopAll()
    {
        for (int a = 0; a < _gameObjectsPoolEnemyAI.Count; a++)
        {
            if (_gameObjectsPoolEnemyAI[a].TheSoundAmbient != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundAmbient.Stop();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFire != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFire.Stop();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFireImpact != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFireImpact.Stop();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent0 != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent0.Stop();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent1 != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent1.Stop();
            }
        }
    }
    
    /// <summary>
    /// Starts one fade coroutine per slot, each running until that slot's sources are silent.
    /// </summary>
    public void SoundFadeAllDeath()
    {
        for (int a = 0; a < _gameObjectsPoolEnemyAI.Count; a++)
        {
            StartCoroutine(SoundFadeAllDeathFadeCO(a));
        }
    }
    
    /// <summary>
    /// Lowers only sources that are playing, using unscaledDeltaTime so the fade keeps going while
    /// the time scale is 0. The loop ends once ambient and both event volumes reach 0.
    /// </summary>
    private IEnumerator SoundFadeAllDeathFadeCO(int e)
    {
        while (_gameObjectsPoolEnemyAI[e].TheSoundAmbient.volume > 0 ||
               _gameObjectsPoolEnemyAI[e].TheSoundEvent0.volume > 0 ||
               _gameObjectsPoolEnemyAI[e].TheSoundEvent1.volume > 0)
        {
            if (_gameObjectsPoolEnemyAI[e].TheSoundAmbient != null && _gameObjectsPoolEnemyAI[e].TheSoundAmbient.isPlaying)
            {
                _gameObjectsPoolEnemyAI[e].TheSoundAmbient.volume -= Time.unscaledDeltaTime * Consts.SOUND.FADE_OUT_DEATH;
            }
            if (_gameObjectsPoolEnemyAI[e].TheSoundEvent0 != null && _gameObjectsPoolEnemyAI[e].TheSoundEvent0.isPlaying)
            {
                _gameObjectsPoolEnemyAI[e].TheSoundEvent0.volume -= Time.unscaledDeltaTime * Consts.SOUND.FADE_OUT_DEATH;
            }
            if (_gameObjectsPoolEnemyAI[e].TheSoundEvent1 != null && _gameObjectsPoolEnemyAI[e].TheSoundEvent1.isPlaying)
            {
                _gameObjectsPoolEnemyAI[e].TheSoundEvent1.volume -= Time.unscaledDeltaTime * Consts.SOUND.FADE_OUT_DEATH;
            }

            yield return null;
        }
    }
    
    /// <summary>
    /// Pauses only sources that are currently playing. UnPause below is called on every non-null
    /// source.
    /// </summary>
    public void SoundGamePause()
    {
        for (int a = 0; a < _gameObjectsPoolEnemyAI.Count; a++)
        {
            if (_gameObjectsPoolEnemyAI[a].TheSoundAmbient != null && _gameObjectsPoolEnemyAI[a].TheSoundAmbient.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundAmbient.Pause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFire != null && _gameObjectsPoolEnemyAI[a].TheSoundFire.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFire.Pause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFireImpact != null && _gameObjectsPoolEnemyAI[a].TheSoundFireImpact.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFireImpact.Pause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundDeath != null && _gameObjectsPoolEnemyAI[a].TheSoundDeath.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundDeath.Pause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent0 != null && _gameObjectsPoolEnemyAI[a].TheSoundEvent0.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent0.Pause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent1 != null && _gameObjectsPoolEnemyAI[a].TheSoundEvent1.isPlaying)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent1.Pause();
            }
        }
    }
    
    public void SoundGameUnPause()
    {
        for (int a = 0; a < _gameObjectsPoolEnemyAI.Count; a++)
        {
            if (_gameObjectsPoolEnemyAI[a].TheSoundAmbient != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundAmbient.UnPause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFire != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFire.UnPause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundFireImpact != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundFireImpact.UnPause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundDeath != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundDeath.UnPause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent0 != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent0.UnPause();
            }
            if (_gameObjectsPoolEnemyAI[a].TheSoundEvent1 != null)
            {
                _gameObjectsPoolEnemyAI[a].TheSoundEvent1.UnPause();
            }
        }
    }

    /// <summary>
    /// Returns the first inactive slot other than otherEnemy. When all slots but one are active, it
    /// may instead evict the first non-attacking enemy that is off screen by a margin of 2. An
    /// inactive slot is returned even if its death cooldown has not passed; -1 means no slot.
    /// </summary>
    public int RemoveEnemyOffScreen(int otherEnemy)
    {
        int newSlot = -1;
        for (int i = 0; i < _gameObjectsPoolEnemyAI.Count; i++)
        {
            if (i != otherEnemy)
            {
                if (!_gameObjectsPoolEnemyAI[i].EnemyIsActive)
                {
                    newSlot = i;
                    break;
                }
                else if (EnemiesActiveGet() == _gameObjectsPoolEnemyAI.Count - 1 && !_gameObjectsPoolEnemyAI[i].IsAttacking() && !Globals.Blocks.IsOnScreen(_gameObjectsPoolEnemyAI[i].TheBody.transform.position, 2.0f))
                {
                    RemoveEnemy(i);
                    newSlot = i;
                    break;
                }
            }
        }

        return newSlot;
    }

    public bool IsEnemyAttacking(int slotNo)
    {
        return _gameObjectsPoolEnemyAI[slotNo].IsAttacking();
    }

    public Vector2 GetEnemyPos(int slotNo)
    {
        return _gameObjectsPoolColliderGenObject[slotNo].transform.position;
    }

    /// <summary>
    /// Initialises the slot directly at pos, with no check of whether the slot is occupied or
    /// whether the cell is free.
    /// </summary>
    public void SpawnSpecificEnemy(int enemy, Vector2 pos, int slotNo, bool enemyAttackingRepawn, bool forceGrow)
    {
        _gameObjectsPoolEnemyAI[slotNo].EnemyInit(Globals.DataStoreEnemy.GetEnemyData(enemy), pos.x, pos.y, slotNo, forceGrow, enemyAttackingRepawn, false);
    }

    /// <summary>
    /// The first argument here is an enemy type id, not a pool slot as in the neighbouring methods.
    /// </summary>
    public float GetEnemyStateAnimSpeed(int e, int state)
    {
        return Globals.DataStoreEnemy.GetEnemyData(e).StateAnimSpeed[state];
    }

    public int GetEnemyType(int slotNo)
    {
        return _gameObjectsPoolEnemyAI[slotNo].GetEnemyType();
    }
}
