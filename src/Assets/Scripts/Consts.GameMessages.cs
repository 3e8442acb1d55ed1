/*
 * Game message text, stored as static readonly arrays in nested classes of Consts, with no methods
 * or run-time logic. The PLAYING arrays hold one string per world or per liquid. Each
 * AI_FULL_SCREEN class describes one full-screen dialogue as three parallel arrays: TEXT[i] is a
 * block of lines, PANELS[i] is the Gameplay_Manager.FadedPanel value (cast to int) paired with
 * that block, and PIRATE[i][j] is a flag for line TEXT[i][j]. In every class here PANELS.Length
 * equals TEXT.Length and PIRATE[i].Length equals TEXT[i].Length, so the same i and j index all
 * three safely. A few arrays are built when their class initializes: the liquid lines from
 * LIQUIDS.TYPES, and two teleporter dialogues from TELEPORTER_SECRET1.
 */
using UnityEngine;

public static partial class Consts {
    public static partial class UI_INFO {
        public static partial class GAME_MSGS {
            public static partial class PLAYING {
                /// <summary>
                /// Holds one description per world, in the order the inline labels give: index 0 is
                /// Aura, 1 Tartarus, 2 Metis and 3 Lelantos. TOKEN_FIRST_TIME,
                /// TOKEN_ACTIVATE_TERRATOR and PLANET_UNLOCKED below use the same order. Adding or
                /// reordering a world means changing all four arrays together, so that one index
                /// keeps meaning one world in each of them.
                /// </summary>
                public static readonly string[] WORLD_FIRST_TIME = {
                    // Aura
                    "Aura is the outermost and coldest of the planets and it was the home to the once very powerful Junits. The extremely low temperatures and intense storms have caused a permafrozen bedrock. It has some really rare gemstones not found elsewhere.",

                    // Tartarus
                    "Tartarus has bedrock that is constantly melting and reshaping due to the very extreme temperatures here. Lava drips from molten rocks and pools of it can be found everywhere. Artefacts left behind by the Oris civilization are quite valuable.",

                    // Metis
                    "Metis has a rich bedrock of metallic clay that's easy to dig. It is full of common elements and artefacts left behind by the now extinct Parpiuns. Netium ore can be found in the upper part of the crust.",

                    // Lelantos
                    "Lelantos has the densest and hardest bedrock to mine. It is rich in different types of natural gas. The Mitanias used to rule this planet and being a group of cluster-based organisms, they inhabited much of the ground here so artefacts from that civilization should be common.",
                };
                /// <summary>
                /// Built once, when PLAYING's static fields initialize. Each entry casts a
                /// LIQUIDS.World member to int, uses it to look up the liquid's name in
                /// LIQUIDS.TYPES, lowercases that name with ToLower (culture-sensitive, so the
                /// result follows the culture current at that moment) and splices it into the
                /// sentence. For example, if the liquid_lava slot of TYPES held "Lava", entry 1
                /// would begin "My Alien has fallen into lava." Renaming a liquid in LIQUIDS.TYPES
                /// therefore changes these messages too. The entries follow the labels' order
                /// (water, lava, acid, mud), which need not match the enum's numbers.
                /// </summary>
                public static readonly string[] LIQUID_FIRST_TIME = {
                    // Water
                    "My Alien has fallen into " + LIQUIDS.TYPES[(int)LIQUIDS.World.liquid_water].ToLower() + ". The coldness is affecting the suit and it slows down movement. Health drops while in it.",

                    // Lava
                    "My Alien has fallen into " + LIQUIDS.TYPES[(int)LIQUIDS.World.liquid_lava].ToLower() + ". It burns through the suit and it slows down movement. Health drops while in it.",

                    // Acid
                    "My Alien has fallen into " + LIQUIDS.TYPES[(int)LIQUIDS.World.liquid_acid].ToLower() + ". It seems quite corrosive. It is harming the suit and slows down movement. Health drops while in it.",

                    // Mud
                    "My Alien has fallen into " + LIQUIDS.TYPES[(int)LIQUIDS.World.liquid_mud].ToLower() + ". It clogs up the suit and it slows down movement. Health drops while in it.",
                };
                /// <summary>
                /// One token message per world, in the same order as WORLD_FIRST_TIME. Read
                /// together with PLANET_UNLOCKED and the UNLOCKED_PLANET_*_2 dialogues, the texts
                /// describe the unlock chain Metis → Tartarus → Lelantos → Aura. The Aura entry
                /// names only an unknown location. When rewording, keep the planet each entry names
                /// in line with that chain.
                /// </summary>
                public static readonly string[] TOKEN_FIRST_TIME = {
                    // Aura
                    "Oh, this token in the chest contains part of the code that seems to be jamming a teleporter at an <b>unknown location.</b>",

                    // Tartarus
                    "Great, this token in the chest seems to contain part of the <b>code</b> needed to unlock access to the signal that is preventing me from locking on to the teleporters on <b>Lelantos.</b>",

                    // Metis
                    "Great, this token in the chest seems to contain part of the <b>code</b> needed to unlock access to the signal that is jamming the teleporter on <b>Tartarus.</b> Let's find more!",

                    // Lelantos
                    "Excellent, this token in the chest contains part of the <b>code</b> that is needed to access the signal that is blocking me from connecting to the teleporters on <b>Aura.</b>",
                };
                /// <summary>
                /// Aura, Tartarus and Lelantos hold the same sentence, each as its own literal, so
                /// changing the shared wording means editing three entries. Only the Metis entry
                /// explains that the 10th token weakens the force field. That ties in with
                /// TERRATOR_WARNING_METIS, which also mentions entering the 10th token's code.
                /// </summary>
                public static readonly string[] TOKEN_ACTIVATE_TERRATOR = {
                    // Aura
                    "Great, the <b>10th token</b> is collected. Let's get it aboard the ship.",

                    // Tartarus
                    "Great, the <b>10th token</b> is collected. Let's get it aboard the ship.",

                    // Metis
                    "The <b>10th token</b> should weaken the force field around the \"Something\" enough that our <b>weapons</b> will have a chance at damaging it. I need to extract the code once it's back on board.",

                    // Lelantos
                    "Great, the <b>10th token</b> is collected. Let's get it aboard the ship.",
                };
                /// <summary>
                /// Index order matches WORLD_FIRST_TIME. The Tartarus, Metis and Lelantos entries
                /// each name the next planet in the chain: Tartarus gives Lelantos, Metis gives
                /// Tartarus, and Lelantos gives Aura. The Aura entry, at index 0, names no
                /// destination because Aura is the end of that chain.
                /// </summary>
                public static readonly string[] PLANET_UNLOCKED = {
                    // Aura
                    "That creature had the final token for unlocking the teleporter to the next planet.",

                    // Tartarus
                    "That creature had the final token for unlocking the teleporter to the next planet \"Lelantos\".",

                    // Metis
                    "That creature had the final token for unlocking the teleporter to the next planet \"Tartarus\".",

                    // Lelantos
                    "That creature had the final token for unlocking the teleporter to the next planet \"Aura\".",
                };
            } // end of PLAYING class
            public static partial class AI_FULL_SCREEN {
                /// <summary>
                /// The opening tutorial dialogue: one block of two lines on panel00. Both flags are
                /// false. Its lines state that Metis is the only planet available, which matches
                /// Metis being the start of the unlock chain spelled out in the PLAYING arrays.
                /// </summary>
                public static class TUTORIAL_00 {
                    /// <summary>
                    /// A single entry because TEXT has a single block. The enum-to-int cast is a
                    /// compile-time constant. If FadedPanel is reordered, the stored number changes
                    /// with it, but it still names the same panel member.
                    /// </summary>
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel00};
                    /// <summary>
                    /// A jagged array. The outer index selects a block, which pairs with PANELS at
                    /// the same index. The inner index selects one line within that block, which
                    /// pairs with PIRATE at the same pair of indices.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Some <b>resources</b> are not known to me yet, but I will make sure to update this <b>data</b> once they are found.",
                            "Metis is the only planet I currently have access to, so it is unlocked. Let's teleport there by pressing the <b>\"Teleport to Metis\"</b> button.",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// PIRATE[0][j] belongs to TEXT[0][j]. Across these dialogues, lines flagged
                    /// true are the ones written as the captor's demands, such as the ransom orders
                    /// in TUTORIAL_01. Lines flagged false are explanatory. Both lines here are
                    /// false.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false,false},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_00
                /// <summary>
                /// A four-line block flagged true, false, false, true. The opening and closing
                /// lines are the demanding ones. The two middle lines explain the red ransom
                /// markers and the energy shards. Inserting a line means inserting a flag at the
                /// same position, or every later flag shifts onto the wrong line.
                /// </summary>
                public static class TUTORIAL_01 {
                    /// <summary>
                    /// panel01 appears only in this dialogue. panel00 and panel03 are each shared
                    /// by several classes.
                    /// </summary>
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel01};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Good, your Alien has found some of the items I need. It's not much but keep going until you have everything I've demanded.",
                            "All the <b>ransom items</b> are marked <b>red.</b> Whatever is mined that is not stated on the ransom list I can keep.",
                            "The <b>energy shards</b> contain the power I need to be able to <b>build</b> things, but since the pirate has blocked my access to the blueprint database, they are currently of no importance.",
                            "What are you waiting around for? Send your Aliens back to the planet and find my ransom items!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Four flags for four lines, so PIRATE[0].Length stays equal to
                    /// TEXT[0].Length.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{true,false,false,true},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_01
                /// <summary>
                /// Dialogue about the creature that guarded a token and about recovering an Alien's
                /// grave. It shows panel00, the same panel as TUTORIAL_00, TUTORIAL_04 and
                /// TUTORIAL_05. All four lines are unflagged.
                /// </summary>
                public static class TUTORIAL_01_DIED {
                    /// <summary>
                    /// One panel value for the single TEXT block.
                    /// </summary>
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel00};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I don't know what that thing was but taking the token seemed to have angered it.",
                            "My scanner indicates that it was protected by a very strong force field. Removing the token from that chest weakened it slightly.",
                            "If the Aliens can find enough tokens, then perhaps that force field can be weakened enough for the weapons to damage it.",
                            "Let's get back down there, and try to find the last Alien's grave. We need the token and goodies back up here.",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// All false. None of these four lines is marked as a demand, even though they
                    /// talk about the token and the force field.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false,false,false,false},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_01_DIED
                /// <summary>
                /// The only dialogue in this group with two TEXT blocks, so PANELS also has two
                /// entries and PIRATE has two rows. Block 0, two flagged lines, pairs with
                /// FadedPanel.none. Block 1, three unflagged lines about building the mining
                /// upgrade, pairs with panel03. Adding a third block would need a new entry at
                /// index 2 in all three arrays.
                /// </summary>
                public static class TUTORIAL_02 {
                    /// <summary>
                    /// PANELS[0] is none and goes with the first block. PANELS[1] is panel03 and
                    /// goes with the second block. The order must match TEXT's block order.
                    /// </summary>
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none,(int)Gameplay_Manager.FadedPanel.panel03};
                    /// <summary>
                    /// Block 0 holds the reward lines and block 1 the upgrade guidance. Their
                    /// lengths, 2 and 3, set the row lengths PIRATE must copy.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Ah, there are the items I need. It took you long enough.",
                            "As a reward, I will open a limited access to the blueprint database. Perhaps you can use some of the useless items I don't need and get some <b>better equipment</b> for mining.",
                        }, // end of text0
                        new string[] {
                            "We seem to have access to some good upgrades that would make mining a lot easier.",
                            "Let's get the <b>mining upgrade</b> first to speed up the digging.",
                            "I have the <b>materials</b> and <b>energy</b> required to assemble this upgrade, so let's build it.",
                        }, // end of text1
                    }; // end of TEXT
                    /// <summary>
                    /// The row lengths 2 and 3 mirror the blocks above. PIRATE[1][2] flags the last
                    /// line of block 1.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{true,true},  // text0
                        new bool[]{false,false,false},  // text1
                    }; // end of PIRATE
                } // end of TUTORIAL_02
                /// <summary>
                /// Uses panel03, the same panel as TUTORIAL_02's second block. The three lines
                /// about the available equipment and the Teleporter screen are all unflagged.
                /// </summary>
                public static class TUTORIAL_03 {
                    /// <summary>
                    /// Same panel value as PANELS[1] in TUTORIAL_02.
                    /// </summary>
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel03};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Great, that should make mining easier.",
                            "I've got access to a whole bunch of other <b>equipment</b> and better weapon blueprints, but until my Aliens can find the materials needed for each one, I can't produce them.",
                            "Take a look around and then go to the <b>Teleporter</b> screen.",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Three false flags, one per line.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false,false,false},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_03
                /// <summary>
                /// Explains tokens, puzzle rooms and the Stat screen. The last line needs a value
                /// filled in before it is shown.
                /// </summary>
                public static class TUTORIAL_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel00};
                    /// <summary>
                    /// The third line contains {0}, a composite-format placeholder. It must go
                    /// through string.Format, or an equivalent, with one argument before display,
                    /// otherwise the braces appear literally. The other two lines have no braces,
                    /// so passing them through string.Format returns them unchanged.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "My Aliens should keep mining the items I need, and continue to solve the <b>puzzle rooms</b> so I can get all of the tokens needed for unlocking the next planet's teleportation network.",
                            "I will keep all of the <b>tokens</b> you collect here in the <b>teleporter screen</b> so you can see how many you've found.",
                            "If you are curious about your progress, I will keep it logged in the <b>Stat screen</b> that you can toggle by pressing the <b>{0}.</b>",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Three false flags matching the three lines.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false,false,false},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_04
                /// <summary>
                /// The shortest tutorial: one line, one false flag, panel00.
                /// </summary>
                public static class TUTORIAL_05 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.panel00};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Good Luck my little Aliens and remember to stay vigilant of that huge <b>Something</b> that lives down there...",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// A single false flag for the single line.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false},  // text0
                    }; // end of PIRATE
                } // end of TUTORIAL_05
                /// <summary>
                /// Source dialogue for TELEPORTER_SECRET2 and TELEPORTER_SECRET3, which copy its
                /// entries 0 to 3 and their flags. Editing those four lines here also changes both
                /// copies. Entry 4, the notice that the signal is being held back until the ransom
                /// list is complete, is used only here.
                /// </summary>
                public static class TELEPORTER_SECRET1 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    /// <summary>
                    /// Five lines: two about locating the teleporter on Aura, then three about the
                    /// power source and the suppressed signal.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I seem to have picked up a weak signal from a <b>strange teleporter</b> deep in the caves on Aura. I can't quite pinpoint it, but my Aliens should try to find it.",
                            "Once on Aura, the <b>teleporter scanner</b> should indicate the direction of the signal.",
                            "I have probed the destination of the teleporter, and there seems to be an extremely strong <b>power source</b> there.",
                            "I want that power source, so you will have to get it for me.",
                            "However, I want the ransom <b>list</b> of items <b>completed</b> first, so I'm suppressing that teleporter signal for now!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Flags false, false, true, true, true. The two scanner lines are unflagged,
                    /// and the three lines about wanting the power source are flagged. Entries 0 to
                    /// 3 of this row are copied below, so changing them changes the copies too.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{false,false,true,true,true},  // text0
                    }; // end of PIRATE
                } // end of TELEPORTER_SECRET1
                /// <summary>
                /// TELEPORTER_SECRET1 without its last line, so the notice about suppressing the
                /// signal is left out. It has the same panel (none) and the same one-block shape.
                /// </summary>
                public static class TELEPORTER_SECRET2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    /// <summary>
                    /// Each element reads TELEPORTER_SECRET1.TEXT when this class's static fields
                    /// initialize. C# runs TELEPORTER_SECRET1's type initializer before that first
                    /// access, so the copy receives filled strings no matter where the classes sit
                    /// in the file. The references are copied into a new array at that point, so
                    /// replacing an element of TELEPORTER_SECRET1.TEXT later at run time would not
                    /// change this array.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            // From TELEPORTER_SECRET1
                            TELEPORTER_SECRET1.TEXT[0][0],
                            TELEPORTER_SECRET1.TEXT[0][1],
                            TELEPORTER_SECRET1.TEXT[0][2],
                            TELEPORTER_SECRET1.TEXT[0][3],
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Copies the four matching flags, giving false, false, true, true. PIRATE[0]
                    /// keeps the same length as TEXT[0], which is 4.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{
                            // From TELEPORTER_SECRET1
                            TELEPORTER_SECRET1.PIRATE[0][0],
                            TELEPORTER_SECRET1.PIRATE[0][1],
                            TELEPORTER_SECRET1.PIRATE[0][2],
                            TELEPORTER_SECRET1.PIRATE[0][3],
                        }, // end of text0
                    }; // end of PIRATE
                } // end of TELEPORTER_SECRET2
                /// <summary>
                /// Adds one new opening line before the four lines copied from TELEPORTER_SECRET1,
                /// shifting them by one position. TEXT[0][1] here is TELEPORTER_SECRET1.TEXT[0][0],
                /// and TEXT[0][4] is its entry 3. Code that expects the copied lines at the same
                /// indices as in TELEPORTER_SECRET2 must allow for that offset.
                /// </summary>
                public static class TELEPORTER_SECRET3 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    /// <summary>
                    /// The new first line has the same wording as the opening line of
                    /// COMPLETED_LIST1 and COMPLETED_LIST2. They are separate literals, so
                    /// rewording one leaves the others as they are.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Looks like the ransom list is complete now, well done!",
                            // From TELEPORTER_SECRET1
                            TELEPORTER_SECRET1.TEXT[0][0],
                            TELEPORTER_SECRET1.TEXT[0][1],
                            TELEPORTER_SECRET1.TEXT[0][2],
                            TELEPORTER_SECRET1.TEXT[0][3],
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// The leading true flags the new first line, and the copied flags follow. The
                    /// row reads true, false, false, true, true, five flags for five lines.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{true,
                            // From TELEPORTER_SECRET1
                            TELEPORTER_SECRET1.PIRATE[0][0],
                            TELEPORTER_SECRET1.PIRATE[0][1],
                            TELEPORTER_SECRET1.PIRATE[0][2],
                            TELEPORTER_SECRET1.PIRATE[0][3],
                        }, // end of text0
                    }; // end of PIRATE
                } // end of TELEPORTER_SECRET3

                /// <summary>
                /// Two flagged lines. The second line lifts the signal suppression that
                /// TELEPORTER_SECRET1's last line announced.
                /// </summary>
                public static class COMPLETED_LIST1 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    /// <summary>
                    /// Opens with the same sentence as TELEPORTER_SECRET3 and COMPLETED_LIST2,
                    /// stored as a separate literal here too.
                    /// </summary>
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Looks like the ransom list is complete now, well done!",
                            "I'll stop suppressing that strange teleporter signal now, so find it and get me whatever is at that location.",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Both lines are flagged, one flag per line.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{true,true},  // text0
                    }; // end of PIRATE
                } // end of COMPLETED_LIST1
                /// <summary>
                /// Shares its opening sentence with COMPLETED_LIST1, but the remaining two lines
                /// point to the puzzle rooms on Aura instead of the teleporter signal. All three
                /// lines are flagged.
                /// </summary>
                public static class COMPLETED_LIST2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Looks like the ransom list is complete now, well done!",
                            "However, I'm seeing something else down there on Aura. I want to know what it is.",
                            "Your Aliens need to finish off solving those puzzle rooms and report back to me.",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Three true flags for the three lines above.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[]{true,true,true},  // text0
                    }; // end of PIRATE
                } // end of COMPLETED_LIST2

                /// <summary>
                /// First of three unlock dialogues whose named planets follow the chain in
                /// PLANET_UNLOCKED. Metis's final token opens Tartarus. Each is a single unflagged
                /// line with no panel.
                /// </summary>
                public static class UNLOCKED_PLANET_METIS_2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Excellent, with the final token found from Metis we now have access to the next planet, <b>Tartarus.</b> Let's get down there and find more loot!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// One false flag; the line is explanatory rather than a demand.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of UNLOCKED_PLANET_METIS_2
                /// <summary>
                /// Tartarus's final token opens Lelantos, the same pairing as the Tartarus entry of
                /// PLANET_UNLOCKED.
                /// </summary>
                public static class UNLOCKED_PLANET_TARTARUS_2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Excellent, with the final token found from Tartarus we now have access to the next planet, <b>Lelantos.</b> Let's get down there and find more loot!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Single false flag.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of UNLOCKED_PLANET_TARTARUS_2
                /// <summary>
                /// Lelantos's final token opens Aura. Its text calls Aura the last planet, which
                /// matches the Aura entries elsewhere naming no further destination.
                /// </summary>
                public static class UNLOCKED_PLANET_LELANTOS_2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Excellent, with the final token found from Lelantos we now have <b>access to</b> the last planet in this system, <b>Aura.</b> Let's get down there and find more loot!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Single false flag.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of UNLOCKED_PLANET_LELANTOS_2
                /// <summary>
                /// Holds one empty line with one true flag. It keeps the same one-block, one-line
                /// shape as every other dialogue here, so indexing TEXT[0][0], PIRATE[0][0] and
                /// PANELS[0] stays in range.
                /// </summary>
                public static class GET_WOWIUM {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] { "" }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// One flag for the one empty line, keeping the row lengths equal.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                } // end of GET_WOWIUM
                /// <summary>
                /// Two lines flagged false then true. The first is the explanation of what was
                /// found, and the second is the flagged reaction from the one who wanted the power
                /// source.
                /// </summary>
                public static class GOT_WOWIUM {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Oh my, that object from the chest is <b>Wowium,</b> a fabled power source that can supply infinite energy! It seems rather unstable though, but I think the tokens we've collected are starting to stabilize it.",
                            "Oh wow! Is that... what I think it is? <b>Wowium...</b> I never thought in a million years I'd get my hands on that!",
                        }, // end of text0
                    }; // end of TEXT
                    /// <summary>
                    /// Order matters: swapping the flags without swapping the lines would attach
                    /// the flag to the explanatory line.
                    /// </summary>
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false,true},  // text0
                    }; // end of PIRATE
                } // end of GOT_WOWIUM

                /// <summary>
                /// Like GET_WOWIUM, a single empty line, but its flag is false. The three other
                /// TERRATOR_WARNING classes hold real text.
                /// </summary>
                public static class TERRATOR_WARNING_AURA {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] { "" }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of TERRATOR_WARNING
                /// <summary>
                /// Single-line warning about a disturbance around the teleporters, unflagged. Its
                /// closing comment reuses the shared TERRATOR_WARNING label, as do the other three.
                /// </summary>
                public static class TERRATOR_WARNING_TARTARUS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "My sensors are picking up a <b>major disturbance</b> around the teleporters down there once again, my Alien needs to be careful!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of TERRATOR_WARNING
                /// <summary>
                /// The Metis warning refers to the 10th-token code, matching the Metis entry of
                /// TOKEN_ACTIVATE_TERRATOR.
                /// </summary>
                public static class TERRATOR_WARNING_METIS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "My Alien needs to be careful down there, my sensors pick up a <b>huge mass</b> around the teleporters since I entered the code from the 10th token.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of TERRATOR_WARNING
                /// <summary>
                /// Lelantos variant. Like the others it is a single unflagged line with no panel.
                /// </summary>
                public static class TERRATOR_WARNING_LELANTOS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "It seems that last token has triggered <b>another big mass</b> around the teleporters down there. My Alien needs to prepare for battle!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of TERRATOR_WARNING

                /// <summary>
                /// First of two ransom-progress messages, one flagged line. Its wording marks an
                /// earlier stage than RANSOM_NEARLY_COMPLETE_2, which says little is left.
                /// </summary>
                public static class RANSOM_NEARLY_COMPLETE_1 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Over halfway there, but you still have a lot of items to get for me!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                } // end of RANSOM_NEARLY_COMPLETE
                /// <summary>
                /// Second progress stage, also a single flagged line.
                /// </summary>
                public static class RANSOM_NEARLY_COMPLETE_2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Not much left to complete on my ransom list, hurry up finding those last items!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                } // end of RANSOM_NEARLY_COMPLETE
                /// <summary>
                /// A single flagged line that tells the player to buy better upgrades because
                /// deaths slow ransom delivery.
                /// </summary>
                public static class GET_GOOD {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Get good! Your silly blobs dying so often slows down the rate of delivering my ransom to me, they need <b>better upgrades!</b>",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                } // end of GET_GOOD

                /// <summary>
                /// Aura version of the all-tokens message, holding one empty line and one false
                /// flag. The other three planets share a real sentence.
                /// </summary>
                public static class GOT_TOKEN_10_AURA {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of GOT_TOKEN_10
                /// <summary>
                /// The same sentence as the Metis and Lelantos variants, each stored as its own
                /// literal, so a rewording must be repeated in all three.
                /// </summary>
                public static class GOT_TOKEN_10_TARTARUS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Great, my Alien has found all the puzzle room tokens for this planet, but I'm still missing the <b>final piece</b> of the code.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of GOT_TOKEN_10
                /// <summary>
                /// Identical literal to the Tartarus and Lelantos versions.
                /// </summary>
                public static class GOT_TOKEN_10_METIS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Great, my Alien has found all the puzzle room tokens for this planet, but I'm still missing the <b>final piece</b> of the code.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of GOT_TOKEN_10
                /// <summary>
                /// Identical literal to the Tartarus and Metis versions.
                /// </summary>
                public static class GOT_TOKEN_10_LELANTOS {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Great, my Alien has found all the puzzle room tokens for this planet, but I'm still missing the <b>final piece</b> of the code.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {false},  // text0
                    }; // end of PIRATE
                } // end of GOT_TOKEN_10

                /// <summary>
                /// One flagged line asking for a complete fossilized animal. PIRATE_NAG_METIS_03 is
                /// the flagged line that acknowledges one being completed.
                /// </summary>
                public static class GIVE_FOSSIL_ANIMAL {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "You haven't provided me with any <b>fossilized animal</b> yet, I'm getting impatient. Find the bits needed to complete a whole animal skeleton.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                } // end of GIVE_FOSSIL_ANIMAL

                /// <summary>
                /// One flagged complaint about a single Alien that returns without ransom items.
                /// NOT_TRANSFERING_TO_LIST2 below widens it to all the Aliens.
                /// </summary>
                public static class NOT_TRANSFERING_TO_LIST1 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "This blob never seems to have any items from my ransom list with it, what is it doing down there?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of NOT_TRANSFERING_TO_LIST1
                /// <summary>
                /// Broader version of the previous complaint, also a single flagged line.
                /// </summary>
                public static class NOT_TRANSFERING_TO_LIST2 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Are you sure your Aliens are looking for the items I need? They seem to have found very few of them. They need to start finding my ransom!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of NOT_TRANSFERING_TO_LIST2

                /// <summary>
                /// The PIRATE_NAG_* classes all share one shape: one block, no panel, one line,
                /// flag true. Variants 00 to 02 are general complaints about returning without
                /// ransom items.
                /// </summary>
                public static class PIRATE_NAG_00 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "So, your Alien came back to the ship without any ransom? I'm not happy! Send it back down there and find what I need!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_00
                /// <summary>
                /// Single flagged line.
                /// </summary>
                public static class PIRATE_NAG_01 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Yet again your silly blob brings me nothing of value... I'm getting impatient!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_01
                /// <summary>
                /// Single flagged line asking the Aliens to stop collecting unwanted items.
                /// </summary>
                public static class PIRATE_NAG_02 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Where are my ransom items? Make your blobs stop filling their bags with items that I don't want!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_02
                /// <summary>
                /// Refers to the purple scanner signal leading to the teleporter on Aura announced
                /// in TELEPORTER_SECRET1.
                /// </summary>
                public static class PIRATE_NAG_03 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "You need to send down an Alien to Aura and find that teleporter, make it follow the purple scanner signal.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_03
                /// <summary>
                /// Single flagged line about the new Aura cave.
                /// </summary>
                public static class PIRATE_NAG_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Why are your Aliens not exploring the new Aura cave, I can still detect something down there?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_04
                /// <summary>
                /// Single flagged line demanding the ice chest contents.
                /// </summary>
                public static class PIRATE_NAG_05 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I want the ice chest contents, bring it to me now!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_05
                /// <summary>
                /// Metis-specific nags begin here, numbered 00 to 04. Each names a Metis resource
                /// or artefact.
                /// </summary>
                public static class PIRATE_NAG_METIS_00 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I need lots more <b>Grittium</b> than that. Get on it!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_METIS_00
                /// <summary>
                /// Single flagged line about Misty gems.
                /// </summary>
                public static class PIRATE_NAG_METIS_01 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I haven't seen any <b>Misty</b> gems for a while. Are your Aliens looking hard enough?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_METIS_01
                /// <summary>
                /// Single flagged line naming the only Metis artefact kinds wanted.
                /// </summary>
                public static class PIRATE_NAG_METIS_02 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Chests, weapons</b> and <b>bowls</b> are the only Parpuins artefacts I care about from this planet. Tell the blobs to stop filling their backpacks with the wrong ones!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_METIS_02
                /// <summary>
                /// Acknowledges a completed fossilized animal, the counterpart of
                /// GIVE_FOSSIL_ANIMAL.
                /// </summary>
                public static class PIRATE_NAG_METIS_03 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Finally, your Alien has completed a <b>fossilized animal</b> for me, about time!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_METIS_03
                /// <summary>
                /// Single flagged line about Netium, the ore that the Metis entry of
                /// WORLD_FIRST_TIME places in the upper crust.
                /// </summary>
                public static class PIRATE_NAG_METIS_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "What do you need all that <b>Netium</b> for? Focus on the items on my list instead.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_METIS_04
                /// <summary>
                /// Tartarus-specific nags, numbered 00 to 09. Each is a single flagged line with no
                /// placeholder.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_00 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Your Alien found some <b>Rosium,</b> but I'm going to need a lot more than that!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_00
                /// <summary>
                /// Single flagged line about Oris artefacts, the civilization named in the Tartarus
                /// entry of WORLD_FIRST_TIME.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_01 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Get me the <b>Oris artefacts</b> I need, not some useless statues.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_01
                /// <summary>
                /// Single flagged line urging an upgrade against frequent deaths, in the same
                /// spirit as GET_GOOD.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_02 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I know it is hot and hostile on this planet, but could you <b>upgrade</b> something to prevent your Aliens from dying so often?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_02
                /// <summary>
                /// Single flagged line about the Hingle Bingle fossil.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_03 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Still waiting for the other <b>Hingle Bingle</b> complete fossil and it is taking too long!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_03
                /// <summary>
                /// Single flagged line, an encouraging one about Battium.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Your Aliens are doing well, keep bringing me more <b>Battium.</b>",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_04
                /// <summary>
                /// Single flagged line contrasting Nightom with Aspium.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_05 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Stop bringing me back that cheap Nightom mineral and focus on getting me my <b>Aspium</b> instead!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_05
                /// <summary>
                /// Single flagged line asking for more Rosium, following up PIRATE_NAG_TARTARUS_00.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_06 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Rosium</b> is such a stinker of a gas, but I need it so keep getting me more.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_06
                /// <summary>
                /// Single flagged line about Hellium.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_07 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I see the Alien collected some <b>Hellium.</b> Though the name of that mineral speaks to me on a personal level, I don't require any of it right now so stop mining it!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_07
                /// <summary>
                /// Single flagged line contrasting Hingle Bingle bones with Sky Train bones.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_08 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "It's <b>Hingle Bingle</b> bones I want, not Sky Train bones.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_08
                /// <summary>
                /// Single flagged line about the rolling Kators.
                /// </summary>
                public static class PIRATE_NAG_TARTARUS_09 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Ha ha ha, the <b>Kators</b> down there got some excellent rolling action going on. It's like watching a <b>bowling</b> game where your clumsy Aliens are the pins.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_TARTARUS_09
                /// <summary>
                /// Lelantos-specific nags, numbered 00 to 07. Variants 04 to 06 contain {0}
                /// placeholders.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_00 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "That is not much <b>Swellom</b> the blobs brought me, I need tons of this mineral so tell them to get to it!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_00
                /// <summary>
                /// Single flagged line about Eggium.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_01 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Ah <b>Eggium,</b> the most wonderfully fragrant gas in existence. Bring me more!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_01
                /// <summary>
                /// Single flagged line about Gasium; WORLD_FIRST_TIME also describes Lelantos as
                /// rich in natural gas.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_02 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Where is all the <b>Gasium</b> I need? This is the Gas planet after all, there should be plenty of it down there.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_02
                /// <summary>
                /// Single flagged line pointing to the Lock Jaw upgrade.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_03 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Did your Alien get eaten again? Have you upgraded to the <b>Lock Jaw upgrade</b> yet to avoid this happening and wasting my time?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_03
                /// <summary>
                /// The line contains {0}, which must be filled with string.Format before display.
                /// For example, string.Format(text, 3) gives "...I need 3 more of these...".
                /// Without formatting, the braces show literally.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Mitania weapons</b> are very sought after and I need {0} more of these, so you better tell your blobs to hurry up!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_04
                public static class PIRATE_NAG_LELANTOS_05 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Wood Herring</b> bones are very good for tooth picking. Now you've finally completed a full set, I only need another {0}. Hurry up!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_05
                /// <summary>
                /// Also carries {0}, filled the same way as the other count messages.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_06 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "You haven't found many <b>Cristilla.</b> I need {0} more of those crystals so it's time to find them. Are you using that Item scanner you have?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_06
                /// <summary>
                /// Single flagged line with no placeholder, so it can be shown as it is.
                /// </summary>
                public static class PIRATE_NAG_LELANTOS_07 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Pintum, Vintum, Skvintum or whatever those minerals are called that your Aliens keep bringing back to the ship. What are they for since they are certainly not on my ransom list?",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_LELANTOS_07
                /// <summary>
                /// Aura-specific nags, numbered 00 to 05. Variants 04 and 05 contain {0}
                /// placeholders.
                /// </summary>
                public static class PIRATE_NAG_AURA_00 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Finally you got some <b>Zoomium!</b> Now get me the rest!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_00
                /// <summary>
                /// Single flagged line about Deranium.
                /// </summary>
                public static class PIRATE_NAG_AURA_01 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I know <b>Deranium</b> is plentiful on this planet so why is it taking so long to get me more? Hurry up!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_01
                /// <summary>
                /// Single flagged line about Junit artefacts, the civilization named in the Aura
                /// entry of WORLD_FIRST_TIME.
                /// </summary>
                public static class PIRATE_NAG_AURA_02 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Junit artefacts</b> are very valuable, but your useless Aliens keep bringing me the wrong types.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_02
                /// <summary>
                /// Single flagged line about Track Ray fossils.
                /// </summary>
                public static class PIRATE_NAG_AURA_03 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "<b>Track Ray</b> fossils might be fairly rare, but I know your Aliens will find them if you ever want me to let you go.",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_03
                /// <summary>
                /// Contains {0}. For example, string.Format(text, 5) gives "Only 5 to go!".
                /// </summary>
                public static class PIRATE_NAG_AURA_04 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "Excellent, the Alien found me some <b>Sparkles.</b> Only {0} to go!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_04
                /// <summary>
                /// Contains {0} for the number of Junit masks still needed, filled with
                /// string.Format like the other count messages.
                /// </summary>
                public static class PIRATE_NAG_AURA_05 {
                    public static readonly int[] PANELS = {(int)Gameplay_Manager.FadedPanel.none};
                    public static readonly string[][] TEXT = {
                        new string[] {
                            "I need {0} more of those <b>Junit masks,</b> they are very valuable. Get on it!",
                        }, // end of text0
                    }; // end of TEXT
                    public static readonly bool[][] PIRATE = {
                        new bool[] {true},  // text0
                    }; // end of PIRATE
                }; // end of PIRATE_NAG_AURA_05
            } // end of AI_FULL_SCREEN class
        } // end of GAME_MSGS class
    } // end of UI_INFO class
} // end of Consts class
