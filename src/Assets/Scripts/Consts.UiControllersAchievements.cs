/*
 * Static constant tables for a game: full-screen message records and their numeric ids, dialog and
 * message-type codes, thresholds for triggering messages, button labels, fixture sprite ids,
 * controller button and axis mappings, a lock-jaw timing table and achievement data, all nested
 * inside the partial Consts class. None of it holds methods or logic. Most arrays are indexed by
 * int constants declared next to them, such as ON_MINIMAP by FIXTURE_SPRITES ids, BUTTON_DESC by
 * BUTTON ids, NAME_XBOX and NAME_PS4 by AXIS_TYPES, and the four achievement arrays by
 * ACHIEVEMENTS.TYPE. Because of that, the order and length of each array must stay in step with
 * its id constants. Several id sets reuse the same names with different numbers, so a value from
 * one set must not be used where another set is expected.
 */
using UnityEngine;

public static partial class Consts
{
    public static partial class UI_INFO
    {
        public static partial class GAME_MSGS
        {
            public static partial class AI_FULL_SCREEN
            {
                /// <summary>
                /// One full-screen message record, made of three arrays that must share a shape:
                /// PANELS has one int per outer TEXT group, and PIRATE has one bool per TEXT line,
                /// at the same outer and inner index. Like every record here, it has a single outer
                /// group. TYPES below declares a constant of the same name with value 63.
                /// </summary>
                public static class AI_NAG_00
                {
                    /// <summary>
                    /// A single entry, matching the single TEXT group. Most records here use -1;
                    /// only AI_NAG_04 and AI_NAG_05 use 3. Readonly fixes only the array reference,
                    /// so the elements can still be assigned at run time.
                    /// </summary>
                    public static readonly int[] PANELS = { -1 };
                    /// <summary>
                    /// Jagged array: the outer index picks a group and the inner index picks a line
                    /// within it. This record has one group holding one line. The
                    /// &lt;b&gt;…&lt;/b&gt; pairs are bold rich-text markup inside the string.
                    /// </summary>
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "It seems I have enough materials to upgrade to the <b>Lock Jaw upgrade.</b> That should help my Aliens to not get eaten so often."
                    }
                    };
                    /// <summary>
                    /// new bool[1] holds one element, which C# sets to false by default, so the
                    /// only line in TEXT gets a false flag. Adding a line to TEXT needs a matching
                    /// element here, or any lookup by the same inner index would go past the end.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same three-array layout as AI_NAG_00, with one line and one false flag. The
                /// matching TYPES constant has value 64.
                /// </summary>
                public static class AI_NAG_01
                {
                    /// <summary>
                    /// Same -1 panel value as the other single-line nag records.
                    /// </summary>
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "Wow, my Alien found a <b>Stardust</b> gem! They are extremely rare and lucky for us it seems like the pirate is not interested in it either."
                    }
                    };
                    /// <summary>
                    /// One default-false flag, matching the one TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line and a single false flag. The matching TYPES constant
                /// has value 65.
                /// </summary>
                public static class AI_NAG_02
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "Wonderful, I have enough materials to build the <b>Glob Spitter</b> weapon. This would be a great addition to my current arsenal."
                    }
                    };
                    /// <summary>
                    /// One flag for the one TEXT line, left at its default of false.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line. The matching TYPES constant has value 66.
                /// </summary>
                public static class AI_NAG_03
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "My Aliens need to remember to pick up as many <b>energy shards</b> as they can since I need them to be able to build upgrades and better weapons."
                    }
                    };
                    /// <summary>
                    /// One default-false flag, paired with the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout as the other nag records, with one line. The matching TYPES constant
                /// has value 69.
                /// </summary>
                public static class AI_NAG_METIS_00
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "If my Aliens keep getting stuck in Creeble <b>webs,</b> they should use the Pyroblaster or <b>Glob Spitter</b> to destroy them."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line that bolds three phrases. The matching TYPES constant
                /// has value 70.
                /// </summary>
                public static class AI_NAG_METIS_01
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "There are much <b>better weapons</b> available to build than the basic one I currently have. The <b>Netgun</b> and <b>Pyroblaster</b> requires materials that can all be found on Metis."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line. The matching TYPES constant has value 71.
                /// </summary>
                public static class AI_NAG_TARTARUS_00
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "My Alien keeps falling into lava, but there is a <b>Lava Suit</b> I could build to help protect them."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line. The matching TYPES constant has value 72.
                /// </summary>
                public static class AI_NAG_LELANTOS_00
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "The toxins in the lakes on Lelantos are dangerous. I need to build the <b>Hazmat Suit</b> to give my Aliens better protection."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line. The matching TYPES constant has value 73.
                /// </summary>
                public static class AI_NAG_LELANTOS_01
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "If I see areas on the mini-map that are not mapped and my Aliens can't seem to find their way there, I need to look for <b>portal</b> numbers where I haven't found its <b>counterpart</b> yet."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same layout, with one line. The matching TYPES constant has value 74, the last
                /// value in the AI_NAG block.
                /// </summary>
                public static class AI_NAG_AURA_00
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "If my Alien gets the items needed for the <b>Ice Suit</b> it would be protected from damage if it touched the supercool lakes."
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// This record and AI_NAG_05 are the only ones whose PANELS entry is 3 rather than
                /// -1. Otherwise it has the usual one-group, one-line layout. The matching TYPES
                /// constant has value 67.
                /// </summary>
                public static class AI_NAG_04
                {
                    /// <summary>
                    /// 3 here, compared with -1 in most other records; nothing in this file says
                    /// what either value selects.
                    /// </summary>
                    public static readonly int[] PANELS = { 3 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "Great, it seems there is enough materials to <b>build an upgrade.</b>"
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// Same as AI_NAG_04, including the panel value of 3. The matching TYPES constant
                /// has value 68.
                /// </summary>
                public static class AI_NAG_05
                {
                    public static readonly int[] PANELS = { 3 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "Great, it seems there is enough materials to <b>build</b> another <b>upgrade.</b>"
                    }
                    };
                    /// <summary>
                    /// One default-false flag for the single TEXT line.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[1]};
                }

                /// <summary>
                /// The single group holds two lines, so PIRATE needs two flags. The TYPES constant
                /// of this name is 80, while MSG.TUTORIAL_WORLD_MAP is 22, so the two id sets must
                /// not be swapped.
                /// </summary>
                public static class TUTORIAL_WORLD_MAP
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "This is the <b>planet map</b> and allows me to see my progress and areas my Aliens have visited.",
                        "I can select which <b>teleporter</b> to use from here. Only teleporters my Aliens have used are accessible, as I have to get a lock on their signal first."
                    }
                    };
                    /// <summary>
                    /// {false,false} is written out in full but gives the same result as new
                    /// bool[2]. Either way there is one flag for each of the two TEXT lines.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[2]{false,false}};
                }

                /// <summary>
                /// A two-line record laid out like TUTORIAL_WORLD_MAP. Its TYPES value is 81, but
                /// MSG.GAME_COMPLETE_TELEPORT is 118.
                /// </summary>
                public static class GAME_COMPLETE_TELEPORT
                {
                    public static readonly int[] PANELS = { -1 };
                    public static readonly string[][] TEXT =
                    new string[][]{new string[]
                    {
                        "I'll park the ship up next to this moon. The teleporters still have range to all the planets, let's see if we can get more loot!",
                        "My scanner has detected that all the puzzle blocks disintegrated once the Wowium exploded, but everything else looks safe."
                    }
                    };
                    /// <summary>
                    /// Two false flags, one for each of the two TEXT lines.
                    /// </summary>
                    public static readonly bool[][] PIRATE
                    = new bool[][]{new bool[2]{false,false}};
                }

                /// <summary>
                /// Ids for full-screen messages, running without gaps from 0 to 81, which is 82
                /// values. They are not grouped by planet. For example, PIRATE_NAG_TARTARUS_07 to
                /// _09 take 76 to 78, after the AI block, instead of sitting next to
                /// PIRATE_NAG_TARTARUS_06 at 49. A new id therefore takes 82, and existing values
                /// keep their numbers.
                /// </summary>
                public static class TYPES
                {
                    public const int TELEPORTER_SECRET1 = 0;
                    public const int TELEPORTER_SECRET2 = 1;
                    public const int COMPLETED_LIST1 = 2;
                    public const int COMPLETED_LIST2 = 3;
                    public const int PLANET_UNLOCKED_METIS_2 = 4;
                    public const int PLANET_UNLOCKED_TARTARUS_2 = 5;
                    public const int PLANET_UNLOCKED_LELANTOS_2 = 6;
                    public const int GET_WOWIUM = 7;
                    public const int GOT_WOWIUM = 8;
                    /// <summary>
                    /// Values 9 and 10 stay taken by these names, so every id after them keeps its
                    /// number whether or not these two are used.
                    /// </summary>
                    public const int PIRATE_LEAVES1_NOT_USED = 9;
                    public const int PIRATE_LEAVES2_NOT_USED = 10;
                    
                    // This is the first time the AI give the user a warning
                    public const int TERRATOR_WARNING_AURA = 11;
                    /// <summary>
                    /// The four planet warnings take 11 to 14. MSG has its own TERRATOR_WARNING_*
                    /// set at 58 to 61.
                    /// </summary>
                    public const int TERRATOR_WARNING_TARTARUS = 12;
                    public const int TERRATOR_WARNING_METIS = 13;
                    public const int TERRATOR_WARNING_LELANTOS = 14;
                    
                    /// <summary>
                    /// MSG also declares these two names, with values 63 and 64. The values differ
                    /// between the two sets.
                    /// </summary>
                    public const int RANSOM_NEARLY_COMPLETE_1 = 15;
                    public const int RANSOM_NEARLY_COMPLETE_2 = 16;
                    public const int GET_GOOD = 17;
                    public const int GIVE_FOSSIL_ANIMAL = 18;
                    /// <summary>
                    /// The two NOT_TRANSFERING stages, 19 and 20. Their trigger amounts are in
                    /// MISC.
                    /// </summary>
                    public const int NOT_TRANSFERING_TO_LIST1 = 19;
                    public const int NOT_TRANSFERING_TO_LIST2 = 20;

                    // Tutorial section
                    public const int TUTORIAL_00 = 21;
                    /// <summary>
                    /// The tutorial ids run from 21 to 27, with a separate id for the death case in
                    /// tutorial 01.
                    /// </summary>
                    public const int TUTORIAL_01 = 22;
                    public const int TUTORIAL_01_DIED = 23;
                    public const int TUTORIAL_02 = 24;
                    public const int TUTORIAL_03 = 25;
                    public const int TUTORIAL_04 = 26;
                    public const int TUTORIAL_05 = 27;

                    // When the user is about to reach 10 Terrator kills
                    public const int GOT_TOKEN_10_AURA = 28;
                    /// <summary>
                    /// The four GOT_TOKEN_10 ids take 28 to 31 and follow the same planet order as
                    /// the TERRATOR_WARNING ids: Aura, Tartarus, Metis, Lelantos.
                    /// </summary>
                    public const int GOT_TOKEN_10_TARTARUS = 29;
                    public const int GOT_TOKEN_10_METIS = 30;
                    public const int GOT_TOKEN_10_LELANTOS = 31;
                    
                    // Happens when the AI loads in the game
                    public const int PIRATE_NAG_00 = 32;
                    /// <summary>
                    /// The PIRATE_NAG block covers 32 to 62: six base ids, then five for Metis,
                    /// seven for Tartarus, seven for Lelantos and six for Aura. Later Tartarus and
                    /// Lelantos entries continue at 76 to 79.
                    /// </summary>
                    public const int PIRATE_NAG_01 = 33;
                    public const int PIRATE_NAG_02 = 34;
                    public const int PIRATE_NAG_03 = 35;
                    public const int PIRATE_NAG_04 = 36;
                    public const int PIRATE_NAG_05 = 37;
                    public const int PIRATE_NAG_METIS_00 = 38;
                    public const int PIRATE_NAG_METIS_01 = 39;
                    public const int PIRATE_NAG_METIS_02 = 40;
                    public const int PIRATE_NAG_METIS_03 = 41;
                    public const int PIRATE_NAG_METIS_04 = 42;
                    public const int PIRATE_NAG_TARTARUS_00 = 43;
                    public const int PIRATE_NAG_TARTARUS_01 = 44;
                    public const int PIRATE_NAG_TARTARUS_02 = 45;
                    public const int PIRATE_NAG_TARTARUS_03 = 46;
                    public const int PIRATE_NAG_TARTARUS_04 = 47;
                    public const int PIRATE_NAG_TARTARUS_05 = 48;
                    public const int PIRATE_NAG_TARTARUS_06 = 49;
                    public const int PIRATE_NAG_LELANTOS_00 = 50;
                    public const int PIRATE_NAG_LELANTOS_01 = 51;
                    public const int PIRATE_NAG_LELANTOS_02 = 52;
                    public const int PIRATE_NAG_LELANTOS_03 = 53;
                    public const int PIRATE_NAG_LELANTOS_04 = 54;
                    public const int PIRATE_NAG_LELANTOS_05 = 55;
                    public const int PIRATE_NAG_LELANTOS_06 = 56;
                    public const int PIRATE_NAG_AURA_00 = 57;
                    public const int PIRATE_NAG_AURA_01 = 58;
                    public const int PIRATE_NAG_AURA_02 = 59;
                    public const int PIRATE_NAG_AURA_03 = 60;
                    public const int PIRATE_NAG_AURA_04 = 61;
                    public const int PIRATE_NAG_AURA_05 = 62;

                    // Happens when the Aliens loads in the game
                    public const int AI_NAG_00 = 63;
                    /// <summary>
                    /// The AI_NAG block covers 63 to 74, twelve ids. Each one has a nested record
                    /// class of the same name above.
                    /// </summary>
                    public const int AI_NAG_01 = 64;
                    public const int AI_NAG_02 = 65;
                    public const int AI_NAG_03 = 66;
                    public const int AI_NAG_04 = 67;
                    public const int AI_NAG_05 = 68;
                    public const int AI_NAG_METIS_00 = 69;
                    public const int AI_NAG_METIS_01 = 70;
                    public const int AI_NAG_TARTARUS_00 = 71;
                    public const int AI_NAG_LELANTOS_00 = 72;
                    public const int AI_NAG_LELANTOS_01 = 73;
                    public const int AI_NAG_AURA_00 = 74;
                    
                    /// <summary>
                    /// The third teleporter secret is 75. It is not next to TELEPORTER_SECRET1 and
                    /// TELEPORTER_SECRET2, which are 0 and 1.
                    /// </summary>
                    public const int TELEPORTER_SECRET3 = 75;
                    
                    /// <summary>
                    /// These continue the Tartarus pirate nags from _06 (49), but the numbers start
                    /// at 76.
                    /// </summary>
                    public const int PIRATE_NAG_TARTARUS_07 = 76;
                    public const int PIRATE_NAG_TARTARUS_08 = 77;
                    public const int PIRATE_NAG_TARTARUS_09 = 78;
                    /// <summary>
                    /// This continues the Lelantos pirate nags from _06 (56), at 79.
                    /// </summary>
                    public const int PIRATE_NAG_LELANTOS_07 = 79;
                    
                    /// <summary>
                    /// The two highest ids, 80 and 81, match the last two nested record classes
                    /// above.
                    /// </summary>
                    public const int TUTORIAL_WORLD_MAP = 80;
                    public const int GAME_COMPLETE_TELEPORT = 81;
                }
            }

            /// <summary>
            /// Three slide ids, 0 to 2. Following the comment below, the next one would be 3.
            /// </summary>
            public static class DIALOG_SLIDE_TYPES
            {
                // Always add new types to bottom of file
                public const int INTRO = 0;     // Intro sequence
                public const int OUTRO_1 = 1;   // AI outro sequence at HQ
                public const int OUTRO_2 = 2;   // Pirate outro sequence at HQ
            }

            /// <summary>
            /// Thresholds for low-health and low-oxygen messages, and the count of mined blocks for
            /// the mining message.
            /// </summary>
            public static class LEVELS
            {
                /// <summary>
                /// Both low thresholds are 25.0f. They are floats, so they are meant to be compared
                /// with float values.
                /// </summary>
                public const float LOW_HEALTH1 = 25.0f;
                public const float LOW_OXYGEN1 = 25.0f;
                public const int BLOCKS_MINED = 3;        // Message to display when this many blocks have been mined
            }

            public static class MISC
            {
                /// <summary>
                /// The two ransom thresholds rise from 50 to 75, so ransom progress reaches the _1
                /// threshold before the _2 one.
                /// </summary>
                public const float RANSOM_LIST_DONE_1 = 50.0f;      // Percentage value of the ransom that must be done before first type of messages show
                public const float RANSOM_LIST_DONE_2 = 75.0f;      // Percentage value of the ransom that must be done before first type of messages show
                public const int GET_GOOD_RNG = 6;                  // Number from 0-X that must be rolled to get a cool message
                public const int GIVE_FOSSIL_ANIMAL_BLOCKS = 2000;      // After how many dug blocks should a message telling the user to get the fossil on the ship appear for the first time
                /// <summary>
                /// The list 1 and list 2 thresholds come in pairs, and the list 2 values are
                /// higher: 100 ransom items against 10, and sellable value 700 against 200.
                /// </summary>
                public const int NOT_TRANSFERING_TO_LIST1_RANSOM_ITEMS = 10;        // Number of ransom items that have to be on the ship before message appears
                public const int NOT_TRANSFERING_TO_LIST1_SELLABLE_ITEMS = 200;     // Value of sellable items that should be on the ship before message appears
                public const int NOT_TRANSFERING_TO_LIST2_RANSOM_ITEMS = 100;       // Number of ransom items that have to be on the ship before message appears
                public const int NOT_TRANSFERING_TO_LIST2_SELLABLE_ITEMS = 700;     // Value of sellable items that should be on the ship before message appears
            }

            /// <summary>
            /// Message ids, running without gaps from 0 to 119, which is 120 values. Many names
            /// also appear in TYPES with different numbers; for example, TERRATOR_WARNING_AURA is
            /// 58 here and 11 there. An id from one set cannot be used with the other.
            /// </summary>
            public static class MSG
            {
                // Game msgs
                public const int GAME_INTRO_1 = 0;
                public const int GAME_INTRO_2 = 1;
                public const int GAME_INTRO_3 = 2;
                public const int GAME_INTRO_4 = 3;
                public const int GAME_INTRO_5 = 4;
                public const int GAME_INTRO_6 = 5;
                public const int WORLD_FIRST_TIME_AURA = 6;
                public const int WORLD_FIRST_TIME_TARTARUS = 7;
                public const int WORLD_FIRST_TIME_METIS = 8;
                public const int WORLD_FIRST_TIME_LELANTOS = 9;
                public const int TERRATOR_FIRST_TIME = 10;
                public const int BACKPACK_FULL_FIRST_TIME = 11;
                public const int HEALTH_LOW_FIRST_TIME = 12;
                public const int OXYGEN_LOW_FIRST_TIME = 13;
                public const int LIQUID_FIRST_TIME_AURA = 14;
                public const int LIQUID_FIRST_TIME_TARTARUS = 15;
                public const int LIQUID_FIRST_TIME_METIS = 16;
                public const int LIQUID_FIRST_TIME_LELANTOS = 17;
                public const int MINING_MADNESS_FIRST_TIME = 18;
                public const int OUT_OF_FUEL_FIRST_TIME = 19;
                public const int STUCK_IN_WEB_FIRST_TIME = 20;
                public const int PUZZLE_COMPLETE_FIRST_TIME = 21;
                public const int TUTORIAL_WORLD_MAP = 22;                       // New game, first time user goes into world map
                public const int TOKEN_FIRST_TIME_AURA = 23;
                public const int TOKEN_FIRST_TIME_TARTARUS = 24;
                public const int TOKEN_FIRST_TIME_METIS = 25;
                public const int TOKEN_FIRST_TIME_LELANTOS = 26;
                public const int TOKEN_2 = 27;
                public const int TOKEN_3 = 28;
                public const int TOKEN_TERRATOR_ACTIVATED_AURA = 29;
                public const int TOKEN_TERRATOR_ACTIVATED_TARTARUS = 30;
                public const int TOKEN_TERRATOR_ACTIVATED_METIS = 31;
                public const int TOKEN_TERRATOR_ACTIVATED_LELANTOS = 32;
                public const int TERRATOR_HIT_FIRST_TIME = 33;
                public const int PLANET_UNLOCKED_AURA = 34;
                public const int PLANET_UNLOCKED_TARTARUS = 35;
                public const int PLANET_UNLOCKED_METIS = 36;
                public const int PLANET_UNLOCKED_LELANTOS = 37;
                public const int PUZZLE_ROOM_FIRST_TIME = 38;
                public const int AI_TELEPORTER_SECRET = 39;                     // Aliens AI message when you get this teleporter remote
                public const int PIRATE_TELEPORTER_SECRET1 = 40;                // Pirates intercepts the AI message when you get this teleporter remote
                public const int PIRATE_TELEPORTER_SECRET2 = 41;                // Pirates intercepts the AI message when you get this teleporter remote
                public const int PIRATE_LIST_COMPLETE1 = 42;                    // Pirates intercepts AI message when you get the first list completed
                public const int PIRATE_LIST_COMPLETE2 = 43;                    // Pirates intercepts AI message when you get the second list completed
                public const int PUZZLE_COMPLETE_FIRST_TIME_TERRATOR = 44;
                /// <summary>
                /// The _2 planet unlock ids here are 45 to 47. The TYPES ids of the same names are
                /// 4 to 6.
                /// </summary>
                public const int PLANET_UNLOCKED_METIS_2 = 45;
                public const int PLANET_UNLOCKED_TARTARUS_2 = 46;
                public const int PLANET_UNLOCKED_LELANTOS_2 = 47;
                public const int TERRATORS_PROTECTING_CHEST = 48;
                public const int TERRATORS_FINAL_KILLED_BOTH = 49;
                public const int GET_WOWIUM = 50;                               // Final level, message when you need to complete the levels and get the wowium
                public const int AI_GOT_WOWIUM = 51;                            // Final level, message when you have to get the wowium
                public const int PIRATE_GOT_WOWIUM = 52;                        // Final level, pirate message when you have to get the wowium
                /// <summary>
                /// The five NOT_USED ids still hold 53 to 57, so the ids after them keep their
                /// numbers.
                /// </summary>
                public const int AI_PIRATE_LEAVES1_1_NOT_USED = 53;             // New message, when plundered, but pirate leave is not used. Will generate new messages depending on levels completed
                public const int PIRATE_PIRATE_LEAVES1_1_NOT_USED = 54;         // New message, when plundered, but pirate leave is not used. Will generate new messages depending on levels completed
                public const int AI_PIRATE_LEAVES1_2_NOT_USED = 55;             // New message, when plundered, but pirate leave is not used. Will generate new messages depending on levels completed
                public const int PIRATE_PIRATE_LEAVES1_2_NOT_USED = 56;         // New message, when plundered, but pirate leave is not used. Will generate new messages depending on levels completed
                public const int AI_PIRATE_LEAVES2_1_NOT_USED = 57;             // New message, when plundered, but pirate leave is not used. Will generate new messages depending on levels completed
                public const int TERRATOR_WARNING_AURA = 58;
                public const int TERRATOR_WARNING_TARTARUS = 59;
                public const int TERRATOR_WARNING_METIS = 60;
                public const int TERRATOR_WARNING_LELANTOS = 61;
                public const int WORLD_FIRST_TIME_AURA_TERRATOR = 62;
                public const int RANSOM_NEARLY_COMPLETE_1 = 63;                 // When the Aliens may be on to the real nature of the pirate and the ransom is nearly complete
                public const int RANSOM_NEARLY_COMPLETE_2 = 64;                 // When the Aliens may be on to the real nature of the pirate and the ransom is nearly complete
                public const int GET_GOOD = 65;                                 // When the user gets something cool
                public const int GIVE_FOSSIL_ANIMAL = 66;                       // When the user gets a fossil but must remember to bring it back as part of the ransom
                public const int NOT_TRANSFERING_TO_LIST1 = 67;                 // First message before ransom activation as the user has lots of ransom or valuable items, but not transferring
                public const int NOT_TRANSFERING_TO_LIST2 = 68;                 // Second message before ransom activation as the user has lots of ransom or valuable items, but not transferring
                /// <summary>
                /// Tutorial stage 00 has ten messages (69 to 78), stage 01 has thirteen (79 to 91),
                /// and the extra message is 92.
                /// </summary>
                public const int TUTORIAL_STAGE_00_MESSAGE_00 = 69;
                public const int TUTORIAL_STAGE_00_MESSAGE_01 = 70;
                public const int TUTORIAL_STAGE_00_MESSAGE_02 = 71;
                public const int TUTORIAL_STAGE_00_MESSAGE_03 = 72;
                public const int TUTORIAL_STAGE_00_MESSAGE_04 = 73;
                public const int TUTORIAL_STAGE_00_MESSAGE_05 = 74;
                public const int TUTORIAL_STAGE_00_MESSAGE_06 = 75;
                public const int TUTORIAL_STAGE_00_MESSAGE_07 = 76;
                public const int TUTORIAL_STAGE_00_MESSAGE_08 = 77;
                public const int TUTORIAL_STAGE_00_MESSAGE_09 = 78;
                public const int TUTORIAL_STAGE_01_MESSAGE_00 = 79;
                public const int TUTORIAL_STAGE_01_MESSAGE_01 = 80;
                public const int TUTORIAL_STAGE_01_MESSAGE_02 = 81;
                public const int TUTORIAL_STAGE_01_MESSAGE_03 = 82;
                public const int TUTORIAL_STAGE_01_MESSAGE_04 = 83;
                public const int TUTORIAL_STAGE_01_MESSAGE_05 = 84;
                public const int TUTORIAL_STAGE_01_MESSAGE_06 = 85;
                public const int TUTORIAL_STAGE_01_MESSAGE_07 = 86;
                public const int TUTORIAL_STAGE_01_MESSAGE_08 = 87;
                public const int TUTORIAL_STAGE_01_MESSAGE_09 = 88;
                public const int TUTORIAL_STAGE_01_MESSAGE_10 = 89;
                public const int TUTORIAL_STAGE_01_MESSAGE_11 = 90;
                public const int TUTORIAL_STAGE_01_MESSAGE_12 = 91;
                public const int TUTORIAL_STAGE_EXTRA_MESSAGE_00 = 92;
                /// <summary>
                /// The five outro messages take 93 to 97, directly after the tutorial stage
                /// messages.
                /// </summary>
                public const int GAME_OUTRO_1 = 93;
                public const int GAME_OUTRO_2 = 94;
                public const int GAME_OUTRO_3 = 95;
                public const int GAME_OUTRO_4 = 96;
                public const int GAME_OUTRO_5 = 97;
                /// <summary>
                /// The per-tutorial messages take 98 to 108. TYPES.TUTORIAL_00 is 21, a different
                /// number.
                /// </summary>
                public const int TUTORIAL_00 = 98;                              // Welcome to tutorial
                public const int TUTORIAL_01_PIRATE_1 = 99;                     // Pirate message in first tutorial
                public const int TUTORIAL_01_PIRATE_2 = 100;                    // Second pirate message in first tutorial
                public const int TUTORIAL_01_AI_1 = 101;                        // Aliens message in first tutorial
                public const int TUTORIAL_01_AI_2 = 102;                        // Second Aliens message in first tutorial
                public const int TUTORIAL_01_DIED = 103;                        // Message when user dies in the first tutorial
                public const int TUTORIAL_02_PIRATE = 104;                      // Pirate message in second tutorial
                public const int TUTORIAL_02_AI = 105;                          // AI message in second tutorial
                public const int TUTORIAL_03_AI = 106;
                public const int TUTORIAL_04_AI = 107;
                public const int TUTORIAL_05_AI = 108;
                public const int CANT_MINE_BLOCK = 109;                         // Message that can be called when a block can't be dug by hand or with weapons
                public const int GOT_TOKEN_10_AURA = 110;                       // When the user is about to reach 10 Terrator kills
                public const int GOT_TOKEN_10_TARTARUS = 111;
                public const int GOT_TOKEN_10_METIS = 112;
                public const int GOT_TOKEN_10_LELANTOS = 113;
                /// <summary>
                /// The third teleporter secret has an AI id (114) and a pirate id (115), like
                /// secrets 1 and 2 at 39 to 41.
                /// </summary>
                public const int AI_TELEPORTER_SECRET3 = 114;                   // Aliens AI message when you get this teleporter remote
                public const int PIRATE_TELEPORTER_SECRET3 = 115;               // Pirates intercepts the AI message when you get this teleporter remote
                public const int PIRATE_LIST_COMPLETE3 = 116;                   // Pirates intercepts AI message when you get the third list completed
                public const int FINAL_TERRATORS_SPAWN = 117;
                public const int GAME_COMPLETE_TELEPORT = 118;
                /// <summary>
                /// 119 is the highest MSG id, so the next new message takes 120.
                /// </summary>
                public const int UNKNOWN_ITEM_FOUND_FIRST_TIME = 119;
            }
        }

        /// <summary>
        /// Button caption strings. PUZZLE_RESET and RESET_SETTINGS have the same text, "Reset", but
        /// as separate constants either can change without the other. Because they are const, their
        /// text is copied into each place that uses them when compiling.
        /// </summary>
        public static class BUTTON_TEXT
        {
            public const string OK = "OK";
            public const string CANCEL = "Cancel";
            public const string PUZZLE_RESET = "Reset";
            public const string PUZZLE_RESET_EXIT = "Exit Room";
            public const string QUIT_GAME_SAVE = "Save";
            public const string QUIT_GAME_NOSAVE = "Quit";
            public const string GAME_REMOVE = "Remove";
            public const string CUSTOMIZE_ITEMBUILD = "Build";
            public const string EXIT_GAME = "Exit";
            public const string ALPHA_DOWNLOAD = "Download";
            public const string TELEPORT = "Teleport";
            public const string RESET_SETTINGS = "Reset";
        }

        /// <summary>
        /// Message kind codes from 0 to 3.
        /// </summary>
        public static class MSG_TYPE
        {
            public const int INFO = 0;
            public const int AI = 1;
            public const int PIRATE = 2;
            public const int RELIC = 3;
        }
    }

    /// <summary>
    /// Fixture sprite ids from 0 to 22. Each one is also an index into ON_MINIMAP below.
    /// </summary>
    public static class FIXTURE_SPRITES
    {
        public const int OXYGEN_STATION = 0;
        public const int TELEPORTER = 1;
        public const int LIGHT = 2;
        public const int DOOR = 3;
        public const int DOOR_BUTTON = 4;
        public const int PUZZLE_CHEST = 5;
        public const int MAG_BLOCK_ATTRACT = 6;
        public const int MAG_BLOCK_REPEL = 7;
        public const int TELEPORTER_SECRET = 8;
        public const int PUZZLE_CHEST_BOSS = 9;
        /// <summary>
        /// The ten puzzle ids are consecutive, so PUZZLE_IDn equals 9 + n. For example, PUZZLE_ID4
        /// is 13 and PUZZLE_ID10 is 19.
        /// </summary>
        public const int PUZZLE_ID1 = 10;
        public const int PUZZLE_ID2 = 11;
        public const int PUZZLE_ID3 = 12;
        public const int PUZZLE_ID4 = 13;
        public const int PUZZLE_ID5 = 14;
        public const int PUZZLE_ID6 = 15;
        public const int PUZZLE_ID7 = 16;
        public const int PUZZLE_ID8 = 17;
        public const int PUZZLE_ID9 = 18;
        public const int PUZZLE_ID10 = 19;
        public const int PORTAL = 20;
        public const int FREEZER = 21;
        public const int UNKNOWN_GRAVE = 22;
        /// <summary>
        /// Both light aura values are 0.5f.
        /// </summary>
        public const float OXYGEN_STATION_LIGHT_AURA = 0.5f;
        public const float CHEST_LIGHT_AURA = 0.5f;

        /// <summary>
        /// One flag per fixture id, 23 in all, matching ids 0 to 22. For example,
        /// ON_MINIMAP[PORTAL] is ON_MINIMAP[20], which is true, and ON_MINIMAP[LIGHT] is
        /// ON_MINIMAP[2], which is false. All ten PUZZLE_ID slots (10 to 19) are false. A new
        /// fixture id 23 needs a 24th element, or indexing with it throws IndexOutOfRangeException.
        /// </summary>
        public static readonly bool[] ON_MINIMAP = { true, true, false, true, true, true, false, false, false, true, 
                                                false, false, false, false, false, false, false, false, false, false,
                                                    true, false, true };
    }

    /// <summary>
    /// A small mutable record with public fields. It is a class, so copies of a variable share one
    /// instance. Type, ID and Qty are 0 until they are assigned.
    /// </summary>
    public class PACKET_CONTENTS_DATA
    {
        public int Type;
        public int ID;
        public int Qty;
    }

    /// <summary>
    /// Controller tables: the hold time, controller kind names, button ids and descriptions, Unity
    /// axis names, UI button ids, sprite tag formats and stick directions.
    /// </summary>
    public static class CONTROLLERS
    {
        public const float BUTTON_HELD_TIME = 1.0f;     // How longs a button must be held for one long instead of a short press

        // Names of the controllers
        public static string[] TYPE_NAMES = new string[] { "XBOX", "PS4" };
        /// <summary>
        /// TYPE_XBOX and TYPE_PS4 index TYPE_NAMES, so TYPE_NAMES[TYPE_PS4] is "PS4". They have the
        /// same values as TYPES.XBOX and TYPES.PS further down.
        /// </summary>
        public const int TYPE_XBOX = 0;
        public const int TYPE_PS4 = 1;
        

        // Button description for error messages
        public static readonly string[] BUTTON_DESC = new string[] {
                                            "A Button",
                                            "B Button",
                                            "DPAD",
                                            "DPAD Down",
                                            "DPAD Left",
                                            "DPAD Right",
                                            "DPAD Up",
                                            "Left Bumper",
                                            "Left Trigger",
                                            "Right Bumper",
                                            "Right Trigger",
                                            "Left Stick",
                                            "Left Stick Down",
                                            "Left Stick Left",
                                            "Left Stick Right",
                                            "Left Stick Up",
                                            "Right Stick",
                                            "Right Stick Down",
                                            "Right Stick Left",
                                            "Right Stick Right",
                                            "Right Stick Up",
                                            "X Button",
                                            "Y Button",
                                            "Back Button"
                                        };




        // Input manager name for all axis
        public static class UNITY_INPUT_NAMES
        {
            /// <summary>
            /// Indexes into NAME_XBOX and NAME_PS4. Both arrays list their axes in this same order.
            /// </summary>
            public static class AXIS_TYPES
            {
                // List of all the indexes between XBOX and PS4 inputs
                public const int DPAD_H = 0;
                public const int DPAD_V = 1;
                public const int STICK_LH = 2;
                public const int STICK_LV = 3;
                public const int STICK_RH = 4;
                public const int STICK_RV = 5;
                public const int TRIGGER_L = 6;
                public const int TRIGGER_R = 7;
            };
            /// <summary>
            /// Eight axis names in AXIS_TYPES order. They must match the axis names set up in the
            /// project's Unity Input Manager.
            /// </summary>
            public static string[] NAME_XBOX = new string[] {
                                                                "Controller_DPAD_h",
                                                                "Controller_DPAD_v",
                                                                "Controller_StickLeft_h",
                                                                "Controller_StickLeft_v",
                                                                "Controller_StickRight_h",
                                                                "Controller_StickRight_v",
                                                                "Controller_TriggerLeft",
                                                                "Controller_TriggerRight"
                                                            };
            
            /// <summary>
            /// Parallel to NAME_XBOX: same order and same length of eight, with "PS4_" added after
            /// "Controller_". For example, NAME_PS4[STICK_RV] is "Controller_PS4_StickRight_v".
            /// </summary>
            public static string[] NAME_PS4 = new string[] {
                                                                "Controller_PS4_DPAD_h",
                                                                "Controller_PS4_DPAD_v",
                                                                "Controller_PS4_StickLeft_h",
                                                                "Controller_PS4_StickLeft_v",
                                                                "Controller_PS4_StickRight_h",
                                                                "Controller_PS4_StickRight_v",
                                                                "Controller_PS4_TriggerLeft",
                                                                "Controller_PS4_TriggerRight"
                                                           };
        }


        /// <summary>
        /// Button ids from 0 to 23. They index BUTTON_DESC, so BUTTON_DESC[LB] is BUTTON_DESC[7],
        /// which is "Left Bumper". A new button needs a matching description at the same position.
        /// </summary>
        public static class BUTTON
        {
            public const int A = 0;
            public const int B = 1;
            public const int DPAD = 2;
            public const int DPAD_D = 3;
            public const int DPAD_L = 4;
            public const int DPAD_R = 5;
            public const int DPAD_U = 6;
            public const int LB = 7;
            public const int LT = 8;
            public const int RB = 9;
            public const int RT = 10;
            public const int STICK_L = 11;
            public const int STICK_LD = 12;
            public const int STICK_LL = 13;
            public const int STICK_LR = 14;
            public const int STICK_LU = 15;
            public const int STICK_R = 16;
            public const int STICK_RD = 17;
            public const int STICK_RL = 18;
            public const int STICK_RR = 19;
            public const int STICK_RU = 20;
            public const int X = 21;
            public const int Y = 22;
            public const int BACK = 23;
            /// <summary>
            /// LAST_BUTTON is 23 and is inclusive, so a loop from 0 through LAST_BUTTON visits all
            /// 24 ids and all 24 BUTTON_DESC entries.
            /// </summary>
            public const int LAST_BUTTON = BACK;
        }

        /// <summary>
        /// A separate, shorter numbering for UI buttons. The values do not match BUTTON; for
        /// example, X is 2 here but 21 in BUTTON, so the two sets cannot stand in for each other.
        /// </summary>
        public static class BUTTONS_UI
        {
            public const int A = 0;
            public const int B = 1;
            public const int X = 2;
            public const int Y = 3;
            public const int LB = 4;
            public const int RB = 5;
            public const int DPAD = 6;
            public const int STICK = 7;
            public const int BACK = 8;
            public const int LT = 9;
            public const int RT = 10;
            /// <summary>
            /// RT + 1 is 11, the number of ids from A (0) to RT (10). It follows RT automatically
            /// only while RT stays the highest id.
            /// </summary>
            public const int NUM_OF_BUTTONS = RT + 1;
            /// <summary>
            /// Uses the same 0 to 3 order (up, down, left, right) as STICK_DIRS.
            /// </summary>
            public static class DIRECTION
            {
                public const int UP = 0;
                public const int DOWN = 1;
                public const int LEFT = 2;
                public const int RIGHT = 3;
            }
        }

        public static class MSG_SPRITES
        {
            /// <summary>
            /// A composite format string. Filling {0} with an index gives, for example,
            /// "&lt;sprite=3&gt;".
            /// </summary>
            public const string DESC = "<sprite={0}>";
            /// <summary>
            /// The same tag followed by " + ", for joining tags. For example, the format with 7,
            /// followed by DESC with 0, gives "&lt;sprite=7&gt; + &lt;sprite=0&gt;".
            /// </summary>
            public const string DESC_MOD = "<sprite={0}> + ";
            /// <summary>
            /// 24 is the same as the number of BUTTON ids (0 to 23). For example, BUTTON.A plus
            /// this offset is 24.
            /// </summary>
            public const int PS4_SPRITE_OFFSET = 24;
            public const int LINE_SPACING = 15;
        }

        /// <summary>
        /// Direction ids from 0 to 3, in the same order as BUTTONS_UI.DIRECTION.
        /// </summary>
        public static class STICK_DIRS
        {
            public const int UP = 0;
            public const int DOWN = 1;
            public const int LEFT = 2;
            public const int RIGHT = 3;
        }

        /// <summary>
        /// Controller kind ids. They have the same values as TYPE_XBOX and TYPE_PS4 above.
        /// </summary>
        public static class TYPES
        {
            public const int XBOX = 0;
            public const int PS = 1;
        }
    }

    public static class LOCK_JAW_INFO
    {
        /// <summary>
        /// A float delay of 3.0f. Nothing in this file gives its unit.
        /// </summary>
        public const float DELAY_AFTER_TRY_TO_EAT = 3.0f;

        /// <summary>
        /// Two rates, 25.0f at index 0 and 50.0f at index 1. Any index above 1 is out of range.
        /// </summary>
        public static readonly float[] REDUCTION_RATE = { 25.0f, 50.0f };
    }

    /// <summary>
    /// Four parallel arrays (API name, enabled flag, display name and description), each with 31
    /// entries and each indexed by the ids in TYPE below. For example, index TYPE.EATEN_10 (30)
    /// gives "EATEN_10", true, "Aliens are yummy" and "Get eaten 10 times".
    /// </summary>
    public static class ACHIEVEMENTS
    {
        /// <summary>
        /// The API names are spelled exactly like the TYPE constant at the same index, from
        /// MINE_ALL_BLOCKS at 0 to EATEN_10 at 30.
        /// </summary>
        public static readonly string[] ACHIEVE_API_NAME =   {"MINE_ALL_BLOCKS",
                                                "COLLECT_ALL_MINERALS", 
                                                "COLLECT_ALL_GEMS", 
                                                "COLLECT_ALL_GASES",
                                                "COLLECT_ALL_ARTEFACTS",
                                                "COLLECT_ALL_FOSSILS",
                                                "DEFEAT_SOMETHING_METIS",
                                                "DEFEAT_SOMETHING_TARTARUS",
                                                "DEFEAT_SOMETHING_LELANTOS",
                                                "DEFEAT_SOMETHING_AURA",
                                                "COLLECT_ALL_MINING_MADNESS",
                                                "COLLECT_ALL_HEARTS",
                                                "COMPLETE_MAGNACER",
                                                "BUILD_ALL_WEAPONS",
                                                "PUSH_ALL_BUTTONS",
                                                "MINE_ALL_ONE_WORLD",
                                                "NEVER_GET_EATEN",
                                                "COMPLETE_GAME",
                                                "PUZZLES_NUMERICAL",
                                                "PUZZLES_NO_RESET",
                                                "ALL_ROKABIUM",
                                                "BUILD_EVERYTHING",
                                                "KILL_SOMETHING_NO_DIE",
                                                "ROBINIUM_10",
                                                "ROBINIUM_100",
                                                "KILL_ENEMIES_500",
                                                "KILL_ENEMIES_1000",
                                                "KILL_ENEMIES_5000",
                                                "KILL_ENEMIES_10000",
                                                "COLLECT_ALL_RELICS",
                                                "EATEN_10"
                                            };

        /// <summary>
        /// One flag per achievement, in TYPE order. Only two entries are false: index 16
        /// (NEVER_GET_EATEN) and index 19 (PUZZLES_NO_RESET). The rows have uneven lengths, but the
        /// total is 31 (6 + 9 + 10 + 3 + 3).
        /// </summary>
        public static readonly bool[] ACHIEVE_ENABLED = {   true, true, true, true, true, true, 
                                                true, true, true, true, true, true, true, true, true, 
                                                true,false, true, true,  false,    true,         true,            true,   true,   true,
                                                true,  true,  true,  
                                                true,   true,   true   };



        /// <summary>
        /// Display names in TYPE order. For example, index 12 (COMPLETE_MAGNACER) is "Magnacer
        /// warrior".
        /// </summary>
        public static readonly string[] ACHIEVE_NAME = {   "Block miner", 
                                                          "Mineral enthusiast",
                                                          "Gem enthusiast",
                                                          "Gas enthusiast",
                                                          "Artefact enthusiast",
                                                          "Fossil enthusiast",
                                                          "Defeat Metis Something",
                                                          "Defeat Tartarus Something",
                                                          "Defeat Lelantos Something",
                                                          "Defeat Aura Somethings",
                                                          "Madness enthusiast",
                                                          "Heart enthusiast",
                                                          "Magnacer warrior",
                                                          "Weapon specialist",
                                                          "Button lover",
                                                          "Part time block miner",
                                                          "Something's hungry",
                                                          "Game completer",
                                                          "Numerical puzzles",
                                                          "Puzzle ace",
                                                          "Rokabium champ",
                                                          "Build it all",
                                                          "Something slayer",
                                                          "Robinium collector",
                                                          "Robinium hoarder",
                                                          "Enemy killer",
                                                          "Enemy murderer",
                                                          "Enemy slaughterer",
                                                          "Enemy liquidator",
                                                          "Relic seeker",
                                                          "Aliens are yummy"};



        /// <summary>
        /// Descriptions in TYPE order, 31 entries, so the same index picks the matching name and
        /// API name.
        /// </summary>
        public static readonly string[] ACHIEVE_DESC = {   "Dig all digable blocks", 
                                                          "Get all Minerals to the ship",
                                                          "Get all Gems to the ship",
                                                          "Get all Gases to the ship",
                                                          "Get all Artefacts to the ship",
                                                          "Get all Fossils to the ship",
                                                          "Kill the Something on Metis",
                                                          "Kill the Something on Tartarus",
                                                          "Kill the Something on Lelantos",
                                                          "Kill the Somethings on Aura",
                                                          "Collect all Mining Madness",
                                                          "Collect all Hearts",
                                                          "Complete the game with just the Magnacer weapon",
                                                          "Build all weapons",
                                                          "Push all buttons",
                                                          "Dig all digable blocks on at least 1 planet",
                                                          "Complete the game and never get eaten",
                                                          "Complete the game",
                                                          "Solve all the puzzles in numerical order",
                                                          "Complete the game and never reset any puzzle",
                                                          "Find all Rokabium crystals",
                                                          "Build all upgrades and weapons",
                                                          "Kill any Something on first go without dying during the battle",
                                                          "Get 10 Robiniums to the ship",
                                                          "Get 30 Robiniums to the ship",
                                                            "Kill 500 enemies",
                                                          "Kill 1000 enemies",
                                                          "Kill 1500 enemies",
                                                          "Kill 2000 enemies",
                                                          "Get all Relics to the ship",
                                                          "Get eaten 10 times"};


        /// <summary>
        /// Achievement ids from 0 to 30, indexing all four arrays above.
        /// </summary>
        public static class TYPE
        {
            public const int MINE_ALL_BLOCKS = 0;
            public const int COLLECT_ALL_MINERALS = 1;
            public const int COLLECT_ALL_GEMS = 2;
            public const int COLLECT_ALL_GASES = 3;
            public const int COLLECT_ALL_ARTEFACTS = 4;
            public const int COLLECT_ALL_FOSSILS = 5;
            public const int DEFEAT_SOMETHING_METIS = 6;
            public const int DEFEAT_SOMETHING_TARTARUS = 7;
            public const int DEFEAT_SOMETHING_LELANTOS = 8;
            public const int DEFEAT_SOMETHING_AURA = 9;
            public const int COLLECT_ALL_MINING_MADNESS = 10;
            public const int COLLECT_ALL_HEARTS = 11;
            public const int COMPLETE_MAGNACER = 12;
            public const int BUILD_ALL_WEAPONS = 13;
            public const int PUSH_ALL_BUTTONS = 14;
            public const int MINE_ALL_ONE_WORLD = 15;
            public const int NEVER_GET_EATEN = 16;
            public const int COMPLETE_GAME = 17;
            public const int PUZZLES_NUMERICAL = 18;
            public const int PUZZLES_NO_RESET = 19;
            public const int ALL_ROKABIUM = 20;
            public const int BUILD_EVERYTHING = 21;
            public const int KILL_SOMETHING_NO_DIE = 22;
            public const int ROBINIUM_10 = 23;
            public const int ROBINIUM_100 = 24;
            public const int KILL_ENEMIES_500 = 25;
            public const int KILL_ENEMIES_1000 = 26;
            public const int KILL_ENEMIES_5000 = 27;
            public const int KILL_ENEMIES_10000 = 28;
            public const int COLLECT_ALL_RELICS = 29;
            /// <summary>
            /// EATEN_10 is the highest id. A new achievement would take 31 and needs an entry added
            /// at the end of all four arrays, or indexing them with it throws
            /// IndexOutOfRangeException.
            /// </summary>
            public const int EATEN_10 = 30;
        }
    }
}
