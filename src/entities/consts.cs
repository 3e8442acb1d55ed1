/*
 * Holds the game's fixed data as compile-time constants and static read-only tables, all nested
 * inside the partial static class Consts, so there are no methods and no call order to respect.
 * Item ids group inventory entries by type, rarity, world bitmask and per-category name number.
 * The TERRATOR section tunes those enemies with arrays indexed by terrator, by level or by body
 * segment. Other sections hold colours for the world, the mini map and floating text. Several
 * array lengths are tied at compile time to Terrator constants, so adding or removing a terrator
 * means resizing every table that uses them together.
 */
using UnityEngine;

public static partial class Consts
{
    public static partial class INVENT
    {     
        /// <summary>
        /// Item type ids are sparse, not contiguous: 2–4, 8, 9, 14, 17, 20–22 and 24–30 are used,
        /// and the gaps are simply not declared here.
        /// </summary>
        public static class ITEM_TYPES
        {
            public const int MINERAL = 2;
            public const int FOSSIL = 3;
            public const int ARTEFACT = 4;
            public const int GEM = 8;
            public const int GAS = 9;
            public const int CONSUMABLE = 14;
            public const int PHYS_OBJECT = 17;
            public const int FOSSIL_ANIMALS = 20;
            public const int ENEMY = 21;
            public const int PACKAGE = 22;
            public const int CUSTOMIZE_GUN = 24;
            public const int CUSTOMIZE_MINING = 25;
            public const int CUSTOMIZE_EQUIPMENT = 26;
            public const int CUSTOMIZE_BIOMETRICS = 27;
            public const int CUSTOMIZE_SUIT = 28;
            public const int TELEPORTER_TOKEN = 29;
            public const int RELICS = 30;
            /// <summary>
            /// An alias, not a new type: it shares the value 4 with ARTEFACT. Any comparison
            /// against either name matches the same items, and a switch cannot have case labels for
            /// both.
            /// </summary>
            public const int PIRATE_MESSAGES = ARTEFACT;

            /// <summary>
            /// One past the highest declared type id (30), so a table sized by TOTAL_TYPES can be
            /// indexed directly by any type id. Undeclared ids in the gaps still get a slot.
            /// </summary>
            public const int TOTAL_TYPES = 31;
        };

        /// <summary>
        /// Rarity runs from 0 to 4 in order of increasing scarcity, so a larger value always means
        /// a rarer item.
        /// </summary>
        public static class ITEM_RARITY_TYPES
        {
            public const int VERY_COMMON = 0;
            public const int COMMON = 1;
            public const int RARE = 2;
            public const int VERY_RARE = 3;
            public const int EXTREMELY_RARE = 4;            
        }

        /// <summary>
        /// Each world is a distinct single bit, so several can be OR-ed into one byte. For example,
        /// AURA | METIS = 0x05, and (flags &amp; METIS) != 0 tests membership. A fifth world would
        /// need 0x10. Note that this order (Aura, Tartarus, Metis, Lelantos) differs from the
        /// Tartarus, Metis, Aura, Lelantos order noted on the per-terrator arrays below.
        /// </summary>
        public static class ITEM_DIST
        {
            public const byte AURA = 0x01;
            public const byte TARTARUS = 0x02;
            public const byte METIS = 0x04;
            public const byte LELANTOS = 0x08;
        }

        public static partial class ITEM_NAMES
        {
            // Fossil Animals
            public static class FOSSIL_ANIMALS
            {
                /// <summary>
                /// Animal ids 0–11 follow the same order as the nested classes in FOSSILS below,
                /// and each of those classes holds that animal's parts.
                /// </summary>
                public const int WITHERING_RAT = 0;
                public const int CRUMBLE_CRAB = 1;
                public const int GIANT_WORM = 2;
                public const int SKY_TRAIN = 3;
                public const int HINGLE_BINGLE = 4;
                public const int WOOD_HERRING = 5;
                public const int BLUE_TERMITE = 6;
                public const int RETINA_LION = 7;
                public const int TON_TON = 8;
                public const int CRYSTAL_BUG = 9;
                public const int TUNNEL_HORSE = 10;
                public const int TRACK_RAY = 11;
            }

            // Fossils
            public static class FOSSILS
            {
                /// <summary>
                /// Fossil part ids are one running sequence across all animals, not restarting per
                /// animal. The rat uses 0–7 and the crab continues at 8, through to TRACK_RAY.HIPS
                /// = 63, giving 64 part ids in total. A part name alone (SKULL, TAIL) is therefore
                /// ambiguous until qualified by its animal class.
                /// </summary>
                public static class WITHERING_RAT
                {
                    public const int SKULL = 0;
                    public const int TAIL = 1;
                    public const int RIB_CAGE = 2;
                    public const int SCAPULA = 3;
                    public const int HIPS = 4;
                    public const int FORELEGS = 5;
                    public const int HINDLEGS = 6;
                    public const int SPINE = 7;
                }

                /// <summary>
                /// Continues directly from WITHERING_RAT.SPINE = 7, so inserting a part into an
                /// earlier animal would shift every later id.
                /// </summary>
                public static class CRUMBLE_CRAB
                {
                    public const int SKULL = 8;
                    public const int TAIL = 9;
                    public const int LEGS = 10;
                    public const int ABDOMEN = 11;
                    public const int THORAX = 12;
                }

                public static class GIANT_WORM
                {
                    public const int SKULL = 13;
                    public const int NECK = 14;
                    public const int SPINE = 15;
                    public const int TAIL = 16;
                }

                public static class SKY_TRAIN
                {
                    public const int SKULL = 17;
                    public const int RIB_CAGE = 18;
                    public const int WINGS = 19;
                    public const int FORELEGS = 20;
                    public const int HINDLEGS = 21;
                    public const int TAIL = 22;
                }

                public static class HINGLE_BINGLE
                {
                    public const int SKULL = 23;
                    public const int SPINE = 24;
                    public const int FOREARMS = 25;
                    public const int HIPS = 26;
                    public const int HINDLEGS = 27;
                    public const int TAIL = 28;
                }

                public static class WOOD_HERRING
                {
                    public const int SKULL = 29;
                    public const int RIB_CAGE = 30;
                    public const int FINS = 31;
                }

                /// <summary>
                /// Within an animal, the numeric order need not follow any body layout. Here
                /// FORELEGS takes the lowest id (32) and SKULL the next, unlike most other animals.
                /// </summary>
                public static class BLUE_TERMITE
                {
                    public const int FORELEGS = 32;
                    public const int SKULL = 33;
                    public const int HINDLEGS = 34;
                    public const int ABDOMEN = 35;
                    public const int SHELL = 36;
                    public const int TAIL = 37;
                }

                public static class RETINA_LION
                {
                    public const int SPINE = 38;
                    public const int SKULL = 39;
                    public const int FORELEGS = 40;
                    public const int HINDLEGS = 41;
                }

                /// <summary>
                /// The arm ids are assigned out of name order: ARM5 = 43 up to ARM1 = 47. Code that
                /// loops over the range 43–47 visits ARM5 first.
                /// </summary>
                public static class TON_TON
                {
                    public const int SKULL = 42;
                    public const int ARM5 = 43;
                    public const int ARM3 = 44;
                    public const int ARM4 = 45;
                    public const int ARM2 = 46;
                    public const int ARM1 = 47;
                }

                public static class CRYSTAL_BUG
                {
                    public const int FLIPPERS = 48;
                    public const int SKULL = 49;
                    public const int RIB_CAGE = 50;
                    public const int TAIL = 51;
                }

                public static class TUNNEL_HORSE
                {
                    public const int NECK = 52;
                    public const int SKULL = 53;
                    public const int SPINE = 54;
                    public const int FORELEGS = 55;
                    public const int LUMBAR = 56;
                    public const int TAIL = 57;
                }

                /// <summary>
                /// The last fossil part. Its HIPS = 63 is the highest fossil id in the sequence.
                /// </summary>
                public static class TRACK_RAY
                {
                    public const int SKULL = 58;
                    public const int RIB_CAGE = 59;
                    public const int NECK = 60;
                    public const int LEGS = 61;
                    public const int TAIL = 62;
                    public const int HIPS = 63;
                }
            }

            public static partial class CUSTOMIZE_ITEMS
            {
                /// <summary>
                /// Weapon ids start at 1, so the value 0 has no weapon name here.
                /// </summary>
                public static class WEAPONS
                {
                    public const int MAGNACER = 1;
                    public const int NETGUN = 2;
                    public const int PYROBLASTER = 3;
                    public const int BOOM_BOX = 4;
                    public const int GLOB_SPITTER = 5;
                    public const int SNIPER_TIGER = 6;
                }

                /// <summary>
                /// Unlike the id classes around it, these values repeat (3 and 4 each appear
                /// several times). They are separate counts, not a set of distinct ids.
                /// </summary>
                public static class SET_NUMBERS
                {
                    public const int BACKPACK_WEIGHT = 4;
                    public const int EQP_JETPACK_FUEL = 3;
                    public const int MINING_POWER = 3;
                    public const int BIO_HEALTH = 4;
                    public const int BIO_OXYGEN = 4;
                    public const int SUIT_LOCK_JAW = 3;
                }

                /// <summary>
                /// The three LOCK_JAW_ entries take consecutive values 3–5, directly after the
                /// three protection entries 0–2.
                /// </summary>
                public static class SUIT
                {
                    public const int SUIT_LIQUID_PROTECTION = 0;
                    public const int SUIT_LAVA_PROTECTION = 1;
                    public const int SUIT_COLD_PROTECTION = 2;
                    public const int LOCK_JAW_1 = 3;
                    public const int LOCK_JAW_2 = 4;
                    public const int LOCK_JAW_3 = 5;
                }
            }

            // Gases
            public static class GASES
            {
                /// <summary>
                /// Gas ids are contiguous from 0 to 5, so six gases can index a six-element array.
                /// </summary>
                public const int GASIUM = 0;
                public const int SMOKIUM = 1;
                public const int EGGIUM = 2;
                public const int CHOKIUM = 3;
                public const int ROSIUM = 4;
                public const int LIGHTIUM = 5;
            }

            // Minerals            
            public static class MINERALS
            {
                /// <summary>
                /// Mineral ids run without gaps from 0 to 25. The blank line before ENDOM (16) only
                /// splits the list visually; the numbering carries on.
                /// </summary>
                public const int DERANIUM = 0;
                public const int GRITTIUM = 1;
                public const int MOMIUM = 2;
                public const int ASPIUM = 3;
                public const int ANIOM = 4;
                public const int GUMOM = 5;
                public const int VINTUM = 6;
                public const int SWELLOM = 7;
                public const int NIGHTOM = 8;
                public const int QUOTUM = 9;
                public const int KATIOM = 10;
                public const int INKIUM = 11;
                public const int ZIPIUM = 12;
                public const int HELLIUM = 13;
                public const int PINTUM = 14;
                public const int SKYLIUM = 15;

                public const int ENDOM = 16;
                public const int XOM = 17;
                public const int NETIUM = 18;
                public const int LENTUM = 19;
                public const int BATTIUM = 20;
                public const int WHYIUM = 21;
                public const int FIRMIUM = 22;
                public const int RESTIUM = 23;
                public const int ZOOMIUM = 24;
                public const int ROKABIUM = 25;
            }

            // Gems
            public static class GEMS
            {
                /// <summary>
                /// Gem ids are contiguous from 0 to 8, nine gems in total.
                /// </summary>
                public const int KITIKA = 0;
                public const int QUARKY = 1;
                public const int CRISTILLA = 2;
                public const int MISTY = 3;
                public const int WUNDBAT = 4;
                public const int SPARKLES = 5;
                public const int PALE = 6;
                public const int LEMONI = 7;
                public const int STARDUST = 8;
            }

            // Physical objects
            public static class PHYS_OBJECTS
            {
                /// <summary>
                /// Physical object ids are 0, 1, 2 and 4; no name here uses 3.
                /// </summary>
                public const int ROBINIUM = 0;
                public const int MINI_HEALTH = 1;
                public const int MINI_OXYGEN = 2;
                public const int WOWIUM = 4;
            }

            /// <summary>
            /// Relic ids 0–3 list the worlds in the same Aura, Tartarus, Metis, Lelantos order as
            /// the ITEM_DIST bits, not the Tartarus-first order of the terrator tables.
            /// </summary>
            public static class RELICS
            {
                public const int RELIC_AURA = 0;
                public const int RELIC_TARTARUS = 1;
                public const int RELIC_METIS = 2;
                public const int RELIC_LELANTOS = 3;
            }
        }
    }

    public static class RELICS
    {
        /// <summary>
        /// A composite format string: string.Format(RELIC_HEADING, name) puts the name where {0} is
        /// and follows it with two &lt;br&gt; line-break tags, so the relic text that follows
        /// starts after a blank line.
        /// </summary>
        public const string RELIC_HEADING = "{0}<br><br>";

        /// <summary>
        /// RELIC_NAME and RELIC_TEXT are parallel four-entry arrays: the same index selects a
        /// relic's title and its message. Reordering one without the other mismatches them. Neither
        /// array is sized by a constant, so the compiler will not catch a length difference.
        /// </summary>
        public static readonly string[] RELIC_NAME = new string[]
        {
            "Amtashet's Relic",
            "Otto's Relic",
            "Rihm's Relic",
            "Hjubitia's Relic",
        };

        public static readonly string[] RELIC_TEXT = new string[]
        {
            "I'm trapped in this cave with yet another snow blizzard surrounding me. I lost the teleporter scanner during a battle with a herd of Uffs and I am hopelessly lost. I fear that this will be my last night. If I don't find my way out by tomorrow, I will perish here...",
            "Mining the Nightom is my life and the Units earned will one day pay for my very own Star Cruiser. But alas, if you find this message, then this forsaken planet finally claimed me, and instead of cruising the stars I'm still here...",
            "Mayday...mayday... I've been hit by an unknown attacker and I have crashed on a planet in the Bitiax system. Days searching for any life form intelligent enough to help me has failed. Does anybody hear me? Mayday...",
            "I leave this log for whoever finds it. I am Hjubitia, I am not well. The toxic gases on this planet have clogged my gills. I will soon expire and transfer my inner body to a different plane were my beloved is waiting for me. I am at peace...",
        };
    }

    public static class TERRATOR
    {
        /// <summary>
        /// Sized by Terrator.MAX_TERRATOR_OF_TYPE. A C# array initializer must match a constant
        /// length exactly, so that constant has to equal 4 for this file to compile. Every table
        /// sized this way must grow together if it changes.
        /// </summary>
        public static readonly int[] NUMBER_TO_SPAWN = new int[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            2,
            1,
            1,
            1
        };

        public const int ALIVE_TIME_BEFORE_KILL = 3;
        /// <summary>
        /// An int, like the other whole-number timings here. The float fields in this class carry
        /// fractional values such as 0.25.
        /// </summary>
        public const int FIRST_SEEN_TIME_BETWEEN_MSG = 5;   // Time before showing the first seen string

        /// <summary>
        /// Four opaque colours (alpha 255) with no size constant, so the element count is not
        /// checked against the terrator count.
        /// </summary>
        public static readonly Color32[] EXPLODING_ROCKS_MAT_ROCK_COL = new Color32[]
        {
            new Color32(141, 181, 255, 255),
            new Color32(8, 6, 58, 255),
            new Color32(48, 48, 48, 255),
            new Color32(80, 69, 41, 255),
        };

        public const int MINI_BOSS_TOKENS = 10;             // Token needed to spawn mini boss
        public const int PICKUP_DROP_INTERVAL = 1;          // Amount of time before dropping item
        public const int PICKUP_DROP_CHANCE = 2;            // Chance to drop an item   

        public const float MIN_TIME_BETWEEN_ROARS = 1.0f;   // How often it can roar for background and foreground terrators
        public const float BACKGROUND_ROAR_MIN = 100.0f;    // Min random time to roar for background
        public const float BACKGROUND_ROAR_MAX = 300.0f;    // Max random time to roar for background

        /// <summary>
        /// The pool holds a fixed number of rock objects; this count is the only sizing given for
        /// it here.
        /// </summary>
        public const int EXPLODING_ROCKS_POOL = 10;         // Number of rocks to be in the pool
        public const int FLAME_ATTACK_RANDOM_RANGE = 2;     // Give or take random value. eg: 4 +- 2

        // Lelantos constants
        public const int LELANTOS_ENEMY_SPAWN_CHANCE = 65;  // Chance to spawn an enemy instead                               
        /// <summary>
        /// A check every 0.25 means four poison checks per unit of the time scale used by the other
        /// float timings in this class.
        /// </summary>
        public const float LELANTOS_TRAIL_POISON_CHK = 0.25f;  // How often the player is checked to see if they are being poisoned
        public const float LELANTOS_TRAIL_POISON_ALPHA = 17f;  // Opacity of poison at 100% hit.
        public const int LELANTOS_TRAIL_POISON_AMT = 5;        // 5% chance of poison x alpha @ full hit.
        public const int LELANTOS_TRAIL_POISON_DUR = 3;        // Wait period before player is damaged

        /// <summary>
        /// The first background spawn waits between 120 and 180, far longer than the later 6–20
        /// window below. Keep each MIN at or below its MAX.
        /// </summary>
        public const int BACKGROUND_SPAWN_START_MIN_0 = 120;    // Min time till BG can spawn for the first time
        public const int BACKGROUND_SPAWN_START_MAX_0 = 180;    // Max time till BG can spawn for the first time

        // Background spawns
        public const int BACKGROUND_SPAWN_MIN = 6;              // Min time before next background spawn
        /// <summary>
        /// Together with BACKGROUND_SPAWN_MIN this defines a 6–20 window, much shorter than the
        /// first-spawn window above.
        /// </summary>
        public const int BACKGROUND_SPAWN_MAX = 20;             // Max time before next background spawn

        // BodyStandard Attacks
        public static class FLAME_DAMAGE
        {
            // levels are with each level Lelantos is injured.
            public static readonly int[] POISON_TYPE = new int[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                2,  //TARTARUS
                1,  //METIS
                1,  //AURA
                0   //LELANTOS
            };

            /// <summary>
            /// Every terrator currently uses the same poison amount of 2, so changing one entry
            /// makes that terrator the only one that differs.
            /// </summary>
            public static readonly int[] POISON_AMT = new int[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                2,  //TARTARUS
                2,  //METIS
                2,  //AURA
                2   //LELANTOS
            };

            /// <summary>
            /// Only the third entry (Aura by the labels) is shorter, at 4 against 5 for the others.
            /// </summary>
            public static readonly int[] POISON_DUR = new int[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                5,  //TARTARUS
                5,  //METIS
                4,  //AURA
                5   //LELANTOS
            };

            /// <summary>
            /// A uniform value of 1 for all four terrators.
            /// </summary>
            public static readonly int[] REDAMAGE_TIME = new int[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                1,  //TARTARUS
                1,  //METIS
                1,  //AURA
                1   //LELANTOS
            };

            /// <summary>
            /// Pairs with FREQ_MAX by index. Each terrator's range is 10–20, and keeping each
            /// minimum at or below its maximum preserves a valid range.
            /// </summary>
            public static readonly float[] FREQ_MIN = new float[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                10.0f,  //TARTARUS
                10.0f,  //METIS
                10.0f,  //AURA
                10.0f   //LELANTOS
            };

            public static readonly float[] FREQ_MAX = new float[Terrator.MAX_TERRATOR_OF_TYPE]
            {
                20.0f,  //TARTARUS
                20.0f,  //METIS
                20.0f,  //AURA
                20.0f   //LELANTOS
            };
        }

        // Spawn rates
        public static class SPAWN_RATES
        {
            /// <summary>
            /// The outer index is sized by Terrator.MAX_TYPES and the inner by
            /// MAX_TERRATOR_OF_TYPE. Both are forced to 4 by these initializers even though they
            /// are separate constants. All four rows are identical and rise 300, 2000, 4000, 6000,
            /// so each row can be edited on its own.
            /// </summary>
            public static readonly int[][] LEVEL_MAX = new int[Terrator.MAX_TYPES][]
            {
                new int[Terrator.MAX_TERRATOR_OF_TYPE]
                {
                    300,
                    2000,
                    4000,
                    6000
                },
                new int[Terrator.MAX_TERRATOR_OF_TYPE]
                {
                    300,
                    2000,
                    4000,
                    6000
                },
                new int[Terrator.MAX_TERRATOR_OF_TYPE]
                {
                    300,
                    2000,
                    4000,
                    6000
                },
                new int[Terrator.MAX_TERRATOR_OF_TYPE]
                {
                    300,
                    2000,
                    4000,
                    6000
                }
            };

            /// <summary>
            /// The outer index is the type and the inner index is the level (MAX_LEVELS, forced to
            /// 5). Level 0 is 0. Later levels fall from 300 to 120, each sitting below the matching
            /// LEVEL_VAL_MAX entry.
            /// </summary>
            public static readonly int[][] LEVEL_VAL_MIN = new int[Terrator.MAX_TYPES][]
            {
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    300,
                    240,
                    180,
                    120
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    300,
                    240,
                    180,
                    120
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    300,
                    240,
                    180,
                    120
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    300,
                    240,
                    180,
                    120
                }
            };

            /// <summary>
            /// Pairs with LEVEL_VAL_MIN entry by entry. Level 1 spans 300–480, level 2 240–360,
            /// level 3 180–240 and level 4 120–180, so the windows shrink and move lower as the
            /// level rises. Level 0 is 0 in both tables.
            /// </summary>
            public static readonly int[][] LEVEL_VAL_MAX = new int[Terrator.MAX_TYPES][]
            {
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    480,
                    360,
                    240,
                    180
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    480,
                    360,
                    240,
                    180
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    480,
                    360,
                    240,
                    180
                },
                new int[Terrator.MAX_LEVELS]
                {
                    0,
                    480,
                    360,
                    240,
                    180
                }
            };
        }

        /// <summary>
        /// Per-terrator values in the labelled Tartarus, Metis, Aura, Lelantos order, which is the
        /// same order used by the other MAX_TERRATOR_OF_TYPE tables in this class.
        /// </summary>
        public static readonly float[] ROAR_TIME = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            2.5f,   //TARTARUS
            2.5f,   //METIS
            2.5f,   //AURA
            4.5f    //LELANTOS // Longer as it's the boss
        };

        public static readonly float[] ENH_LIGHT_INTENSITY = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            2.7f,   //TARTARUS
            3.0f,   //METIS
            3.0f,   //AURA
            3.0f    //LELANTOS
        };

        /// <summary>
        /// Every value is above 1.0, from 1.2 for Aura to 1.5 for Tartarus, so applying any of them
        /// as a factor increases the base value.
        /// </summary>
        public static readonly float[] HEAD_SPEED_UP = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            1.5f,   //TARTARUS
            1.3f,   //METIS
            1.2f,   //AURA
            1.4f    //LELANTOS
        };

        /// <summary>
        /// Combined with PICKUP_DROP_INTERVAL = 1, Tartarus's 3 and Aura's 1 correspond to three
        /// intervals and one interval of drops respectively, as the trailing note works out.
        /// </summary>
        public static readonly int[] PICKUP_SPAWN_AMT = new int[Terrator.MAX_TERRATOR_OF_TYPE] // 3 * 1 sec = 3 seconds of something
        {
            3,      //TARTARUS
            2,      //METIS
            1,      //AURA
            3       //LELANTOS
        };

        /// <summary>
        /// Only Tartarus differs, at 3.0 against 2.0 for the others.
        /// </summary>
        public static readonly float[] EAT_BLOCK_SOUND_MUL = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            3.0f,   //TARTARUS
            2.0f,   //METIS
            2.0f,   //AURA
            2.0f    //LELANTOS
        };

        // Level 0 = normal    //Level 4 = really hard
        public static readonly float[][] BODY_SPEED_MOD = new float[Terrator.MAX_TERRATOR_OF_TYPE][]
        {
            new float[Terrator.MAX_LEVELS] //TARTARUS
            {
                0.85f,
                0.85f,
                0.90f,
                0.95f,
                1.0f
            },

            new float[Terrator.MAX_LEVELS] //METIS
            {
                0.80f,
                0.85f,
                0.85f,
                0.90f,
                0.95f
            },
            new float[Terrator.MAX_LEVELS] //AURA
            {
                0.80f,
                0.80f,
                0.85f,
                0.85f,
                0.90f,
            },
            new float[Terrator.MAX_LEVELS] //LELANTOS
            {
                0.850f,
                0.85f,
                0.90f,
                0.95f,
                1.0f
            }
        };

        /// <summary>
        /// A value of 1 leaves a product unchanged, so only the fourth entry (Lelantos by the
        /// shared order) has any effect, raising a value by 15 %.
        /// </summary>
        public static readonly float[] BOSS_BODY_SPPED_MUL = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            1f, 1f, 1f, 1.15f
        };

        /// <summary>
        /// Segment counts per terrator. SEG_SPACING and SEG_COLLIDER have exactly this many entries
        /// in each row: 9, 12, 10 and 12.
        /// </summary>
        public static readonly int[] SEG_SIZE = new int[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            9,  //TARTARUS
            12, //METIS
            10, //AURA
            12  //LELANTOS
        };

        /// <summary>
        /// One spacing value per segment, with index 0 the head (see HEAD_SEG). The rows are
        /// unsized, so their lengths are only kept equal to SEG_SIZE by hand. The head value is
        /// 0.71 for the first three terrators and 0.91 for Lelantos.
        /// </summary>
        public static readonly float[][] SEG_SPACING = new float[Terrator.MAX_TERRATOR_OF_TYPE][]
        {
            new float[]
            {
                0.71f, 0.593750f, 0.632813f, 0.601563f, 0.539063f, 0.5f, 0.421875f, 0.359375f, 0.335938f
            },
            new float[]
            {
                0.71f, 0.593750f, 0.609375f, 0.625f, 0.656250f, 0.640625f, 0.609375f, 0.515625f, 0.531250f,
                0.429688f, 0.328125f, 0.4375f
            },
            new float[]
            {
                0.71f, 0.648438f, 0.648438f, 0.648438f, 0.648438f, 0.578125f, 0.515625f, 0.476563f, 0.421875f,
                0.429688f
            },
            new float[]
            {
                0.91f, 0.671875f, 0.726563f, 0.710938f, 0.695313f, 0.648438f, 0.648438f, 0.554688f, 0.5f, 0.40625f,
                0.375f, 0.335938f
            }
        };

        /// <summary>
        /// One value per segment, in the same head-first order and with the same row lengths as
        /// SEG_SPACING. The values mostly shrink toward the tail.
        /// </summary>
        public static readonly float[][] SEG_COLLIDER = new float[Terrator.MAX_TERRATOR_OF_TYPE][]
        {
            new float[]
            {
                0.35f, 0.38f, 0.38f, 0.35f, 0.34f, 0.28f,
                0.23f, 0.19f, 0.18f
            },
            new float[]
            {
                0.35f, 0.38f, 0.41f, 0.43f, 0.43f, 0.41f, 0.38f, 0.36f, 0.28f, 0.23f, 0.17f,
                0.31f
            },
            new float[]
            {
                0.35f, 0.35f, 0.35f, 0.35f, 0.33f, 0.33f, 0.31f, 0.28f, 0.25f, 0.2f
            },
            new float[]
            {
                0.370000f, 0.40f, 0.42f, 0.40f, 0.38f, 0.37f, 0.34f, 0.31f, 0.28f,
                0.24f, 0.2f, 0.17f
            }
        };

        /// <summary>
        /// Head-first per-segment damage. The head entry is double the following body entries, for
        /// example Tartarus 30 against 15, and the last entries are lower again (12).
        /// </summary>
        public static readonly int[][] SEG_DAMAGE = new int[Terrator.MAX_TYPES][]{
            // Tartarus                
            new int[]
            {
                30, 15, 15, 15, 15, 15, 15, 15, 15, 12, 12
            },
            // Metis
            new int[]
            {
                25, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 9, 9
            },
            // Aura
            new int[]
            {
                20, 10, 10, 10, 10, 10, 10, 10, 10, 7, 7
            },
            // Lelantos
            new int[]
            {
                30, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 12, 12
            }
        };

        /// <summary>
        /// Head-first per-segment health. The head again doubles the next entry (Tartarus 1050
        /// against 525). Under the factor from SEG_MUL, that head would give 1050 × 0.8 = 840.
        /// </summary>
        public static readonly float[][] SEG_HEALTH = new float[Terrator.MAX_TYPES][]
        {
            // Tartarus                
            new float[]
            {
                1050f, 525f, 525f, 437.5f, 437.5f, 437.5f, 402.5f, 402.5f, 350.0f, 350.0f
            },

            // Metis
            new float[]
            {
                750f, 375f, 375f, 312.5f, 312.5f, 312.5f, 287.5f, 287.5f, 250, 250f, 125, 125, 250f
            },

            //Aura
            new float[]
            {
                600f, 300f, 300f, 250f, 250f, 230f, 230f, 200f, 200f, 100f, 100f
            },

            // Lelantos
            new float[]
            {
                900f, 450f, 450f, 375f, 375f, 375f, 345f, 345f, 300f, 300f,
                150f, 150f, 100f
            }
        };

        // Which damage panel to display
        public static class DAMAGE_TYPE
        {
            /// <summary>
            /// Values 0–3 select the damage panel. NONE = 0 means the default int value already
            /// means "no panel".
            /// </summary>
            public const int NONE = 0;
            public const int HIT = 1;
            public const int SHIELD = 2;
            public const int DEAD = 3;
        }

        public static class MOUTH_OPEN_REASON
        {
            /// <summary>
            /// Two reasons, 0 and 1. Only one can be recorded at a time in a single int.
            /// </summary>
            public const int TO_EAT = 0;
            public const int TO_ROAR = 1;
        }

        public static class SPAWN
        {
            public const int FROM_LEFT = 0;
            public const int FROM_BOTTOM = 1;
        }

        /// <summary>
        /// NONE is −1 rather than 0 because 0 is already the valid PASS_BY subtype.
        /// </summary>
        public static class SUB_TYPE
        {
            public const int NONE = -1;
            public const int PASS_BY = 0;
            public const int TOKEN_TAKE = 1;
        }

        /// <summary>
        /// Only three distinct values exist. WORLD_ENTRANCE is FOREGROUND (1) and BOSS is MINI_BOSS
        /// (2), so code cannot tell the aliased pairs apart by value.
        /// </summary>
        public static class TYPE
        {
            public const int BACKGROUND = 0;
            public const int FOREGROUND = 1;
            public const int MINI_BOSS = 2;
            public const int WORLD_ENTRANCE = FOREGROUND;
            public const int BOSS = MINI_BOSS;
        }

        /// <summary>
        /// Chains to TYPE.BOSS and so to MINI_BOSS = 2. Changing TYPE.MINI_BOSS moves this value
        /// and SPAWN_POINT.TYPE.BOSS as well.
        /// </summary>
        public static class SPAWNER_TYPE
        {
            public const int BOSS = TYPE.BOSS;
        }

        public static class SPAWN_POINT
        {
            /// <summary>
            /// This nested TYPE hides TERRATOR.TYPE inside its own scope. That is why its field
            /// spells out TERRATOR.TYPE.BOSS: a bare TYPE.BOSS here would refer back to itself,
            /// which is a circular constant.
            /// </summary>
            public static class TYPE
            {
                public const int BOSS = TERRATOR.TYPE.BOSS;
            }
        }

        /// <summary>
        /// Resolves to 0, 1 and 2 in the order BACKGROUND, FOREGROUND, BOSS.
        /// </summary>
        public const int TERRATOR_1 = TYPE.BACKGROUND;
        public const int TERRATOR_2 = TYPE.FOREGROUND;
        public const int TERRATOR_3 = TYPE.BOSS;
        /// <summary>
        /// Index of the head in the head-first per-segment tables above (SEG_SPACING, SEG_COLLIDER,
        /// SEG_DAMAGE, SEG_HEALTH).
        /// </summary>
        public const int HEAD_SEG = 0;
        public const float HELPER_ICON_HIDE_RANGE = 10f;

        // Ray casting specs
        public static readonly int[] PROJECTILE_DAMAGE_TYPE = new int[]
        {
            3,      // TARTARUS
            1,      // METIS
            -1,     // AURA // Not used
            0       // LELANTOS // not used
        };

        /// <summary>
        /// The PROJECTILE_ tables have no size constant, unlike most per-terrator tables. Their
        /// four-entry length and their Tartarus-first order are kept only by hand.
        /// </summary>
        public static readonly int[] PROJECTILE_DAMAGE = new int[]
        {
            5,      // TARTARUS
            5,      // METIS
            0,      // AURA
            5       // LELANTOS
        };

        public static readonly int[] PROJECTILE_POISON = new int[]
        {
            2,      // TARTARUS
            2,      // METIS
            0,      // AURA
            2       // LELANTOS
        };

        public static readonly int[] PROJECTILE_POISON_DUR = new int[]
        {
            3,      // TARTARUS
            3,      // METIS
            0,      // AURA
            3       // LELANTOS
        };

        /// <summary>
        /// Parallel to the other PROJECTILE_ arrays by index. Metis and Lelantos use 0.8 and
        /// Tartarus uses 0.5.
        /// </summary>
        public static readonly float[] PROJECTILE_DAMAGE_RAYCAST_RADIUS = new float[]
        {
            0.5f,   // TARTARUS
            0.8f,   // METIS
            0.0f,   // AURA
            0.8f    // LELANTOS
        };

        // Mul for segment health and damage
        public static readonly float[] SEG_MUL = new float[Terrator.MAX_TERRATOR_OF_TYPE]
        {
            0.8f,   //TARTARUS
            0.9f,   //METIS
            0.9f,   //AURA
            0.85f   //LELANTOS
        };

        /// <summary>
        /// Sized MAX_TERRATOR_OF_TYPE + 3, which is 7 and matches the seven entries. Entry 0 is
        /// fully transparent (alpha 0) and the other six are opaque.
        /// </summary>
        public static readonly Color32[] SHIELD_COLOR = new Color32[Terrator.MAX_TERRATOR_OF_TYPE + 3]
        {
            new Color32(0, 0, 0, 0),
        
            new Color32(255, 192, 55, 255),
            new Color32(0, 150, 255, 255),
            new Color32(255, 119, 55, 255),
            new Color32(175, 40, 155, 255),
            new Color32(0, 176, 0, 255),
            new Color32(181, 8, 69, 255)
        };
    }

    /// <summary>
    /// Every array here holds four identical entries and has no size constant.
    /// </summary>
    public static class WORLD_COLORS
    {
        public static readonly Color32[] INTERACTABLE_ACTIVE =
        {
            new Color32(210, 210, 210, 255),
            new Color32(210, 210, 210, 255),
            new Color32(210, 210, 210, 255),
            new Color32(210, 210, 210, 255)
        };

        public static readonly Color32[] MINING_ACTIVE = 
        {
            new Color32(147, 142, 142, 255),
            new Color32(147, 142, 142, 255),
            new Color32(147, 142, 142, 255),
            new Color32(147, 142, 142, 255)
        };

        public static readonly Color32[] MINING_ACTIVE_NOMINE =
        {
            new Color32(136, 0, 21, 255),
            new Color32(136, 0, 21, 255),
            new Color32(136, 0, 21, 255),
            new Color32(136, 0, 21, 255)
        };

        /// <summary>
        /// The same RGB as MINING_ACTIVE but with alpha 100 out of 255, so it is drawn partly
        /// transparent.
        /// </summary>
        public static readonly Color32[] MINING_ACTIVE_EXP =
        {
            new Color32(147, 142, 142, 100),
            new Color32(147, 142, 142, 100),
            new Color32(147, 142, 142, 100),
            new Color32(147, 142, 142, 100)
        };
    }

    public static class FLOATING_TEXT
    {
        public const float START_SIZE = 2.0f;

        // Don't show the same TEXT twice in the one second.        
        public const float GENERATION_LIMIT_TIME = 1.0f;

        /// <summary>
        /// COLOR is a Color, while the entries assign Color32 values. The implicit conversion
        /// divides each channel by 255, so 212 becomes about 0.831.
        /// </summary>
        public class FT_DATA
        {
            public string TEXT;
            public Color COLOR;
            public bool LIMIT_GENERATION;
        }

        /// <summary>
        /// Indexed by FLOATING_TEXT.TYPES, so entry i must stay aligned with the TYPES constant of
        /// value i (0–11, twelve entries). Entries that omit LIMIT_GENERATION get false. readonly
        /// fixes only the array reference; the elements and their fields stay writable.
        /// </summary>
        public static readonly FT_DATA[] INFO =
        {
            new FT_DATA
            {
                // The <br> tag inside the text breaks it onto two lines when shown as rich text.
                TEXT                =   "Can't mine block.<br>Backpack too heavy!",
                COLOR               =   new Color32(212, 0,0, 255),
                LIMIT_GENERATION    =   true
            },

            new FT_DATA
            {
                TEXT                = "Can't pick up object.<br>Backpack too heavy!",
                COLOR               = new Color32(212, 0, 0, 255),
                LIMIT_GENERATION    = true
            },

            new FT_DATA
            {
                TEXT                =   "Oxygen Station is empty!",
                COLOR               =   new Color32(212, 0, 0, 255),
                LIMIT_GENERATION    =   true
            },

            new FT_DATA
            {
                TEXT                =   "The Oxygen Tank is now full!",
                COLOR               =   new Color32(0, 93, 255, 255),
                LIMIT_GENERATION    =   true
            },

            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(255, 255, 255, 255),
            },

            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(212, 0, 0, 255),
            },

            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(197, 94, 0, 255),
            },

            new FT_DATA
            {
                // None
                TEXT                =   "",
                COLOR               =   new Color32(0, 93, 255, 255),
                LIMIT_GENERATION    =   true
            },
            
            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(0, 255, 0, 255),
            },
            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(255, 0, 0, 255),
            },
            new FT_DATA
            {
                // None
                TEXT    =   "",
                COLOR   =   new Color32(0, 0, 255, 255),
            },
            new FT_DATA
            {
                TEXT    =   "Lockjaw Emitter success!",
                COLOR   =   new Color32(255, 255, 255, 255),
            }
        };

        /// <summary>
        /// The values 0–11 are positions in INFO above. Adding a type means appending an INFO entry
        /// at the same position.
        /// </summary>
        public static class TYPES
        {
            public const int BACKPACK_FULL_MINE = 0;
            public const int BACKPACK_FULL_PHYS_OBJ = 1;
            public const int OXYGEN_STATION_EMPTY = 2;
            public const int OXYGEN_STATION_TANK_FULL = 3;
            public const int ITEM_COLLECT = 4;
            public const int DAMAGE_PLAYER = 5;
            public const int DAMAGE_ENEMY = 6;
            public const int OXYGEN_COLLECT = 7;
            public const int DAMAGE_PLAYER_POISON = 8;
            public const int DAMAGE_PLAYER_POISON_HEAT = 9;
            public const int DAMAGE_PLAYER_POISON_COLD = 10;
            public const int TERRATOR_LOCK_JAW = 11;
        }
    }

    public static class MINI_MAP_COLORS
    {     
        /// <summary>
        /// Alpha 0 makes unexplored cells fully transparent, while NO_BLOCK is an opaque
        /// near-black.
        /// </summary>
        public static readonly Color32 UNSEEN = new Color32(255, 255, 255, 0);
        public static readonly Color32 NO_BLOCK = new Color32(12, 12, 12, 255);
        public static readonly Color32 PUZZLE_AREA = new Color32(59, 0, 56, 255);
        public static readonly Color32 GRAVE = new Color32(214, 104, 198, 255);              // Used as a fixturer color
        public static readonly Color32 FIXTURE_OPENDOORS = new Color32(2, 207, 175, 255);
        public static readonly Color32 TELEPORTER_USED = new Color32(253, 133, 37, 255);     // Used as a fixture color
        public static readonly Color32 OXYGEN_EMPTY = new Color32(1, 99, 43, 255);           // Oxygen station empty

        // Liquids
        public static readonly Color32[] LIQUID =
        {
            new Color32(43, 186, 255, 255),         // WATER
            new Color32(187, 19, 50, 255),          // LAVA
            new Color32(62, 151, 235, 255),         // ICE
            new Color32(106, 158, 28, 255)          // CORROSIVE
        };

        // Fixtures
        public static readonly Color32[,] FIXTURES =
        {
            { new Color32(26, 191, 55, 255)},                       // PRESSURE PLATE
            { new Color32(123, 64, 16, 255)},                       // WOODEN PLATFORM
            { new Color32(0, 0, 0, 0)},                             // MAGNE BLOCK
            { new Color32(234, 37, 37, 255)},                       // DUNGEON STOP DOOR
            { new Color32(234, 37, 37, 255)},                       // DUNGEON EXIT DOOR
            { new Color32(142, 115, 45, 255)},                      // DUNGEON SWITCH
            { new Color32(0, 0, 0, 255)},                           // FIXTURE LAVA BOULDER
            { new Color32(0, 0, 0, 255)},                           // FIXTURE GEM HOLDER BABY PURPLE
            { new Color32(0, 0, 0, 255)},                           // FIXTURE GEM HOLDER BABY TEAL
            { new Color32(142, 115, 45, 255)},                      // FIXTURE TERMITE STAND
            { new Color32(0, 0, 0, 255)},                           // FIXTURE TUNNEL HORSE ALTAR
            { new Color32(0, 0, 0, 255)},                           // FIXTURE OXYGEN TANK
            { new Color32(0, 0, 0, 255)},                           // FIXTURE TELEPORTER
            { new Color32(0, 0, 0, 255)},                           // FIXTURE OXYGEN STATION
            { new Color32(0, 0, 0, 255)},                           // FIXTURE POTION STAND
            { new Color32(0, 0, 0, 255)},                           // FIXTURE ITEMS TARTARUS            
            { new Color32(0, 0, 0, 255)},                           // FIXTURE ITEMS METIS
            { new Color32(0, 0, 0, 255)},                           // FIXTURE ITEMS AURA
            { new Color32(0, 0, 0, 255)},                           // FIXTURE ITEMS LELANTOS
            { new Color32(0, 0, 0, 255)},                           // FIXTURE ITEMS CUSTOMIZE
            { new Color32(63, 147, 239, 255)},                      // FIXTURE BEACON
            { new Color32(0, 0, 0, 255)},                           // FIXTURE SEARCH
            { GRAVE }                                               // FIXTURE GRAVE
        };

        // Blocks
        public static readonly Color32[] BLOCKS_MINABLE =
        {
            new Color32(54, 83, 112, 255),                          // TARTARUS
            new Color32(41, 46, 86, 255),                           // METIS
            new Color32(68, 67, 66, 255),                           // AURA
            new Color32(69, 52, 29, 255)                            // LELANTOS
        };

        /// <summary>
        /// Same Tartarus, Metis, Aura, Lelantos order as BLOCKS_MINABLE, with every channel darker
        /// than its minable counterpart, for example 29 against 54 for Tartarus's red.
        /// </summary>
        public static readonly Color32[] BLOCKS_UNMINABLE =
        {
            new Color32(29, 44, 59, 255),                           // TARTARUS
            new Color32(21, 21, 48, 255),                           // METIS
            new Color32(35, 35, 35, 255),                           // AURA
            new Color32(33, 27, 13, 255)                            // LELANTOS
        };
    }
}
