/*
 * Holds the current level's tile grid as one record per cell, covering block, item, fixture,
 * liquid, physics-block, puzzle-area, magnet, enemy-spawn, web and seen data, with 255 marking an
 * unset field. Init allocates and defaults the grid, the level loader fills it through the Set*
 * methods, and CreateMeshes then turns every cell's sprite slots into quads in a MeshFG mesh and
 * spawns item effects. While playing, MouseOverBlock picks a target cell, StartMine converts laser
 * hold time into crack stages, and Mine clears a cell, patches its neighbours' edge and corner
 * sprites, frees adjacent physics blocks and refreshes colliders. MakeBlockPhysical and
 * ChkPhysBlockDislodge hand multi-cell physics blocks to the physics block controller and blank
 * their cells. Revealing cells feeds the mini map through GetMiniMapColorIdx, RestorePuzzleArea
 * rebuilds a puzzle area from its load-time snapshot, and SaveData writes every cell back as one
 * row of bytes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static Utils;
using Time = UnityEngine.Time;
using System;
using Water2DTool;
using System.Linq;

/// <summary>
/// Unity component that Awake publishes as Globals.Blocks; Init must finish before any Set* call,
/// and CreateMeshes must finish before any mining, because _MeshFG is only created there.
/// </summary>
public class Blocks : MonoBehaviour
{
    /// <summary>
    /// Oxygen stations in the order SetFixtureOxygen registered them; the index p taken by
    /// GetOxygenLoc and IsOxygenStationEmpty is this registration order.
    /// </summary>
    private List<OxygenStationData> _TheFixtureOxygen = new List<OxygenStationData>();
    /// <summary>
    /// Teleporter cell positions in the order SetFixtureTeleporter added them; GetTeleporterLoc
    /// reads them by that index.
    /// </summary>
    private List<Vector2> _TheFixtureTeleporter = new List<Vector2>();
    /// <summary>
    /// Door position for each puzzle area, indexed by puzzle area group ID. Init adds one
    /// Vector2.zero per puzzle in the world so that SetFixtureDoor can assign by index; a puzzle
    /// whose door was never registered keeps (0,0).
    /// </summary>
    private List<Vector2> _ThePuzzleDoors = new List<Vector2>();
    /// <summary>
    /// Load-time snapshot of each puzzle area, one inner list per group. SetNewAreaGroup appends a
    /// group and SetOrig indexes by areaGroupID, so groups must be created in ID order before their
    /// cells are recorded; RestorePuzzleArea replays them.
    /// </summary>
    private List<List<_GridOrigData>> _TheGridOrig = new List<List<_GridOrigData>>();

    /// <summary>
    /// What RestorePuzzleArea needs to put one puzzle cell back: its position, block and
    /// physics-block identity, and its sprite slots.
    /// </summary>
    private class _GridOrigData
    {
        public int posX;
        public int posY;
        public int BlockID;
        public int PhysBlockType;
        public int PhysBlockID;

        /// <summary>
        /// SetOrig replaces this default array with the array the caller passes, so the snapshot
        /// holds that same array object.
        /// </summary>
        public int[] Sprites = new int[(int)BLOCK_SPRITES.ITEM + 1];
    }

    /// <summary>
    /// Pairs an oxygen station object with its cell position so both position lookups and the
    /// station's empty state can be read by registration index.
    /// </summary>
    private class OxygenStationData
    {
        public GameObject TheGO;
        public Vector2 ThePos;
    }

    private _GridData saveGrid;

    /// <summary>
    /// One grid cell. Int fields use 255 for "nothing here", except TartarusFireStreamID and
    /// ItemMiniMapIcon, which use -1, and EnemyProhibitingMining, which is a count.
    /// </summary>
    private class _GridData
    {
        public int BlockID;

        /// <summary>
        /// Crack progress driven by StartMine. It is set to -1 when a crack sprite set is first
        /// chosen and then incremented once per crack interval, so the first visible stage is 0.
        /// </summary>
        public int CrackStage;

        public int ItemType;
        public int ItemID;

        /// <summary>
        /// Whether the cell has been revealed; UpdateSeenBlocks only calls UpdateSeen on cells
        /// where this is still false, which keeps the seen-block statistic from counting a cell
        /// twice.
        /// </summary>
        public bool Seen;

        public bool Minable;

        public int PhysBlockType;
        public int PhysBlockID;

        /// <summary>
        /// Fixture type and ID; IsFixture compares FixtureType with FIXTURES.ID.NOT_ACTIVE, while
        /// IsEmpty compares it with 255.
        /// </summary>
        public int FixtureType;
        public int FixtureID;
        public int LiquidType;
        public GameObject FixtureGO;
        public GameObject ItemParticle;
        public GameObject ItemLight;

        /// <summary>
        /// Per-slot sprite data indexed by BLOCK_SPRITES, with 255 meaning the slot is not drawn.
        /// Edge and face slots hold a variant offset added to the atlas start. The CRACK slot holds
        /// the chosen crack sprite set, and the FACE slot of a physics block holds the index of
        /// this cell within its type's blocks array.
        /// </summary>
        public int[] Sprites = new int[(int)BLOCK_SPRITES.ITEM + 1];
        /// <summary>
        /// Handle returned by MeshFG.AddBlock for each slot; RemoveSprite, RemovePhysSprite and
        /// UpdateUV need it to address the same quad later.
        /// </summary>
        public int[] SpritesTriIdx = new int[(int)BLOCK_SPRITES.ITEM + 1];

        public GameObject WebGO;
        /// <summary>
        /// Box collider on the liquid's line, taken in SetLiquid; IsActuallyInLiquid tests points
        /// against its bounds and LiquidSplash makes waves through it.
        /// </summary>
        public BoxCollider2D LiquidCollider;

        /// <summary>
        /// Web type and object; SaveData always writes NOT_ACTIVE for the web type instead of this
        /// value.
        /// </summary>
        public int WebType;
        public int PhysBlockEmColorID;
        public int PuzzleAreaGroupID;
        public int StationaryEnemySlotNo;
        public int DoorPathDecalFaceID;
        public int DoorPathDecalRot;
        /// <summary>
        /// Count of enemies currently forbidding mining here, raised and lowered by
        /// SetProhibitMining; mining is allowed only when it is back to 0.
        /// </summary>
        public int EnemyProhibitingMining;
        /// <summary>
        /// Bitmask of magnet attract and repel directions, read through GetMagnetizedPath; 255
        /// means no magnetic path.
        /// </summary>
        public byte MagneticPath;
        /// <summary>
        /// ID of the moving physics block occupying this cell, or 255. SetMovingPhysBlock clears it
        /// only when the releasing block's ID matches.
        /// </summary>
        public int MovingPhysBlock;
        /// <summary>
        /// Five spawn template IDs written by SetType and saved in order as EnemiesSpawnID1 to
        /// EnemiesSpawnID5.
        /// </summary>
        public byte[] EnemiesSpawnTemplates = new byte[5];
        public byte EnemiesSpawnMultiplier;
        /// <summary>
        /// Debug marker object; besides moving physics blocks, SetType also stores the enemy spawn
        /// area and spawn jail markers here.
        /// </summary>
        public GameObject DebugMovingPhysBlockGO;
        public int TartarusFireStreamID;
        public int OverlayBlockID;
        public int ItemMiniMapIcon;
        public byte EnemiesSpawnJail;
        /// <summary>
        /// Jaxer flag byte, or 255 for none. Bits 7, 6 and 5 choose the role in SetType, and the
        /// remaining low bits are passed on as data.
        /// </summary>
        public byte JaxerData;
    }

    /// <summary>
    /// Slot indices into Sprites and SpritesTriIdx. CreateBlock, Mine and RestorePuzzleArea loop
    /// over slots 0 to NUM_SPRITES - 1, so the order here is also drawing and removal order, and
    /// SaveData maps each slot to its own column.
    /// </summary>
    private static class BLOCK_SPRITES
    {
        public const int FACE = 0;
        public const int EDGE_TOP = 1;
        public const int EDGE_BTM = 2;
        public const int EDGE_SIDE_L = 3;
        public const int EDGE_SIDE_R = 4;

        public const int EDGE_CRN_TOP_OUT_L = 5;
        public const int EDGE_CRN_TOP_OUT_R = 6;
        public const int EDGE_CRN_TOP_IN_L = 7;
        public const int EDGE_CRN_TOP_IN_R = 8;

        public const int EDGE_CRN_BTM_OUT_L = 9;
        public const int EDGE_CRN_BTM_OUT_R = 10;
        public const int EDGE_CRN_BTM_IN_L = 11;
        public const int EDGE_CRN_BTM_IN_R = 12;

        public const int EDGE_CRN_DIAG_L = 13;
        public const int EDGE_CRN_DIAG_R = 14;

        public const int CRACK = 15;

        public const int ITEM = 16;
    }

    /// <summary>
    /// Flag passed to MeshFG.AddBlock. CreateMeshes uses 0 (DONT_SET) because it rebuilds the whole
    /// mesh afterwards, edits use SET and are flushed by UpdateMeshDirty, and the first crack
    /// overlay uses UPD_IMMEDIATELY.
    /// </summary>
    public static class DIRTY
    {
        public const int DONT_SET = 0;
        public const int SET = 1;
        public const int UPD_IMMEDIATELY = 2;
    }

    /// <summary>
    /// Indexed [x, y] with y increasing upward: falling scans toward lower y and the ground test in
    /// HasLineOfSightWithGround looks at y - 1.
    /// </summary>
    private _GridData[,] _TheGrid = null;

    private int _WorldID;
    private int _LevelWidth;
    private int _LevelHeight;

    /// <summary>
    /// Cell on which mining stays refused until StopMine resets it; (-2, -2) matches no cell and no
    /// cursor, because an unset cursor X is -1.
    /// </summary>
    private Vector2 NoMineUntilMouseUp = new Vector2(-2, -2);

    private const int SPRITE_MINIG_CURSOR = 100;
    private const int SPRITE_MINIG_CURSOR_NUM = 6;

    public const int NUM_SPRITES = (int)BLOCK_SPRITES.ITEM + 1;
    /// <summary>
    /// Half a block. Edge and corner quads are shifted by this much so that they sit on the
    /// boundary shared with the neighbouring cell.
    /// </summary>
    private const float EDGE_OFFSET = (1 / 2f);

    /// <summary>
    /// Time.time at which the current crack interval began; 0 means the laser is not mining, which
    /// IsBlockBeingMined and StartMine both test.
    /// </summary>
    private float _startMineTime = 0;
    /// <summary>
    /// Tracks whether mining particles and sound are running, so MiningEffects(false) stops them
    /// once rather than on every call.
    /// </summary>
    bool miningEffectsRunning = false;

    private MeshFG _MeshFG;

    int _LiquidColorIdx;
    int _PuzzleAreaColorIdx;
    int _BlockMinableColorIdx;
    int _BlockUnminableColorIdx;
    bool prevMinableCursor;
    int _FixtureDoorOepnColorIdx;
    /// <summary>
    /// Mini map colour index for each [fixture type, variant], registered in Init in the same shape
    /// as Consts.MINI_MAP_COLORS.FIXTURES.
    /// </summary>
    int[,] _FixtureColorIdx;

    /// <summary>
    /// Cell the mining cursor targets; X of -1 means no target, which HideCursorBlock and StartMine
    /// both check.
    /// </summary>
    IntVector2 currCursorBlock = new IntVector2(-1, -1);
    IntVector2 currPosBlock = new IntVector2(-1, -1);

    /// <summary>
    /// Shared result buffer for Physics2D.OverlapAreaNonAlloc. UpdateColliders doubles its size
    /// whenever a query fills it, so it only ever grows.
    /// </summary>
    Collider2D[] _collidersHit = new Collider2D[50];

    /// <summary>
    /// Spike prefab loaded by Init only in the AURA world; the gravity end branch of SetType reads
    /// its BoxCollider2D, so it must have been loaded by then.
    /// </summary>
    private GameObject jaxerSpikeColliderGO;

    public bool DEVCONSOLE_DEBUG_PHYS_BLOCKS;

    /// <summary>
    /// Depth layer passed to MeshFG for each quad; GetMeshZ maps a sprite slot to one of these, and
    /// Z_LEVELS is the number of layers.
    /// </summary>
    public static class SPRITE_Z_TYPE
    {
        public const int FACE = 0;
        public const int EDGE_LR = 1; //LEFT/RIGHT
        public const int EDGE_TB = 2; //TOP/BOTTOM
        public const int CORNER = 3;
        public const int ITEM = 4;
        public const int OVERLAY = 5;

        public const int Z_LEVELS = 6;
    }

    /// <summary>
    /// Coroutine that allocates and defaults the grid, registers mini map colours, builds nine
    /// explosion animators and, in AURA only, loads the spike prefab. It yields only when more than
    /// one 60fps frame has passed since LevelController.lastLoadYieldTime, a stamp shared with
    /// other loaders, and restamps it after each yield so loading spreads across frames.
    /// </summary>
    public IEnumerator Init(int wordlID, int levelWidth, int levelHeight)
    {
        _WorldID = wordlID;
        _LevelWidth = levelWidth;
        _LevelHeight = levelHeight;

        _TheGrid = new _GridData[_LevelWidth, _LevelHeight];

        int yieldRec = 0;

        // One placeholder door per puzzle, so that SetFixtureDoor can write by group ID without
        // growing the list.
        for (int a = 0; a < Globals.GUIController.NumPuzzlesInWorld(); a++)
        {
            _ThePuzzleDoors.Add(Vector2.zero);
        }

        for (int x = 0; x < _LevelWidth; ++x)
        {
            // Counts cells per column and checks the frame budget only after more than 1000. With
            // a height of 200 the count reaches 1200 at the sixth column, so the time is checked
            // every sixth column.
            yieldRec += _LevelHeight;

            if (yieldRec > 1000)
            {
                yieldRec = 0;
                if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.FRAMERATE.PER_FRAME_60FPS)
                {
                    yield return null;
                    Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
                }
            }

            for (int y = 0; y < _LevelHeight; ++y)
            {
                int val = 255;
                if (x == 86 && y == 41)
                {
                    val = 0;
                }

                // Every field starts unset: 255 for IDs, -1 for the fire stream and mini map icon,
                // 0 prohibiting enemies, and Seen false by default. Loader calls then overwrite
                // only what each cell has.
                _TheGrid[x, y] = new _GridData
                {
                    BlockID = 255,
                    CrackStage = 255,
                    ItemType = 255,
                    ItemID = 255,
                    Minable = true,
                    PhysBlockType = 255,
                    PhysBlockID = 255,
                    FixtureType = 255,
                    FixtureID = 255,
                    LiquidType = 255,
                    WebType = 255,
                    PhysBlockEmColorID = 255,
                    PuzzleAreaGroupID = 255,
                    StationaryEnemySlotNo = 255,
                    DoorPathDecalFaceID = 255,
                    DoorPathDecalRot = 255,
                    MagneticPath = 255,
                    MovingPhysBlock = 255,
                    EnemyProhibitingMining = 0,
                    TartarusFireStreamID = -1,
                    OverlayBlockID = val,
                    ItemMiniMapIcon = -1
                };

                // Marks all slots as not drawn, so IsSpriteVisible skips them until SetSprites or
                // AddSprite fills them.
                for (int a = 0; a < NUM_SPRITES; a++)
                {
                    _TheGrid[x, y].Sprites[a] = 255;
                }
            }
        }

        //Create some of our mini map colors.
        Globals.GUI_Hud.MiniMap.CreateSprite(); //The mini map sprite needs creating at this point.

        // Budget check after the mini map sprite is created, before the colour registrations
        // below.
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.FRAMERATE.PER_FRAME_60FPS)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        
        // Colour indices are handed out by AddColorBlock in call order. The block and liquid
        // colours come from per-world tables indexed by CurrWorldID, while the puzzle area colour
        // is shared by all worlds.
        _BlockMinableColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.BLOCKS_MINABLE[Globals.DataStoreGeneral.CurrWorldID]);
        _BlockUnminableColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.BLOCKS_UNMINABLE[Globals.DataStoreGeneral.CurrWorldID]);
        _LiquidColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.LIQUID[Globals.DataStoreGeneral.CurrWorldID]);
        _PuzzleAreaColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.PUZZLE_AREA);

        _FixtureColorIdx = new int[Consts.MINI_MAP_COLORS.FIXTURES.GetLength(0), Consts.MINI_MAP_COLORS.FIXTURES.GetLength(1)];

        // Registers every fixture colour variant and keeps its index in the same [type, variant]
        // position for GetMiniMapColorIdx.
        for (int x = 0; x < Consts.MINI_MAP_COLORS.FIXTURES.GetLength(0); x++)
        {
            for (int y = 0; y < Consts.MINI_MAP_COLORS.FIXTURES.GetLength(1); y++)
            {
                _FixtureColorIdx[x, y] = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.FIXTURES[x, y]);
            }
        }

        // Starts loading the animation prefab asynchronously; the budget check below may give it a
        // frame before .asset is read in the loop.
        ResourceRequest resRequest = Resources.LoadAsync("Prefabs/SpriteAnimation");

        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.FRAMERATE.PER_FRAME_60FPS)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        
        // Nine explosion animators: index 0 for the targeted block, 1 to 4 for the neighbours
        // mined by the mining boost in StartMine, and 5 + num for MineCrackedBlock, so num must be
        // 0 to 3.
        _MineAnim = new SpriteAnimator[9];

        for (int i = 0; i < _MineAnim.Length; ++i)
        {
            _MineAnim[i] = Instantiate(resRequest.asset as GameObject).GetComponent<SpriteAnimator>();
            _MineAnim[i].name = $"SpriteAnimationMineExplosion_{i}";
            _MineAnim[i].transform.parent = Globals.LevelController.transform;

            _MineAnim[i].AnimationSet(1, 0, 1, 0.035f, 0.4f, 
                                      false, false, true, 
                                      1, 
                                      false, 1, 1, 0f);

            // Each animator's three lights take range and intensity from the mining constants; the
            // middle light only has its intensity set.
            _MineAnim[i].AnimIndLights[0].range = Consts.PLAYER.MINING.EXPLOSION_LIGHT1_RANGE;
            _MineAnim[i].AnimIndLights[0].intensity = Consts.PLAYER.MINING.EXPLOSION_LIGHT1_INT;
            
            _MineAnim[i].AnimIndLights[1].intensity = Consts.PLAYER.MINING.EXPLOSION_LIGHT2_INT;

            _MineAnim[i].AnimIndLights[2].range = Consts.PLAYER.MINING.EXPLOSION_LIGHT3_RANGE;
            _MineAnim[i].AnimIndLights[2].intensity = Consts.PLAYER.MINING.EXPLOSION_LIGHT3_INT;
        }

        Globals.LevelController.MiningCursor.SetColorOthers(Consts.WORLD_COLORS.MINING_ACTIVE_EXP[Globals.DataStoreGeneral.CurrWorldID]);

        //Create the jaxer spike colliders
        if (Globals.DataStoreGeneral.CurrWorldID == Consts.LEVELS.WORLD_ID_ENUM.AURA)
        {
            // Only AURA levels use the spike prefab. Waiting on the request guarantees the asset
            // is loaded before SetType can instantiate spikes.
            resRequest = Resources.LoadAsync("Prefabs/JaxerSpike");
            yield return resRequest;
            jaxerSpikeColliderGO = resRequest.asset as GameObject;
        }
    }

    /// <summary>
    /// Claims or releases a cell for a moving physics block. Add always overwrites the ID. Release
    /// clears only when the stored ID equals physID, so a block leaving a cell another block has
    /// already claimed does not wipe that claim. When a block enters a cell and CurrGameID is 1, a
    /// Tartarus fire stream in the cell below is stopped.
    /// </summary>
    public void SetMovingPhysBlock(int x, int y, int physID, bool add)
    {
        if (DEVCONSOLE_DEBUG_PHYS_BLOCKS)
        {
            if (add)
            {
                if (_TheGrid[x, y].DebugMovingPhysBlockGO == null)
                {
                    _TheGrid[x, y].DebugMovingPhysBlockGO = Instantiate(Resources.Load("Prefabs/DebugMovingPhysBlock") as GameObject, Globals.LevelController.transform);
                    _TheGrid[x, y].DebugMovingPhysBlockGO.transform.position = new Vector3(x + (1 / 2f), y + (1 / 2f), 0);
                    _TheGrid[x, y].DebugMovingPhysBlockGO.name = $"MovingPhysBlock_{x}_{y}";
                }
            }
            else
            {
                // The debug marker is destroyed only when the releasing block still owns the cell,
                // which mirrors the ownership check on the ID below.
                if (_TheGrid[x, y].MovingPhysBlock == physID)
                {
                    Destroy(_TheGrid[x, y].DebugMovingPhysBlockGO);
                    _TheGrid[x, y].DebugMovingPhysBlockGO = null;
                }
            }
        }

        if (add)
        {
            _TheGrid[x, y].MovingPhysBlock = physID;
        }
        else
        {
            if (_TheGrid[x, y].MovingPhysBlock == physID)
            {
                _TheGrid[x, y].MovingPhysBlock = 255;
            }
        }

        if (Globals.DataStoreGeneral.CurrGameID == 1)
        {
            if (add)
            {
                if (_TheGrid[x, y - 1].TartarusFireStreamID != -1)
                {
                    Globals.EnemyController.StopTartarusFireStream(_TheGrid[x, y - 1].TartarusFireStreamID);
                }
            }
        }
    }

    /// <summary>
    /// Tests one bit counted from the least significant. For val 0xA0 (10100000), bits 7 and 5 are
    /// set and bit 6 is not.
    /// </summary>
    private bool IsBitSet(byte val, int bit)
    {
        return (val & (1 << bit)) != 0;
    }

    /// <summary>
    /// Loader entry that writes a cell's block, physics-block and enemy spawn data. It also creates
    /// Jaxer spawners, end points and spikes from jaxerData, places debug markers when enabled, and
    /// raises the enemy controller's maximum spawn multiplier.
    /// </summary>
    public void SetType(int x, int y, int type, int physType, int physID, int physBlockEmColor, byte enemiesSpawnID1, byte enemiesSpawnID2, byte enemiesSpawnID3, byte enemiesSpawnID4, byte enemiesSpawnID5, byte enemiesSpawnMultiplier, byte enemiesSpawnJail, byte jaxerData)
    {
        _TheGrid[x, y].BlockID = type;
        _TheGrid[x, y].PhysBlockType = physType;
        _TheGrid[x, y].PhysBlockID = physID;
        _TheGrid[x, y].PhysBlockEmColorID = physBlockEmColor;
        _TheGrid[x, y].EnemiesSpawnTemplates[0] = enemiesSpawnID1;
        _TheGrid[x, y].EnemiesSpawnTemplates[1] = enemiesSpawnID2;
        _TheGrid[x, y].EnemiesSpawnTemplates[2] = enemiesSpawnID3;
        _TheGrid[x, y].EnemiesSpawnTemplates[3] = enemiesSpawnID4;
        _TheGrid[x, y].EnemiesSpawnTemplates[4] = enemiesSpawnID5;
        _TheGrid[x, y].EnemiesSpawnMultiplier = enemiesSpawnMultiplier;
        _TheGrid[x, y].EnemiesSpawnJail = enemiesSpawnJail;
        _TheGrid[x, y].JaxerData = jaxerData;

        //Jaxers
        if (jaxerData != 255)
        {
            //Jaxer Spawner
            if (IsBitSet(jaxerData, 7))
            {
                GameObject spawnerGO = Instantiate(Resources.Load("Prefabs/JaxerSpawner") as GameObject, new Vector2(x, y), Quaternion.identity, Globals.LevelController.JaxerSpawners.transform);

                //Then call for the jaxer controller to handle it.
                byte tempJaxerData = jaxerData;
                // Clears bits 7, 6 and 5, so only the low five bits reach the Jaxer controller.
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 7));
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 6));
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 5));

                Globals.LevelController.JaxerSpawners.GetComponent<JaxerController>().AddGO(spawnerGO, tempJaxerData, new Vector2(x, y));
            }

            //Jaxer Grav End Point
            if (!IsBitSet(jaxerData, 5) && IsBitSet(jaxerData, 6))
            {
                byte tempJaxerData = jaxerData;
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 7));
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 6));
                tempJaxerData = (byte)(tempJaxerData & ~(1 << 5));
                Globals.LevelController.JaxerSpawners.GetComponent<JaxerController>().AddEndPos(tempJaxerData, new Vector2(x, y));
            }

            //Jaxer End Point
            if ((IsBitSet(jaxerData, 5) && !IsBitSet(jaxerData, 6)) || (IsBitSet(jaxerData, 5) && IsBitSet(jaxerData, 6)))
            {
                float offsetY;
                //Jaxer Normal End
                if (IsBitSet(jaxerData, 5) && !IsBitSet(jaxerData, 6))
                {
                    // A normal end spawns the spike one block above the cell's base. A gravity end
                    // spawns it lower by the spike collider's height, and both are centred
                    // horizontally on x + 0.5.
                    offsetY = 1;
                }
                //Jaxer Grav End
                else
                {
                    offsetY = -jaxerSpikeColliderGO.GetComponent<BoxCollider2D>().size.y;
                }

                Instantiate(jaxerSpikeColliderGO, new Vector2(x + (1 / 2f), y + offsetY), Quaternion.identity, Globals.LevelController.JaxerSpikes.transform);
            }
        }

        // Debug markers for spawn areas and jails reuse the DebugMovingPhysBlockGO field, so with
        // both flags on, a jail marker replaces the area marker's reference.
        if (Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_AREAS)
        {
            if (enemiesSpawnID2 != 255)
            {
                _TheGrid[x, y].DebugMovingPhysBlockGO = Instantiate(Resources.Load("Prefabs/DebugEnemySpawnArea") as GameObject, Globals.LevelController.transform);
                _TheGrid[x, y].DebugMovingPhysBlockGO.transform.position = new Vector3(x + (1 / 2f), y + (1 / 2f), 0);
                _TheGrid[x, y].DebugMovingPhysBlockGO.name = "EnemySpawnArea_" + x + "_" + y;
            }
        }

        if (Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_JAILS)
        {
            if (enemiesSpawnJail != 255)
            {
                _TheGrid[x, y].DebugMovingPhysBlockGO = Instantiate(Resources.Load("Prefabs/DebugEnemySpawnJail") as GameObject, Globals.LevelController.transform);
                _TheGrid[x, y].DebugMovingPhysBlockGO.transform.position = new Vector3(x + (1 / 2f), y + (1 / 2f), 0);
                _TheGrid[x, y].DebugMovingPhysBlockGO.name = "EnemySpawnJail_" + x + "_" + y;
            }
        }

        // Keeps a running maximum across all cells and ignores the 255 "unset" value.
        if (enemiesSpawnMultiplier != 255)
        {
            if (enemiesSpawnMultiplier > Globals.EnemyController.maxEnemySpawnMultipler)
            {
                Globals.EnemyController.maxEnemySpawnMultipler = enemiesSpawnMultiplier;
            }
        }
    }

    /// <summary>
    /// Appends the next area group; its index is the previous count, so callers must add groups in
    /// ID order.
    /// </summary>
    public void SetNewAreaGroup()
    {
        _TheGridOrig.Add(new List<_GridOrigData>());
    }

    /// <summary>
    /// Tags a cell with its puzzle area and, except for the AURA grouped ID, stores a restore
    /// snapshot in that group. PhysBlockEmColorID is read here, so SetType must already have run
    /// for the cell for its physics block to be registered with the group. A cell already seen that
    /// is not a fixture is recoloured as puzzle area at once.
    /// </summary>
    public void SetOrig(int x, int y, int type, int physType, int physID, int areaGroupID, int[] sprites)
    {
        _TheGrid[x, y].PuzzleAreaGroupID = areaGroupID;

        if (areaGroupID == Consts.PUZZLE.AURA_AREAS_GROUPED_ID)
        {
            return;
        }

        _TheGridOrig[areaGroupID].Add(new _GridOrigData
        {
            posX = x,
            posY = y,
            BlockID = type,
            PhysBlockType = physType,
            PhysBlockID = physID,
            Sprites = sprites
        });

        if (_TheGrid[x, y].PhysBlockEmColorID != 255)
        {
            Globals.PhysBlockController.AddGroupItem(areaGroupID, new Vector2(x, y), _TheGrid[x, y].PhysBlockEmColorID);
        }

        if (_TheGrid[x, y].Seen && !IsFixture(x, y))
        {
            Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, _PuzzleAreaColorIdx, Consts.MINI_MAP_VALUES.NO_APPLY);
        }
    }

    public void SetMagPath(int x, int y, byte magPath)
    {
        _TheGrid[x, y].MagneticPath = magPath;
    }

    /// <summary>
    /// Copies as many slots as the caller gives; a shorter array leaves the remaining slots as they
    /// were, and more than NUM_SPRITES entries would index past the cell's array.
    /// </summary>
    public void SetSprites(int x, int y, int[] sprites)
    {
        for (int a = 0; a < sprites.Length; a++)
        {
            _TheGrid[x, y].Sprites[a] = sprites[a];
        }
    }

    public void SetCrackStage(int x, int y, int crackStage)
    {
        _TheGrid[x, y].CrackStage = crackStage;
    }

    public void SetItem(int x, int y, int type, int itemID)
    {
        _TheGrid[x, y].ItemType = type;
        _TheGrid[x, y].ItemID = itemID;
    }

    /// <summary>
    /// Stores a fixture on a cell. If the cell was already seen, as when loading a saved game, it
    /// tells the fixture, colours the mini map when the fixture type is shown there, and activates
    /// the portal or puzzle icon; unseen portals and doors get their icons deactivated instead.
    /// </summary>
    public void SetFixture(int x, int y, int type, int id, GameObject go)
    {
        _TheGrid[x, y].FixtureType = type;
        _TheGrid[x, y].FixtureID = id;
        _TheGrid[x, y].FixtureGO = go;

        if (_TheGrid[x, y].Seen)
        {
            _TheGrid[x, y].FixtureGO.GetComponent<FixtureController>().FixtureSetSeenLoad();

            if (Consts.FIXTURE_SPRITES.ON_MINIMAP[type])
            {
                Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, GetMiniMapColorIdx(x, y), Consts.MINI_MAP_VALUES.NO_APPLY);
            }
        }

        if (type == Consts.FIXTURES.ID.PORTAL)
        {
            if (_TheGrid[x, y].Seen)
            {
                Globals.GUI_Hud.MiniMap.ActivatePortalIcon(id, x, y);
            }
            else
            {
                Globals.GUI_Hud.MiniMap.DeActivatePortalIcon(id);
            }
        }

        if(type == Consts.FIXTURES.ID.DOOR)
        {
            if(IsPuzzleArea(x, y))
            {
                // Only doors whose fixture ID is below the world's puzzle count get a puzzle icon,
                // and the icon is keyed by the cell's area group ID.
                if (_TheGrid[x, y].FixtureID < Globals.GUIController.NumPuzzlesInWorld())
                {
                    if (_TheGrid[x, y].Seen)
                    {
                        Globals.GUI_Hud.MiniMap.ActivatePuzzleIcon(GetPuzzleAreaGroupID(x, y), x, y);
                    }
                    else
                    {
                        Globals.GUI_Hud.MiniMap.DeActivatePuzzleIcon(GetPuzzleAreaGroupID(x, y));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers an oxygen station and increments the helper icon total for oxygen, so registration
    /// order fixes the index used by GetOxygenLoc.
    /// </summary>
    public void SetFixtureOxygen(GameObject go, Vector2 pos)
    {
        _TheFixtureOxygen.Add(new OxygenStationData()
        {
            TheGO = go,
            ThePos = pos
        });

        Globals.PlayerController.helperIconTotalItems[(int)Consts.HELPICONS.ID.OXYGEN]++;
    }

    public void SetFixtureTeleporter(Vector2 pos)
    {
        _TheFixtureTeleporter.Add(pos);
        Globals.PlayerController.helperIconTotalItems[(int)Consts.HELPICONS.ID.TELEPORTER]++;
    }


    /// <summary>
    /// liquidGO must carry a Liquid component whose LiquidLine has a BoxCollider2D; that collider
    /// is what IsActuallyInLiquid and LiquidSplash use later.
    /// </summary>
    public void SetLiquid(int x, int y, int type, GameObject liquidGO)
    {
        _TheGrid[x, y].LiquidType = type;
        _TheGrid[x, y].LiquidCollider = liquidGO.GetComponent<Liquid>().LiquidLine.GetComponent<BoxCollider2D>();

        if (_TheGrid[x, y].Seen)
        {
            Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, _LiquidColorIdx, Consts.MINI_MAP_VALUES.NO_APPLY);
        }
    }

    /// <summary>
    /// Lights on cells already seen are switched on at once; unseen lights are faded on by
    /// UpdateSeen when the cell is revealed.
    /// </summary>
    public void SetFixtureLight(int x, int y, FixtureLights light)
    {
        if (_TheGrid[x, y].Seen)
        {
            light.TurnOnLight();
        }
    }

    public void SetWebType(int x, int y, int type, GameObject go)
    {
        _TheGrid[x, y].WebType = type;
        _TheGrid[x, y].WebGO = go;
    }

    /// <summary>
    /// A door inside a puzzle area becomes that area's door position and increments the helper icon
    /// total. SetOrig must already have tagged the cell, since the group ID is the list index.
    /// </summary>
    public void SetFixtureDoor(int x, int y)
    {
        if (IsPuzzleArea(x, y))
        {
            _ThePuzzleDoors[_TheGrid[x, y].PuzzleAreaGroupID] = new Vector2(x, y);

            Globals.PlayerController.helperIconTotalItems[(int)Consts.HELPICONS.ID.PUZZLE_AREAS]++;
        }
    }

    public void SetDoorPathDecal(int x, int y, int faceID, int rot)
    {
        _TheGrid[x, y].DoorPathDecalFaceID = faceID;
        _TheGrid[x, y].DoorPathDecalRot = rot;
    }

    /// <summary>
    /// Loading-time reveal. Unlike UpdateSeen it does not count statistics or notify fixtures, and
    /// passing miniMapApply false lets the caller batch mini map updates before UpdateSeenApply.
    /// </summary>
    public void SetSeen(int x, int y, bool seen, bool miniMapApply)
    {
        _TheGrid[x, y].Seen = seen;

        if (seen)
        {
            Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, GetMiniMapColorIdx(x, y), miniMapApply);

            ItemSetSeen(x, y);
        }
    }

    public void SetTartarusFireStream(int x, int y, int id)
    {
        _TheGrid[x, y].TartarusFireStreamID = id;
    }

    /// <summary>
    /// Toggles a debug marker regardless of DEVCONSOLE_DEBUG_PHYS_BLOCKS; removal destroys whatever
    /// object the field holds.
    /// </summary>
    public void SetDebugBlock(int x, int y, bool set)
    {
        if (set)
        {
            if (_TheGrid[x, y].DebugMovingPhysBlockGO == null)
            {
                _TheGrid[x, y].DebugMovingPhysBlockGO = Instantiate(Resources.Load("Prefabs/DebugMovingPhysBlock") as GameObject, Globals.LevelController.transform);
                _TheGrid[x, y].DebugMovingPhysBlockGO.transform.position = new Vector3(x + (1 / 2f), y + (1 / 2f), 0);
                _TheGrid[x, y].DebugMovingPhysBlockGO.name = $"MovingPhysBlock_{x}_{y}";
            }
        }
        else
        {
            Destroy(_TheGrid[x, y].DebugMovingPhysBlockGO);
            _TheGrid[x, y].DebugMovingPhysBlockGO = null;
        }

    }

    /// <summary>
    /// Counts enemies that forbid mining on a cell and records a stationary enemy's slot. Two
    /// prohibiting enemies raise the count to 2, and after one leaves it is 1 and mining stays
    /// blocked. On clear, the slot is reset only if it still belongs to slotNo.
    /// </summary>
    public void SetProhibitMining(int x, int y, bool set, bool stationary, int slotNo, bool prohibitMining)
    {
        if (set)
        {
            if (prohibitMining)
            {
                _TheGrid[x, y].EnemyProhibitingMining++;
            }

            if (stationary)
            {
                _TheGrid[x, y].StationaryEnemySlotNo = slotNo;
            }
        }
        else
        {
            if ( prohibitMining)
            {
                _TheGrid[x, y].EnemyProhibitingMining--;
            }
            if (_TheGrid[x, y].StationaryEnemySlotNo == slotNo)
            {
                _TheGrid[x, y].StationaryEnemySlotNo = 255;
            }
        }

    }

    public bool IsAuraCentralArea(int x, int y)
    {
        return _TheGrid[x, y].PuzzleAreaGroupID == Consts.PUZZLE.AURA_AREAS_GROUPED_ID;
    }

    /// <summary>
    /// The AURA grouped ID is turned into -1; a cell outside any area returns its 255 unchanged.
    /// </summary>
    public int GetPuzzleAreaGroupID(int x, int y)
    {
        int area = _TheGrid[x, y].PuzzleAreaGroupID;

        if (area == Consts.PUZZLE.AURA_AREAS_GROUPED_ID)
        {
            area = -1;
        }

        return area;
    }

    public int GetPhysBlockEmColor(int x, int y)
    {
        return _TheGrid[x, y].PhysBlockEmColorID;
    }

    /// <summary>
    /// Dark grey blocks report NOT_APPLICABLE whatever the cell's magnet bits are; every other
    /// colour returns the cell's raw mask, including 255 when there is none.
    /// </summary>
    public byte GetMagnetizedPath(int x, int y, int blockColorID)
    {
        byte val = Consts.PHYS_BLOCKS.MAG_PATH.NOT_APPLICABLE;

        //Dark grey don't have magnetic bits.
        if (blockColorID != Consts.PHYS_BLOCKS.TYPE.DARK_GREY)
        {
            val = _TheGrid[x, y].MagneticPath;
        }

        return val;
    }

    /// <summary>
    /// For physics blocks BlockID holds the block colour; any other cell returns NOT_A_BLOCK.
    /// </summary>
    public int GetPhysBlockColor(int x, int y)
    {
        int blockColor = Consts.PHYS_BLOCKS.TYPE.NOT_A_BLOCK;

        if (IsPhysBlock(x, y))
        {
            blockColor = _TheGrid[x, y].BlockID;
        }

        return blockColor;
    }

    public void LiquidSplash(int x, int y, Vector2 splashPos)
    {
        _TheGrid[x, y].LiquidCollider.GetComponent<Water2D_Simulation>().GenerateWavesFromPos(splashPos, 1, -7);
    }
    
    /// <summary>
    /// pos defaults to 1, the second of the five template bytes; valid positions are 0 to 4.
    /// </summary>
    public byte GetEnemiesSpawnTemplate(int x, int y, int pos = 1)
    {
        return _TheGrid[x, y].EnemiesSpawnTemplates[pos];
    }

    /// <summary>
    /// An unset multiplier (255) is reported as 1.
    /// </summary>
    public byte GetEnemiesSpawnMultipler(int x, int y)
    {
        byte val;

        if(_TheGrid[x, y].EnemiesSpawnMultiplier == 255)
        {
            val = 1;
        }
        else
        {
            val = _TheGrid[x, y].EnemiesSpawnMultiplier;
        }

        return val;
    }

    /// <summary>
    /// Only toggles an existing item particle; cells without one are left alone.
    /// </summary>
    public void SetParticleStatus(IntVector2 pos, bool status)
    {
        if (_TheGrid[pos.X, pos.Y].ItemParticle)
        {
            _TheGrid[pos.X, pos.Y].ItemParticle.SetActive(status);
        }
    }

    /// <summary>
    /// Flags the rectangle from (x, y) to (x + width - 1, y + height - 1); the caller must keep it
    /// inside the grid.
    /// </summary>
    public void NotMinable(int x, int y, int width, int height)
    {
        for (int i = x; i < x + width; ++i)
        {
            for (int j = y; j < y + height; ++j)
            {
                _TheGrid[i, j].Minable = false;
            }
        }
    }

    /// <summary>
    /// Publishes this component as the global instance that every other system uses to reach the
    /// grid.
    /// </summary>
    public void Awake()
    {
        Globals.Blocks = this;
    }

    /// <summary>
    /// Effect prefabs loaded by CreateMeshes and instantiated by CreateBlock for each item sprite
    /// type.
    /// </summary>
    private GameObject particleMinerals;
    private GameObject particleGems;
    private GameObject particleGases;
    private GameObject itemLight;

    private SpriteAnimator[] _MineAnim;

    /// <summary>
    /// Coroutine that builds the foreground mesh. It creates MeshFG, loads the four effect prefabs
    /// one after another, creates every cell with dirty flag 0 and baseCreate true, then rebuilds
    /// the whole mesh once and adds borders. The grid must be fully loaded before this runs,
    /// because CreateBlock reads every field.
    /// </summary>
    public IEnumerator CreateMeshes(GameObject meshContainer)
    {
        _MeshFG = new MeshFG();

        yield return StartCoroutine(_MeshFG.MeshFG_Init(_WorldID, _LevelWidth, _LevelHeight, meshContainer));

        ResourceRequest resRequest = Resources.LoadAsync("Prefabs/Particles/Particle_Minerals");
        yield return resRequest;
        particleMinerals = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/Particles/Particle_Gems");
        yield return resRequest;
        particleGems = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/Particles/Particle_Gases");
        yield return resRequest;
        particleGases = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/ItemLights/ItemLight_H");
        yield return resRequest;
        itemLight = resRequest.asset as GameObject;

        int xForLimit = _TheGrid.GetLength(0);
        int yForLimit = _TheGrid.GetLength(1);

        for (int y = 0; y < yForLimit; y++)
        {
            // The frame budget is checked on even rows only, before the row is built.
            if (y % 2 == 0)
            {
                if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > Consts.FRAMERATE.PER_FRAME_60FPS)
                {
                    yield return null;
                    Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
                }
            }

            for (int x = 0; x < xForLimit; x++)
            {
                CreateBlock(x, y, 0, true);
            }
        }
        
        // One full rebuild replaces the per-quad updates that dirty flag 0 suppressed.
        yield return StartCoroutine(_MeshFG.UpdateMeshAll());
        _MeshFG.CreateBorders();
    }

    /// <summary>
    /// Applies mini map changes queued by calls made without the apply flag.
    /// </summary>
    public void UpdateSeenApply()
    {
        Globals.GUI_Hud.MiniMap.ApplySprite();
    }

    /// <summary>
    /// Reveals around every cell that is not an unminable static block by reusing UpdateSeenBlocks,
    /// so each such cell triggers its own mini map apply.
    /// </summary>
    public void DEBUG_SetAllSeenCanAccess()
    {
        for (int x = 0; x < Globals.LevelController.CurrInfo.levelSizeWidth; ++x)
        {
            for (int y = 0; y < Globals.LevelController.CurrInfo.levelSizeHeight; ++y)
            {
                if (!IsUnMinableBlock(x, y))
                {
                    UpdateSeenBlocks(x, y);
                }
            }
        }
    }

    /// <summary>
    /// Reveals a rounded square around (CurrX, CurrY), clamped to the level. For (10, 10) the inner
    /// pass covers x 7 to 14 and y 7 to 14, the row pass adds y 6 for x 8 to 13, and the column
    /// pass adds x 6 for y 8 to 13. Only unseen cells go through UpdateSeen, and the mini map is
    /// applied once if any changed.
    /// </summary>
    public void UpdateSeenBlocks(int CurrX, int CurrY)
    {
        int limitY;
        int limitYNeg;
        int limitX;
        int limitXNeg;
        int iForLimit;
        int jForLimit;
        bool visChanged = false;

        limitY = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight - 1, CurrY + 4);
        limitYNeg = Mathf.Max(0, CurrY - 4);
        limitX = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeWidth - 1, CurrX + 4);
        limitXNeg = Mathf.Max(0, CurrX - 4);

        //Top and bottom rows
        jForLimit = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeWidth - 1, CurrX + 3);
        for (int i = Mathf.Max(0, CurrX - 2); i <= jForLimit; i++)
        {
            if (!_TheGrid[i, limitY].Seen)
            {
                UpdateSeen(i, limitY);
                visChanged = true;
            }

            if (!_TheGrid[i, limitYNeg].Seen)
            {
                UpdateSeen(i, limitYNeg);
                visChanged = true;
            }
        }

        //Inner area
        iForLimit = Mathf.Max(0, CurrX - 3);
        for (int IYNeg = Mathf.Max(0, CurrY - 3); IYNeg <= limitY; IYNeg++)
        {
            for (int IXNeg = iForLimit; IXNeg <= limitX; IXNeg++)
            {
                if (!_TheGrid[IXNeg, IYNeg].Seen)
                {
                    UpdateSeen(IXNeg, IYNeg);
                    visChanged = true;
                }
            }
        }

        //Left and right columns
        jForLimit = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight - 1, CurrY + 3);
        for (int i = Mathf.Max(0, CurrY - 2); i <= jForLimit; i++)
        {
            if (!_TheGrid[limitX, i].Seen)
            {
                UpdateSeen(limitX, i);
                visChanged = true;
            }

            if (!_TheGrid[limitXNeg, i].Seen)
            {
                UpdateSeen(limitXNeg, i);
                visChanged = true;
            }
        }

        if (visChanged)
        {
            Globals.GUI_Hud.MiniMap.ApplySprite();
        }
    }

    /// <summary>
    /// Picks a cell's mini map colour by priority: an active fixture shown on the map, with
    /// overrides for doors, used teleporters and empty oxygen stations; then any block, with
    /// unminable static blocks apart; then liquid; otherwise NOT_DRAWN. A puzzle area then
    /// overrides everything except an active fixture shown on the map.
    /// </summary>
    private int GetMiniMapColorIdx(int x, int y)
    {
        int val = -1;

        if (IsFixture(x, y) && _TheGrid[x, y].FixtureGO.activeSelf && Consts.FIXTURE_SPRITES.ON_MINIMAP[_TheGrid[x, y].FixtureType])
        {
            val = _FixtureColorIdx[_TheGrid[x, y].FixtureType, 0];

            //For the fixtures, that have the key, sprite changes based on vars
            if (_TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.DOOR && _TheGrid[x, y].FixtureGO.GetComponent<FixtureDoor>().doorState != (int)Consts.FIXTURES.DOOR.STATE.FORCE_CLOSED)
            {
                val = Globals.LevelController.FixtureDoorOpenColorIdx;
            }

            if (_TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.TELEPORTER && _TheGrid[x, y].FixtureGO.GetComponent<FixtureTeleporter>().TeleporterStatus == Consts.FIXTURES.TELEPORTER.STATE.DISABLED)
            {
                val = Globals.LevelController.FixtureTeleporterUsedColorIdx;
            }

            if (_TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.OXYGEN_STATION && _TheGrid[x, y].FixtureGO.GetComponent<FixtureOxygenStation>().IsOxygenStationEmpty())
            {
                val = Globals.LevelController.FixtureOxygenEmptyIdx;
            }
        }
        else if (IsVisible(x, y))
        {
            // Physics blocks take the minable colour even when their BlockID is crystal or bomb.
            if (IsUnminable(_TheGrid[x, y].BlockID) && !IsPhysBlock(x, y))
            {
                val = _BlockUnminableColorIdx;
            }
            else
            {
                val = _BlockMinableColorIdx;
            }
        }
        else if (IsLiquid(x, y))
        {
            val = _LiquidColorIdx;
        }
        else
        {
            val = Consts.MINI_MAP_SPRITE.COLOR.NOT_DRAWN;
        }

        if (IsMiniMapPuzzleArea(x, y))
        {
            if (!IsFixture(x, y)
                || (IsFixture(x, y) && (!_TheGrid[x, y].FixtureGO.activeSelf || !Consts.FIXTURE_SPRITES.ON_MINIMAP[_TheGrid[x, y].FixtureType])))
            {
                val = _PuzzleAreaColorIdx;
            }
        }

        return val;
    }

    /// <summary>
    /// Crystal and bomb are the unminable types; the bomb type is also the only one
    /// IsCrackableBlock reports.
    /// </summary>
    private bool IsUnminable(int blockID)
    {
        return blockID == Consts.BLOCK.TYPES.CRYSTAL || blockID == Consts.BLOCK.TYPES.BOMB;
    }

    /// <summary>
    /// Rescans the whole grid after an item changes and re-runs ItemSetSeen for matching seen
    /// cells. For the dinosaur type, matches are fossils whose FossilAnimal equals itemID;
    /// otherwise type and ID must both match. Each match stores a new icon handle over the old one.
    /// </summary>
    public void MiniMapItemUpdate(int itemType, int itemID)
    {
        for (int x = 0; x < _LevelWidth; x++)
        {
            for (int y = 0; y < _LevelHeight; y++)
            {
                if (_TheGrid[x, y].ItemID != 255 && _TheGrid[x, y].Seen)
                {
                    if (itemType == DevConsole.VALID_ITEM_TYPES._UNIQUEITEM_DINOS)
                    {
                        if (_TheGrid[x, y].ItemType == Consts.ITEMS.TYPE.FOSSILS)
                        {
                            if (Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).FossilAnimal == itemID)
                            {
                                ItemSetSeen(x, y);
                            }
                        }
                    }
                    else //fossils/holosphodes/pets
                    {
                        if (_TheGrid[x, y].ItemType == itemType && _TheGrid[x, y].ItemID == itemID)
                        {
                            ItemSetSeen(x, y);
                        }
                    }
                }
            }
        }
    }

    public void PortalSetSeen(int x, int y)
    {
        if (IsFixture(x, y) && _TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.PORTAL)
        {
            Globals.GUI_Hud.MiniMap.ActivatePortalIcon(_TheGrid[x, y].FixtureID, x, y);
        }
    }

    /// <summary>
    /// Activates a puzzle icon only for a door fixture inside a puzzle area whose fixture ID is
    /// below the world's puzzle count.
    /// </summary>
    public void PuzzleSetSeen(int x, int y)
    {
        if(IsFixture(x, y) && _TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.DOOR)
        {
            if(IsPuzzleArea(x, y))
            {
                if (_TheGrid[x, y].FixtureID < Globals.GUIController.NumPuzzlesInWorld())
                {
                    Globals.GUI_Hud.MiniMap.ActivatePuzzleIcon(GetPuzzleAreaGroupID(x, y), x, y);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the icon handle returned by the mini map, so that Mine can remove that icon when the
    /// item is collected.
    /// </summary>
    public void ItemSetSeen(int x, int y)
    {
        if (_TheGrid[x, y].ItemID != 255)
        {
            _TheGrid[x, y].ItemMiniMapIcon = Globals.GUI_Hud.MiniMap.SetItemIcon(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID, x, y);
        }
    }

    /// <summary>
    /// Gameplay reveal of one cell: marks it seen, counts it, notifies non-light fixtures,
    /// activates portal and puzzle icons, adds the item icon, and colours the mini map without
    /// applying. The caller is expected to check Seen first and apply the mini map afterwards;
    /// light fixtures fade on instead of being notified.
    /// </summary>
    public void UpdateSeen(int x, int y)
    {
        _TheGrid[x, y].Seen = true;
        Globals.DataStoreStats.NumBlocksSeen[Globals.DataStoreGeneral.CurrWorldID]++;

        if (IsFixture(x, y) && _TheGrid[x, y].FixtureType != Consts.FIXTURES.ID.LIGHT)
        {
                _TheGrid[x, y].FixtureGO.GetComponent<FixtureController>().FixtureSetSeen();
        }

        PortalSetSeen(x, y);
        PuzzleSetSeen(x, y);

        ItemSetSeen(x, y);

        Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, GetMiniMapColorIdx(x, y), Consts.MINI_MAP_VALUES.NO_APPLY);

        if(_TheGrid[x,y].FixtureType == Consts.FIXTURES.ID.LIGHT)
        {
            _TheGrid[x, y].FixtureGO.GetComponent<FixtureLights>().FadeOnLight();
        }
    }

    public int GetPuzzleColorIdx()
    {
        return _FixtureColorIdx[5, 0];

    }

    /// <summary>
    /// Paints a 2x2 square whose upper-right cell is (x, y) in the same fixture colour
    /// GetPuzzleColorIdx returns. The first three updates are queued and the last one applies them
    /// all; puzzleID is not read.
    /// </summary>
    public void UpdateMiniMapPuzzleChest(int puzzleID, int x, int y)
    {
        int color = _FixtureColorIdx[5, 0];
        
        //Update the fixture
        Globals.GUI_Hud.MiniMap.UpdateSprite(x, y, color, Consts.MINI_MAP_VALUES.NO_APPLY);

        Globals.GUI_Hud.MiniMap.UpdateSprite(x - 1, y, color, Consts.MINI_MAP_VALUES.NO_APPLY);
        Globals.GUI_Hud.MiniMap.UpdateSprite(x, y - 1, color, Consts.MINI_MAP_VALUES.NO_APPLY);
        Globals.GUI_Hud.MiniMap.UpdateSprite(x - 1, y - 1, color, true);
    }

    /// <summary>
    /// Writes one row per cell, x outer and y inner, between TableWriteInit and TableWriteClose.
    /// Every field is narrowed to a byte, so coordinates fit only in levels up to 256 cells in each
    /// direction. The web type is always saved as NOT_ACTIVE whatever the cell holds.
    /// </summary>
    public void SaveData()
    {
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameGridData, (ushort)Globals.DataStoreGeneral.CurrGameID, (byte)Globals.DataStoreGeneral.CurrWorldID);

        int xForLimit = _TheGrid.GetLength(0);
        int yForLimit = _TheGrid.GetLength(1);
        DataStoreDB.DataFields.GameGridData gameGridData = new DataStoreDB.DataFields.GameGridData();
        for (int x = 0; x < xForLimit; ++x)
        {
            for (int y = 0; y < yForLimit; ++y)
            {
                gameGridData.BlockPosX = (byte)x;
                gameGridData.BlockPosY = (byte)y;
                gameGridData.BlockID = (byte)_TheGrid[x, y].BlockID;

                gameGridData.SpriteFaceID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.FACE];
                gameGridData.SpriteEdgeTopID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_TOP];
                gameGridData.SpriteEdgeBtmID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_BTM];
                gameGridData.SpriteEdgeSideLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_SIDE_L];
                gameGridData.SpriteEdgeSideRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_SIDE_R];

                gameGridData.SpriteEdgeCrnTopOutLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L];
                gameGridData.SpriteEdgeCrnTopOutRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R];
                gameGridData.SpriteEdgeCrnTopInLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L];
                gameGridData.SpriteEdgeCrnTopInRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R];

                gameGridData.SpriteEdgeCrnBtmOutLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L];
                gameGridData.SpriteEdgeCrnBtmOutRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R];
                gameGridData.SpriteEdgeCrnBtmInLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L];
                gameGridData.SpriteEdgeCrnBtmInRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R];

                gameGridData.SpriteEdgeCrnDiagLID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_DIAG_L];
                gameGridData.SpriteEdgeCrnDiagRID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.EDGE_CRN_DIAG_R];

                gameGridData.SpriteCrackID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.CRACK];
                gameGridData.SpriteItemID = (byte)_TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.ITEM];

                gameGridData.CrackStage = (byte)_TheGrid[x, y].CrackStage;

                gameGridData.ItemType = (byte)_TheGrid[x, y].ItemType;
                gameGridData.ItemID = (byte)_TheGrid[x, y].ItemID;

                gameGridData.Seen = _TheGrid[x, y].Seen;

                gameGridData.PhysBlockType = (byte)_TheGrid[x, y].PhysBlockType;
                gameGridData.PhysBlockID = (byte)_TheGrid[x, y].PhysBlockID;

                gameGridData.WebType = Consts.WEBS.TYPE.NOT_ACTIVE;

                gameGridData.PhysBlockEmColorID = (byte)_TheGrid[x, y].PhysBlockEmColorID;

                gameGridData.FixtureType = (byte)_TheGrid[x, y].FixtureType;
                gameGridData.FixtureID = (byte)_TheGrid[x, y].FixtureID;

                gameGridData.DoorPathDecalFaceID = (byte)_TheGrid[x, y].DoorPathDecalFaceID;
                gameGridData.DoorPathDecalRot = (byte)_TheGrid[x, y].DoorPathDecalRot;

                gameGridData.MagneticPath = _TheGrid[x, y].MagneticPath;

                gameGridData.EnemiesSpawnID1 = _TheGrid[x, y].EnemiesSpawnTemplates[0];
                gameGridData.EnemiesSpawnID2 = _TheGrid[x, y].EnemiesSpawnTemplates[1];
                gameGridData.EnemiesSpawnID3 = _TheGrid[x, y].EnemiesSpawnTemplates[2];
                gameGridData.EnemiesSpawnID4 = _TheGrid[x, y].EnemiesSpawnTemplates[3];
                gameGridData.EnemiesSpawnID5 = _TheGrid[x, y].EnemiesSpawnTemplates[4];

                gameGridData.EnemiesSpawnMultiplier = _TheGrid[x, y].EnemiesSpawnMultiplier;

                gameGridData.EnemiesSpawnJail = _TheGrid[x, y].EnemiesSpawnJail;

                gameGridData.JaxerData = _TheGrid[x, y].JaxerData;

                Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameGridData, gameGridData);
            }
        }

        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameGridData);
    }

    /// <summary>
    /// Compares only the stored physics-block IDs, so two ordinary cells, both 255, also compare
    /// equal.
    /// </summary>
    public bool AreBlocksInSamePhysBlock(int block1X, int block1Y, int block2X, int block2Y)
    {
        bool retVal = false;

        retVal = _TheGrid[block1X, block1Y].PhysBlockID == _TheGrid[block2X, block2Y].PhysBlockID;

        return retVal;
    }

    /// <summary>
    /// Does nothing without a target; otherwise it hides the cursor and the explosion preview,
    /// clears the target, stops the effects and resets the crack timer.
    /// </summary>
    public void HideCursorBlock()
    {
        if (currCursorBlock.X != -1)
        {
            SetMiningCursor(false);
            currCursorBlock.Reset();
            MiningEffects(false);
            _startMineTime = 0f;
        }
    }

    bool miningCursorEnabled = false;
    /// <summary>
    /// Places the cursor at the target cell's centre and always refreshes the explosion preview, so
    /// the preview follows the cursor's state.
    /// </summary>
    void SetMiningCursor(bool enabled)
    {
        miningCursorEnabled = enabled;

        if (enabled)
        {
            Globals.LevelController.MiningCursor.EnableMe(new Vector2(currCursorBlock.X + (1 / 2f), currCursorBlock.Y + (1 / 2f)));
        }
        else
        {
            Globals.LevelController.MiningCursor.DisableMe();
        }

        SetMiningCursorExp();
    }

    /// <summary>
    /// Shows the mining boost preview tiles only while the cursor is on, the target is minable and
    /// the mining boost is active. Each tile's local position is its offset from the target, so a
    /// tile at (-1, 0) appears only if CanMineThisBlock passes for the cell left of the target.
    /// </summary>
    public void SetMiningCursorExp()
    {
        if (miningCursorEnabled)
        {
            if (IsUnminable(_TheGrid[currCursorBlock.X, currCursorBlock.Y].BlockID))
            {
                Globals.LevelController.MiningCursorExpGroup.SetActive(false);
            }
            else
            {
                if (Globals.PlayerController.PlayerInfo.IsBoostActive(Consts.BOOSTS.IDS.MINING))
                {
                    for (int i = 0; i < Globals.LevelController.MiningCursorExp.Length; i++)
                    {
                        if (CanMineThisBlock(currCursorBlock.X + (int)Globals.LevelController.MiningCursorExp[i].transform.localPosition.x,
                                    currCursorBlock.Y + (int)Globals.LevelController.MiningCursorExp[i].transform.localPosition.y))
                        {
                            Globals.LevelController.MiningCursorExp[i].SetActive(true);
                        }
                        else
                        {
                            Globals.LevelController.MiningCursorExp[i].SetActive(false);
                        }
                    }

                    Globals.LevelController.MiningCursorExpGroup.SetActive(true);
                }
                else
                {
                    Globals.LevelController.MiningCursorExpGroup.SetActive(false);
                }
            }
        }
        else
        {
            Globals.LevelController.MiningCursorExpGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Bounds come from LevelController.CurrInfo, not from the grid's own size.
    /// </summary>
    public bool IsWithinLevel(int x, int y)
    {
        bool retVal = true;

        if (
            x < 0 ||
            y < 0 ||
            x >= Globals.LevelController.CurrInfo.levelSizeWidth ||
            y >= Globals.LevelController.CurrInfo.levelSizeHeight)
        {
            retVal = false;
        }

        return retVal;
    }

    /// <summary>
    /// Chooses the mining target from the mouse position. Locking while airborne aside, a static
    /// block within one cell of the player under the mouse wins; otherwise the laser is traced from
    /// the weapon toward the mouse and the first block it meets is targeted if it is minable.
    /// Changing target resets the crack timer; no valid target hides the cursor.
    /// </summary>
    public void MouseOverBlock(Vector2 mousePos)
    {
        if (Globals.PlayerController.PlayerKilled() || Globals.PlayerController.PlayerInfo.InIceBlock)
        {
            return;
        }

        IntVector2 blockCursor = (IntVector2)mousePos; //Converts float to int. Removes anything behind decimal point.

        // Clamps the mouse cell into the grid, so a mouse beyond the right edge of a 100-wide
        // level targets column 99.
        if (blockCursor.X < 0)
        {
            blockCursor.X = 0;
        }
        else if (blockCursor.X >= _TheGrid.GetLength(0))
        {
            blockCursor.X = _TheGrid.GetLength(0) - 1;
        }

        if (blockCursor.Y < 0)
        {
            blockCursor.Y = 0;
        }
        else if (blockCursor.Y >= _TheGrid.GetLength(1))
        {
            blockCursor.Y = _TheGrid.GetLength(1) - 1;
        }

        //If we tried to crack a crack block but we weren't standing on a ground block.
        if (currCursorBlock.X != -1 && !IsUnminable(_TheGrid[currCursorBlock.X, currCursorBlock.Y].BlockID) && !Globals.PlayerController.PlayerInfo.Grounded
            && Globals.GUIController.InputCheck(Consts.CONTROLLER.INPUTS.MINING) && Mathf.Abs(currCursorBlock.Y - Globals.PlayerController.PlayerInfo.CurrBlockY) <= 2)
        {
            return;
        }

        //Is the block we are over minable?
        if (IsMinable(blockCursor.X, blockCursor.Y))
        {
            if (currCursorBlock != blockCursor)
            {
                currCursorBlock = blockCursor;

                //Set the mouse over graphic to active.
                SetMiningCursor(true);
                SetMineCursorColor(blockCursor.X, blockCursor.Y);

                _startMineTime = 0;
            }
        }
        else
        {
            // The laser hit point lies on a cell boundary; nudging it 0.005 toward the mouse makes
            // the truncation land in the blocking cell rather than the open cell before it.
            IntVector2 blockUnderLaser = (IntVector2)Vector2.MoveTowards(GetLaserHitPoint(Globals.PlayerController.TheWeaponFirePoint.position, mousePos), mousePos, 0.005f); //Just a bit

            if (IsWithinLevel(blockUnderLaser.X, blockUnderLaser.Y))
            {
                if (IsMinable(blockUnderLaser.X, blockUnderLaser.Y))
                {
                    if (currCursorBlock != blockUnderLaser)
                    {
                        currCursorBlock = blockUnderLaser;

                        //Set the mouse over graphic to active.
                        SetMiningCursor(true);
                        SetMineCursorColor(blockUnderLaser.X, blockUnderLaser.Y);

                        _startMineTime = 0;
                    }
                }
                else
                {
                    HideCursorBlock();
                }
            }
            else
            {
                HideCursorBlock();
            }
        }
    }

    /// <summary>
    /// Last colour-blind setting seen; when the setting turns off, the normal highlight frames are
    /// copied back once.
    /// </summary>
    bool previousFlagCB;
    /// <summary>
    /// Colours the cursor for the target: the no-mine colour for crystal or bomb, the active colour
    /// otherwise. In colour-blind mode it also swaps frame sets. The loops use the colour-blind
    /// array's length for both frame arrays, so the two must be the same size.
    /// </summary>
    void SetMineCursorColor(int x, int y)
    {
        if (previousFlagCB != Globals.DataStoreGeneral.Settings.ColorBlindFlag)
        {
            previousFlagCB = Globals.DataStoreGeneral.Settings.ColorBlindFlag;

            if (!Globals.DataStoreGeneral.Settings.ColorBlindFlag)
            {
                for (int i = 0; i < Globals.LevelController.MiningCursorHighlightCB.Length; i++)
                {
                    Globals.LevelController.MiningCursor.TheFrames[i] = Globals.LevelController.MiningCursorHighlight[i];
                }
            }
        }

        if (IsUnminable(_TheGrid[x, y].BlockID))
        {
            //Set the cusor to be red.
            Globals.LevelController.MiningCursor.SetColor(Consts.WORLD_COLORS.MINING_ACTIVE_NOMINE[Globals.DataStoreGeneral.CurrWorldID]);

            if (Globals.DataStoreGeneral.Settings.ColorBlindFlag)
            {
                for (int i = 0; i < Globals.LevelController.MiningCursorHighlightCB.Length; i++)
                {
                    Globals.LevelController.MiningCursor.TheFrames[i] = Globals.LevelController.MiningCursorHighlightCB[i];
                }
            }
        }
        else
        {
            Globals.LevelController.MiningCursor.SetColor(Consts.WORLD_COLORS.MINING_ACTIVE[Globals.DataStoreGeneral.CurrWorldID]);

            if (Globals.DataStoreGeneral.Settings.ColorBlindFlag)
            {
                for (int i = 0; i < Globals.LevelController.MiningCursorHighlightCB.Length; i++)
                {
                    Globals.LevelController.MiningCursor.TheFrames[i] = Globals.LevelController.MiningCursorHighlight[i];
                }

                Globals.LevelController.MiningCursor.RefreshCurrFrame();
            }
        }
    }

    /// <summary>
    /// Resets the crack timer and the refusal lock and stops the effects, so the next StartMine
    /// begins a fresh interval on any cell.
    /// </summary>
    public void StopMine()
    {
        _startMineTime = 0;
        NoMineUntilMouseUp = new Vector2(-2, -2);
        MiningEffects(false);
    }

    /// <summary>
    /// True only while the laser is running and the cell is either the target or under an active
    /// preview tile, whose world position is truncated to a cell. TerratorEatBlock relies on this
    /// to leave blocks being mined alone.
    /// </summary>
    public bool IsBlockBeingMined(int x, int y)
    {
        if (_startMineTime == 0)
            return false;

        bool ret = false;

        if (currCursorBlock.X == x && currCursorBlock.Y == y)
        {
            ret = true;
        }

        for (int i = 0; i < Globals.LevelController.MiningCursorExp.Length; i++)
        {
            if (Globals.LevelController.MiningCursorExp[i].activeInHierarchy &&
                    (int)Globals.LevelController.MiningCursorExp[i].transform.position.x == x &&
                    (int)Globals.LevelController.MiningCursorExp[i].transform.position.y == y)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Starting plays both particle systems every call but starts the loop sound only if it is not
    /// already playing, at a random offset of 0 to 10 seconds. Stopping acts only when effects are
    /// running, and clears the laser particles immediately.
    /// </summary>
    private void MiningEffects(bool start)
    {
        if (start)
        {
            miningEffectsRunning = true;

            Globals.LevelController.MiningCursorParticles.Play();

            Globals.LevelController.MiningLaserParticle.GetComponent<ParticleSystem>().Play();

            if (!Globals.SoundController.IsPlaying(Consts.SOUND.ID.MINING_LASER_LOOP))
            {
                Globals.SoundController.PlaySoundStartPos(Consts.SOUND.ID.MINING_LASER_LOOP, UnityEngine.Random.Range(0f, 10f));
            }
        }
        else
        {
            if (miningEffectsRunning)
            {
                Globals.LevelController.MiningCursorParticles.Stop();

                Globals.LevelController.MiningLaserParticle.GetComponent<ParticleSystem>().Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);

                Globals.SoundController.StopSound(Consts.SOUND.ID.MINING_LASER_LOOP);

                miningEffectsRunning = false;
            }
        }
    }

    /// <summary>
    /// Mining needs no falling physics blocks, no prohibiting enemy, a block present, a type other
    /// than crystal or bomb, and a cell that is not a physics block. There is no bounds check, so
    /// callers must pass cells inside the grid.
    /// </summary>
    bool CanMineThisBlock(int x, int y)
    {
        //Phys blocks that are falling will return a bool to say they are in a block
        return Globals.PhysBlockController.PhysBlocksActive == 0 //No blocks are falling
            && _TheGrid[x, y].EnemyProhibitingMining == 0
            && _TheGrid[x, y].BlockID != 255 //Must have a block there.
            && !IsUnminable(_TheGrid[x, y].BlockID) //Is it an unminable block
            && !IsPhysBlock(x, y);
    }

    //Returns: 0 is nothing, 1 if we can't mine, 2 if there's nothing to mine, 6 if success
    public int StartMine(Vector2 mousePos)
    {
        // Refuses while any physics block is falling or while the target is the cell locked by an
        // earlier refusal, and stops effects and timing.
        if (Globals.PhysBlockController.PhysBlocksActive != 0
            || NoMineUntilMouseUp.x == currCursorBlock.X && NoMineUntilMouseUp.y == currCursorBlock.Y)
        {
            MiningEffects(false);
            _startMineTime = 0;
            return 1;
        }

        if (currCursorBlock.X == -1)
        {
            MiningEffects(false);
            _startMineTime = 0;
            return Consts.MINING.ON_HOLD.NO_TARGET_HIDE_CURSORS;
        }

        // A prohibiting enemy locks this cell until StopMine, hides the cursor and plays the fail
        // sound once.
        if (_TheGrid[currCursorBlock.X, currCursorBlock.Y].EnemyProhibitingMining != 0)
        {
            NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
            HideCursorBlock();
            Globals.SoundController.PlaySound(Consts.SOUND.ID.MINING_FAIL);
            return Consts.MINING.ON_HOLD.ENEMY_BLOCKED;
        }
        else if (IsUnminable(_TheGrid[currCursorBlock.X, currCursorBlock.Y].BlockID))
        {
            // Unminable blocks replay the fail sound only once the previous one has finished, so
            // holding the button does not stack sounds.
            if (!Globals.SoundController.IsPlaying(Consts.SOUND.ID.MINING_FAIL))
            {
                Globals.SoundController.PlaySound(Consts.SOUND.ID.MINING_FAIL);
            }
            MiningEffects(false);
            _startMineTime = 0;
            return Consts.MINING.ON_HOLD.UNMINABLE;
        }
        else
        {
            NoMineUntilMouseUp = new Vector2(-2, -2);

            bool willCrack = false;

            //For more visual feedback, and stops the lasers doing odd angles when the player bounces, the laser point only gets set when the player is grounded
            if (Globals.PlayerController.PlayerInfo.Grounded || _startMineTime == 0)
            {
                Vector2 hitPoint = GetLaserHitPoint(Globals.PlayerController.TheWeaponFirePoint.position, mousePos);

                // Clamps the hit point into the target's square. A hit at (5.2, 7.9) on target (3,
                // 7) becomes (4, 7.9), so the particles sit on the target block's face.
                hitPoint = new Vector2(Mathf.Clamp(hitPoint.x, currCursorBlock.X, currCursorBlock.X + 1), Mathf.Clamp(hitPoint.y, currCursorBlock.Y, currCursorBlock.Y + 1));

                Globals.LevelController.MiningCursorParticles.transform.position = hitPoint;
            }

            //Get the vector between the player and the cursor to stop the partilce being infront or behind the player so it looks cut off
            Globals.LevelController.MiningLaserParticle.transform.position = Globals.PlayerController.TheWeaponFirePoint.position;
            Vector3 diff = Globals.LevelController.MiningCursorParticles.transform.position - Globals.LevelController.MiningLaserParticle.transform.position;
            // Points the laser particle along the line from the weapon to the hit point, with 90
            // degrees added to the angle to align it. Its lifetime is distance / 5, so a 2.5-unit
            // beam gets 0.5 seconds.
            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg + 90;
            Globals.LevelController.MiningLaserParticle.transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
            var miningLaserParticlesMain = Globals.LevelController.MiningLaserParticle.GetComponent<ParticleSystem>().main;
            miningLaserParticlesMain.startLifetime = Vector2.Distance(Globals.PlayerController.TheWeaponFirePoint.position, Globals.LevelController.MiningCursorParticles.transform.position) / 5;

            if (_startMineTime == 0)
            {
                _startMineTime = Time.time;
                MiningEffects(true);
            }

            // One crack interval is the player's block crack speed multiplied by the mining speed
            // boost factor.
            float miningTimeToCrack = Globals.PlayerController.PlayerInfo.CurrBlockCrackSpeed * Globals.PlayerController.PlayerInfo.GetMiningSpeedBoost();

            //Has the player been holding down the mining laser for long enough to crack a block?
            if (Time.time - _startMineTime >= miningTimeToCrack)
            {
                // Moves the start forward by exactly one interval, keeping the overshoot. With an
                // interval of 0.5, a start of 10.0 and a current time of 10.6, the new start is
                // 10.5, so the next crack lands at 11.0.
                _startMineTime = Time.time - (Time.time - _startMineTime - miningTimeToCrack); //make sure we overflow the time properly
                MiningEffects(true);
                willCrack = true;
            }

            if (willCrack)
            {
                // Number of crack steps for this block type in this world; it also selects the
                // list of crack sprite sets.
                int crackType = (int)Consts.BLOCK_CRACK.LEVEL[Globals.DataStoreGeneral.CurrWorldID, _TheGrid[currCursorBlock.X, currCursorBlock.Y].BlockID];

                //Do we need to work out our crack sprite?
                if (_TheGrid[currCursorBlock.X, currCursorBlock.Y].Sprites[(int)Blocks.BLOCK_SPRITES.CRACK] == 255)
                {
                    int randomSprite = UnityEngine.Random.Range(0, SpriteInfo.CrackStagesXref[crackType].Count);
                    _TheGrid[currCursorBlock.X, currCursorBlock.Y].Sprites[(int)Blocks.BLOCK_SPRITES.CRACK] = SpriteInfo.CrackStagesXref[crackType][randomSprite];

                    //To go through the following if without going through the function below
                    _TheGrid[currCursorBlock.X, currCursorBlock.Y].CrackStage = -1;
                }

                if (_TheGrid[currCursorBlock.X, currCursorBlock.Y].CrackStage >= crackType - 1)
                {
                    // Mine returns false when the item could not be collected; the cell is then
                    // locked so that holding the button does not retry it.
                    if (Mine(currCursorBlock.X, currCursorBlock.Y, false))
                    {
                        _MineAnim[0].AnimationStart(currCursorBlock.X + 0.5f, currCursorBlock.Y + 0.5f);
                    }
                    else
                    {
                        NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
                    }


                    //Boosts: Mining +1
                    if (Globals.PlayerController.PlayerInfo.IsBoostActive(Consts.BOOSTS.IDS.MINING))
                    {
                        int checkX;
                        int checkY;

                        checkX = currCursorBlock.X - (1);
                        checkY = currCursorBlock.Y;
                        if (CanMineThisBlock(checkX, checkY))
                        {
                            if (Mine(checkX, checkY, false))
                            {
                                _MineAnim[1].AnimationStart(checkX + 0.5f, checkY + 0.5f);
                            }
                            else
                            {
                                NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
                            }
                        }

                        checkX = currCursorBlock.X + (1);
                        checkY = currCursorBlock.Y;
                        if (CanMineThisBlock(checkX, checkY))
                        {
                            if (Mine(checkX, checkY, false))
                            {
                                _MineAnim[2].AnimationStart(checkX + 0.5f, checkY + 0.5f);
                            }
                            else
                            {
                                NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
                            }
                        }

                        checkX = currCursorBlock.X;
                        checkY = currCursorBlock.Y + (1);
                        if (CanMineThisBlock(checkX, checkY))
                        {
                            if (Mine(checkX, checkY, false))
                            {
                                _MineAnim[3].AnimationStart(checkX + 0.5f, checkY + 0.5f);
                            }
                            else
                            {
                                NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
                            }
                        }

                        checkX = currCursorBlock.X;
                        checkY = currCursorBlock.Y - (1);
                        if (CanMineThisBlock(checkX, checkY))
                        {
                            if (Mine(checkX, checkY, false))
                            {
                                _MineAnim[4].AnimationStart(checkX + 0.5f, checkY + 0.5f);
                            }
                            else
                            {
                                NoMineUntilMouseUp = new Vector2(currCursorBlock.X, currCursorBlock.Y);
                            }
                        }
                    }

                    // Clears the target after a block is removed, so that MouseOverBlock has to
                    // choose again.
                    HideCursorBlock();
                    return Consts.MINING.ON_HOLD.START_MINE_NEW_BLOCK;
                }
                else
                {
                    //Next crack stage.
                    ++_TheGrid[currCursorBlock.X, currCursorBlock.Y].CrackStage;

                    // The crack frame is the chosen set's atlas start plus the current stage, so
                    // stage 2 of a set starting at 40 is frame 42.
                    int crackSprite = SpriteInfo.AtlasInfo[(int)Consts.SPRITE_TYPE.CRACK][_TheGrid[currCursorBlock.X, currCursorBlock.Y].Sprites[(int)BLOCK_SPRITES.CRACK]][0].AtlasIndexStart;
                    crackSprite += _TheGrid[currCursorBlock.X, currCursorBlock.Y].CrackStage;

                    // The first stage adds a new overlay quad, flushed at once, and records its
                    // handle; later stages only change that quad's UVs.
                    if (_TheGrid[currCursorBlock.X, currCursorBlock.Y].CrackStage == 0)
                    {
                        //First time cracking it
                        _TheGrid[currCursorBlock.X, currCursorBlock.Y].SpritesTriIdx[(int)BLOCK_SPRITES.CRACK] = _MeshFG.AddBlock(currCursorBlock.X, currCursorBlock.Y,
                                                           crackSprite,
                                                           (int)SPRITE_Z_TYPE.OVERLAY, 0, 0, 0, DIRTY.UPD_IMMEDIATELY);
                    }
                    else
                    {
                        _MeshFG.UpdateUV(currCursorBlock.X, currCursorBlock.Y, crackSprite,
                            (int)SPRITE_Z_TYPE.OVERLAY, 0f, 0f, _TheGrid[currCursorBlock.X, currCursorBlock.Y].SpritesTriIdx[(int)BLOCK_SPRITES.CRACK]);
                    }
                }
            }
        }

        return Consts.MINING.ON_HOLD.NONE;
    }

    //Message Component for Animator will call this
    public void UpdateMeshAnimUV(int x, int y, int spriteID, int z, float edgeOffsetX, float edgeOffsetY, int tri)
    {
        // Forwards a frame change to the mesh; tri must be a handle previously returned by
        // AddBlock.
        _MeshFG.UpdateUV(x, y, spriteID, z, edgeOffsetX, edgeOffsetY, tri);
    }

    public void ClrMeshReferences()
    {
        _MeshFG.ClrReferences();
    }

    /// <summary>
    /// Draws a door path decal on the overlay layer using the first puzzle atlas set offset by
    /// faceID, rotated by rot, and records face and rotation so SaveData keeps them. The quad's
    /// handle is not stored.
    /// </summary>
    public void UpdateDoorPathDecal(int x, int y, int faceID, int rot, int dirty)
    {
        int spriteSubType = (int)Consts.SPRITE_TYPE.PUZZLE;
        int spriteID = SpriteInfo.AtlasInfo[spriteSubType][0][0].AtlasIndexStart + faceID;
        _MeshFG.AddBlock(x, y, spriteID, (int)SPRITE_Z_TYPE.OVERLAY, 0, 0, rot, dirty);
        _TheGrid[x, y].DoorPathDecalFaceID = faceID;
        _TheGrid[x, y].DoorPathDecalRot = rot;
    }
    
    /// <summary>
    /// Adds a quad for every drawn slot of a cell with a block, choosing the atlas type, row, layer
    /// and half-block offset for each slot, and spawns the item's particle or light. When
    /// baseCreate is false, as in RestorePuzzleArea, the item slot and the door decal are skipped,
    /// so existing item effects are not created again.
    /// </summary>
    private void CreateBlock(int x, int y, int dirtyFlag, bool baseCreate)
    {
        float EDGE_OFFSETY = 0f;
        float EDGE_OFFSETX = 0f;

        int spriteID;

        int spriteType = 0;
        int spriteZ = 0;
        int spriteSubType = 0;

        if (IsVisible(x, y))
        {
            for (int sprite = 0; sprite < NUM_SPRITES; sprite++)
            {
                if (IsSpriteVisible(x, y, sprite))
                {
                    // Atlas row for edge slots: the cell's own block type, or row 0 when the
                    // neighbour on that slot's side is empty or a physics block.
                    int blockType = EdgeHardOrSoft(x, y, sprite);

                    switch (sprite)
                    {
                        case (int)BLOCK_SPRITES.FACE:
                            // Physics blocks take their face from a separate atlas type; every
                            // other cell uses the block atlas.
                            if (_TheGrid[x, y].PhysBlockType == 255)
                            {
                                spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            }
                            else
                            {
                                spriteType = 10;
                            }
                            spriteZ = SPRITE_Z_TYPE.FACE;
                            spriteSubType = 0;
                            EDGE_OFFSETY = 0;
                            EDGE_OFFSETX = 0;
                            break;
                        // Each edge and corner case sets a sub-type equal to its slot, a layer
                        // from SPRITE_Z_TYPE, and an X and Y shift of plus or minus half a block.
                        case (int)BLOCK_SPRITES.EDGE_TOP:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.EDGE_TB;
                            spriteSubType = BLOCK_SPRITES.EDGE_TOP;
                            EDGE_OFFSETY = -EDGE_OFFSET;
                            EDGE_OFFSETX = 0;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_BTM:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.EDGE_TB;
                            spriteSubType = BLOCK_SPRITES.EDGE_BTM;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = 0;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_SIDE_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.EDGE_LR;
                            spriteSubType = BLOCK_SPRITES.EDGE_SIDE_L;
                            EDGE_OFFSETY = 0;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_SIDE_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.EDGE_LR;
                            spriteSubType = BLOCK_SPRITES.EDGE_SIDE_R;
                            EDGE_OFFSETY = 0;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_TOP_IN_L;
                            EDGE_OFFSETY = -EDGE_OFFSET;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_TOP_IN_R;
                            EDGE_OFFSETY = -EDGE_OFFSET;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L;
                            EDGE_OFFSETY = -EDGE_OFFSET;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R;
                            EDGE_OFFSETY = -EDGE_OFFSET;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_BTM_IN_L;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_BTM_IN_R;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_DIAG_L:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_DIAG_L;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = -EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.EDGE_CRN_DIAG_R:
                            spriteType = (int)Consts.SPRITE_TYPE.BLOCK;
                            spriteZ = (int)SPRITE_Z_TYPE.CORNER;
                            spriteSubType = BLOCK_SPRITES.EDGE_CRN_DIAG_R;
                            EDGE_OFFSETY = EDGE_OFFSET;
                            EDGE_OFFSETX = EDGE_OFFSET;
                            break;
                        case (int)BLOCK_SPRITES.CRACK:
                            // For the crack slot the atlas row is the chosen crack set, and the
                            // frame index is taken from CrackStage rather than from the slot's
                            // stored value.
                            blockType = _TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.CRACK];
                            spriteType = (int)Consts.SPRITE_TYPE.CRACK;
                            spriteZ = (int)SPRITE_Z_TYPE.OVERLAY;
                            spriteSubType = 0;
                            EDGE_OFFSETY = 0;
                            EDGE_OFFSETX = 0;
                            break;
                        case (int)BLOCK_SPRITES.ITEM:
                            // The item slot is drawn only during the initial build.
                            if(!baseCreate)
                            {
                                continue;
                            }
                            // The item's ItemType doubles as the atlas sprite type and its ItemID
                            // as the row; Mine compares ItemType with sprite type constants the
                            // same way.
                            blockType = _TheGrid[x, y].ItemID;
                            spriteType = _TheGrid[x, y].ItemType;
                            spriteZ = (int)SPRITE_Z_TYPE.ITEM;
                            spriteSubType = 0;
                            EDGE_OFFSETY = 0;
                            EDGE_OFFSETX = 0;
                            break;
                    }

                    // Atlas start for this type, row and sub-type; the slot's stored variant
                    // offset is added to it to pick the frame.
                    spriteID = SpriteInfo.AtlasInfo[spriteType][blockType][spriteSubType].AtlasIndexStart;

                    int spriteIdx = spriteID + _TheGrid[x, y].Sprites[sprite];

                    if (spriteType == (int)Consts.SPRITE_TYPE.CRACK)
                    {
                        spriteIdx = spriteID + _TheGrid[x, y].CrackStage;
                    }

                    _TheGrid[x, y].SpritesTriIdx[sprite] = _MeshFG.AddBlock(x, y,
                                                spriteIdx,
                                                spriteZ, EDGE_OFFSETX, EDGE_OFFSETY, 0, dirtyFlag);

                    // Effects follow the sprite type: animated gas gets a mesh animation and a gas
                    // particle, animated items get a mesh animation and a point light, static
                    // items a mineral particle, and pets a gem particle. All are coloured from the
                    // item's inventory data.
                    switch (spriteType)
                    {
                        //Gas
                        case (int)Consts.SPRITE_TYPE.GAS_ANIM:
                            _MeshFG.AddAnimations(spriteID,
                                                  _TheGrid[x, y].Sprites[sprite],
                                                  SpriteInfo.AtlasInfo[spriteType][blockType][spriteSubType].AtlasIndexNum,
                                                  _TheGrid[x, y].SpritesTriIdx[sprite],
                                                  x, y,
                                                  0.05f);

                            _TheGrid[x, y].ItemParticle = Instantiate(particleGases, new Vector2(x + (1 / 2f), y + (1 / 2f)), Quaternion.identity, Globals.LevelController.itemParticleGroup.transform);
                            var gasParticle = _TheGrid[x, y].ItemParticle.GetComponent<ParticleSystem>();
                            var mainGas = gasParticle.main;

                            mainGas.startColor = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).Particle1StartColor;
                            gasParticle.Play();
                            break;
                        //Holo
                        case (int)Consts.SPRITE_TYPE.ITEM_ANIM:
                            _MeshFG.AddAnimations(spriteID,
                                                  _TheGrid[x, y].Sprites[sprite],
                                                  SpriteInfo.AtlasInfo[spriteType][blockType][spriteSubType].AtlasIndexNum,
                                                  _TheGrid[x, y].SpritesTriIdx[sprite],
                                                  x, y,
                                                  0.05f);

                            var itemLightGO = Instantiate(itemLight, Globals.LevelController.itemLightsGroup.transform);
                            itemLightGO.transform.localPosition = new Vector2(x + (1 / 2f), y + (1 / 2f));
                            _TheGrid[x, y].ItemLight = itemLightGO;

                            itemLightGO.GetComponent<Light>().color = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).LightColor;
                            itemLightGO.GetComponent<Light>().intensity = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).LightIntensity;
                            break;
                        case (int)Consts.SPRITE_TYPE.ITEM:
                            _TheGrid[x, y].ItemParticle = Instantiate(particleMinerals, new Vector2(x + (1 / 2f), y + (1 / 2f)), Quaternion.identity, Globals.LevelController.itemParticleGroup.transform);
                            var itemParticle = _TheGrid[x, y].ItemParticle.GetComponent<ParticleSystem>();
                            var mainItem = itemParticle.main;

                            mainItem.startColor = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).Particle1StartColor;
                            itemParticle.Play();
                            break;
                        //Pets
                        case (int)Consts.SPRITE_TYPE.PET:
                            _TheGrid[x, y].ItemParticle = Instantiate(particleGems, new Vector2(x + (1 / 2f), y + (1 / 2f)), Quaternion.identity, Globals.LevelController.itemParticleGroup.transform);
                            var mainPet = _TheGrid[x, y].ItemParticle.GetComponent<ParticleSystem>().main;

                            mainPet.startColor = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).Particle1StartColor;

                            // The pet effect's first child is a second particle system tinted with
                            // the item's second colour; only that child is started here.
                            var subParticle = _TheGrid[x, y].ItemParticle.transform.GetChild(0).GetComponent<ParticleSystem>();
                            mainPet = subParticle.main;
                            mainPet.startColor = Globals.DataStoreInventory.GetItem(_TheGrid[x, y].ItemType, _TheGrid[x, y].ItemID).Particle2StartColor;
                            subParticle.Play();
                            break;
                        default:
                            break;
                    }
                }
            }

            // The door decal is drawn only in the initial build, with the same dirty flag as the
            // block.
            if (_TheGrid[x, y].DoorPathDecalFaceID != 255 && baseCreate)
            {
                UpdateDoorPathDecal(x, y, _TheGrid[x, y].DoorPathDecalFaceID, _TheGrid[x, y].DoorPathDecalRot, dirtyFlag);
            }
        }
    }

    //For 2 blocks that are the same type, the edge for good side/border
    private int EdgeHardOrSoft(int x, int y, int s)
    {
        int blockType = _TheGrid[x, y].BlockID;

        switch (s)
        {
            case (int)BLOCK_SPRITES.EDGE_TOP:
                if (!IsBlockAndNotPhysBlock(x, y - 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_BTM:
                if (!IsBlockAndNotPhysBlock(x, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_SIDE_L:
                if (!IsBlockAndNotPhysBlock(x - 1, y))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_SIDE_R:
                if (!IsBlockAndNotPhysBlock(x + 1, y))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L:
                if (!IsBlockAndNotPhysBlock(x - 1, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R:
                if (!IsBlockAndNotPhysBlock(x + 1, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L:
                if (!IsBlockAndNotPhysBlock(x, y - 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R:
                if (!IsBlockAndNotPhysBlock(x, y - 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L:
                if (!IsBlockAndNotPhysBlock(x - 1, y - 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R:
                if (!IsBlockAndNotPhysBlock(x + 1, y - 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L:
                if (!IsBlockAndNotPhysBlock(x, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R:
                if (!IsBlockAndNotPhysBlock(x, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_DIAG_L:
                if (!IsBlockAndNotPhysBlock(x, y + 1))
                {
                    blockType = 0;
                }
                break;
            case (int)BLOCK_SPRITES.EDGE_CRN_DIAG_R:
                if (!IsBlockAndNotPhysBlock(x, y + 1))
                {
                    blockType = 0;
                }
                break;
        }

        return blockType;
    }

    /// <summary>
    /// Pauses or resumes a teleporter's or egg portal's particles and both animators. Both fixture
    /// types must carry FixtureTeleporter, SpriteAnimator and a trigger with InteractableObject.
    /// </summary>
    public void FreezeTeleporter(int x, int y, bool freeze)
    {
        if(_TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.TELEPORTER || _TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.EGG_PORTAL)
        {
            if (freeze)
            {
                _TheGrid[x, y].FixtureGO.GetComponent<FixtureTeleporter>().TheParticles.Pause(true);
                _TheGrid[x, y].FixtureGO.GetComponent<SpriteAnimator>().AnimationFreeze(true);
                _TheGrid[x, y].FixtureGO.GetComponent<FixtureTeleporter>().Trigger.GetComponent<InteractableObject>().AnimationFreeze(true);
            }
            else
            {
                _TheGrid[x, y].FixtureGO.GetComponent<FixtureTeleporter>().TheParticles.Play(true);
                _TheGrid[x, y].FixtureGO.GetComponent<SpriteAnimator>().AnimationFreeze(false);
                _TheGrid[x, y].FixtureGO.GetComponent<FixtureTeleporter>().Trigger.GetComponent<InteractableObject>().AnimationFreeze(false);
            }
        }
    }

    /// <summary>
    /// The fixture object sits at its centre, so subtracting half its size and truncating gives its
    /// lower-left cell. A centre of (10, 6) with size (2, 2) gives (9, 5), and only that cell
    /// returns true.
    /// </summary>
    public bool IsFixtureMainBlock(int x, int y)
    {
        int xStart = (int)(_TheGrid[x, y].FixtureGO.transform.position.x - _TheGrid[x, y].FixtureGO.GetComponent<FixtureController>().FixtureSize.x / 2f);
        int yStart = (int)(_TheGrid[x, y].FixtureGO.transform.position.y - _TheGrid[x, y].FixtureGO.GetComponent<FixtureController>().FixtureSize.y / 2f);

        return (xStart == x && yStart == y);
    }

    /// <summary>
    /// Any door state other than OPEN counts as closed; cells that are not doors are never closed.
    /// </summary>
    public bool IsDoorClosed(int x, int y)
    {
        if (_TheGrid[x, y].FixtureType != Consts.FIXTURES.ID.DOOR)
        {
            return false;
        }

        if (_TheGrid[x, y].FixtureGO.GetComponent<FixtureDoor>().doorState != (int)Consts.FIXTURES.DOOR.STATE.OPEN)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares distance from the player's block on each axis with the visible range plus the
    /// border. With the player at x 50, screenVisX 12 and border 1, x 63 is off screen because 13
    /// &gt;= 13.
    /// </summary>
    public bool IsOnScreen(Vector2 pos, float blockBorder)
    {
        bool retVal = true;

        if (Mathf.Abs(pos.x - Globals.PlayerController.PlayerInfo.CurrBlockX) >= Globals.LevelController.CurrInfo.screenVisX + blockBorder)
        {
            retVal = false;
        }

        if (Mathf.Abs(pos.y - Globals.PlayerController.PlayerInfo.CurrBlockY) >= Globals.LevelController.CurrInfo.screenVisY + blockBorder)
        {
            retVal = false;
        }

        return retVal;
    }

    public bool IsDoor(int x, int y)
    {
        return _TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.DOOR;
    }

    /// <summary>
    /// A flame spot needs: outside a puzzle area, no block, physics block, moving block or liquid
    /// (fixtures are ignored), a block below or the bottom row, no other moving block, no physics
    /// block here or below, and a floor that is not a bomb.
    /// </summary>
    public bool IsPlaceForTartarusFlame(int x, int y)
    {

        if ( !IsPuzzleArea(x, y) &&  IsEmptyIgnoreFixtures(x, y) )
        {
            if (y == 0 || IsVisible(x, y - 1 ))
            {
                if ( !IsPhysMoving(x, y, -1) && !IsPhysBlock(x , y ) && !IsPhysBlock(x, y - 1))
                {
                    return !IsCrackableBlock(x, y - 1);
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Same base test as the flame spot, but without checking for a physics block or bomb in the
    /// floor.
    /// </summary>
    public bool IsPlaceForTartarusEnemy(int x, int y)
    {
        if (!IsPuzzleArea(x, y) && IsEmptyIgnoreFixtures(x, y))
        {
            if (y == 0 || IsVisible(x, y - 1))
            {
                if (!IsPhysMoving(x, y, -1))
                {
                    return !IsPhysBlock(x, y);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts fixtures but ignores liquid; IsEmptyIgnoreFixtures does the reverse, so a liquid cell
    /// can be empty here and not there.
    /// </summary>
    public bool IsEmpty(int x, int y)
    {
        return _TheGrid[x, y].BlockID == 255 &&
            _TheGrid[x, y].PhysBlockType == 255 &&
            _TheGrid[x, y].FixtureType == 255 &&
            _TheGrid[x, y].MovingPhysBlock == 255;
    }

    public bool IsEmptyIgnoreFixtures(int x, int y)
    {
        return _TheGrid[x, y].BlockID == 255 &&
            _TheGrid[x, y].PhysBlockType == 255 &&
            _TheGrid[x, y].MovingPhysBlock == 255 &&
            _TheGrid[x, y].LiquidType == 255;
    }

    /// <summary>
    /// Solid for movement when a block is present or a door is in any state other than OPEN.
    /// </summary>
    public bool IsBlocking(int x, int y)
    {
        return _TheGrid[x, y].BlockID != 255 || IsDoorClosed(x, y);
    }

    public bool IsJaxerBlock(int x, int y)
    {
        return _TheGrid[x, y].JaxerData != 255;
    }

    /// <summary>
    /// "Visible" means the cell holds a block, static or physics; most solidity tests in this class
    /// rely on it.
    /// </summary>
    public bool IsVisible(int x, int y)
    {
       return _TheGrid[x, y].BlockID != 255; 
    }

    /// <summary>
    /// True for any cell with a block and for any cell without a jail byte, so only open cells that
    /// are jail cells return false.
    /// </summary>
    public bool IsVisibleJail(int x, int y)
    {
        return _TheGrid[x, y].BlockID != 255 || _TheGrid[x, y].EnemiesSpawnJail == 255;
    }

    public bool IsSeen(int x, int y)
    {
        return _TheGrid[x, y].Seen;
    }

    /// <summary>
    /// Returns a spawn code: out of bounds first, then allowed only on a plain block with no
    /// physics block or fixture. The MINABLE filter turns crystal or bomb cells into
    /// FOUND_UNMINABLE, the UNMINABLE filter turns minable cells into MINABLE, and an allowed
    /// result inside a puzzle area becomes ON_PUZZLE_AREA except on Terrator levels.
    /// </summary>
    public int IsOnBlockAllowed(int x, int y, int onBlockType)
    {
        int val;

        if (x < 0 || x >= Globals.LevelController.CurrInfo.levelSizeWidth || y < 0 || y >= Globals.LevelController.CurrInfo.levelSizeHeight)
        {
            val = Consts.SPAWN_ON_BLOCK_VALUE.OUTSIDE_OF_MAY_BOUNDS;
        }
        else
        {
            val = (_TheGrid[x, y].BlockID != 255 && _TheGrid[x, y].PhysBlockType == 255 && _TheGrid[x, y].FixtureType == 255) ? Consts.SPAWN_ON_BLOCK_VALUE.NORMAL_SPAWNING_ALLOWED : Consts.SPAWN_ON_BLOCK_VALUE.SPAWNING_NOT_ALLOWED_ON_BLOCKS;
            
            if (onBlockType == Consts.ONLY_BLOCK_TYPES.MINABLE)
            {
                val = IsUnMinableBlock(x, y) ? Consts.SPAWN_ON_BLOCK_VALUE.FOUND_UNMINABLE : val;
            }
            else if (onBlockType == Consts.ONLY_BLOCK_TYPES.UNMINABLE)
            {
                val = IsMinableBlock(x, y) ? Consts.SPAWN_ON_BLOCK_VALUE.MINABLE : val;
            }

            if(val == Consts.SPAWN_ON_BLOCK_VALUE.NORMAL_SPAWNING_ALLOWED && IsPuzzleArea(x, y) && !Globals.DataStoreGeneral.IsTerratorLevel)
            {
                val = Consts.SPAWN_ON_BLOCK_VALUE.ON_PUZZLE_AREA;
            }
        }

        return val;
    }

    public bool IsCrackableBlock(int x, int y)
    {
        return _TheGrid[x, y].BlockID == Consts.BLOCK.TYPES.BOMB;
    }

    public bool IsUnMinableBlock(int x, int y)
    {
        return IsUnminable(_TheGrid[x, y].BlockID) && !IsPhysBlock(x, y);
    }

    public bool IsMinableBlock(int x, int y)
    {
        return _TheGrid[x, y].BlockID != 255 && !IsUnminable(_TheGrid[x, y].BlockID) && !IsPhysBlock(x, y);
    }

    /// <summary>
    /// True for every BlockID except 0, including the empty value 255.
    /// </summary>
    public bool IsNotMinableType0(int x, int y)
    {
        return _TheGrid[x, y].BlockID != 0;
    }

    /// <summary>
    /// Solid static neighbour test used by all the edge and corner logic; physics blocks do not
    /// count, so they never join edges with static blocks.
    /// </summary>
    public bool IsBlockAndNotPhysBlock(int x, int y)
    {
        return _TheGrid[x, y].BlockID != 255 && _TheGrid[x, y].PhysBlockType == 255;
    }

    /// <summary>
    /// Plain blocks only, with no physics block or fixture, filtered by minability; an unknown
    /// spawn type returns false.
    /// </summary>
    public bool CanSpawnOnBlock(int x, int y, int blockSpawnType)
    {
        bool retVal = false;

        switch (blockSpawnType)
        {
            case Consts.SPAWN_NEW_BLOCK.MINABLE:
                retVal = _TheGrid[x, y].BlockID != 255 && _TheGrid[x, y].PhysBlockType == 255 && _TheGrid[x, y].FixtureType == 255 && !IsUnminable(_TheGrid[x, y].BlockID);
                break;

            case Consts.SPAWN_NEW_BLOCK.UNMINABLE:
                retVal = _TheGrid[x, y].BlockID != 255 && _TheGrid[x, y].PhysBlockType == 255 && _TheGrid[x, y].FixtureType == 255 && IsUnminable(_TheGrid[x, y].BlockID);
                break;

            case Consts.SPAWN_NEW_BLOCK.ANY:
                retVal = _TheGrid[x, y].BlockID != 255 && _TheGrid[x, y].PhysBlockType == 255 && _TheGrid[x, y].FixtureType == 255;
                break;
        }

        return retVal;
    }

    public bool IsPhysBlock(int x, int y)
    {
        return _TheGrid[x, y].PhysBlockType != 255;
    }

    public bool IsMagneticPath(int x, int y)
    {
        return _TheGrid[x, y].MagneticPath != 255;
    }

    public bool IsLiquid(int x, int y)
    {
        return _TheGrid[x, y].LiquidType != 255;
    }

    /// <summary>
    /// The cell flag alone is not enough; the point must also lie inside the liquid line collider's
    /// bounds, so a point in the top of a partly filled cell is not in liquid.
    /// </summary>
    public bool IsActuallyInLiquid(Vector2 pos)
    {
        bool actuallyInLiquid = false;
        if (IsLiquid((int)pos.x, (int)pos.y))
        {
            if (_TheGrid[(int)pos.x, (int)pos.y].LiquidCollider.bounds.Contains(pos))
            {
                actuallyInLiquid = true;
            }
        }
        return actuallyInLiquid;
    }

    public bool IsVisibleOrLiquid(int x, int y)
    {
        return IsVisible(x, y) || IsLiquid(x, y);
    }

    public bool IsVisibleOrLiquidOrDoor(int x, int y)
    {
        return IsVisible(x, y) || IsLiquid(x, y) || IsDoorClosed(x, y);
    }

    public bool IsWeb(int x, int y)
    {
        return _TheGrid[x, y].WebType != Consts.WEBS.TYPE.NOT_ACTIVE;
    }

    /// <summary>
    /// Occupied by a stationary enemy other than the caller; the enemy's own slot returns false.
    /// </summary>
    public bool IsStationaryEnemy(int x, int y, int ourEnemySlotNo)
    {
        bool retVar = (_TheGrid[x, y].StationaryEnemySlotNo != 255);

        if (retVar && ourEnemySlotNo == _TheGrid[x, y].StationaryEnemySlotNo)
            retVar = false;

        return retVar;
    }

    public bool IsFixture(int x, int y)
    {
        return _TheGrid[x, y].FixtureType != Consts.FIXTURES.ID.NOT_ACTIVE;
    }

    public void RemoveWeb(int x, int y)
    {
        _TheGrid[x, y].WebGO.GetComponent<Webs>().DisolveNow(Consts.WEBS.TYPE.TWEEN_SIZE);
    }

    /// <summary>
    /// Excludes both unset cells and the AURA grouped ID, so the grouped central area never counts
    /// as a puzzle area.
    /// </summary>
    public bool IsPuzzleArea(int x, int y)
    {
        return _TheGrid[x, y].PuzzleAreaGroupID != 255 && _TheGrid[x, y].PuzzleAreaGroupID != Consts.PUZZLE.AURA_AREAS_GROUPED_ID;
    }

    /// <summary>
    /// For puzzle chests it also asks the physics block controller to check the puzzle's
    /// completion, and ignores that result.
    /// </summary>
    private bool IsMiniMapPuzzleArea(int x, int y)
    {
        if (IsPuzzleArea(x, y) && IsFixture(x, y) && _TheGrid[x, y].FixtureType == Consts.FIXTURES.ID.CHEST)
        {
            Globals.PhysBlockController.IsPuzzleComplete(GetPuzzleAreaGroupID(x, y));
        }

        return IsPuzzleArea(x, y);
    }

    /// <summary>
    /// Another physics block is moving through the cell; pass -1 to treat any moving block as
    /// other.
    /// </summary>
    public bool IsPhysMoving(int x, int y, int ourPhysID)
    {
        return _TheGrid[x, y].MovingPhysBlock != 255 && _TheGrid[x, y].MovingPhysBlock != ourPhysID;
    }

    private bool IsSpriteVisible(int x, int y, int sprite)
    {
        return _TheGrid[x, y].Sprites[sprite] != 255;
    }

    /// <summary>
    /// Walks the grid from startPos toward the mouse one cell boundary at a time, stopping at the
    /// first block, at the level edge or beyond two cells on either axis. It then intersects the
    /// line through both points with the last boundary crossed. If the start cell already holds a
    /// block, startPos itself is returned.
    /// </summary>
    private Vector2 GetLaserHitPoint(Vector2 startPos, Vector2 mousePos)
    {
        //Skip all this if our cursor is over the same block we are currently on.
        if (IsVisible((int)startPos.x, (int)startPos.y))
        {
            return startPos;
        }

        float blockMouseX = mousePos.x;
        float blockMouseY = mousePos.y;

        float dx = blockMouseX - startPos.x;
        float dy = blockMouseY - startPos.y;

        // Distance along the ray, in parametric units, between consecutive vertical and horizontal
        // grid lines; a zero component gives infinity, so that axis is never stepped.
        float DeltaX = Mathf.Abs(1.0f / dx);
        float DeltaY = Mathf.Abs(1.0f / dy);

        int stepY = (dy >= 0f) ? 1 : -1;
        int stepX = (dx >= 0f) ? 1 : -1;

        int xPos = (int)startPos.x;
        int yPos = (int)startPos.y;

        int xCurrPos = xPos;
        int yCurrPos = yPos;

        // Row before the latest step; if it still equals yCurrPos, the last step crossed a
        // vertical line, otherwise a horizontal one.
        int lasty = yCurrPos;

        float decX;
        float decY;
        float decStartX = startPos.x - (int)startPos.x;
        float decStartY = startPos.y - (int)startPos.y;

        // Initial distance to the first grid line. From x 2.25 heading right with dx 3, decX =
        // 0.75 / 3 = 0.25.
        if (dx > 0f)
        {
            decX = ((1.0f - decStartX) * DeltaX);
        }
        else
        {
            decX = (decStartX * DeltaX);
        }

        if (dy > 0f)
        {
            decY = ((1.0f - decStartY) * DeltaY);
        }
        else
        {
            decY = (decStartY * DeltaY);
        }

        do
        {
            if (decX <= decY)
            {
                decX += DeltaX;
                xCurrPos += stepX;
            }
            else if (decX > decY)
            {
                decY += DeltaY;
                yCurrPos += stepY;
            }

            //Do we hit a solid block?
            if (Mathf.Abs(xCurrPos - xPos) > 2 ||
                Mathf.Abs(yCurrPos - yPos) > 2 ||
                xCurrPos < 0 ||
                xCurrPos >= Globals.LevelController.CurrInfo.levelSizeWidth ||
                yCurrPos < 0 ||
                yCurrPos >= Globals.LevelController.CurrInfo.levelSizeHeight ||
                IsVisible(xCurrPos, yCurrPos))
                break;

            lasty = yCurrPos;

        } while (true);

        float m = (startPos.y - blockMouseY) / (startPos.x - blockMouseX);

        if (Mathf.Approximately(startPos.x, blockMouseX))
        {
            m = 1.0f;
        }

        float c = startPos.y - (m * startPos.x);

        Vector2 ret;
        // The ray crossed a vertical line; stepping left it hits the block's right edge, hence x +
        // 1. From (2.25, 3.5) toward (5.25, 3.5) with a block at (3, 3), the result is (3, 3.5).
        if (yCurrPos == lasty)
        {
            if (stepX == -1)
            {
                xCurrPos = xCurrPos + 1;
            }

            ret = new Vector2(xCurrPos, (m * xCurrPos) + c);
        }
        else
        {
            // The ray crossed a horizontal line; stepping down it hits the block's top edge, hence
            // y + 1.
            if (stepY == -1)
            {
                yCurrPos = yCurrPos + 1;
            }

            ret = new Vector2((yCurrPos - c) / m, yCurrPos);
        }

        // Caps the result at 99 units from the start.
        ret = Vector2.MoveTowards(startPos, ret, 99f);

        return ret;
    }

    /// <summary>
    /// A static block is reachable if it lies within one cell of the player's cell on both axes. A
    /// diagonal target is refused when both orthogonal cells between are blocks: from (5, 5) to (6,
    /// 6), that means (5, 6) and (6, 5).
    /// </summary>
    private bool IsMinable(int blockX, int blockY)
    {
        if (IsBlockAndNotPhysBlock(blockX, blockY))
        {
            int diffX = blockX - Globals.PlayerController.PlayerInfo.CurrBlockX;
            int diffY = blockY - Globals.PlayerController.PlayerInfo.CurrBlockY;

            int diffXAbs = Mathf.Abs(diffX);
            int diffYAbd = Mathf.Abs(diffY);

            if (diffXAbs > 1 || diffYAbd > 1)
            {
                return false;
            }
            else if (diffXAbs == 1 && diffYAbd == 1)
            {
                //If there are blocks between our current position and this position, can't mine.
                if (IsVisible(Globals.PlayerController.PlayerInfo.CurrBlockX + diffXAbs - 1, Globals.PlayerController.PlayerInfo.CurrBlockY + diffY) &&
                    IsVisible(Globals.PlayerController.PlayerInfo.CurrBlockX + diffX, Globals.PlayerController.PlayerInfo.CurrBlockY + diffYAbd - 1))
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A Terrator bite succeeds only inside the level on a minable block with no item that the
    /// laser is not currently mining; it mines with the Terrator sound.
    /// </summary>
    public bool TerratorEatBlock(int blockToEatX, int blockToEatY)
    {
        bool retVal = false;

        if (blockToEatX >= 0 && blockToEatX < Globals.LevelController.CurrInfo.levelSizeWidth && blockToEatY >= 0 && blockToEatY < Globals.LevelController.CurrInfo.levelSizeHeight && 
            IsVisible(blockToEatX, blockToEatY) &&
            _TheGrid[blockToEatX, blockToEatY].ItemID == 255 &&
            CanMineThisBlock(blockToEatX, blockToEatY) &&
            !IsBlockBeingMined(blockToEatX, blockToEatY)
            )
        {
            Mine(blockToEatX, blockToEatY, true);

            retVal = true;
        }

        return retVal;
    }

    /// <summary>
    /// num chooses explosion animator 5 + num, so only 0 to 3 are valid; Mine's result is not
    /// checked.
    /// </summary>
    public void MineCrackedBlock(int x, int y, int num)
    {
        _MineAnim[5 + num].AnimationStart(x + 0.5f, y + 0.5f);
        Mine(x, y, false);
    }

    /// <summary>
    /// Removes the block at a cell. It collects the item first and returns false only if the
    /// backpack refuses it. It then plays sounds, updates stats and the mini map, removes the
    /// cell's quads, rebuilds the edges and corners of the surrounding cells, frees adjacent
    /// physics blocks, flushes the mesh and refreshes colliders.
    /// </summary>
    public bool Mine(int blockX, int blockY, bool terratorEat)
    {
        if (_TheGrid[blockX, blockY].ItemID != 255)
        {
            // A nonzero result from AddToBackpack means the item was refused; nothing has been
            // changed yet, so the block and item stay.
            if (Globals.GUI_Backpack.AddToBackpack(_TheGrid[blockX, blockY].ItemType, _TheGrid[blockX, blockY].ItemID, 1, false, 0, false, 0) != 0)
            {
                return false;
            }

            if(Globals.DataStoreInventory.GetItem(_TheGrid[blockX, blockY].ItemType, _TheGrid[blockX, blockY].ItemID).Consumable)
            {
                Globals.SoundController.PlaySound(Consts.SOUND.ID.ITEM_PICKUP);
            }
            else
            {
                switch (Globals.DataStoreInventory.GetItem(_TheGrid[blockX, blockY].ItemType, _TheGrid[blockX, blockY].ItemID).ItemType)
                {
                    case 2:
                        Globals.SoundController.PlaySound(111);
                        break;
                    case 8:
                        Globals.SoundController.PlaySound(112);
                        break;
                    case 9:
                        Globals.SoundController.PlaySound(113);
                        break;
                    case 3:
                        Globals.SoundController.PlaySound(114);
                        break;
                    case 4:
                        Globals.SoundController.PlaySound(115);
                        break;
                    default:
                        break;
                    }
            }


            // The item particle is deactivated rather than destroyed, and the reference is
            // dropped.
            if (_TheGrid[blockX, blockY].ItemParticle)
            {
                _TheGrid[blockX, blockY].ItemParticle.SetActive(false);
                _TheGrid[blockX, blockY].ItemParticle = null;
            }

            Globals.LevelController.ftGroup.StartFT(new Vector2(blockX + (1 / 2f), blockY + (1 / 2f)), Consts.FT.TYPE.ITEM_FOUND, Globals.DataStoreInventory.GetItem(_TheGrid[blockX, blockY].ItemType, _TheGrid[blockX, blockY].ItemID).ItemName);

            // Removes the icon stored by ItemSetSeen, so an item never seen leaves no icon behind.
            if(_TheGrid[blockX, blockY].ItemMiniMapIcon != -1)
            {
                Globals.GUI_Hud.MiniMap.RemoveItemIcon(_TheGrid[blockX, blockY].ItemMiniMapIcon);
                _TheGrid[blockX, blockY].ItemMiniMapIcon = -1;
            }

            _TheGrid[blockX, blockY].ItemID = 255;
        }

        // Terrator bites use a per-world sound multiplier; a laser-mined bomb plays no mining
        // sound here.
        if ( terratorEat )
        {
            Globals.SoundController.PlaySound(Consts.SOUND.ID.MINE_BASE + Globals.DataStoreGeneral.CurrWorldID, Consts.TERRATOR.EAT_BLOCK_SOUND_MUL[Globals.DataStoreGeneral.CurrWorldID]);
        }
        else if ( !IsCrackableBlock(blockX, blockY) )
        {
            Globals.SoundController.PlaySound(Consts.SOUND.ID.MINE_BASE + Globals.DataStoreGeneral.CurrWorldID);
        }

        SetPhysBlockMiniMap(blockX, blockY, true);

        Globals.DataStoreStats.StatsIncreaseBlocksMined();

        //Remove our current blocks sprites
        for (int sprite = 0; sprite < NUM_SPRITES; sprite++)
        {
            RemoveSprite(blockX, blockY, sprite);
        }

        //Remove the corners + edges of other blocks in adjecent and corners, where they meet this blocks sprite positioning.
        RemoveSprite(blockX - 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R);
        RemoveSprite(blockX + 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L);
        RemoveSprite(blockX + 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L);
        RemoveSprite(blockX - 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R);
        RemoveSprite(blockX + 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_L);
        RemoveSprite(blockX - 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_R);

        // For each static neighbour whose type is not 0, the edge and outer corners facing this
        // cell are removed, so that they can be re-added below against open space.
        if (IsBlockAndNotPhysBlock(blockX, blockY + 1) && _TheGrid[blockX, blockY + 1].BlockID != 0)
        {
            RemoveSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L);
            RemoveSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_TOP);
            RemoveSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R);
        }
        if (IsBlockAndNotPhysBlock(blockX + 1, blockY) && _TheGrid[blockX + 1, blockY].BlockID != 0)
        {
            RemoveSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L);
            RemoveSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_SIDE_L);
            RemoveSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L);
        }
        if (IsBlockAndNotPhysBlock(blockX, blockY - 1) && _TheGrid[blockX, blockY - 1].BlockID != 0)
        {
            RemoveSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L);
            RemoveSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_BTM);
            RemoveSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R);
        }
        if (IsBlockAndNotPhysBlock(blockX - 1, blockY) && _TheGrid[blockX - 1, blockY].BlockID != 0)
        {
            RemoveSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R);
            RemoveSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_SIDE_R);
            RemoveSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R);
        }
        if (IsBlockAndNotPhysBlock(blockX - 1, blockY + 1) && _TheGrid[blockX - 1, blockY + 1].BlockID != 0)
        {
            RemoveSprite(blockX - 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R);
        }
        if (IsBlockAndNotPhysBlock(blockX + 1, blockY + 1) && _TheGrid[blockX + 1, blockY + 1].BlockID != 0)
        {
            RemoveSprite(blockX + 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L);
        }
        if (IsBlockAndNotPhysBlock(blockX + 1, blockY - 1) && _TheGrid[blockX + 1, blockY - 1].BlockID != 0)
        {
            RemoveSprite(blockX + 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L);
        }
        if (IsBlockAndNotPhysBlock(blockX - 1, blockY - 1) && _TheGrid[blockX - 1, blockY - 1].BlockID != 0)
        {
            RemoveSprite(blockX - 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R);
        }

        // Clearing the block before the additions below makes IsBlockAndNotPhysBlock and
        // EdgeHardOrSoft see this cell as open, so each neighbour's new edge uses row 0 on this
        // side.
        _TheGrid[blockX, blockY].BlockID = 255;

        if(_TheGrid[blockX, blockY].ItemType == (int)Consts.SPRITE_TYPE.GAS_ANIM || _TheGrid[blockX, blockY].ItemType == (int)Consts.SPRITE_TYPE.ITEM_ANIM)
        {
            _MeshFG.RemoveAnimation(blockX, blockY);
        }

        if (_TheGrid[blockX, blockY].ItemLight)
        {
            Destroy(_TheGrid[blockX, blockY].ItemLight);
        }

        //Now we must draw the sprites for any visible block near our now gone-block
        AddSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_TOP, 0, -EDGE_OFFSET);
        AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_BTM, 0, EDGE_OFFSET);
        AddSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_SIDE_L, -EDGE_OFFSET, 0);
        AddSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_SIDE_R, EDGE_OFFSET, 0);

        // When the cell above and a side cell are both static blocks, a filled diagonal between
        // them gives the upper cell an inner corner; an open diagonal turns the side cell's inner
        // corner into a diagonal corner.
        if (IsBlockAndNotPhysBlock(blockX, blockY + 1))
        {
            if (IsBlockAndNotPhysBlock(blockX - 1, blockY))
            {
                if (IsBlockAndNotPhysBlock(blockX - 1, blockY + 1))
                {
                    AddSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L, -EDGE_OFFSET, -EDGE_OFFSET);
                }
                else
                {
                    RemoveSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R);
                    AddSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_R, EDGE_OFFSET, EDGE_OFFSET);
                }
            }

            if (IsBlockAndNotPhysBlock(blockX + 1, blockY))
            {
                if (IsBlockAndNotPhysBlock(blockX + 1, blockY + 1))
                {
                    AddSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R, EDGE_OFFSET, -EDGE_OFFSET);
                }
                else
                {
                    RemoveSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L);
                    AddSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_L, -EDGE_OFFSET, EDGE_OFFSET);
                }
            }
        }

        if (IsBlockAndNotPhysBlock(blockX, blockY - 1))
        {
            if (IsBlockAndNotPhysBlock(blockX - 1, blockY))
            {
                if (IsBlockAndNotPhysBlock(blockX - 1, blockY - 1))
                {
                    AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_L, -EDGE_OFFSET, EDGE_OFFSET);
                }
                else
                {
                    RemoveSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_R);
                    AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_L, -EDGE_OFFSET, EDGE_OFFSET);
                }
            }

            if (IsBlockAndNotPhysBlock(blockX + 1, blockY))
            {
                if (IsBlockAndNotPhysBlock(blockX + 1, blockY - 1))
                {
                    AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_IN_R, EDGE_OFFSET, EDGE_OFFSET);
                }
                else
                {
                    RemoveSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_IN_L);
                    AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_DIAG_R, EDGE_OFFSET, EDGE_OFFSET);
                }
            }
        }

        // A side neighbour gets an outer corner on each end where both its diagonal cell and the
        // orthogonal cell across the gap are open.
        if (IsBlockAndNotPhysBlock(blockX - 1, blockY))
        {
            if (!IsBlockAndNotPhysBlock(blockX - 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX, blockY + 1))
            {
                AddSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R, EDGE_OFFSET, EDGE_OFFSET);
            }
            
            if (!IsBlockAndNotPhysBlock(blockX - 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX, blockY - 1))
            {
                AddSprite(blockX - 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R, EDGE_OFFSET, -EDGE_OFFSET);
            }
        }
        
        if (IsBlockAndNotPhysBlock(blockX + 1, blockY))
        {
            if (!IsBlockAndNotPhysBlock(blockX + 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX, blockY + 1))
            {
                AddSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L, -EDGE_OFFSET, EDGE_OFFSET);
            }
            
            if (!IsBlockAndNotPhysBlock(blockX + 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX, blockY - 1))
            {
                AddSprite(blockX + 1, blockY, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L, -EDGE_OFFSET, -EDGE_OFFSET);
            }
        }

        if (IsBlockAndNotPhysBlock(blockX, blockY + 1))
        {
            if (!IsBlockAndNotPhysBlock(blockX - 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX - 1, blockY))
            {
                AddSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L, -EDGE_OFFSET, -EDGE_OFFSET);
            }

            if (!IsBlockAndNotPhysBlock(blockX + 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX + 1, blockY))
            {
                AddSprite(blockX, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R, EDGE_OFFSET, -EDGE_OFFSET);
            }
        }

        if (IsBlockAndNotPhysBlock(blockX, blockY - 1))
        {
            if (!IsBlockAndNotPhysBlock(blockX - 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX - 1, blockY))
            {
                AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L, -EDGE_OFFSET, EDGE_OFFSET);
            }

            if (!IsBlockAndNotPhysBlock(blockX + 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX + 1, blockY))
            {
                AddSprite(blockX, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R, EDGE_OFFSET, EDGE_OFFSET);
            }
        }

        // A diagonal neighbour that now touches the gap only at a point, with both cells between
        // it and the gap open, gets the outer corner pointing at it.
        if (IsBlockAndNotPhysBlock(blockX + 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX + 1, blockY) && !IsBlockAndNotPhysBlock(blockX, blockY + 1))
        {
            AddSprite(blockX + 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_L, -EDGE_OFFSET, -EDGE_OFFSET);
        }
        
        if (IsBlockAndNotPhysBlock(blockX - 1, blockY + 1) && !IsBlockAndNotPhysBlock(blockX - 1, blockY) && !IsBlockAndNotPhysBlock(blockX, blockY + 1))
        {
            AddSprite(blockX - 1, blockY + 1, (int)BLOCK_SPRITES.EDGE_CRN_BTM_OUT_R, EDGE_OFFSET, -EDGE_OFFSET);
        }

        if (IsBlockAndNotPhysBlock(blockX + 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX + 1, blockY) && !IsBlockAndNotPhysBlock(blockX, blockY - 1))
        {
            AddSprite(blockX + 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_L, -EDGE_OFFSET, EDGE_OFFSET);
        }

        if (IsBlockAndNotPhysBlock(blockX - 1, blockY - 1) && !IsBlockAndNotPhysBlock(blockX - 1, blockY) && !IsBlockAndNotPhysBlock(blockX, blockY - 1))
        {
            AddSprite(blockX - 1, blockY - 1, (int)BLOCK_SPRITES.EDGE_CRN_TOP_OUT_R, EDGE_OFFSET, EDGE_OFFSET);
        }

        // A fire stream rooted in the mined cell is stopped.
        if (_TheGrid[blockX, blockY].TartarusFireStreamID != -1)
        {
            Globals.EnemyController.StopTartarusFireStream(_TheGrid[blockX, blockY].TartarusFireStreamID);
        }

        // Physics blocks in the four orthogonal neighbours may now fall or be pulled by magnets;
        // the fall distance is not clamped.
        ChkPhysBlockDislodge(blockX, blockY, Consts.PHYS_BLOCKS.IGNORE_FALL_DISTANCE);

        // One flush covers all the SET-flag edits above.
        _MeshFG.UpdateMeshDirty();

        //Update the collider next to the block we mined (inc. diagonals) + 1 block rim
        UpdateColliders(blockX, blockY, 1, 1);

        return true;
    }

    //Update the colours for areas
    public void SetPhysBlockMiniMap(int blockX, int blockY, bool remove)
    {
        // Puzzle areas keep their colour; otherwise removal paints colour 0 and a dislodge paints
        // the minable colour.
        int color = 0;

        if (IsMiniMapPuzzleArea(blockX, blockY))
        {
            color = _PuzzleAreaColorIdx;
        }
        else if (remove)
        {
            color = 0;
        }
        else //block dislodge
        {
            color = _BlockMinableColorIdx;
        }

        Globals.GUI_Hud.MiniMap.UpdateSprite(blockX, blockY, color);
    }

    public void DebugBlock(int x, int y)
    {
    }

    public Vector2 GetPuzzleDoorLoc(int p)
    {
        return _ThePuzzleDoors[p];
    }

    public Vector2 GetOxygenLoc(int p)
    {
        return _TheFixtureOxygen[p].ThePos;
    }

    public Vector2 GetTeleporterLoc(int p)
    {
        return _TheFixtureTeleporter[p];
    }

    public bool IsOxygenStationEmpty(int p)
    {
        return _TheFixtureOxygen[p].TheGO.GetComponent<FixtureOxygenStation>().IsOxygenStationEmpty();
    }

    /// <summary>
    /// Returns the centre of the cell just outside the area's door: to the right if that cell is
    /// empty and outside the area, otherwise to the left. A door at (20, 8) gives (21.5, 8.5) or
    /// (19.5, 8.5); a cell outside any area gives (0, 0).
    /// </summary>
    public Vector2 GetPuzzleDoorOutside(int x, int y)
    {
        if (!IsPuzzleArea(x, y))
        {
            return Vector2.zero;
        }

        Vector2 retVal = _ThePuzzleDoors[_TheGrid[x, y].PuzzleAreaGroupID];
        if (IsEmpty((int)retVal.x + 1, (int)retVal.y) && !IsPuzzleArea((int)retVal.x + 1, (int)retVal.y))
        {
            retVal = retVal + new Vector2(1.5f, 0.5f);
        }
        else
        {
            retVal = retVal + new Vector2(-0.5f, 0.5f);
        }

        return retVal;
    }

    /// <summary>
    /// Rebuilds a puzzle area from its snapshot in three passes: restore the data of every cell
    /// that is not an unminable static block, recreate those cells, then rebuild the unminable
    /// cells. Restoring all data before any CreateBlock call means EdgeHardOrSoft sees final
    /// neighbours. One mesh flush follows.
    /// </summary>
    public void RestorePuzzleArea(int groupID)
    {
        Globals.DataStoreStats.NumTimesResetPuzzle[Globals.DataStoreGeneral.CurrWorldID]++;

        Globals.DataStoreStats.NumTimesResetPuzzleDetail[Globals.DataStoreGeneral.CurrWorldID, groupID]++;

        for (int i = 0; i < _TheGridOrig[groupID].Count; i++)
        {
            int x = _TheGridOrig[groupID][i].posX;
            int y = _TheGridOrig[groupID][i].posY;

            if (!IsUnMinableBlock(x, y))
            {
                //Kill anything that's in this block.
                int collidersHit = _collidersHit.Length;

                while (collidersHit == _collidersHit.Length)
                {
                    // Collects enemies and physics objects overlapping this cell's square on the
                    // puzzle kill layers.
                    collidersHit = Physics2D.OverlapAreaNonAlloc(new Vector2(x, y), new Vector2(x + (1), y + (1)), _collidersHit, Consts.LAYERS.MASKS.PUZZLE_ZONE_KILL);

                    for (int a = 0; a < collidersHit; a++)
                    {
                        if (_collidersHit[a].CompareTag("EnemyTag"))
                        {
                            // Enemy colliders sit on a child object whose parent holds EnemyAI, so
                            // the slot number is read from the parent.
                            Globals.EnemyController.DamageEnemy(_collidersHit[a].transform.parent.GetComponent<EnemyAI>().EnemySlotNo, Consts.ENEMY.DAMAGE_RESETPUZZLE, false, false, Consts.SOUND.ENEMY_DEATH_PARAMETERS.KILLED_THIS_FRAME, Consts.SOUND.ENEMY_DEATH_PARAMETERS.SOUND_DELAY, Consts.ENEMY.EXPLOSION_TYPE_PARTICLE.REGULAR);
                        }

                        if (_collidersHit[a].CompareTag("PhysObjectTag"))
                        {
                            _collidersHit[a].transform.parent.GetComponent<PhysObject>().KillObject();
                        }
                    }
                } //If we are in these colliders, kill us!

                //Need to get rid of all the blocks that were on this IF it was empty
                if ((_TheGrid[x, y].BlockID == 255 || IsPhysBlock(x, y)) && (_TheGridOrig[groupID][i].BlockID != 255 && _TheGridOrig[groupID][i].PhysBlockType == 255))
                {
                    Globals.DataStoreStats.NumBlocksMined[Globals.DataStoreGeneral.CurrWorldID]--;
                }

                //Remove all sprites
                for (int a = 0; a < NUM_SPRITES; a++)
                {
                    // The item slot is left as it is; quads are removed only if a block is
                    // present, but every other slot takes its snapshot value.
                    if (a != (int)BLOCK_SPRITES.ITEM)
                    {
                        if (_TheGrid[x, y].BlockID != 255)
                        {
                            RemoveSprite(x, y, a);
                        }

                        _TheGrid[x, y].Sprites[a] = _TheGridOrig[groupID][i].Sprites[a];
                    }
                }

                _TheGrid[x, y].BlockID = _TheGridOrig[groupID][i].BlockID;
                _TheGrid[x, y].PhysBlockType = _TheGridOrig[groupID][i].PhysBlockType;
                _TheGrid[x, y].PhysBlockID = _TheGridOrig[groupID][i].PhysBlockID;
                // Clears crack progress; the crack slot itself was restored from the snapshot
                // above.
                _TheGrid[x, y].CrackStage = 255;

                if (IsWeb(x, y))
                {
                    RemoveWeb(x, y);
                }
            }
        }

        for (int i = 0; i < _TheGridOrig[groupID].Count; i++)
        {
            int x = _TheGridOrig[groupID][i].posX;
            int y = _TheGridOrig[groupID][i].posY;

            if (!IsUnMinableBlock(x, y))
            {
                CreateBlock(x, y, DIRTY.SET, false);
            }
        }

        for (int i = 0; i < _TheGridOrig[groupID].Count; i++)
        {
            int x = _TheGridOrig[groupID][i].posX;
            int y = _TheGridOrig[groupID][i].posY;

            // Unminable cells are rebuilt after all the others so that their edges see the
            // restored neighbours.
            if (IsUnMinableBlock(x, y))
            {
                if (_TheGrid[x, y].BlockID != 255)
                {
                    //Remove stuff for type0
                    for (int a = 0; a < NUM_SPRITES; a++)
                    {
                        int oldSpriteValue = 255;

                        // A snapshot value of 253 keeps the slot's current value through the
                        // removal; every other slot is cleared to 255 first.
                        if (_TheGridOrig[groupID][i].Sprites[a] == 253)
                        {
                            oldSpriteValue = _TheGrid[x, y].Sprites[a];
                        }

                        RemoveSprite(x, y, a);

                        _TheGrid[x, y].Sprites[a] = oldSpriteValue;
                    }
                }

                for (int a = 0; a < _TheGrid[x, y].Sprites.Length; a++)
                {
                    if (_TheGridOrig[groupID][i].Sprites[a] != 253)
                    {
                        _TheGrid[x, y].Sprites[a] = _TheGridOrig[groupID][i].Sprites[a];
                    }
                }

                CreateBlock(x, y, DIRTY.SET, false);
            }
        }

        _MeshFG.UpdateMeshDirty();
    }

    /// <summary>
    /// Moves a physics block one step left or right. It finds the block's origin, refuses a pull
    /// with a block two columns away on the far side, checks each part on the leading edge for a
    /// block or door beyond it, and notes magnet bits. If nothing blocks it, the block is handed to
    /// the physics block controller and its cells are blanked.
    /// </summary>
    public void MakeBlockPhysical(int blockX, int blockY, int dir, bool push)
    {
        int physTypeID = _TheGrid[blockX, blockY].PhysBlockType;
        int physID = _TheGrid[blockX, blockY].PhysBlockID;
        int blockID = _TheGrid[blockX, blockY].BlockID;

        int offsetID = _TheGrid[blockX, blockY].Sprites[0];

        // The FACE slot holds this cell's index in the type's blocks array, so subtracting that
        // offset gives the origin: cell (12, 4) with offset (1, 0) gives (11, 4).
        IntVector2 currentBlock = new IntVector2(blockX, blockY) - Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[offsetID];

        IntVector2 blockMove = (IntVector2)new Vector2(0f, 0f);

        bool move = true;
        bool obstacleFound = false;

        if (!push)
        {
            //Don't allow moving infront if there is a block infront which isn't this phys block.
            if (Globals.PlayerController.PlayerInfo.FacingLeft)
            {
                // Pulling while facing left checks two columns to the right, otherwise two columns
                // to the left; a block there cancels the pull.
                if (IsVisible(blockX + 2, blockY))
                {
                    return;
                }
            }
            else
            {
                if (IsVisible(blockX - 2, blockY))
                {
                    return;
                }
            }
        }

        int activeBlockIndex = -1;
        bool keepToOrigin = false;
        byte magPath;
        bool foundLockedDoorOnTheWay = false;

        for (int i = 0; i < Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks.Length; i++)
        {
            if (Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i] != Consts.PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
            {
                magPath = GetMagnetizedPath(currentBlock.X + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i].X, currentBlock.Y + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i].Y, blockID);
                // Horizontal magnet bits under any part, or beyond a leading part, set
                // keepToOrigin, which is passed to MakeBlockActive.
                if ((Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT)) ||
                    (Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT)) ||
                    (Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT)) ||
                    (Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT)))
                {
                    keepToOrigin = true;
                }

                if (dir == Consts.DIRECTION.LEFT) //left
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].leftBlock[i])
                    {
                        blockMove = currentBlock + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i];

                        activeBlockIndex = i;

                        magPath = GetMagnetizedPath(blockMove.X - Consts.DIRECTION.RIGHT, blockMove.Y, blockID);
                        if ((Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT)) ||
                                (Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT)))
                        {
                            keepToOrigin = true;
                        }

                        if (IsVisible(blockMove.X - 1, blockMove.Y))
                        {
                            obstacleFound = true;
                            move = false;
                            break; //Ends loop
                        }
                        else if (_TheGrid[blockMove.X - 1, blockMove.Y].FixtureType == Consts.FIXTURES.ID.DOOR)
                        {
                            foundLockedDoorOnTheWay = true;
                            obstacleFound = true;
                            move = false;
                            break;
                        }
                    }
                }
                else
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].rightBlock[i])
                    {
                        blockMove = currentBlock + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i];

                        activeBlockIndex = i;

                        magPath = GetMagnetizedPath(blockMove.X + Consts.DIRECTION.RIGHT, blockMove.Y, blockID);
                        if ((Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT)) ||
                                (Utils.IsBitSetNotNull(magPath, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT)))
                        {
                            keepToOrigin = true;
                        }


                        if (IsVisible(blockMove.X + 1, blockMove.Y))
                        {
                            obstacleFound = true;
                            move = false;
                            break;
                        }
                        else if (_TheGrid[blockMove.X + 1, blockMove.Y].FixtureType == Consts.FIXTURES.ID.DOOR)
                        {
                            foundLockedDoorOnTheWay = true;
                            obstacleFound = true;
                            move = false;
                            break;
                        }
                    }
                }
            }
        }

        // blockMove and activeBlockIndex hold the last leading part found; the controller receives
        // them together with the origin and direction.
        if (move)
        {
            Globals.PhysBlockController.MakeBlockActive(physTypeID, physID, blockID, currentBlock.X, currentBlock.Y, blockMove.X, blockMove.Y, 0, new IntVector2(dir, 0), push, activeBlockIndex, keepToOrigin);

            Globals.DataStoreStats.NumBlocksPushed[Globals.DataStoreGeneral.CurrWorldID]++;
            if (IsPuzzleArea(blockX, blockY))
            {
                Globals.DataStoreStats.NumBlocksPushedDetail[Globals.DataStoreGeneral.CurrWorldID, _TheGrid[blockX, blockY].PuzzleAreaGroupID]++;
            }

            // Every used part's cell is blanked, so the grid no longer holds the block while it
            // moves.
            for (int i = 0; i < Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks.Length; i++)
            {
                if (Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i] != Consts.PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                {
                    blockMove = currentBlock + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i];
                    RemovePhysSprite(blockMove.X, blockMove.Y);
                }
            }

            //Update the collider with +1 distance for top, bottom, and diagonal blocks (otherwise player gets stuck)
            UpdateColliders(currentBlock.X, currentBlock.Y, Globals.PhysBlockController.blockTypeInfo[physTypeID].numCols, Globals.PhysBlockController.blockTypeInfo[physTypeID].numRows);
            _MeshFG.UpdateMeshDirty();
        }
        else
        {
            if (foundLockedDoorOnTheWay && !Globals.SoundController.IsPlaying(Consts.SOUND.ID.LOCKEDDOOR))
            {
                Globals.SoundController.PlaySound(Consts.SOUND.ID.LOCKEDDOOR);
            }
        }
    }

    /// <summary>
    /// Tries to free a physics block in each of the four neighbours that lie inside the level; true
    /// if any started moving.
    /// </summary>
    public bool ChkPhysBlockDislodge(int x, int y, int clampFallDistance)
    {
        bool retVal = false;

        if (y + 1 < Globals.LevelController.CurrInfo.levelSizeHeight && ChkPhysBlockDislodge2(x, y + 1, clampFallDistance))
        {
            retVal = true;
        }

        if (y > 0 && ChkPhysBlockDislodge2(x, y - 1, clampFallDistance))
        {
            retVal = true;
        }

        if (x > 0 && ChkPhysBlockDislodge2(x - 1, y, clampFallDistance))
        {
            retVal = true;
        }

        if (x + 1 < Globals.LevelController.CurrInfo.levelSizeWidth && ChkPhysBlockDislodge2(x + 1, y, clampFallDistance))
        {
            retVal = true;
        }

        return retVal;
    }

    /// <summary>
    /// Decides whether the physics block at a cell must move. Each side is blocked if any part on
    /// that edge faces a block, a moving block or a magnet bit for that axis. Magnet masks under
    /// the parts choose a forced direction, and if the block moves, its drop target is computed and
    /// it is handed to the controller.
    /// </summary>
    private bool ChkPhysBlockDislodge2(int x, int y, int clampFallDistance)
    {
        if (!IsPhysBlock(x, y))
        {
            return false;
        }

        int physTypeID = _TheGrid[x, y].PhysBlockType;
        int offsetIndex = _TheGrid[x, y].Sprites[0];
        int physID = _TheGrid[x, y].PhysBlockID;
        int blockID = _TheGrid[x, y].BlockID;

        IntVector2 currentBlock = new IntVector2(x, y) - Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[offsetIndex];
        IntVector2 currentBlockTmp;

        bool canMoveUp = true;
        bool canMoveDown = true;
        bool canMoveLeft = true;
        bool canMoveRight = true;

        byte forceDir = 0;

        for (int i = 0; i < Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks.Length; i++)
        {
            if (Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i] != Consts.PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
            {
                currentBlockTmp = currentBlock + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i];

                if (canMoveDown)
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].bottomBlock[i])
                    {
                        if (IsVisible(currentBlockTmp.X, currentBlockTmp.Y - Consts.DIRECTION.UP) 
                            || _TheGrid[currentBlockTmp.X, currentBlockTmp.Y - Consts.DIRECTION.UP].MovingPhysBlock != 255
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X, currentBlockTmp.Y - Consts.DIRECTION.UP, blockID), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP)
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X, currentBlockTmp.Y - Consts.DIRECTION.UP, blockID), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.UP))
                        {
                            canMoveDown = false;
                        }
                    }
                }

                if (canMoveUp)
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].topBlock[i])
                    {
                        if (IsVisible(currentBlockTmp.X, currentBlockTmp.Y + Consts.DIRECTION.UP) 
                            || _TheGrid[currentBlockTmp.X, currentBlockTmp.Y + Consts.DIRECTION.UP].MovingPhysBlock != 255
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X, currentBlockTmp.Y + Consts.DIRECTION.UP, blockID), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN)
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X, currentBlockTmp.Y + Consts.DIRECTION.UP, blockID), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.DOWN))
                        {
                            canMoveUp = false;
                        }
                    }
                }

                if (canMoveLeft)
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].leftBlock[i])
                    {
                        if (IsVisible(currentBlockTmp.X - Consts.DIRECTION.UP, currentBlockTmp.Y)
                            || _TheGrid[currentBlockTmp.X - Consts.DIRECTION.UP, currentBlockTmp.Y].MovingPhysBlock != 255
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X - Consts.DIRECTION.UP, currentBlockTmp.Y, blockID), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT)
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X - Consts.DIRECTION.UP, currentBlockTmp.Y, blockID), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT))
                        {
                            canMoveLeft = false;
                        }
                    }
                }

                if (canMoveRight)
                {
                    if (Globals.PhysBlockController.blockTypeInfo[physTypeID].rightBlock[i])
                    {
                        if (IsVisible(currentBlockTmp.X + Consts.DIRECTION.UP, currentBlockTmp.Y)
                            || _TheGrid[currentBlockTmp.X + Consts.DIRECTION.UP, currentBlockTmp.Y].MovingPhysBlock != 255
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X + Consts.DIRECTION.UP, currentBlockTmp.Y, blockID), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT)
                            || Utils.IsBitSetNotNull(GetMagnetizedPath(currentBlockTmp.X + Consts.DIRECTION.UP, currentBlockTmp.Y, blockID), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT))
                        {
                            canMoveRight = false;
                        }
                    }
                }

                // A repel mask replaces any earlier mask; another mask is taken only while none is
                // held.
                byte magPath = GetMagnetizedPath(currentBlockTmp.X, currentBlockTmp.Y, blockID);
                if (magPath != 255)
                {
                    if ((magPath & (Consts.PHYS_BLOCKS.MAG_PATH.REPEL.ANYSET)) != 0)
                    {
                        forceDir = magPath;
                    }
                    else if (forceDir == 0)
                    {
                        //Don't forcedir if there is a repel and another magnet trying to be set
                        forceDir = magPath;
                    }
                }
            }
        }

        //An up magnet holds the block, otherwise any magnet setting is dropped so it can fall.
        if (canMoveDown)
        {
            if (Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP) || Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.UP))
            {
                canMoveDown = false;
            }
            else
            {
                forceDir = 0;
            }
        }

        //Work out which direction we're trying to force this to go.
        IntVector2 forcedDirection = new IntVector2(0, 0); //zero

        // Without magnets a block only falls. With a mask, up, left, right and down are tested in
        // that order, and the last one that is both set and free wins.
        if (forceDir == 0)
        {
            if (canMoveDown) 
            {
                forcedDirection = new IntVector2(0, Consts.MOVING_TO_POINT.MOVE_DIRECTION.DOWN); //Y remains negative because we're going down
            }
        }
        else
        {
            if (canMoveUp)
            {
                if ((Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP) || Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.UP)))
                {
                    forcedDirection = new IntVector2(0, Consts.MOVING_TO_POINT.MOVE_DIRECTION.UP);
                }
            }
            if (canMoveLeft)
            {
                if ((Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT) || Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT)))
                {
                    forcedDirection = new IntVector2(Consts.MOVING_TO_POINT.MOVE_DIRECTION.LEFT, 0);
                }
            }
            if (canMoveRight)
            {
                if ((Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT) || Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT)))
                {
                    forcedDirection = new IntVector2(Consts.MOVING_TO_POINT.MOVE_DIRECTION.RIGHT, 0);
                }
            }
            if (canMoveDown)
            {
                if ((Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN) || Utils.IsBitSet(forceDir, Consts.PHYS_BLOCKS.MAG_PATH.REPEL.DOWN)))
                {
                    forcedDirection = new IntVector2(0, Consts.MOVING_TO_POINT.MOVE_DIRECTION.DOWN);
                }
            }
        }

        if (forcedDirection != new Utils.IntVector2(0, 0))
        {
            //Find out if we need to fall anywhere
            int forcedFallDistance = 99999;

            int posX = 0; //posX, posY is the FINAL positioning of the physblock (after going thorugh all the blocks)
            int posY = 0;
            int fallIndex = -1;

            for (int i = 0; i < Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks.Length; i++)
            {
                if (Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i] != Consts.PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                {
                    currentBlockTmp = currentBlock + Globals.PhysBlockController.blockTypeInfo[physTypeID].blocks[i];
                    RemovePhysSprite(currentBlockTmp.X, currentBlockTmp.Y);

                    // Scans down from each bottom part to the first block, or to another moving
                    // block when the clamp is IGNORE_FALL_DISTANCE, and keeps the shortest drop.
                    // Bottom parts at (10, 8) and (11, 8) with blocks at y 5 and y 3 give drops of
                    // 2 and 4, so the target is (10, 6).
                    if (forcedDirection.Y == Consts.MOVING_TO_POINT.MOVE_DIRECTION.DOWN && Globals.PhysBlockController.blockTypeInfo[physTypeID].bottomBlock[i])
                    {
                        //GO DOWNWARDS FROM THE CURRENT BLOCK UNTIL WE FIND ANOTHER BLOCK
                        for (int newY = currentBlockTmp.Y - 1; newY >= 0; newY--)
                        {
                            if (_TheGrid[currentBlockTmp.X, newY].BlockID != 255 || (IsPhysMoving(currentBlockTmp.X, newY, physID) && clampFallDistance == Consts.PHYS_BLOCKS.IGNORE_FALL_DISTANCE))
                            {
                                int distFallen = Mathf.Min((currentBlockTmp.Y - (newY + 1)), clampFallDistance);

                                //Check if this is the closest
                                if (distFallen < forcedFallDistance)
                                {
                                    posX = currentBlockTmp.X;
                                    posY = currentBlockTmp.Y - distFallen;
                                    forcedFallDistance = distFallen;
                                    fallIndex = i;
                                }

                                //Go to the next i, best fall is the highest
                                break;
                            }
                        }
                    }
                }
            }

            // For sideways or upward moves posX and posY stay 0 and fallIndex stays -1.
            Globals.PhysBlockController.MakeBlockActive(physTypeID, physID, blockID, currentBlock.X, currentBlock.Y, posX, posY, 0, forcedDirection, false, fallIndex, false);

            //Update the collider with +1 distance for top, bottom, and diagonal blocks (otherwise player gets stuck)
            UpdateColliders(currentBlock.X, currentBlock.Y, Globals.PhysBlockController.blockTypeInfo[physTypeID].numCols, Globals.PhysBlockController.blockTypeInfo[physTypeID].numRows);
            return true;
        }

        return false;
    }

    public void UpdateMesh()
    {
        _MeshFG.UpdateMeshDirty();
    }

    /// <summary>
    /// Refreshes the player's colliders, then every collider overlapping the given rectangle grown
    /// by one block on each side. For (4, 6) with a 1 by 1 range the area is (3, 5) to (6, 8). A
    /// full buffer is doubled and the query repeated, so no collider is missed.
    /// </summary>
    public void UpdateColliders(int blockBottomLeftX, int blockBottomLeftY, float rangeWidth, float rangeHeight)
    {
        Globals.PlayerController.TheCollider.RefreshColliders();

        int collidersHit = _collidersHit.Length;

        while (collidersHit == _collidersHit.Length)
        {
            collidersHit = Physics2D.OverlapAreaNonAlloc(new Vector2((int)(blockBottomLeftX - 1), (int)(blockBottomLeftY - 1)),
                new Vector2(blockBottomLeftX + rangeWidth + 1, blockBottomLeftY + rangeHeight + 1),
                _collidersHit, Consts.LAYERS.MASKS.REFRESH_COLLIDERS);

            if (collidersHit == _collidersHit.Length)
            {
                _collidersHit = new Collider2D[_collidersHit.Length * 2];
                collidersHit = _collidersHit.Length;
                continue;
            }

            for (int a = 0; a < collidersHit; a++)
            {
                // Enemy and jail colliders live on a child, so ColliderGen is taken from the
                // parent.
                if(_collidersHit[a].gameObject.layer == Consts.LAYERS.INDEX.ENEMIES || _collidersHit[a].gameObject.layer == Consts.LAYERS.INDEX.ENEMIES_JAIL)
                {
                    _collidersHit[a].transform.parent.GetComponent<ColliderGen>().RefreshColliders();    
                }
                else
                {
                    _collidersHit[a].GetComponent<ColliderGen>().RefreshColliders();
                }
            }
        }
    }

    /// <summary>
    /// Adds one edge or corner quad to a static block with a random variant from the atlas entry's
    /// random range, and stores that variant; cells without a static block are skipped.
    /// </summary>
    private void AddSprite(int x, int y, int spriteSubType, float EDGE_OFFSETX, float EDGE_OFFSETY)
    {
        if (IsBlockAndNotPhysBlock(x, y))
        {
            int blockType = EdgeHardOrSoft(x, y, spriteSubType);

            int spriteID = SpriteInfo.AtlasInfo[(int)Consts.SPRITE_TYPE.BLOCK][blockType][spriteSubType].AtlasIndexStart;
            int spriteRand = UnityEngine.Random.Range(0, SpriteInfo.AtlasInfo[(int)Consts.SPRITE_TYPE.BLOCK][blockType][spriteSubType].AtlasIndexRandomNum);

            _TheGrid[x, y].SpritesTriIdx[spriteSubType] = _MeshFG.AddBlock(x, y, spriteID + spriteRand, GetMeshZ(spriteSubType), EDGE_OFFSETX, EDGE_OFFSETY, 0, Blocks.DIRTY.SET);
            _TheGrid[x, y].Sprites[spriteSubType] = spriteRand;
        }
    }

    /// <summary>
    /// Writes one part of a physics block into a cell. face is both the atlas frame offset and the
    /// part index that later lets the block's origin be recovered.
    /// </summary>
    public void AddPhysSprite(int x, int y, int physType, int physID, int blockID, int face)
    {
        int spriteID = SpriteInfo.AtlasInfo[10][blockID][0].AtlasIndexStart;

        _TheGrid[x, y].BlockID = blockID;
        _TheGrid[x, y].SpritesTriIdx[(int)BLOCK_SPRITES.FACE] = _MeshFG.AddBlock(x, y, spriteID + face, SPRITE_Z_TYPE.FACE, 0, 0, 0, Blocks.DIRTY.SET);
        _TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.FACE] = face;
        _TheGrid[x, y].PhysBlockType = physType;
        _TheGrid[x, y].PhysBlockID = physID;
    }

    /// <summary>
    /// Removes a physics block part's face quad and clears its block and physics IDs; edge slots
    /// are not touched.
    /// </summary>
    public void RemovePhysSprite(int x, int y)
    {
        _MeshFG.RemoveBlock(x, y, GetMeshZ((int)BLOCK_SPRITES.FACE), _TheGrid[x, y].SpritesTriIdx[(int)BLOCK_SPRITES.FACE]);
        _TheGrid[x, y].Sprites[(int)BLOCK_SPRITES.FACE] = 255;
        _TheGrid[x, y].BlockID = 255;
        _TheGrid[x, y].PhysBlockType = 255;
        _TheGrid[x, y].PhysBlockID = 255;
    }

    /// <summary>
    /// Harmless on empty cells and on slots that are not drawn; otherwise it removes the quad and
    /// marks the slot 255.
    /// </summary>
    private void RemoveSprite(int blockX, int blockY, int s)
    {
        if (IsVisible(blockX, blockY))
        {
            if (IsSpriteVisible(blockX, blockY, s))
            {
                _MeshFG.RemoveBlock(blockX, blockY, GetMeshZ(s), _TheGrid[blockX, blockY].SpritesTriIdx[s]);
                _TheGrid[blockX, blockY].Sprites[s] = 255;
            }
        }
    }

    /// <summary>
    /// Every corner slot falls to the default CORNER layer.
    /// </summary>
    private int GetMeshZ(int s)
    {
        int z = 0;
        switch (s)
        {
            case (int)BLOCK_SPRITES.FACE:
                z = SPRITE_Z_TYPE.FACE;
                break;
            case (int)BLOCK_SPRITES.EDGE_TOP:
            case (int)BLOCK_SPRITES.EDGE_BTM:
                z = SPRITE_Z_TYPE.EDGE_TB;
                break;
            case (int)BLOCK_SPRITES.EDGE_SIDE_L:
            case (int)BLOCK_SPRITES.EDGE_SIDE_R:
                z = SPRITE_Z_TYPE.EDGE_LR;
                break;
            case (int)BLOCK_SPRITES.CRACK:
                z = SPRITE_Z_TYPE.OVERLAY;
                break;
            case (int)BLOCK_SPRITES.ITEM:
                z = SPRITE_Z_TYPE.ITEM;
                break;
            default:
                z = SPRITE_Z_TYPE.CORNER;
                break;
        }
        return z;
    }

    /// <summary>
    /// Checks |dir| + 1 cells along the row, from startX toward dir inclusive; startX 10 with dir
    /// -3 checks x 7 to 10. It fails on any block, or on any cell with no block beneath it.
    /// </summary>
    public bool HasLineOfSightWithGround(int startX, int startY, int dir)
    {
        bool retVal = true;
        int currX = startX;
        int absDir = 0;

        if (dir > 0)
        {
            absDir = dir;
        }
        else
        {
            absDir = dir * -1; //Convert to absolute value
            currX = currX - absDir; //Need to scan backwards.
        }

        for (int x = currX; x <= currX + absDir; x++)
        {
            //Check for a hole and then check if we have ground beneath the hole
            if (IsVisible(x, startY) || !IsVisible(x, startY - 1))
            {
                retVal = false;
                break;
            }
        }

        return retVal;
    }

    /// <summary>
    /// The same row scan as the ground check, failing only on a block.
    /// </summary>
    public bool HasLineOfSight(int startX, int startY, int dir)
    {
        bool retVal = true;
        int currX = startX;
        int absDirValue = 0;

        if (dir > 0)
        {
            absDirValue = dir;
        }
        else
        {
            absDirValue = dir * -1; //Convert to absolute value
            currX = currX - absDirValue; //Need to scan backwards.
        }

        for (int x = currX; x <= currX + absDirValue; x++)
        {
            if (IsVisible(x, startY))
            {
                retVal = false;
                break;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Walks the grid from startPos toward the player's body and reports false on the first block
    /// crossed. The start cell itself is not tested. beGenerous moves the target point 0.4 toward
    /// the start. The walk ends at the target point's cell or at the player's cell.
    /// </summary>
    public bool HasLineOfSightToPlayer(Vector2 startPos, bool beGenerous = false)
    {
        float checkPosX = Globals.PlayerController.PlayerInfo.TheBody.transform.position.x;
        float checkPosY = Globals.PlayerController.PlayerInfo.TheBody.transform.position.y;

        if (beGenerous)
        {
            if (checkPosX < startPos.x)
            {
                checkPosX = checkPosX + 0.4f;
            }
            else
            {
                checkPosX = checkPosX - 0.4f;
            }
        }

        int endPosX = (int)(checkPosX);
        int endPosY = (int)(checkPosY);

        float mouseDifferenceX = checkPosX - startPos.x;
        float mouseDifferenceY = checkPosY - startPos.y;

        float deltaX = Mathf.Abs(1.0f / mouseDifferenceX);
        float deltaY = Mathf.Abs(1.0f / mouseDifferenceY);

        int stepY = (mouseDifferenceY >= 0f) ? 1 : -1;
        int stepX = (mouseDifferenceX >= 0f) ? 1 : -1;

        int currPosX = (int)startPos.x;
        int currPosY = (int)startPos.y;

        int xCurrPos = currPosX;
        int yCurrPos = currPosY;

        float decX;
        float decY;
        float decStartX = startPos.x - (int)startPos.x;
        float decStartY = startPos.y - (int)startPos.y;
        if (mouseDifferenceX > 0)
        {
            decX = ((1.0f - decStartX) * deltaX);
        }
        else
        {
            decX = (decStartX * deltaX);
        }

        if (mouseDifferenceY > 0)
        {
            decY = ((1.0f - decStartY) * deltaY);
        }
        else
        {
            decY = (decStartY * deltaY);
        }

        bool hitSomething = false;

        do
        {
            if (decX <= decY)
            {
                decX += deltaX;
                xCurrPos += stepX;
            }
            else if (decX > decY)
            {
                decY += deltaY;
                yCurrPos += stepY;
            }

            if (IsVisible(xCurrPos, yCurrPos))
            {
                hitSomething = true;
                break;
            }

            if (xCurrPos == endPosX && yCurrPos == endPosY)
            {
                break;
            }

        } while (xCurrPos != Globals.PlayerController.PlayerInfo.CurrBlockX || yCurrPos != Globals.PlayerController.PlayerInfo.CurrBlockY);

        return !hitSomething;
    }

    /// <summary>
    /// Searches square rings of growing radius around (x, y), clamped to the level. Each ring
    /// checks the bottom row left to right, then the side cells upward (left then right), then the
    /// top row; from (5, 5), ring 1 begins at (4, 4), (5, 4), (6, 4).
    /// </summary>
    public Vector2Int GetNearestEmptyBlock(int x, int y)
    {
        int deflate = 0;

        if (IsEmpty(x, y))
        {
            return new Vector2Int(x, y);
        }
        else
        {
            deflate = 1;
        }

        int xPos;
        int yPos;

        while (true)
        {
            for (int i = 0; i < deflate * 2 + 1; ++i)
            {
                xPos = Mathf.Clamp(x - deflate + i, 0, Globals.LevelController.CurrInfo.levelSizeWidth - 1);
                yPos = Mathf.Clamp(y - deflate, 0, Globals.LevelController.CurrInfo.levelSizeHeight - 1);

                if (IsEmpty(xPos, yPos))
                {
                    return new Vector2Int(xPos, yPos);
                }
            }

            for (int i = 0; i < deflate * 2 - 1; ++i)
            {
                xPos = Mathf.Clamp(x - deflate, 0, Globals.LevelController.CurrInfo.levelSizeWidth - 1);
                yPos = Mathf.Clamp(y - deflate + i + 1, 0, Globals.LevelController.CurrInfo.levelSizeHeight - 1);

                if (IsEmpty(xPos, yPos))
                {
                    return new Vector2Int(xPos, yPos);
                }

                xPos = Mathf.Clamp(x + deflate, 0, Globals.LevelController.CurrInfo.levelSizeWidth - 1);

                if (IsEmpty(xPos, yPos))
                {
                    return new Vector2Int(xPos, yPos);
                }
            }

            for (int i = 0; i < deflate * 2 + 1; ++i)
            {
                xPos = Mathf.Clamp(x - deflate + i, 0, Globals.LevelController.CurrInfo.levelSizeWidth - 1);
                yPos = Mathf.Clamp(y + deflate, 0, Globals.LevelController.CurrInfo.levelSizeHeight - 1);

                if (IsEmpty(xPos, yPos))
                {
                    return new Vector2Int(xPos, yPos);
                }
            }

            deflate++;
        }
    }
    
    /// <summary>
    /// In TARTARUS, portals pair through the scene list by adding or subtracting 11: ID 3 ends at
    /// entry 14 and ID 14 at entry 3. AURA uses a constant table, and other worlds give (0, 0)
    /// before the half-block centring.
    /// </summary>
    public Vector2 GetPortalEndPoint(int portalID)
    {
        Vector2 retVal = Vector2.zero;

        if (Globals.DataStoreGeneral.CurrWorldID == Consts.LEVELS.WORLD_ID_ENUM.TARTARUS)
        {
            //Portals are defined in the Unity scene.
            if (portalID < 11)
            {
                retVal = Globals.LevelController.PortalPositions[portalID + 11];
            }
            else
            {
                retVal = Globals.LevelController.PortalPositions[portalID - 11];
            }
        }
        else if(Globals.DataStoreGeneral.CurrWorldID == Consts.LEVELS.WORLD_ID_ENUM.AURA)
        {
            retVal = Consts.PORTALS.AURA_END_POINTS[portalID];
        }

        //Makes the endpoint at the blocks center
        return retVal + new Vector2(0.5f, 0.5f);
    }

    /// <summary>
    /// Tests only the four corner cells of the box centred at center + offset, so a block covered
    /// by a box more than one cell wide but missing every corner is not detected.
    /// </summary>
    public bool IsBoxClearOfBlocks(Vector2 center, Vector2 offset, Vector2 size)
    {
        //topleft
        Vector2 tl = new Vector2(center.x + offset.x - (size.x / 2), center.y + offset.y + (size.y / 2));
        Utils.IntVector2 tli = (Utils.IntVector2)tl;
        Utils.IntVector2 tri = (Utils.IntVector2)(tl + new Vector2(size.x, 0)); //Top right
        Utils.IntVector2 bli = (Utils.IntVector2)(tl - new Vector2(0, size.y)); //Bottom left
        Utils.IntVector2 bri = bli + new Vector2(size.x, 0); //Bottom right

        if (IsVisible(tli.X, tli.Y) ||
            IsVisible(tri.X, tri.Y) ||
            IsVisible(bli.X, bli.Y) ||
            IsVisible(bri.X, bri.Y))
        {
            return false;
        }

        return true;
    }

    public bool IsJail(int x, int y)
    {
        return _TheGrid[x, y].EnemiesSpawnJail != 255;
    }
}
