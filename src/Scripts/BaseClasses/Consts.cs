/*
 * Holds the game's tuning numbers, identifier codes and display strings as compile-time constants
 * and static readonly tables, grouped into nested static classes under one partial class. Many
 * tables are indexed by planet in the order Aura, Tartarus, Metis, Lelantos, which is the order of
 * the byte values in TELEPORTER.PLANETS that LEVELS.LEVEL is built from, so an (int)LEVEL value
 * picks a row. Several groups alias constants from other groups, so changing a base value moves
 * every alias with it. The readonly arrays only fix the array reference: their elements can still
 * be overwritten at runtime by any caller.
 */
using UnityEngine;

/*  Consts
 */
public static partial class Consts
{
    /*  LEVELS
     */
    public static class LEVELS
    {
        /// <summary>
        /// Each member takes its value from TELEPORTER.PLANETS, so (int)LEVEL.METIS is 2 and
        /// selects row 2 of every planet-indexed table below; reordering the PLANETS bytes silently
        /// changes which row each planet reads.
        /// </summary>
        public enum LEVEL
        {
            AURA = TELEPORTER.PLANETS.AURA,
            TARTARUS = TELEPORTER.PLANETS.TARTARUS,
            METIS = TELEPORTER.PLANETS.METIS,
            LELANTOS = TELEPORTER.PLANETS.LELANTOS,
        }

        /// <summary>
        /// Plain int copies of the enum values, usable where an int constant is needed without a
        /// cast at each use, for example as case labels in a switch over an int.
        /// </summary>
        public static class WORLD_ID_ENUM
        {
            public const int AURA = (int)LEVEL.AURA;
            public const int TARTARUS = (int)LEVEL.TARTARUS;
        }

        /// <summary>
        /// The planet-indexed tables in this class and in the other groups here each hold four
        /// entries; adding a world means growing every one of them, or the new index throws
        /// IndexOutOfRangeException.
        /// </summary>
        public const int MAX_GAME_WORLDS = 4;

        /// <summary>
        /// Only Aura is true, and it is the only row of TERRATOR_LEVEL_SIZE with a non-zero size;
        /// the two tables must be kept in step for each planet.
        /// </summary>
        public static readonly bool[] TERRATOR_LEVEL = new bool[]
        {
            true,  // Aura
            false,  // Tartarus
            false,  // Metis            
            false,  // Lelantos
        };

        /// <summary>
        /// Width and height per planet as a Vector2 (x, y). All four planets currently share 150 by
        /// 80.
        /// </summary>
        public static readonly Vector2[] LEVEL_SIZE = new Vector2[]
        {
            new Vector2( 150, 80 ), // Aura
            new Vector2( 150, 80 ), // Tartarus
            new Vector2( 150, 80 ), // Metis
            new Vector2( 150, 80 ), // Lelantos
        };

        /// <summary>
        /// Rows for planets without a Terrator level are zero vectors rather than missing entries,
        /// so indexing by any planet is always in range.
        /// </summary>
        public static readonly Vector2[] TERRATOR_LEVEL_SIZE = new Vector2[]
        {
            new Vector2( 50, 30 ), // Aura
            new Vector2( 0, 0 ), // Tartarus
            new Vector2( 0, 0 ), // Metis
            new Vector2( 0, 0 ), // Lelantos
        };
    }

    /*  BLOCK_CRACK
     */
    public static class BLOCK_CRACK
    {
        /// <summary>
        /// Two-dimensional table read as LEVEL[planet, material], with columns in the order rock,
        /// barge, slime from the header comment. For example, LEVEL[2, 2] is Metis slime, which
        /// gives 1. Inside BLOCK_CRACK the name LEVEL means this array, so the planet enum has to
        /// be written as LEVELS.LEVEL here.
        /// </summary>
        public static readonly int[,] LEVEL = new int[,]
        {
            // rock, barge, slime
            { 5, 6, 3 }, // Aura
            { 4, 5, 2 }, // Tartarus
            { 3, 5, 1 }, // Metis
            { 5, 6, 3 }, // Lelantos
        };
        public const float SPEED = 0.27f;
    }

    /*  PLANET_ENV
     */
    public static class PLANET_ENV
    {
        /// <summary>
        /// Paired with START_DELAY_MAX by index, so each minimum must not exceed the maximum at the
        /// same index. Aura spans 90 to 180 and Tartarus 60 to 180, while Metis and Lelantos are 0
        /// to 0, a range that collapses to zero.
        /// </summary>
        public static readonly float[] START_DELAY_MIN = new float[]
        {
            90,  // Aura
            60,  // Tartarus
            0,  // Metis
            0,  // Lelantos
        };

        public static readonly float[] START_DELAY_MAX = new float[]
        {
            180,  // Aura
            180,  // Tartarus
            0,  // Metis
            0,  // Lelantos
        };

        /// <summary>
        /// A Color32 is converted implicitly to a Color by dividing each channel by 255, so 16
        /// becomes about 0.063 and 69 becomes about 0.271, with alpha at 1.
        /// </summary>
        public static readonly Color AURA_EDGE_NORMAL = new Color32( 16, 16, 16, 255 );
        public static readonly Color AURA_EDGE_ICED = new Color32( 69, 69, 69, 255 );

        /// <summary>
        /// Minimum and maximum of one range; the minimum must stay at or below the maximum.
        /// </summary>
        public const float AURA_DURATION_MIN = 10;
        public const float AURA_DURATION_MAX = 30;
        public const float AURA_EDGE_START_DELAY = 2;
        public const float AURA_EDGE_END_DELAY = 10;

        public const float AURA_EDGE_SPEED = 3;
        public const float AURA_FADE_SPEED = 3;

        // Tartarus
        public const float TARTARUS_FIRESTREAM_DELAY_MIN = 0.7f;
        /// <summary>
        /// The Tartarus settings come as MIN/MAX pairs (stream delay 0.7 to 1.3, stream duration 5
        /// to 12, spawn delay 1 to 4); each pair has to keep its minimum at or below its maximum.
        /// </summary>
        public const float TARTARUS_FIRESTREAM_DELAY_MAX = 1.3f;
        public const float TARTARUS_FIRESTREAM_DUR_MIN = 5;
        public const float TARTARUS_FIRESTREAM_DUR_MAX = 12;
        public const float TARTARUS_FIRESTREAM_FLAME_RECHARGE = 1;
        public const int TARTARUS_FIRESTREAM_DAMAGE = 4;
        public const float TARTARUS_FIRESTREAM_DAMAGE_DUR = 2;
        /// <summary>
        /// The spawn count pair, 3 to 6, is int rather than float, so these bounds are whole
        /// numbers, unlike the float ranges above it.
        /// </summary>
        public const float TARTARUS_ENEMY_SPAWN_DELAY_MIN = 1.0f;
        public const float TARTARUS_ENEMY_SPAWN_DELAY_MAX = 4.0f;
        public const int TARTARUS_ENEMY_SPAWN_MIN = 3;
        public const int TARTARUS_ENEMY_SPAWN_MAX = 6;
    }

    /*  ENEMY
     */
    public static class ENEMY
    {
        public static class THREAT_LEVEL
        {
            /// <summary>
            /// Four labels indexed 0 to 3; any index outside that range throws
            /// IndexOutOfRangeException.
            /// </summary>
            public static readonly string[] DESC = new string[]
            {
                "Minimal Threat",
                "Medium Threat",
                "High Threat",
                "Deadly Threat",
            };
        }

        public static class ENEMY_CLASS
        {
            /// <summary>
            /// These are static fields, not const, so they can be reassigned at runtime and cannot
            /// serve as switch case labels.
            /// </summary>
            public static int NORMAL = 0;
            public static int TERRATOR = 1;
        }

        public const int NUM_SPAWN_TEMPLATES = 5;
        public const float POOL_REUSE_PAUSE = 1f;

        /// <summary>
        /// Both arrays have two entries and are read by the same index, so
        /// DAMAGE_FLASH_MAX_ALPHA[i] goes with DAMAGE_FLASH_SPEED[i]; for example, index 1 pairs
        /// 0.4 with 5. Their lengths must match.
        /// </summary>
        public static readonly float[] DAMAGE_FLASH_MAX_ALPHA = new float[] { 0.8f, 0.4f };
        public static readonly float[] DAMAGE_FLASH_SPEED = new float[] { 8f, 5f };

        public static readonly Color DAMAGE_FLASH_COLOR = new Color( 0.8f, 0.8f, 0.8f, 1f );
        public static readonly Color PULSE_COLOR = new Color( 0.6f, 0f, 0f, 1f );

        public static class ENEMY_SPAWN_RATES
        {
            /// <summary>
            /// Four ascending thresholds (300, 1000, 2000, 3000), while the two DEMO value arrays
            /// below have five entries each, one more than the thresholds. The same one-entry
            /// difference holds between the LEVEL_MAX rows and the LEVEL_TOTAL_VAL rows.
            /// </summary>
            public static readonly int[] LEVEL_MAX_DEMO = new int[]
            {
                300,
                1000,
                2000,
                3000,
            };
            /// <summary>
            /// Both DEMO value arrays start at 0 and rise; they differ only from index 2 on, 6/8/10
            /// against 7/9/12.
            /// </summary>
            public static readonly int[] LEVEL_TOTAL_VAL_DEMO_1 = new int[]
            {
                0,
                5,
                6,
                8,
                10,
            };
            public static readonly int[] LEVEL_TOTAL_VAL_DEMO_2 = new int[]
            {
                0,
                5,
                7,
                9,
                12,
            };
            /// <summary>
            /// Jagged table read as LEVEL_MAX[planet][step]. For example, LEVEL_MAX[1][2] is
            /// Tartarus step 2, which gives 4000. Every planet row currently holds the same four
            /// values.
            /// </summary>
            public static readonly int[][] LEVEL_MAX = new int[][]
            {
                // AURA
                new int[]
                {
                    300,
                    2000,
                    4000,
                    6000,
                },
                // TARTARUS
                new int[]
                {
                    300,
                    2000,
                    4000,
                    6000,
                },
                // METIS
                new int[]
                {
                    300,
                    2000,
                    4000,
                    6000,
                },
                // LELANTOS
                new int[]
                {
                    300,
                    2000,
                    4000,
                    6000,
                },
            };
            /// <summary>
            /// Each row repeats LEVEL_MAX_DEMO (300, 1000, 2000, 3000). From step 1 on, this is
            /// half of the matching LEVEL_MAX entry: 1000 against 2000, and 3000 against 6000.
            /// </summary>
            public static readonly int[][] LEVEL_TOTAL_MAX = new int[][]
            {
                // AURA
                new int[]
                {
                    300,
                    1000,
                    2000,
                    3000,
                },
                // TARTARUS
                new int[]
                {
                    300,
                    1000,
                    2000,
                    3000,
                },
                // METIS
                new int[]
                {
                    300,
                    1000,
                    2000,
                    3000,
                },
                // LELANTOS
                new int[]
                {
                    300,
                    1000,
                    2000,
                    3000,
                },
            };
            /// <summary>
            /// Five entries per planet, with the same first four (0, 5, 7, 9) everywhere; only the
            /// last differs: 15 for Aura, 13 for Tartarus, 12 for Metis and 15 for Lelantos.
            /// </summary>
            public static readonly int[][] LEVEL_TOTAL_VAL = new int[][]
            {
                // AURA
                new int[]
                {
                    0,
                    5,
                    7,
                    9,
                    15,
                },
                // TARTARUS
                new int[]
                {
                    0,
                    5,
                    7,
                    9,
                    13,
                },
                // METIS
                new int[]
                {
                    0,
                    5,
                    7,
                    9,
                    12,
                },
                // LELANTOS
                new int[]
                {
                    0,
                    5,
                    7,
                    9,
                    15,
                },
            };
            public const int LEVEL_TOTAL_VAL_FINAL = 3;
        }

        public const float DRAG_DOWN_AMT = 15f;

        /// <summary>
        /// Sources 0 to 12 are consecutive, but FREEZER sits apart at 99, so a table sized 13 and
        /// indexed by source cannot hold it. EXPLOSION_TYPE_PARTICLE.REGULAR aliases PUZZLE_RESTORE
        /// and so takes the value 8.
        /// </summary>
        public static class DAMAGE_SOURCE
        {
            public const int PLAYER_PROJECTILE = 0;
            public const int PLAYER_AOE = 1;
            public const int PHYS_BLOCK = 2;
            public const int PLAYER_FLAME_THROWER = 3;
            public const int DOOR = 4;
            public const int LIQUID = 5;
            public const int STATIC_BLOCK = 6;
            public const int ON_BLOCK_REMOVED = 7;
            public const int PUZZLE_RESTORE = 8;
            public const int TARTARUS_PLANET_EFFECT = 9;
            public const int TERRATOR = 10;
            public const int EXPLODE = 11;
            public const int PLAYER_INVINCIBLE_SHIELD = 12;
            public const int FREEZER = 99;
        }

        public static class POLYGON_COLLIDERS
        {
            public static class EFF
            {
                public const int DEFAULT = 0;
                public static readonly Vector2 OFFSET = new Vector2( 0.5f, -0.125f );
                /// <summary>
                /// Two six-point outlines. The second is the first mirrored across the vertical
                /// axis (each x negated, y kept), which also reverses the winding order; DEFAULT 0
                /// selects the first. The outline spans x from -0.575 to 0.575 and y from -0.375 to
                /// 0.47.
                /// </summary>
                public static readonly Vector2[][] POINTS = new Vector2[][]
                {
                    new Vector2[]{
                        new Vector2(-0.135f, 0.47f),
                        new Vector2(0.292f, 0.27f),
                        new Vector2(0.575f, 0.0f ),
                        new Vector2(0.575f, -0.375f ),
                        new Vector2(-0.575f, -0.375f),
                        new Vector2(-0.575f, 0.14f) },

                    new Vector2[]{
                        new Vector2(0.135f, 0.47f),
                        new Vector2(-0.292f, 0.27f),
                        new Vector2(-0.575f, 0.0f ),
                        new Vector2(-0.575f, -0.375f ),
                        new Vector2(0.575f, -0.375f),
                        new Vector2(0.575f, 0.14f) }
                };
            }

            public static class UFF
            {
                public const int DEFAULT = 0;
                public static readonly Vector2 OFFSET = new Vector2( 0.5f, -0.125f );
                /// <summary>
                /// Same layout and mirroring as EFF.POINTS, but smaller: x spans -0.5 to 0.5 and y
                /// spans -0.375 to 0.34. OFFSET is the same for both.
                /// </summary>
                public static readonly Vector2[][] POINTS = new Vector2[][]
                {
                    new Vector2[]{
                        new Vector2(-0.1f, 0.34f),
                        new Vector2(0.26f, 0.24f),
                        new Vector2(0.5f, 0.0f ),
                        new Vector2(0.5f, -0.375f ),
                        new Vector2(-0.5f, -0.375f),
                        new Vector2(-0.5f, 0.14f) },

                    new Vector2[]{
                        new Vector2(0.1f, 0.34f),
                        new Vector2(-0.26f, 0.24f),
                        new Vector2(-0.5f, 0.0f ),
                        new Vector2(-0.5f, -0.375f ),
                        new Vector2(0.5f, -0.375f),
                        new Vector2(0.5f, 0.14f) }
                };
            }
        }

        /// <summary>
        /// Family numbers are a separate scheme from ENEMY_TYPES. For example, OVALINE is family 1
        /// but type 6, and EFF is family 8 and also type 8 only by coincidence, so a family value
        /// must never be used as a type value or the reverse.
        /// </summary>
        public static class ENEMY_FAMILY_TYPE
        {
            public const int NONE = 0;
            public const int OVALINE = 1;
            public const int ARROG = 2;
            public const int HATTER = 3;
            public const int CREEBLE = 4;
            public const int DAMIDON = 5;
            public const int WALLSTAR = 6;
            public const int BAGICE = 7;
            public const int EFF = 8;
            public const int NIBBLER = 9;
            public const int STINGER = 10;
            public const int VOLAVI = 11;
            public const int INIT = 12;
            public const int OYSE = 13;
            public const int PHANTUS = 14;
            public const int DRAKER = 15;
        }

        public static class ENEMY_STATES
        {
            /// <summary>
            /// NONE is -1 and lies outside the 0 to 16 range of real states, so it must be tested
            /// for before a state is used as an array index.
            /// </summary>
            public const int NONE = -1;
            public const int IDLE = 0;
            public const int WALK = 1;
            public const int RUN = 2;
            public const int FLY = 3;
            public const int JUMP = 4;
            public const int CRAWL = 5;
            public const int ATTACK = 6;
            public const int PREATTACK = 7;
            public const int POSTATTCK = 8;
            public const int FALLING = 9;
            public const int RAISING = 10;
            public const int GROW = 11;
            public const int HIDE = 12;
            public const int ROLL = 13;
            public const int ROLLUP = 14;
            public const int FLY_LAND = 15;
            public const int FLY_LAUNCH = 16;

            /// <summary>
            /// Equals the count of states from IDLE (0) to FLY_LAUNCH (16). Adding a state means
            /// raising this number, or tables sized by it will be one entry short.
            /// </summary>
            public const int NUM_STATES = 17;
        }

        public static class ENEMY_TYPES
        {
            /// <summary>
            /// Type ids run from 0 to 42 with no gaps, giving 43 types; the last four are the
            /// Terrator per planet.
            /// </summary>
            public const int STRANK = 0;
            public const int OYSE = 1;
            public const int DAMIDON = 2;
            public const int RIBBET = 3;
            public const int HATTER = 4;
            public const int ARROG = 5;
            public const int OVALINE = 6;
            public const int GROWLY = 7;
            public const int EFF = 8;
            public const int RIVERINE = 9;
            public const int DRAKER = 10;
            public const int CREEBLE = 11;
            public const int OCTIDON = 12;
            public const int GORRA = 13;
            public const int ELYTRON = 14;
            public const int KATOR = 15;
            public const int WALLSTAR = 16;
            public const int GREEBLE = 17;
            public const int FANOR = 18;
            public const int MONODON = 19;
            public const int GULD = 20;
            public const int BUTON = 21;
            public const int HATCAP = 22;
            public const int GOOALINE = 23;
            public const int NIBBLER = 24;
            public const int PHANTUS = 25;
            public const int BEEBLE = 26;
            public const int HEEBLE = 27;
            public const int LILLIAC = 28;
            public const int BAGICE = 29;
            public const int MURDERIA = 30;
            public const int CAWN = 31;
            public const int STINGER = 32;
            public const int SPEKT = 33;
            public const int UFF = 34;
            public const int PORTIS = 35;
            public const int INIT = 36;
            public const int VOLAVI = 37;
            public const int JAXER = 38;
            /// <summary>
            /// The four Terrator ids follow planet order, so TERRATOR_AURA plus a planet value
            /// gives that planet's Terrator. For example, 39 plus Metis 2 gives 41, which is
            /// TERRATOR_METIS.
            /// </summary>
            public const int TERRATOR_AURA = 39;
            public const int TERRATOR_TARTARUS = 40;
            public const int TERRATOR_METIS = 41;
            public const int TERRATOR_LELANTOS = 42;
        }

        public static class SPECIAL_EFFECT
        {
            /// <summary>
            /// NONE is -1; the three real effects, 0 to 2, each have their own cooldown constant
            /// below, and all three are currently 1.
            /// </summary>
            public const int NONE = -1;
            public const int CHARGE = 0;
            public const int ROLL = 1;
            public const int HOVER = 2;
        }

        public const float CHARGE_COOLDOWN = 1f;
        public const float ROLL_COOLDOWN = 1f;
        public const float HOVER_COOLDOWN = 1f;

        public const float ALLOWABLE_OVERHANG = 0.05f;

        /// <summary>
        /// NO_TYPE, at -1, lies outside the 0 to 42 type range. JAXER is an alias of
        /// ENEMY_TYPES.JAXER (38), so both names always give the same value.
        /// </summary>
        public const int NO_TYPE = -1;
        public const int JAXER = ENEMY_TYPES.JAXER;
        public const float DAMAGE_RESETPUZZLE = -1f;

        public static class EXPLOSION_TYPE_PARTICLE
        {
            public const int REGULAR = DAMAGE_SOURCE.PUZZLE_RESTORE;
        }

        public static class TERRATOR
        {
            /// <summary>
            /// Refers to the Aura Terrator (39) only, not to the Tartarus, Metis or Lelantos
            /// entries.
            /// </summary>
            public const int ID = ENEMY_TYPES.TERRATOR_AURA;
        }

        /// <summary>
        /// These names resolve to existing type ids: TARTARUS_FIREFLY gives 19 (MONODON), and
        /// TARTARUS_LIFE_LANTERN gives 38 (JAXER). Changing ENEMY_TYPES changes them too.
        /// </summary>
        public static class TYPE
        {
            public const int NONE = -1;
            public const int BAGICE = ENEMY_TYPES.BAGICE;
            public const int TARTARUS_FIREFLY = ENEMY_TYPES.MONODON;
            public const int TARTARUS_LIFE_LANTERN = ENEMY_TYPES.JAXER;
        }

        public static class ENEMY_STATE
        {
            /// <summary>
            /// The aliases do not map one to one onto ENEMY_STATES names. For example,
            /// ATTACK_GROUND is JUMP (4) and SHOW_L is GROW (11).
            /// </summary>
            public const int IDLE_L = ENEMY_STATES.IDLE;
            public const int WALK_L = ENEMY_STATES.WALK;
            public const int RUN_L = ENEMY_STATES.RUN;
            public const int FLY_L = ENEMY_STATES.FLY;
            public const int ATTACK_GROUND = ENEMY_STATES.JUMP;
            public const int CRAWL_L = ENEMY_STATES.CRAWL;
            /// <summary>
            /// RUN_FAST_L and EXPLODE_L both equal ATTACK (6), so they cannot be told apart by
            /// value, and a switch cannot list both as separate case labels.
            /// </summary>
            public const int RUN_FAST_L = ENEMY_STATES.ATTACK;
            public const int EXPLODE_L = ENEMY_STATES.ATTACK;
            public const int SHOOT_L = ENEMY_STATES.PREATTACK;
            public const int SHOW_L = ENEMY_STATES.GROW;
            public const int ROLL_L = ENEMY_STATES.ROLL;
        }

        public static class ON_BLOCK_ID
        {
            /// <summary>
            /// Each value follows the constant it aliases, so these ids change whenever
            /// BLOCKS.GROUPS or SPAWN_NEW_BLOCK change.
            /// </summary>
            public const int NORMAL_GROUND = BLOCKS.GROUPS.NONE;
            public const int SOFT_GROUND_CORPSE_FLESH_GILDED = SPAWN_NEW_BLOCK.MINABLE;
            public const int HARD_GROUND_TRIP_GILDED = SPAWN_NEW_BLOCK.UNMINABLE;
            public const int SOFT_GROUND_FLESH_TRIP_GILDED = SPAWN_NEW_BLOCK.ANY;
        }
    }

    /*  TELEPORTER
     */
    public static class TELEPORTER
    {
        /// <summary>
        /// The same name as INVENT.TAB_GROUPS but with different values, so call sites must qualify
        /// which one they mean.
        /// </summary>
        public class TAB_GROUPS
        {
            public const int PLANETS = 0;
            public const int TOKENS = 1;
            public const int TELEPORT = 2;
            public const int MINERALS = 3;
            public const int GEMS = 4;
            public const int GASES = 5;
            public const int FOSSILS = 6;
            public const int ARTEFACTS = 7;
            public const int ENEMIES = 8;
        }

        public class PLANET_SIDE_STATUS
        {
            public const int TELEPORTER_NOT_SEEN = 0;
            public const int TELEPORTER_SEEN = 1;
            public const int TELEPORTER_USED = 2;
        }

        public static class ITEM_BOXES
        {
            /// <summary>
            /// Each item box id is the matching tab group minus 3. For example, MINERALS is 3 there
            /// and 0 here, and ENEMIES is 8 there and 5 here. The order of FOSSILS before ARTEFACTS
            /// is the reverse of INVENT.TAB_TYPES.
            /// </summary>
            public const int MINERALS = 0;
            public const int GEMS = 1;
            public const int GASES = 2;
            public const int FOSSILS = 3;
            public const int ARTEFACTS = 4;
            public const int ENEMIES  = 5;
        }

        public static class LOCK_REASONS
        {
            /// <summary>
            /// UNLOCKED is -1, outside the 0-based reasons, so a value of 0 or more means some lock
            /// applies. LOCK_REASON_TOKENS below aliases PLANET_LOCKED (0).
            /// </summary>
            public const int UNLOCKED = -1;
            public const int PLANET_LOCKED = 0x00;
            public const int WOWIUM_ONBOARD = 0x01;
        }

        public const int LOCK_REASON_TOKENS = LOCK_REASONS.PLANET_LOCKED;

        public static class PLANETS
        {
            /// <summary>
            /// These bytes are the root of the planet order: LEVELS.LEVEL and every planet-indexed
            /// table here follow them.
            /// </summary>
            public const byte AURA = 0x00;
            public const byte TARTARUS = 0x01;
            public const byte METIS = 0x02;
            public const byte LELANTOS = 0x03;
        }

        public static class TELEPORT_BUTTON
        {
            public const string TITLE = "Teleporter";
            public const string DESC = "Press the button to teleport an Alien down to this planet.";
            /// <summary>
            /// A format string whose single {0} receives the planet name, and the &lt;br&gt; markup
            /// tag is passed through as text. For example, string.Format with "Metis" gives
            /// "Teleport To&lt;br&gt;Metis".
            /// </summary>
            public const string BUTTON_TEXT = "Teleport To<br>{0}";
        }

        /// <summary>
        /// With four columns, four boxes of 172 and three gaps of 16 take 4 × 172 + 3 × 16 = 736
        /// across before padding. A 128 icon leaves 44 spare inside each box.
        /// </summary>
        public const int ITEM_BOX_COLS = 4;
        public const int ITEM_BOX_PADDING = 20;
        public const float ITEM_BOX_SPACE = 16;
        public const float ITEM_BOX_SIZE = 172;
        public const float ITEM_BOX_ICONSIZE = 128;

        public static class TELEPORT_FROM
        {
            public const int SHIP = 0;
            public const int PLANET = 1;
            public const int TERRATOR_LEVEL = 2;
        }

        public static class TELE_TEXT
        {
            /// <summary>
            /// Only TO_PLANET has a placeholder; the other texts are shown as they are.
            /// </summary>
            public const string TO_PLANET = "Teleporting Alien to {0}.";
            public const string TO_SHIP = "Teleporting Alien to the ship.";
            public const string TO_TERRATOR_LEVEL = "Teleporting Alien somewhere.";
            public const string TO_PLANET_FROM_TERRATOR_LEVEL = "Teleporting Alien out of here.";
            public const string DEAD = "Convincing another Alien it's their turn.";
            public const string LAST_LOC = "Locking onto position, please wait.";
            public const string PLEASE_WAIT = "Please wait.";
        }

        /// <summary>
        /// Jagged by planet, with rows of different lengths: 6 for Aura, 6 for Tartarus, 13 for
        /// Metis and 7 for Lelantos. Code must bound the name index by each row's Length, not by a
        /// fixed count.
        /// </summary>
        public static readonly string[][] TELEPORTER_NAMES = new string[][]
        {
            new string[]{
                "Winter Hide",
                "Faded Blind",
                "Crystal Summit",
                "Jaxer's Rest",
                "Southern Cloak",
                "Junit's Graveyard",
            },

            new string[]{
                "Oris' Arena",
                "The Underbelly",
                "Flame Deep",
                "Cool Gate",
                "Fury Bounds",
                "Red Grief",
            },

            new string[]{
                "The Overlook",
                "Throne Village",
                "Upper Adust",
                "Feared Chasm",
                "Mist Basin",
                "Parpuin's Well",
                "Mould Corner",
                "Temple Grounds",
                "West End",
                "Terra Gate",
                "Terra Close",
                "East Mesic",
                "Lower Adust",
            },

            new string[]{
                "Putrid Point",
                "Lowlands",
                "Caper Swamp",
                "Bleak Peak",
                "Mitania Entry",
                "Blotted Bog",
                "Hive Crossing",
            },
        };
        /// <summary>
        /// Kept as a separate string and not as an entry of the Aura row above, so indexing that
        /// row never returns it.
        /// </summary>
        public const string TELEPORTER_NAMES_AURAT = "Frozen Lair";

        /// <summary>
        /// A literal 2 that currently equals PLANETS.METIS, but it is not tied to it, so it will
        /// not follow if the planet values are renumbered.
        /// </summary>
        public const int DEFAULT_PLANET = 2;
    }

    /* DEATH
     */
    public static class DEATH
    {
        /// <summary>
        /// Six texts indexed by DEATH.TYPE 0 to 5; TYPE.NONE (-1) is not a valid index. Entry 2
        /// contains {0} and needs string.Format before display.
        /// </summary>
        public static readonly string[] TEXT = new string[]
        {
            "Oh no, I lost my Alien.",           // 0
            "Something ate my Alien!",           // 1
            "Oh no, my Alien drowned in {0}.",              // 2
            "Oh no, my Alien ran out of oxygen.",// 3
            "Oh no, my Alien fell too far and died.",// 4
            "Oh no, my Alien was crushed to death."// 5
        };

        public static class TYPE
        {
            public const int NONE = -1;
            public const int NORMAL = 0;
            public const int EATEN = 1;
            public const int DROWN = 2;
            public const int OXYGEN = 3;
            public const int FALL = 4;
            public const int CRUSHED = 5;
        }

        /// <summary>
        /// These cause names reach the texts through TYPE. For example, TEXT[FALL_DAMAGE] is
        /// TEXT[4], "fell too far", and TEXT[OXYGEN] is TEXT[3].
        /// </summary>
        public const int LAVA = TYPE.NORMAL;
        public const int TENTACLE = TYPE.EATEN;
        public const int LAVA_ON_SITE = TYPE.DROWN;
        public const int OXYGEN = TYPE.OXYGEN;
        public const int FALL_DAMAGE = TYPE.FALL;
        public const int SHIP_EXPLOSION = TYPE.CRUSHED;

        /// <summary>
        /// Each extra text starts with &lt;br&gt;, so it is meant to be appended after a TEXT entry
        /// rather than shown on its own.
        /// </summary>
        public const string TEXT_EXTRA = "<br>Hopefully the next one will be more careful.";
        public const string TEXT_GRAVE = "<br>They should look around this area for any goodies that might have been dropped.";
        public const string TEXT_INVINCIBLE = "<br>Not even the invincibility force field could help it!";
    }

    /*  INVENT
     */
    public static partial class INVENT
    {
        /// <summary>
        /// Seven matches the seven artefact slots, ARMOUR to BOWL (0 to 6), that each planet has
        /// under ITEM_NAMES.ARTEFACTS.
        /// </summary>
        public const int ARTEFACT_TYPES = 7;

        public const string INFO_TEXT_TITLE = "{0} ({1})";
        public const string INFO_TEXT_LOCATION = "Location: {0}";
        public const string INFO_TEXT_BOTTOM = "Unit Weight: {0}kg";
        public const string INFO_TEXT_BOTTOM_FOSSIL = "Unit Weight: {0}kg";
        /// <summary>
        /// Takes two arguments: {0} is the quantity and {1} is the ransom remaining. The result can
        /// then embed the coloured text from INFO_TEXT_QTY_RANSOM.
        /// </summary>
        public const string INFO_TEXT_QTY = "Quantity In Hold: {0}<br>Ransom Remaining: {1}";
        public const string INFO_TEXT_QTY_RANSOM = "<color=#ba0000>{0}</color>";
        public const string INFO_TEXT_ROBINIUM = "Eff & Uff drops";
        /// <summary>
        /// Takes three arguments. The &lt;size=20&gt; tags around the slash are kept as markup, so
        /// a call with 40, 100 and 40 reads as 40 / 100 (40%) once rendered.
        /// </summary>
        public const string RANSOM_STATUS = "Ransom Status: {0}<size=20> </size>/<size=20> </size>{1} ({2}%)";

        public const string BACKPACK_INFO_TEXT_QTY = "Quantity In Ship Hold: {0}<br>Ransom Remaining: {1}";
        public const string BACKPACK_INFO_TEXT_QTY_RANSOM = "<color=#ba0000>{0}</color>";

        public const string BACKPACK_INFO_NOTHING = "<Nothing>";
        public const string BACKPACK_INFO_EVERYTHING = "<Everything>";

        /// <summary>
        /// Listed in planet order, so PLANET_CIVIL[p] goes with ITEM_PLANET_TEXT.DESC[p] and
        /// PLANET_INFO.LINE_3[p].
        /// </summary>
        public static readonly string[] PLANET_CIVIL = new string[]
        {
            "Junit Civilization",
            "Oris Civilization",
            "Parpiun Civilization",
            "Mitania Civilization",
        };

        public const int ITEMBOX_TITLE_FONT_SPACE = 4;
        public const int ITEMBOX_TITLE_FONT_SPACE_ROKABIUM = 1;

        public class TUTORIAL
        {
            public const int MODAL_FADE_ALPHA_SEE_MORE = 120;
            public const int MODAL_FADE_ALPHA_SEE_MORE_HUD = 50;
            public const int HIGHLIGHTER_BACKGROUND_END_ALPHA = 100;
            public const int HIGHLIGHTER_BACKGROUND_END_ALPHA_STRONG = 150;

            public const int STAGE_00_NUM_ITEMS = 7;
            public const int STAGE_01_NUM_ITEMS = 18;
            public const int STAGE_01_NUM_ITEMS_ENERGY = 12;

            /// <summary>
            /// Aliases of STAGES. STAGE_NONE is TUT_DONE, 0x63 (99 in decimal), far above
            /// TUT_STAGE_4, so counting up one stage at a time from 4 never reaches it.
            /// </summary>
            public const int STAGE00 = STAGES.TUT_STAGE_0;
            public const int STAGE01 = STAGES.TUT_STAGE_1;
            public const int STAGE_NONE = STAGES.TUT_DONE;

            public class KEY_STRINGS
            {
                /// <summary>
                /// The enum members are cast to int so they can be stored as const values.
                /// </summary>
                public const int HOLD = (int)KeyBindings.Control.EXT_DEVICE_NON_AIM_SELECT;
                public const int AIM = (int)KeyBindings.Control.PRI_WEAPON_AIM_LOOK;
            }

            /// <summary>
            /// A nested class named ENEMY hides Consts.ENEMY inside TUTORIAL, which is why its
            /// values use the fully qualified Consts.ENEMY.ENEMY_TYPES path.
            /// </summary>
            public class ENEMY
            {
                public const int WORM = Consts.ENEMY.ENEMY_TYPES.STRANK;
                public const int CAVE0 = Consts.ENEMY.ENEMY_TYPES.HATTER;
            }

            public class HIGHLIGHTS
            {
                public const int SHOW = 0x00;
                public const int HIDE = 0x01;
            }

            public class STAGES
            {
                public const int TUT_STAGE_0 = 0x0;
                public const int TUT_STAGE_1 = 0x1;
                public const int TUT_STAGE_2 = 0x2;
                public const int TUT_STAGE_3 = 0x3;
                public const int TUT_STAGE_4 = 0x4;
                public const int TUT_DONE = 0x63;
            }

            public class BUTTONS
            {
                /// <summary>
                /// These ids are not consecutive from 0: BUTTON_FIRST_PUZZLE_ROOM is 0x00, and the
                /// others are 0x0a to 0x0c (10 to 12).
                /// </summary>
                public const int BUTTON_1 = 0x0a;
                public const int BUTTON_FIRST_PUZZLE_ROOM = 0x00;
                public const int BUTTON_IN_FIRST_PUZZLE_ROOM = 0x0b;
                public const int BUTTON_FINAL_TUTORIAL = 0x0c;
            }

            public class POSITIONS
            {
                public class STAGE_00
                {
                    /// <summary>
                    /// Each position is an (x, y) Vector2. Every stage position here has x at most
                    /// 65.5 and y at most 78.5.
                    /// </summary>
                    public static readonly Vector2 START_MINING = new Vector2( 7f, 77f );
                    public static readonly Vector2 USE_JETPACK = new Vector2( 10f, 70f );
                    public static readonly Vector2 FUEL_BAR = new Vector2( 19f, 73f );
                    public static readonly Vector2 HEARTS = new Vector2( 20.6f, 78f );
                    public static readonly Vector2 OXYGEN_STATIONS = new Vector2( 23.5f, 72f );
                    public static readonly Vector2 RETURN_1 = new Vector2( 25f, 70f );
                    public static readonly Vector2 RETURN_2 = new Vector2( 25f, 68f );
                }
                public class STAGE_01
                {
                    public static readonly Vector2 FIRST_ENEMY = new Vector2( 38.5f, 73.5f );
                    public static readonly Vector2 FIRST_ENEMY_CONSOLE = new Vector2( 33.5f, 68.5f );
                    public static readonly Vector2 CONSOLE_LB_CHECK1 = new Vector2( 35f, 69f );
                    public static readonly Vector2 CONSOLE_LB_CHECK2 = new Vector2( 35f, 70f );

                    public static readonly Vector2 SECOND_ENEMY = new Vector2( 48.5f, 74.5f );

                    public static readonly Vector2 THIRD_ENEMY = new Vector2( 51.5f, 78.5f );

                    public static readonly Vector2 BUTTONS = new Vector2( 24.5f, 68f );
                    public static readonly Vector2 ENEMIES = new Vector2( 29f, 68f );
                    public static readonly Vector2 ENEMIES2 = new Vector2( 34f, 78f );
                    public static readonly Vector2 PHYS_BLOCKS = new Vector2( 34.6f, 78f );
                    public static readonly Vector2 PUZZLE_ROOM = new Vector2( 54f, 76f );
                    public static readonly Vector2 TERRATOR_SPAWN = new Vector2( 60f, 77f );
                    public static readonly Vector2 RETURN_1 = new Vector2( 65.5f, 78f );
                    public static readonly Vector2 RETURN_2_BETWEEN_1 = new Vector2( 53.5f, 76 );
                    public static readonly Vector2 RETURN_2_BETWEEN_2 = new Vector2( 51f, 76 );
                }
            }
        }

        public class PULSING_SPEEDS
        {
            public const float WHEEL_BUTTON = 1.5f;
            public const float OXYGEN_LOW = 1.8f;
            public const float TUTORIA_FADE = 1.5f;
        }

        public class UNKNOWN_ICON_POS
        {
            public const int TELEPORTER = 0x00;
            public const int INVENT = 0x01;
            public const int TOKENS = 0x02;
            public const int CENTER = 0x03;
        }

        public class BACKPACK
        {
            public const int WEIGHT_WARNING_LEVEL_1 = 60;
            public const int WEIGHT_WARNING_LEVEL_2 = 80;

            /// <summary>
            /// Six hex digits with no leading #, unlike the color value written inside
            /// INFO_TEXT_QTY_RANSOM, so code that builds a color tag from these has to add the #
            /// itself.
            /// </summary>
            public const string WEIGHT_WARNING_LEVEL_1_COLOR = "FF8702";
            public const string WEIGHT_WARNING_LEVEL_2_COLOR = "FF2333";

            public const int POOL_START_SIZE = 30;
            public const int START_MAX_WEIGHT = 100;

            /// <summary>
            /// DESC and DESC_SELECTED are joined around values. For example, "Backpack Weight: " +
            /// 42 + "  Selected: " + 5; the two leading spaces keep the parts apart.
            /// </summary>
            public const string ADD_FAIL_PACKET = "Can't get all items. Backpack is too heavy!";
            public const string ADD_FAIL_PACKET_ANY = "Can't get items. Backpack is too heavy!";
            public const string DESC_SELECTED = "  Selected: ";
            public const string DESC = "Backpack Weight: ";
        }

        public class UNKNOWN
        {
            public const string LONG = "Unknown";
            public const string SHORT = "???";
            public const string DESC = "???";
        }

        public class PACKET_INFO
        {
            public class WINDOW_TITLE
            {
                public const string GRAVE = "Grave";
                public const string PUZZLE_CHEST = "Puzzle Chest";
                public const string UNKNOWN_GRAVE = "Unknown Grave";
            }

            /// <summary>
            /// Packet types 0 to 2 map onto ITEM_GOT_FROM by adding 3: GRAVE 0 becomes PACKET_GRAVE
            /// 3, and UNKNOWN_GRAVE 2 becomes PACKET_UNKNOWN_GRAVE 5.
            /// </summary>
            public class PACKET_TYPE
            {
                public const int GRAVE = 0x0;
                public const int CHEST = 0x1;
                public const int UNKNOWN_GRAVE = 0x2;
            }

            public const string WEIGHT_TEXT = "Weight: {0}kg";
        }

        public class ITEM_GOT_FROM
        {
            /// <summary>
            /// BLOCK to TERRATOR_KILL take 0 to 2, and the three PACKET_ values follow as 3 to 5 in
            /// the same order as PACKET_INFO.PACKET_TYPE.
            /// </summary>
            public const int BLOCK = 0x0;
            public const int PHYS_OBJ_PICKUP = 0x1;
            public const int TERRATOR_KILL = 0x2;
            public const int PACKET_GRAVE = 0x3;
            public const int PACKET_CHEST = 0x4;
            public const int PACKET_UNKNOWN_GRAVE = 0x5;
        }

        public class TAB_GROUPS
        {
            public const int TABS = 0;
            public const int ITEMS = 1;
            public const int RELICS = 2;
        }

        public class TAB_TYPES
        {
            public const int MINERALS = 0;
            public const int GEMS = 1;
            public const int GASES = 2;
            public const int ARTEFACTS = 3;
            public const int FOSSILS = 4;
        }

        public static class ITEM_DIST_BITS
        {
            /// <summary>
            /// BIT[p] equals 1 &lt;&lt; p for planets 0 to 3, so planet sets combine with OR and
            /// are tested with AND. For example, Aura | Metis is 1 | 4 = 5, and (5 &amp; BIT[2]) !=
            /// 0 holds.
            /// </summary>
            public static readonly byte[] BIT = new byte[]
            {
                1, 2, 4, 8
            };
        }

        public static class ITEM_RARITY_TEXT
        {
            public static readonly string[] DESC = new string[]
            {
                "Very Common",
                "Common",
                "Rare",
                "Very Rare",
                "Extremely Rare",
            };
        }

        public static class ITEM_PLANET_TEXT
        {
            public static readonly string[] DESC = new string[]
            {
                "Aura",
                "Tartarus",
                "Metis",
                "Lelantos",
            };
        }

        public static class ITEM_TYPE_TEXT
        {
            public const string PLURAL = "s";
            /// <summary>
            /// Indexed directly by item type number, from 0 to 30, giving 31 entries; the "NotUsed"
            /// and "RemovedNow" fillers keep later indexes in place and must not be removed. PLURAL
            /// is appended as is, so "Gem" becomes "Gems".
            /// </summary>
            public static readonly string[] DESC = new string[]
            {
                "NotUsed",      // 0
                "NotUsed",      // 1
                "Mineral",      // 2
                "Fossil",       // 3
                "Artefact",     // 4
                "NotUsed",      // 5
                "NotUsed",      // 6
                "NotUsed",      // 7
                "Gem",          // 8
                "Gas",          // 9
                "NotUsed",      // 10
                "NotUsed",      // 11
                "NotUsed",      // 12
                "NotUsed",      // 13
                "Consumable",   // 14
                "NotUsed",      // 15
                "NotUsed",      // 16
                "Phys Object",  // 17
                "NotUsed",      // 18
                "NotUsed",      // 19
                "Fossilized Animal",  // 20
                "Enemy",        // 21
                "Package",       // 22
                "RemovedNow",    // 23
                "Gun",           // 24
                "Mining Laser",  // 25
                "Equipment",     // 26
                "Biometrics",    // 27
                "Suit",          // 28
                "Teleporter Token",   // 29
                "Relic",          // 30
            };
        }

        public static class PLANET_INFO
        {
            /// <summary>
            /// Three lines per planet, each table in planet order. Within LINE_2, each planet's
            /// solid, liquid and gas shares add up to 100 (for example 60 + 28 + 12).
            /// </summary>
            public static readonly string[] LINE_1 = new string[]
            {
                "Climate: Subarctic, glacial",
                "Climate: Semi arid, extreme heat",
                "Climate: Temperate",
                "Climate: Subtropical humid",
            };

            public static readonly string[] LINE_2 = new string[]
            {
                "Bedrock: 94% solid, 6% liquid, 0% gas",
                "Bedrock: 60% solid, 28% liquid, 12% gas",
                "Bedrock: 90% solid, 9% liquid, 1% gas",
                "Bedrock: 54% solid, 2% liquid, 44% gas",
            };

            public static readonly string[] LINE_3 = new string[]
            {
                "Civilization: Junit - advanced, extinct",
                "Civilization: Oris - advanced, emigrated into space",
                "Civilization: Parpuins - early development, extinct",
                "Civilization: Mitania - colonising, de-evolved",
            };
        }

        public static partial class ITEM_NAMES
        {
            public static class TELEPORTER_TOKENS
            {
                /// <summary>
                /// {0} receives either a planet name or INFO_LINE_AURA, whose text starts with its
                /// own leading space.
                /// </summary>
                public const string INFO_LINE = "Contains part of the code to unlock the teleporter to {0}";
                public const string INFO_LINE_AURA = " an unknown area";

                public const float TIME_TO_DISPLAY_TERRATOR_TOKEN = 3.0f;

                /// <summary>
                /// Tokens are numbered in blocks of eleven per planet. A planet's first token is p
                /// × 11 and its last is that value plus 10; for example, Metis runs from 22 to 32.
                /// </summary>
                public const int NUM_PER_PLANET = 11;

                public const int TEST_WORLD = -1;
                public const int TREEPEDIA = AURA.TOKEN_10;

                /// <summary>
                /// FIRST_TOKEN[p] equals p × NUM_PER_PLANET, and LAST_TOKEN[p] equals
                /// FIRST_TOKEN[p] + 10. A new planet row has to keep both rules.
                /// </summary>
                public static readonly int[] FIRST_TOKEN = new int[]
                {
                    0, // Aura
                    11, // Tartarus
                    22, // Metis
                    33, // Lelantos
                };

                public static readonly int[] LAST_TOKEN = new int[]
                {
                    10, // Aura
                    21, // Tartarus
                    32, // Metis
                    43, // Lelantos
                };

                /// <summary>
                /// The planet classes below are listed alphabetically, but their values follow
                /// planet order. Each TOKEN_n is the planet's FIRST_TOKEN plus n; for example,
                /// LELANTOS.TOKEN_7 is 33 + 7 = 40. TREEPEDIA above aliases AURA.TOKEN_10 (10).
                /// </summary>
                public static class AURA
                {
                    public const int TOKEN_0 = 0;
                    public const int TOKEN_1 = 1;
                    public const int TOKEN_2 = 2;
                    public const int TOKEN_3 = 3;
                    public const int TOKEN_4 = 4;
                    public const int TOKEN_5 = 5;
                    public const int TOKEN_6 = 6;
                    public const int TOKEN_7 = 7;
                    public const int TOKEN_8 = 8;
                    public const int TOKEN_9 = 9;
                    public const int TOKEN_10 = 10;
                }

                public static class LELANTOS
                {
                    public const int TOKEN_0 = 33;
                    public const int TOKEN_1 = 34;
                    public const int TOKEN_2 = 35;
                    public const int TOKEN_3 = 36;
                    public const int TOKEN_4 = 37;
                    public const int TOKEN_5 = 38;
                    public const int TOKEN_6 = 39;
                    public const int TOKEN_7 = 40;
                    public const int TOKEN_8 = 41;
                    public const int TOKEN_9 = 42;
                    public const int TOKEN_10 = 43;
                }

                public static class METIS
                {
                    public const int TOKEN_0 = 22;
                    public const int TOKEN_1 = 23;
                    public const int TOKEN_2 = 24;
                    public const int TOKEN_3 = 25;
                    public const int TOKEN_4 = 26;
                    public const int TOKEN_5 = 27;
                    public const int TOKEN_6 = 28;
                    public const int TOKEN_7 = 29;
                    public const int TOKEN_8 = 30;
                    public const int TOKEN_9 = 31;
                    public const int TOKEN_10 = 32;
                }

                public static class TARTARUS
                {
                    public const int TOKEN_0 = 11;
                    public const int TOKEN_1 = 12;
                    public const int TOKEN_2 = 13;
                    public const int TOKEN_3 = 14;
                    public const int TOKEN_4 = 15;
                    public const int TOKEN_5 = 16;
                    public const int TOKEN_6 = 17;
                    public const int TOKEN_7 = 18;
                    public const int TOKEN_8 = 19;
                    public const int TOKEN_9 = 20;
                    public const int TOKEN_10 = 21;
                }
            }

            public static class ARTEFACTS
            {

                /// <summary>
                /// Artefact ids are planet × 7 + slot, with slots ARMOUR 0 to BOWL 6. For example,
                /// METIS.MASK is 2 × 7 + 5 = 19, which is 0x13, and the Lelantos block starts at 3
                /// × 7 = 21, which is 0x15.
                /// </summary>
                public static class AURA
                {
                    public const int ARMOUR = 0x00;
                    public const int CHEST = 0x01;
                    public const int WEAPON = 0x02;
                    public const int SHIELD = 0x03;
                    public const int STATUE = 0x04;
                    public const int MASK = 0x05;
                    public const int BOWL = 0x06;
                }

                public static class LELANTOS
                {
                    public const int ARMOUR = 0x15;
                    public const int CHEST = 0x16;
                    public const int WEAPON = 0x17;
                    public const int SHIELD = 0x18;
                    public const int STATUE = 0x19;
                    public const int MASK = 0x1a;
                    public const int BOWL = 0x1b;
                }

                public static class METIS
                {
                    public const int ARMOUR = 0x0e;
                    public const int CHEST = 0x0f;
                    public const int WEAPON = 0x10;
                    public const int SHIELD = 0x11;
                    public const int STATUE = 0x12;
                    public const int MASK = 0x13;
                    public const int BOWL = 0x14;
                }

                public static class TARTARUS
                {
                    public const int ARMOUR = 0x07;
                    public const int CHEST = 0x08;
                    public const int WEAPON = 0x09;
                    public const int SHIELD = 0x0a;
                    public const int STATUE = 0x0b;
                    public const int MASK = 0x0c;
                    public const int BOWL = 0x0d;
                }
            }

            public static class CONSUMABLES
            {
                /// <summary>
                /// Seven ids, 0 to 6, with no gaps.
                /// </summary>
                public const int HEALTH_10 = 0x00;
                public const int HEALTH_20 = 0x01;
                public const int HEALTH_30 = 0x02;
                public const int MINING_MADNESS = 0x03;
                public const int EXPLOSIVE_MADNESS = 0x04;
                public const int INVINCIBILITY_MADNESS = 0x05;
                public const int WALK_SPEED = 0x06;
            }

            public static partial class CUSTOMIZE_ITEMS
            {
                /// <summary>
                /// The numbering restarts at 0 in EQUIPMENT, BIOMETRICS and MINING_LASER, so an
                /// upgrade id only has meaning together with its class. EQUIPMENT runs from 0 to 13
                /// (0x0d), and the tier upgrades are consecutive, so WEIGHT_UPGRADE_1 + 2 gives
                /// WEIGHT_UPGRADE_3.
                /// </summary>
                public static class EQUIPMENT
                {
                    public const int WEIGHT_UPGRADE_1 = 0x00;
                    public const int WEIGHT_UPGRADE_2 = 0x01;
                    public const int WEIGHT_UPGRADE_3 = 0x02;
                    public const int WEIGHT_UPGRADE_4 = 0x03;
                    public const int SCANNER_OXYGEN_STATIONS = 0x04;
                    public const int SCANNER_TELEPORTERS = 0x05;
                    public const int SCANNER_TERRATORS = 0x06;
                    public const int SCANNER_PUZZLES = 0x07;
                    public const int SCANNER_GRAVES = 0x08;
                    public const int SCANNER_MINIMAP_ITEMS = 0x09;
                    public const int FUEL_UPGRADE_1 = 0x0a;
                    public const int FUEL_UPGRADE_2 = 0x0b;
                    public const int FUEL_UPGRADE_3 = 0x0c;
                    public const int CUSHION_OF_AIR = 0x0d;
                }

                /// <summary>
                /// Health tiers take 0 to 3 and oxygen tiers 4 to 7, so oxygen tier n is
                /// OXYGEN_UPGRADE_1 + n - 1, which for n = 3 gives 6.
                /// </summary>
                public static class BIOMETRICS
                {
                    public const int HEALTH_UPGRADE_1 = 0x00;
                    public const int HEALTH_UPGRADE_2 = 0x01;
                    public const int HEALTH_UPGRADE_3 = 0x02;
                    public const int HEALTH_UPGRADE_4 = 0x03;
                    public const int OXYGEN_UPGRADE_1 = 0x04;
                    public const int OXYGEN_UPGRADE_2 = 0x05;
                    public const int OXYGEN_UPGRADE_3 = 0x06;
                    public const int OXYGEN_UPGRADE_4 = 0x07;
                }

                public static class MINING_LASER
                {
                    public const int POWER_UPGRADE_1 = 0x00;
                    public const int POWER_UPGRADE_2 = 0x01;
                    public const int POWER_UPGRADE_3 = 0x02;
                }
            }
        }
    }
}
