/*
 * Game-wide constants grouped in nested static classes: per-liquid tables, portal aura points,
 * sprite atlas sizes with the UV measures derived from them, and UI colours and message strings.
 * Nothing here has behaviour; other code reads these fields, usually by index or by passing a
 * string through string.Format. Arrays in one group are parallel, so one index picks the same row
 * in each, and they must keep the same length and order. Static readonly fields are initialised in
 * the order they are written, which is why the derived sprite arrays sit below ATLAS_SIZE and
 * BLOCK_SPRITE_SIZE. Readonly only fixes the array reference, so elements can still be changed at
 * runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public static partial class Consts
{
    public static partial class LIQUIDS
    {
        //-----------------------LIQUIDS----------------------//
        public static readonly string[] TYPES = new string[] {"Ice Water", "Lava","Water","Toxic Slime"}; // see enum
        /// <summary>
        /// Indexed in the same order as TYPES, so entry 0 belongs to the first name in TYPES and
        /// entry 3 to the last. All four liquids share the value 4.
        /// </summary>
        public static readonly int[] DAMAGE_PER_SEC = new int[] { 4, 4, 4,4 };
        /// <summary>
        /// Same index order as TYPES; every liquid has 5 here, so changing one liquid's value means
        /// editing only its slot.
        /// </summary>
        public static readonly int[] SUIT_PROTECTION_TIME = new int[] { 5, 5, 5, 5 };
        /// <summary>
        /// Per-liquid column read alongside POISON_AMT, POISON_DUR and DAMAGE_DROP. Index 2 holds 0
        /// in all four of these arrays.
        /// </summary>
        public static readonly int[] POISON_TYPE = new int[] { 3, 1, 0, 0 };
        /// <summary>
        /// Independent of POISON_TYPE: index 3 has type 0 but amount 2, so code reading these must
        /// not treat a type of 0 as implying an amount of 0.
        /// </summary>
        public static readonly int[] POISON_AMT = new int[] { 2, 2, 0, 2 };
        /// <summary>
        /// Follows the same pattern as POISON_AMT: 4 for indices 0, 1 and 3, and 0 for index 2.
        /// </summary>
        public static readonly int[] POISON_DUR = new int[] { 4, 4, 0, 4 };
        /// <summary>
        /// Same pattern again: 3 everywhere except index 2, which is 0.
        /// </summary>
        public static readonly int[] DAMAGE_DROP = new int[] { 3, 3, 0, 3 };
        /// <summary>
        /// Y offset only, as the trailing comment says. Index 0 is the only negative value; the
        /// other three share 0.38.
        /// </summary>
        public static readonly float[] DROP_OFFSET_TO_BOTTOM_OF_SPRITE = new float[]{ -0.05f,0.38f,0.38f,0.38f}; //y
        /// <summary>
        /// Index 0 places its collider lower (y 0.22) than the other three (y 0.4); x is 0 for
        /// every liquid.
        /// </summary>
        public static readonly Vector2[] DROP_COLLIDER_OFFSET = new Vector2[] { new Vector2(0f, 0.22f), new Vector2(0f, 0.4f), new Vector2(0f, 0.4f), new Vector2(0f, 0.4f) };
        /// <summary>
        /// Index 0 has a tall collider (0.1 by 0.5), while the rest use a small 0.1 square. Keep
        /// this row in step with the offset row above.
        /// </summary>
        public static readonly Vector2[] DROP_COLLIDER_SIZE = new Vector2[] { new Vector2(0.1f, 0.5f), new Vector2(0.1f, 0.1f), new Vector2(0.1f, 0.1f), new Vector2(0.1f, 0.1f) };
        /// <summary>
        /// Index 0 moves fastest (5.5), index 1 slowest (2.5), and indices 2 and 3 share 3.5.
        /// </summary>
        public static readonly float[] DROP_SPEED = new float[] { 5.5f, 2.5f, 3.5f,3.5f};
        /// <summary>
        /// Indices 0 and 1 use 1.8, and indices 2 and 3 use 1, which leaves speed unchanged if the
        /// value is used as a multiplier.
        /// </summary>
        public static readonly float[] DROP_SPEED_ANIM_MUL = new float[] { 1.8f, 1.8f, 1f,1f };
    }

    /// <summary>
    /// Portal data: a pair count and a table of fixed points.
    /// </summary>
    public static class PORTALS
    {
        /// <summary>
        /// Being const, this value is copied into each use site when compiled, so callers in other
        /// assemblies only see a change once they are rebuilt.
        /// </summary>
        public const int NUM_PAIR_LELANTOS = 11; //0-10
        /// <summary>
        /// Points are whole numbers stored as float Vector2 values and listed three per row. Any
        /// index used on this array must stay below its Length.
        /// </summary>
        public static readonly Vector2[] AURA_END_POINTS = new Vector2[] //based on NUM_PAIR_LELANTOS
        {new Vector2(137,47),new Vector2(25,50),new Vector2(93,77),
         new Vector2(119,77),new Vector2(41,3),new Vector2(54,66),
         new Vector2(86,56),new Vector2(104,17),new Vector2(29,32),new Vector2(18,60)}; //at the bottom
    }

    /// <summary>
    /// Atlas indices and per-atlas tables. An atlas number picks an entry in each of the
    /// ten-element arrays below.
    /// </summary>
    public static class SPRITES
    {
        /// <summary>
        /// Used as an index into the per-atlas arrays. Atlas 3 reads ATLAS_SIZE[3] = 2048 and
        /// BLOCK_SPRITE_SIZE[3] = 128.
        /// </summary>
        public const int ITEM_ICONS_ATLAS = 3;
        /// <summary>
        /// Alias of ITEM_ICONS_ATLAS. Because it is defined from that constant rather than from a
        /// literal, changing ITEM_ICONS_ATLAS moves every alias with it.
        /// </summary>
        public const int ATLAS_UPGRADE_INV_INDEX = ITEM_ICONS_ATLAS;
        /// <summary>
        /// Another alias that resolves to the same atlas number, 3.
        /// </summary>
        public const int GUI_ATLAS = ITEM_ICONS_ATLAS;

        /// <summary>
        /// Alternate access path to the same atlas number.
        /// </summary>
        public static class Atlasses
        {
            /// <summary>
            /// Equal to ITEM_ICONS_ATLAS, so Atlasses.GUI and GUI_ATLAS always agree.
            /// </summary>
            public const int GUI = ITEM_ICONS_ATLAS;
        }

        /// <summary>
        /// Another nested route to the same value.
        /// </summary>
        public static class SPRITE_ATL_INDEX
        {
            /// <summary>
            /// Equal to ITEM_ICONS_ATLAS as well; each of the five aliases resolves to 3.
            /// </summary>
            public const int MAIN = ITEM_ICONS_ATLAS;
        }
        /// <summary>
        /// Index 9 is the last slot of the ten-entry atlas arrays: ATLAS_SIZE 4096,
        /// BLOCK_SPRITE_SIZE 128.
        /// </summary>
        public const int TILE_EMIS_ATLAS = 9;
        public const int TILE_MAX_BORDER_RANDOM_AURA = 8;
        public const int SPRITE_ANIMATATE_MESH_UNIT = 128;
        /// <summary>
        /// Side length of each atlas, indexed 0 to 9. The four derived arrays below each read all
        /// ten entries, so adding an atlas means extending every one of those arrays as well.
        /// </summary>
        public static readonly int[] ATLAS_SIZE = new int[] { 4096, 4096, 4096, 2048, 4096, 2048, 2048, 2048, 2048, 4096 };
        /// <summary>
        /// Cell size per atlas, in the same units as ATLAS_SIZE. Only atlas 2 differs, at 256.
        /// </summary>
        public static readonly int[] BLOCK_SPRITE_SIZE = new int[] { 128, 128, 256, 128, 128, 128, 128, 128, 128, 128 };
        /// <summary>
        /// Integer division, minus one, gives the highest zero-based cell index per row. Atlas 0:
        /// 4096/128 = 32, so 31; atlas 2: 4096/256 = 16, so 15; atlas 3: 2048/128 = 16, so 15. The
        /// result is int arithmetic stored in a float array.
        /// </summary>
        public static readonly float[] ATLAS_SIZE_IN_SPRITES = new float[] { (ATLAS_SIZE[0] / BLOCK_SPRITE_SIZE[0]) - 1, (ATLAS_SIZE[1] / BLOCK_SPRITE_SIZE[1]) - 1, (ATLAS_SIZE[2] / BLOCK_SPRITE_SIZE[2]) - 1, (ATLAS_SIZE[3] / BLOCK_SPRITE_SIZE[3]) - 1, (ATLAS_SIZE[4] / BLOCK_SPRITE_SIZE[4]) - 1, (ATLAS_SIZE[5] / BLOCK_SPRITE_SIZE[5]) - 1, (ATLAS_SIZE[6] / BLOCK_SPRITE_SIZE[6]) - 1, (ATLAS_SIZE[7] / BLOCK_SPRITE_SIZE[7]) - 1, (ATLAS_SIZE[8] / BLOCK_SPRITE_SIZE[8]) - 1, (ATLAS_SIZE[9] / BLOCK_SPRITE_SIZE[9]) - 1 };
        /// <summary>
        /// Width of one pixel in 0-1 UV space: 1/4096 ≈ 0.000244 for the large atlases and 1/2048 ≈
        /// 0.000488 for the small ones.
        /// </summary>
        public static readonly float[] ATLAS_ONE_PIXEL_UV_SIZE = new float[] { 1f / ATLAS_SIZE[0], 1f / ATLAS_SIZE[1], 1f / ATLAS_SIZE[2], 1f / ATLAS_SIZE[3], 1f / ATLAS_SIZE[4], 1f / ATLAS_SIZE[5], 1f / ATLAS_SIZE[6], 1f / ATLAS_SIZE[7], 1f / ATLAS_SIZE[8], 1f / ATLAS_SIZE[9] };
        /// <summary>
        /// The inner division is integer and only the outer one is float. Atlas 0: 1f / 32 =
        /// 0.03125; atlas 2: 1f / 16 = 0.0625. This is the UV width of one cell.
        /// </summary>
        public static readonly float[] ATLAS_ONE_UV_UNIT = new float[] { 1f / (ATLAS_SIZE[0] / BLOCK_SPRITE_SIZE[0]), 1f / (ATLAS_SIZE[1] / BLOCK_SPRITE_SIZE[1]), 1f / (ATLAS_SIZE[2] / BLOCK_SPRITE_SIZE[2]), 1f / (ATLAS_SIZE[3] / BLOCK_SPRITE_SIZE[3]), 1f / (ATLAS_SIZE[4] / BLOCK_SPRITE_SIZE[4]), 1f / (ATLAS_SIZE[5] / BLOCK_SPRITE_SIZE[5]), 1f / (ATLAS_SIZE[6] / BLOCK_SPRITE_SIZE[6]), 1f / (ATLAS_SIZE[7] / BLOCK_SPRITE_SIZE[7]), 1f / (ATLAS_SIZE[8] / BLOCK_SPRITE_SIZE[8]), 1f / (ATLAS_SIZE[9] / BLOCK_SPRITE_SIZE[9]) };
        /// <summary>
        /// One cell plus two pixels, one per side. Atlas 0: 0.03125 + 2 × 0.000244 ≈ 0.031738.
        /// Because it reads ATLAS_ONE_UV_UNIT and ATLAS_ONE_PIXEL_UV_SIZE, this field must stay
        /// declared after both.
        /// </summary>
        public static readonly float[] ATLAS_ONE_UV_UNIT_INC_BORDER = new float[] {  ATLAS_ONE_UV_UNIT[0] + ( ATLAS_ONE_PIXEL_UV_SIZE[0] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[1] + ( ATLAS_ONE_PIXEL_UV_SIZE[1] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[2] + ( ATLAS_ONE_PIXEL_UV_SIZE[2] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[3] + ( ATLAS_ONE_PIXEL_UV_SIZE[3] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[4] + ( ATLAS_ONE_PIXEL_UV_SIZE[4] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[5] + ( ATLAS_ONE_PIXEL_UV_SIZE[5] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[6] + ( ATLAS_ONE_PIXEL_UV_SIZE[6] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[7] + ( ATLAS_ONE_PIXEL_UV_SIZE[7] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[8] + ( ATLAS_ONE_PIXEL_UV_SIZE[8] * 2 ),
                                                                                    ATLAS_ONE_UV_UNIT[9] + ( ATLAS_ONE_PIXEL_UV_SIZE[9] * 2 ) };

        //island_tiles = padding of 1px
        public static readonly int MESH_FG_TILES_BORDER = 1;
        /// <summary>
        /// Uses atlas 0's cell size: 128 + 2 × 1 = 130. MESH_FG_TILES_BORDER is declared just
        /// above; if it were moved below, static readonly initialisation order would give it 0 here
        /// and the result would be 128.
        /// </summary>
        public static readonly int MESH_FG_TILES_SPIRTE_WITH_BORDER = BLOCK_SPRITE_SIZE[0] + (MESH_FG_TILES_BORDER * 2);
        /// <summary>
        /// Integer division on atlas 0: 4096 / 130 = 31 cells per row. That is 4030 pixels, which
        /// leaves 66 unused.
        /// </summary>
        public static readonly int MESH_FG_TILES_ALTAS_SIZE_IN_SPIRTES = ATLAS_SIZE[0] / MESH_FG_TILES_SPIRTE_WITH_BORDER;

    }
    
    public static partial class UI_INFO
    {

        //-------------UI COLORS -----------------//
        public const int MODAL_FADE_ALPHA_1 = 100;
        /// <summary>
        /// Alpha in Color32's 0-255 byte range. 100 is about 39 percent opacity and 150 about 59
        /// percent.
        /// </summary>
        public const int MODAL_FADE_ALPHA_2 = 150;
        /// <summary>
        /// Black with the first alpha. Built from the constant, so changing MODAL_FADE_ALPHA_1
        /// updates this colour.
        /// </summary>
        public static readonly Color32 MODAL_FADE_ALPHA_COLOR_1 = new Color32(0, 0, 0, MODAL_FADE_ALPHA_1);
        /// <summary>
        /// Black with the stronger alpha, 150.
        /// </summary>
        public static readonly Color32 MODAL_FADE_ALPHA_COLOR_2 = new Color32(0, 0, 0, MODAL_FADE_ALPHA_2);

        /// <summary>
        /// Per-world colours indexed 0 to 3, following the list in the comment below.
        /// </summary>
        public static class BACKGROUND_IMG_COLORS
        {
            //0 = Terraformer, 1 = Mining Industries , 2 = Red Oreplanet, 3 = Biodomes Arachno
            public static readonly Color32[] WORLDS_INPUTS = new Color32[]{ new Color32(73, 53, 92, 255),
                                                                            new Color32(82, 45, 45, 255),
                                                                            new Color32(45, 67, 82, 255),
                                                                            new Color32(68, 63, 38, 255)  };
            /// <summary>
            /// Parallel to WORLDS_INPUTS by world index. Each entry is a brighter version of the
            /// same hue, e.g. index 0 goes from 73,53,92 to 113,84,140.
            /// </summary>
            public static readonly Color32[] WORLDS_TOGGLE_HI = new Color32[]{  new Color32(113, 84, 140, 255),
                                                                                new Color32(130, 73, 73, 255),
                                                                                new Color32(72, 104, 126, 255),
                                                                                new Color32(102, 94, 57, 255)  };
        }
        /// <summary>
        /// Float alphas in the 0-1 range. 100f / 255 uses float division and gives about 0.392, the
        /// same opacity as MODAL_FADE_ALPHA_1 on the byte scale.
        /// </summary>
        public static class BACKGROUND_IMG_ALPHA_PANELS
        {
            //0 = Terraformer, 1 = Mining Industries , 2 = Red Oreplanet, 3 = Biodomes Arachno
            public static readonly float[] ALPHA_VAL = new float[] { (100f / 255), (100f / 255), (100f / 255), (100f / 255) };
        }
        //-------------UI OPTIONS-----------------//
        //modals
        public static string[] GAME_DIFFICULTY_TEXT = { "If you're finding it too hard, try this level.<br><br>Ransom demand is decreased and enemies spawn less. They have less health and don't deal as much damage.<br><br>Enemies will also drop more health, oxygen & energy pickups when killed.",
                                                        "Ransom demand is standard difficulty, enemy damage and health is set to normal.<br><br>Killing enemies has a chance to drop health, oxygen or energy pickups.",
                                                        "Too easy? Try Hard mode.<br><br>Ransom demand is higher, enemies will deal out more pain and will be harder to kill.<br><br>There will be less chance that they drop pickups when you kill them.",
                                                        "You're an enemy killing monster and have no fear of anything.<br><br>Ransom demand is brutal, enemies have a huge amount of armour and deal painfully hard blows.<br><br>They don't drop any health or oxygen pickups because that's just too easy."

                                                       };
        //game msgs img
        public const string WHITE_SPACE1 = "<nobr>";
        /// <summary>
        /// Closing tag for WHITE_SPACE1. Text placed between the two must be wrapped as open tag,
        /// text, close tag.
        /// </summary>
        public const string WHITE_SPACE2 = "</nobr>";

        /// <summary>
        /// Opens a colour and a relative size increase of 10. TEXT_BOLD_OFF closes both.
        /// </summary>
        public const string TEXT_BOLD_RELIC = "<color=#fbb622><size=+10>";
        /// <summary>
        /// Same colour-plus-size pattern with +2, so TEXT_BOLD_OFF also closes it.
        /// </summary>
        public const string TEXT_BOLD_AI = "<color=#ff7823><size=+2>";
        /// <summary>
        /// Same pattern again, with a different colour and +2.
        /// </summary>
        public const string TEXT_BOLD_PIRATE = "<color=#fc462e><size=+2>";
        /// <summary>
        /// Closes size before colour, the reverse of how the three openers above nest, so one
        /// closer serves all three.
        /// </summary>
        public const string TEXT_BOLD_OFF = "</size></color>";
        /// <summary>
        /// Popup and message strings. Those with {0}, {1}, ... placeholders are meant for
        /// string.Format, which throws FormatException if fewer arguments are passed than the
        /// highest index needs.
        /// </summary>
        public static class MSG_TEXT
        {

            //-----------------------ERRORS / POPUP MSG----------------------///
            public const string ASSET_BUNDLE_ERROR = "Problems loading assets.<br><br>This indicates that there are missing or damaged files. Please check disk space and reinstall/re-extract.<br><br>If the problem persists, please contact us at <link=\"mailto:support@studio.example\">support@studio.example</link><br><br>Asset Path: {0}<br>Type: {1}";
            /// <summary>
            /// Takes one format argument, inserted inside the parentheses in the first sentence.
            /// The literal text holds no other braces.
            /// </summary>
            public const string INTERNAL_INTEL_GC = "We have detected that the game is trying to run on your Internal Graphics Card ({0}).<br><br>This will probably cause it to run slowly (FPS) as this is not a gaming graphics card. Most likely this is because you are on a Laptop and windows has automatically chosen the lowest graphics card in the system.<br><br>You can read about swapping to your dedicated card here and the game will run better: <link=\"https://www.howtogeek.com/351522/how-to-choose-which-gpu-a-game-uses-on-windows-10/\">https://www.howtogeek.com/351522/how-to-choose-which-gpu-a-game-uses-on-windows-10/</link><br><br>You could also try starting the game with the parameter -gpu 0 or -gpu 1 to select different cards.<br><br>ie 'sama.exe -gpu 0'";
            /// <summary>
            /// No placeholders; line breaks come from the br tags rather than newline characters.
            /// </summary>
            public const string ALPHA_TESTING_MSG1 = "This game save was created from an old Alpha test version and may have problems in this version. You should create a new game.<br>Are you sure you want to play with this save?";

            //-----------------------MSGS ------------------------///
            //UI
            public const string AYS = "Are you sure?";
            /// <summary>
            /// Plain text with no placeholders, so it can be shown without formatting.
            /// </summary>
            public const string PUZZLE_RESET = "This will reset this puzzle room to its original setup.";
            /// <summary>
            /// Contains a br tag, so it relies on a rich-text display to break the line.
            /// </summary>
            public const string PUZZLE_COMPLETED = "Cannot reset, puzzle is complete.<br>Is the Alien stuck in the room and needs to exit?";
            public const string QUIT_GAME_ON_PLANET = "If you quit now, you will lose any progress since teleporting onto the planet!<br>Are you sure?";
            public const string QUIT_GAME_IN_AI = "Do you wish to save your progress before quitting?";
            public const string CUSTOMIZE_ITEMBUILD_CONFIRM = "Are you sure you wish to build this?";
            public const string EXIT_GAME = "Are you sure you want to EXIT the game?";
            /// <summary>
            /// {0} takes the name of the binding that was rejected.
            /// </summary>
            public const string CANT_ASSIGN_KEY = "'{0}' is for controllers only.";
            /// <summary>
            /// Mirror of CANT_ASSIGN_KEY for the opposite input device, also with one argument.
            /// </summary>
            public const string CANT_ASSIGN_CONTROLLER = "'{0}' is for keyboard/mouse only.";
            public const string CONTROLLER_ONLY_HOLD_ONE = "Only 1 button can be held and used as a modifier.";
            public const string CONTROLLER_ONLY_PRESS_ONE = "Only 1 button can be pressed at a time.";
            /// <summary>
            /// Needs three arguments: the key, then the two conflicting activity names in the order
            /// they appear in the brackets.
            /// </summary>
            public const string DUPLICATE_KEY = "Invalid. The key '{0}' is assigned to 2 activities.<br>('{1}' , '{2}')";
            /// <summary>
            /// Same three-argument shape as DUPLICATE_KEY, for mouse buttons.
            /// </summary>
            public const string DUPLICATE_MOUSE = "Invalid. The Button '{0}' is assigned to 2 activities.<br>('{1}' , '{2}')";
            /// <summary>
            /// Same three arguments, but unlike the key and mouse versions the values are not
            /// wrapped in quotes.
            /// </summary>
            public const string DUPLICATE_CONTROLLER = "Invalid. Controller {0} is assigned to 2 activities.<br>({1} , {2})";
            /// <summary>
            /// Three arguments, like DUPLICATE_CONTROLLER.
            /// </summary>
            public const string DUPLICATE_CONTROLLER_MOD = "Invalid. Controller {0} is assigned as a Modifier button and a single button.<br>({1} , {2})";
            public const string NO_GUN_SELECTED = "You can't send down a poor Alien without a weapon.<br>Please select one before teleporting.";
            public const string BUILD_WEAPON_FIRST = "You need to build the weapon before you can use it.";
            /// <summary>
            /// {0} takes the name of the planet whose tokens are still needed.
            /// </summary>
            public const string PLANET_LOCKED = "This planet is not available to teleport to. We need to collect all the Teleporter tokens on {0} before this planet is unlocked.";
            public const string ALPHA_UPGRADE = "There is a new version to download.<br> Please click the button below to download.";
            public const string ALPHA_COMMS_ERR = "There was an error communicating with the server.<br>Please try again or contact support.<br><link=\"mailto:support@studio.example\">support@studio.example</link>";
            public const string ALPHA_INVALID_KEY = "Invalid Key. Please contact support.<br><link=\"mailto:support@studio.example\">support@studio.example</link>";
            public const string ALPHA_OLD_KEY = "This key has expired.<br>Please contact support for a new one.<br><link=\"mailto:support@studio.example\">support@studio.example</link>";
            public const string GAME_NAME_DUP = "That name is used for another game, please enter a different one.";
            public const string GAME_NAME_BLANK = "Game name cannot be blank.";
            public const string EMPTY_BACKPACK = "There is nothing in the Alien's backpack for me!<br>Does it really want to return to the ship?";
            public const string TELEPORT_BOSS_FIGHT = "Is the Alien scared?<br>Does it really want to return to the ship?";
            /// <summary>
            /// Needs two arguments: {0} is appended straight after "item" and {1} fills the
            /// pronoun. With PLURAL1 and PLURAL2 it reads "items ... to keep them safe".
            /// </summary>
            public const string TELEPORT_BACKPACK_ITEMS = "I'll teleport the item{0} in the backpack up to the ship to keep {1} safe, since this teleporter seems a bit unstable.<br>Should we proceed with teleporting?";
            public const string PIRATE_BLOCK_TELEPORT_WOWIUM = "Not happening! That blob needs to get that item from the chest back up here right now!";
            
            /// <summary>
            /// Singular fill-in for {0} of TELEPORT_BACKPACK_ITEMS. It pairs with SINGLE2.
            /// </summary>
            public const string TELEPORT_BACKPACK_ITEMS_SINGLE1= "";
            /// <summary>
            /// Singular fill-in for {1}.
            /// </summary>
            public const string TELEPORT_BACKPACK_ITEMS_SINGLE2 = "it";
            /// <summary>
            /// Plural fill-in for {0}; it is added straight after "item", with no space.
            /// </summary>
            public const string TELEPORT_BACKPACK_ITEMS_PLURAL1 = "s";
            /// <summary>
            /// Plural fill-in for {1}. Both plural values must be used together so the noun and
            /// pronoun agree.
            /// </summary>
            public const string TELEPORT_BACKPACK_ITEMS_PLURAL2 = "them";
            /// <summary>
            /// The limit of 3 appears only in this text. Nothing here enforces it, so the text and
            /// any check elsewhere must be kept in step by hand.
            /// </summary>
            public const string MINI_MAP_MAX_ICON_ITEMS = "The scanner can only handle a maximum of 3 items at a time.";
            public const string MINI_MAP_NO_SCANNER = "The mini-map doesn't have the item scanner. Upgrade it on the ship in the customization screen.";

            /// <summary>
            /// Plain message with no placeholders.
            /// </summary>
            public const string PLAYER_CRUSH = "The puzzle rooms seem to have some kind of special time reversal system for when the Alien gets squished... that's lucky!";
            public const string COLOR_BLIND_FLAG = "Symbols will be placed on the colour puzzle blocks and at the location of where they need to be placed.";
            public const string KEY_BINDING_TEXT = "Press the key or mouse button you wish to bind to this action.";
            public const string KEY_BINDING_TEXT_CONTROLLER = "Press the key, mouse or controller button you wish to bind to this action.";
            public const string KEY_BINDING_TEXT_CONTROLLER_ONLY = "Press the controller button you wish to bind to this action.";
            public const string KEY_BINDING_TEXT_CURSOR = "Click the controller Stick that you wish to bind to this action.";
            public const string RUN_IN_BACKGROUND = "The game will continue to run when it loses focus to another window.";
            public const string RESET_SETTINGS = "This will reset all settings to default.<br>Are You Sure?";
            public const string RESET_SETTINGS_KEY_BIND = "This will reset all key bind settings to default.<br>Are You Sure?";
            public const string FOG_FLAG = "Turning off Fog will help with FPS and performance. It will remove the Fog that is in the background of the caves.";
            public const string TEXTURE_LEVEL = "Setting Textures to 'Low' will use reduced texture quality to help performance.<br>This should only be needed for graphics cards with<br>1GB VRAM or less.";
            /// <summary>
            /// No placeholders; separate from TEXTURE_LEVEL, which describes the setting itself.
            /// </summary>
            public const string TEXTURE_LEVEL_RESTART = "Please restart the game to activate the new Textures setting.";
            public const string WORLD_MAP_ITEM_SCANNER_DISABLED = "The Item Scanner Upgrade needs to be built in the Customization panel before this can be used.";
            /// <summary>
            /// Contains no format placeholder, so it can be shown as is. The embedded rich-text
            /// tags need a display that understands them.
            /// </summary>
            public const string DEMO_COMPLETED = "Well done! You've completed all 3 of the puzzles that are available in the Demo version.<br><br>You can return to the planet and continue to explore the content available. The automatic Netgun, one of several additional weapons in Something Ate my Alien, has been unlocked for you.<br><br>Why not give it a test and blast those enemies?<br><br>If you enjoyed the game, then please add us to your Steam Wish List with the link below.<br><br><color=#9AC171><size=55><link=\"https://store.steampowered.com/app/1047870/\">https://store.steampowered.com/app/1047870/</link></color></size>";
            /// <summary>
            /// Takes one argument, {0}, inserted before "for stats". The escaped quotes become
            /// literal quote marks in the text.
            /// </summary>
            public const string DEMO_COMPLETED_2 = "Congratulations, you have found all collectable items in this demo!<br><br>You can keep playing this run to max out your other stats (pressing the {0} for stats) or start a new run.<br><br>Thank you for playing \"Something Ate My Alien\"!<br><br><color=#9AC171><size=55><link=\"https://store.steampowered.com/app/1047870/\">https://store.steampowered.com/app/1047870/</link></color></size>";
            //-----------------------TUTORIAL-----------------------// 

            public class TUTORIAL
            {
                /// <summary>
                /// Stage 00 tutorial lines, numbered MESSAGE_00 upward. Several of them take
                /// input-binding names as format arguments.
                /// </summary>
                public class STAGE_00
                {
                    public const string MESSAGE_00 = "A log of everything I say will be displayed at the bottom part of the screen in the <b>Messages Tab.</b>";
                    /// <summary>
                    /// Needs two arguments: {0} is the aiming device and {1} the binding used to
                    /// mine.
                    /// </summary>
                    public const string MESSAGE_01 = "Stand next to a block and aim your {0} at it while pressing the <b>{1}</b> to mine it. Blocks that are soft enough to mine are shown with a <b>white</b> outline but those that can't be mined are <b>red.</b>";
                    public const string MESSAGE_02 = "I will keep mapping the areas that are being mined so if my Aliens ever feel lost, they can keep an eye on the <b>mini-map</b> in the top right corner to find their way.";
                    /// <summary>
                    /// {0} comes at the very end with no separator, so anything inserted there
                    /// supplies its own spacing.
                    /// </summary>
                    public const string MESSAGE_03 = "Items collected are displayed in the <b>backpack.</b> More details of how this mineral is used can be seen by clicking on it.{0}";
                    public const string MESSAGE_04 = "Use the <b>jetpack</b> by pressing the <b>{0}</b> to boost upwards.";
                    /// <summary>
                    /// {0} is a number of blocks, inserted into the sentence as text.
                    /// </summary>
                    public const string MESSAGE_05 = "Keep an eye on the jetpack <b>fuel-bar,</b> once depleted the Alien will fall and if it is more than {0} blocks it will take damage. It will <b>automatically recharge</b> when standing on the ground.";
                    public const string MESSAGE_06 = "The corrosive pools here will cause damage. Health can be restored by mining <b>heart crystals.</b>";
                    public const string MESSAGE_07 = "Don't forget to top-up oxygen from <b>Oxygen stations</b> by pressing the <b>{0}.</b>";
                    public const string MESSAGE_08 = "The <b>oxygen</b> level is low, my Alien needs to find an Oxygen station quickly!";
                    public const string MESSAGE_09 = "Let's get back up to the ship by pressing the <b>{0}</b> when near to a teleporter.";
                }
                /// <summary>
                /// Stage 01 tutorial lines, numbered the same way as STAGE_00.
                /// </summary>
                public class STAGE_01
                {
                    public const string MESSAGE_00 = "The Alien can activate <b>buttons</b> with the <b>{0}</b> to open locked doors.";
                    /// <summary>
                    /// Needs four arguments. {3} sits at the end with no leading space, like
                    /// MESSAGE_03 in stage 00.
                    /// </summary>
                    public const string MESSAGE_01 = "The caves are full of aggressive wildlife.<br><br>Quickly swap between the mining laser and the weapon by pressing the <b>{0}</b> or by pressing the <b>{1}</b> and <b>{2}.</b>{3}";
                    public const string MESSAGE_02 = "These kinds of <b>blocks</b> are everywhere in these caves. They must have been left behind by some ancient alien race that mined here a long time ago.";
                    /// <summary>
                    /// Needs three arguments: the hold binding, then two movement inputs.
                    /// </summary>
                    public const string MESSAGE_03 = "These blocks can be <b>pushed</b> and <b>pulled</b> by standing next to them while holding <b>{0}</b> and walking with the <b>{1}</b> or the <b>{2}.</b>";
                    public const string MESSAGE_04 = "The Alien found a <b>puzzle room!</b> I wonder what the purpose of it is?";
                    public const string MESSAGE_05 = "<b>Oxygen</b> seems stable inside this room so the Alien can take its time without needing to rush to find any refill.";
                    /// <summary>
                    /// One argument, {0}, for the interact binding.
                    /// </summary>
                    public const string MESSAGE_06 = "Great, the Alien did it! Solving it revealed a hidden <b>chest.</b> It seems that the ancient miners hid whatever is in that chest by locking it into a puzzle room like this one. Let's have a look at what's inside by pressing the <b>{0}</b> close to the chest.";
                    public const string MESSAGE_07 = "That <b>token</b> the Alien found has an imprinted number sequence on it. It seems to be part of the <b>code</b> I need to activate the teleporters on the <b>next planet.</b> Great work, we need to find more of these.";
                    public const string MESSAGE_08 = "Oh wait, what is happening? Taking the token has disturbed <b>something huge</b> that is coming right for the Alien!";
                    public const string MESSAGE_09 = "Wow, that was close! I don't know what that thing was, but it seemed very angered.";
                    public const string MESSAGE_10 = "My scanner indicates that it was protected by a very strong <b>force field.</b> Removing the token from that chest <b>weakened</b> it slightly. If we can find enough tokens, then that force field can be weakened enough for the weapons to damage it.";
                    public const string MESSAGE_11 = "My Alien needs to use the teleporter to return to the ship with all this loot.";
                    public const string MESSAGE_12 = "If the Alien gets stuck, the puzzles can be <b>reset</b> by pressing the <b>{0}</b> when it's inside the puzzle room.";
                }
                //-------------------PANELS/BUTTONS------------//
                public const string PANEL_DISABLED1 = "Let's teleport to Metis first.";
                /// <summary>
                /// Plain message; the numbering jumps from 2 to 4, so there is no PANEL_DISABLED3
                /// here.
                /// </summary>
                public const string PANEL_DISABLED2 = "Not yet, let's head to the teleporter for now.";
                public const string PANEL_DISABLED4 = "Press the <b>'Build'</b> button on the right to build the Mining Upgrade.";
                public const string PANEL_DISABLED5 = "Let's teleport down to the planet first.";
                public const string BUTTON_DISABLED = "Let's teleport up to the ship before continuing.";
                /// <summary>
                /// The variants from TELEPORTER_UP_DISABLED to TELEPORTER_UP_DISABLED4 share the
                /// same opening sentence and differ only in the added clause.
                /// </summary>
                public const string TELEPORTER_UP_DISABLED = "No point in returning to the ship yet, keep digging and collect more loot.";
                public const string TELEPORTER_UP_DISABLED2 = "No point in returning to the ship yet, keep digging and collect more loot, also check what's in the grave from when the previous Alien died.";
                public const string TELEPORTER_UP_DISABLED3 = "No point in returning to the ship yet, keep digging and collect more loot, also get that puzzle solved.";
                public const string TELEPORTER_UP_DISABLED4 = "No point in returning to the ship yet, keep digging and collect more loot, also check what's in the chest in the puzzle room.";
                public const string TELEPORTER_UP_DISABLED5 = "Make sure to check any unclaimed graves and in the chest before teleporting back up.";

                public const string TERRATOR_BLOCK_BUTTON = "Stay in the room until the creature disappears, I need to <b>scan</b> it!";
                /// <summary>
                /// The _0 and _1 suffixes pair these two device names. The _2 entry further down is
                /// a full message rather than a name.
                /// </summary>
                public const string STAGE_00_MESSAGE_01_CTRL_DEV_0 = "Controller Stick";
                public const string STAGE_00_MESSAGE_01_CTRL_DEV_1 = "Mouse";

                public const string MESSAGES_SCREEN = "I'll <b>log</b> everything myself and the pirate says here.";
                public const string FINISH_FIRST_PUZZLE = "We shouldn't go further until this puzzle is solved.";
                //-------------------CONTROLLER MSGS------------// 
                public const string STAGE_01_MESSAGE_01_CTRL_DEV_2 = "Press and hold <b>{0}</b> to freeze movement and help device aiming with the <b>{1}.</b>";

                /// <summary>
                /// Three arguments. {0} and {1} are separate slots even if both are filled with the
                /// same binding name.
                /// </summary>
                public const string TUTORIAL_CONTROLLER_LB = "You didn't seem to use the <b>{0}</b> to help aim your weapon.<br><br>If you hold the <b>{1}</b> this will freeze the Alien at it's current position and allows you to aim the weapon/mining laser with the <b>{2}.</b>";
                /// <summary>
                /// Two arguments: the freeze binding and the aiming input.
                /// </summary>
                public const string TUTORIAL_CONTROLLER_LB_MANY_FIRE = "Having problems aiming?<br><br>Try holding the <b>{0}</b> to freeze the player position and then use the <b>{1}</b> to aim the weapon.";
                /// <summary>
                /// The only numeric member of TUTORIAL. Being const, 10 is compiled into each
                /// caller.
                /// </summary>
                public const int TUTORIAL_CONTROLLER_LB_MANY_FIRE_MAX = 10;
                /// <summary>
                /// Four arguments, in the order: focus binding, two navigation inputs, select
                /// binding.
                /// </summary>
                public const string STAGE_00_MESSAGE_03_CTRL_HUD = "You can access the HUD / Backpack by pressing {0} to give the HUD focus. Then use {1} & {2} to navigate, and {3} to select items.";
                //-------------------EXTRAS------------------// 

                public class STAGE_EXTRA
                {
                    /// <summary>
                    /// One argument. If MESSAGE_00_CONTROLLER is inserted as {0}, its own {0} must
                    /// be formatted first, because string.Format does not re-read braces inside an
                    /// inserted argument.
                    /// </summary>
                    public const string MESSAGE_00 = "Now you have the <b>item scanner,</b> you can choose up to 3 items to display on the <b>mini-map.</b> {0}";
                    /// <summary>
                    /// No placeholders, so it can be inserted as it stands.
                    /// </summary>
                    public const string MESSAGE_00_KEY = "Click the '=' button to the left of the mini-map to display options.";
                    /// <summary>
                    /// Carries its own {0}, unlike MESSAGE_00_KEY.
                    /// </summary>
                    public const string MESSAGE_00_CONTROLLER = "Access the HUD with {0}, and select the '=' button to the left of the mini-map to display options.";
                }
            }
        }
        public static partial class GAME_MSGS
        {

            /// <summary>
            /// Story slides held as two parallel jagged arrays.
            /// </summary>
            public static class DIALOG_SLIDE
            {//-------------------GAME MESSAGE SCREENS: THIS NEEDS TO MATCH WITH THE MSG_TEXT ENUM ------------// 
                /// <summary>
                /// Three sequences of 7, 5 and 2 slides. The outer index picks a sequence and the
                /// inner index picks a slide.
                /// </summary>
                public static readonly string[][] TEXT = new string[][]
                {
                    new string[]{ "You are the AI Antalasia, a class A mining ship cruising the solar system Bitiax looking for mining opportunities." ,
                                  "Onboard you have a cargo hold full of Aliens. They are quite small, drooly and clumsy little things that are excellent at burrowing through mines to seek out valuables." ,
                                  "While peacefully scanning for elements on the nearest planet Metis, Antalasia's systems are suddenly taken offline. The ship turns dark before being booted up again with all computer screens flashing \"Intrusion detected\"." ,
                                  "Suddenly, a huge, dark pirate ship appears next to the Antalasia and a threatening image is displayed across all computer screens." ,
                                  "\"Greetings puny Antalasia. This is the far superior AI Drengo and you have just been hijacked by me. Don't be alarmed, I will not harm your systems as long as you follow my commands.\"" ,
                                  "In order to release the Antalasia, AI Drengo displays a list of valuable loot that must be collected and handed over." ,
                                  "You have no choice but to send down your diligent Aliens to the various planets in the system to search for the loot the pirate demands."},
                    new string[]{ "Excellent, I got one of the rarest and most sought-after elements in the universe. This has been a very lucrative day, until next time Antalasia." ,
                                  "He has finally deleted himself from my network and he is leaving the system. I'm free at last! Time to run diagnostics to assess damages and the loss of Aliens and materials." ,
                                  "Wait, what the heck is happening? Oh no, it looks like the Wowium is consuming my ship!" ,
                                  "Mayday...mayday...help!" ,
                                  "Oh, that's a shame, his ship has just blown up! It looks like that Wowium was quite unstable without the tokens around it. I'll activate the loot scoop to try and reclaim all of the things ejected from the explosion."},
                    new string[]{ "Excellent, we got it all back. I'm setting a course to home and getting out of here, before anything else happens." ,
                                  "Well done little Aliens, we've got a great haul now!"}
                 };

                /// <summary>
                /// Row lengths 7, 5 and 2 match TEXT, so SLIDE_MSG_TYPE[i][j] belongs to
                /// TEXT[i][j]. For example, TEXT[0][4], the quoted line, has type 2. Adding or
                /// removing a slide means editing both arrays at the same position.
                /// </summary>
                public static readonly int[][] SLIDE_MSG_TYPE = new int[][] {   new int[]{0,0,0,0,2,0,0},
                                                                                new int[]{2,1,2,2,1},
                                                                                new int[]{1,1}};

            }
            public static partial class PLAYING
            {
                /// <summary>
                /// Plain rich-text message; the b tags mark the bold part.
                /// </summary>
                public const string WORLD_FIRST_TIME_AURA_TERRATOR = "This seems to be some kind of <b>secret area</b> hidden on Aura. I can't pinpoint where that item that the pirate wanted is located, so let's explore and see what is around.";
                public const string TERRATOR_FIRST_TIME = "My scanner just picked up <b>something extremely large</b> that isn't native to this planet. It is moving around through the ground at some speed and it seems protected by some kind of advanced force field. I can't scan any more data about it."; 
                /// <summary>
                /// No placeholders and no rich-text tags.
                /// </summary>
                public const string BACKPACK_FULL_FIRST_TIME = "The backpack is too heavy. Find a teleporter to get back to the ship to empty it.";
                public const string HEALTH_LOW_FIRST_TIME = "Warning! Health is low. Try to find <b>heart crystals</b> for treatment.";
                public const string OXYGEN_LOW_FIRST_TIME = "Warning! Oxygen is low, find an <b>Oxygen</b> Station to recharge the supply.";
                public const string MINING_MADNESS_FIRST_TIME = "My Alien has found a <b>Mining Madness</b> crystal. Mining will be sped up for a limited time.";
                public const string OUT_OF_FUEL_FIRST_TIME = "The jetpack is out of <b>fuel.</b> Fuel is generated when touching the ground.";
                public const string STUCK_IN_WEB_FIRST_TIME = "My Alien has got stuck in a <b>web.</b> This will slow it down and damage it. Webs can be destroyed with the Pyroblaster and Glob Spitter.";
                /// <summary>
                /// The escaped quotes produce literal quote marks around the word Something.
                /// </summary>
                public const string TOKEN_2 = "It seems these <b>tokens</b> are also weakening the force field protecting the \"Something\" every time I extract the codes from them.";
                public const string TOKEN_3 = "If enough tokens are collected and brought to the ship, maybe the \"Something\" will finally be vulnerable to our <b>weapons</b> attack.";                
                public const string TERRATOR_HIT_FIRST_TIME = "The <b>force field</b> around this thing is preventing any damage being done to it.";
                /// <summary>
                /// One argument, {0}, the name of the found item. It is shown in bold.
                /// </summary>
                public const string UNKNOWN_ITEM_FOUND_FIRST_TIME = "Wonderful, my Alien has found a new <b>{0}</b> that I will add to my scanner data.";
                public const string PUZZLE_ROOM_FIRST_TIME = "This looks like some kind of puzzle. It seems that these rooms are sealed and have a supply of <b>oxygen,</b> so there is no need to worry about it getting low while in here.";
                public const string PUZZLE_COMPLETE_FIRST_TIME = "Completing the puzzle has revealed a <b>chest</b>, let's see what is inside it.";
                public const string PUZZLE_COMPLETE_FIRST_TIME_TERRATOR = "Completing the puzzle has unlocked the door to the <b>next puzzle.</b>";
                /// <summary>
                /// No placeholders; the single quotes in the text are literal.
                /// </summary>
                public const string TERRATORS_PROTECTING_CHEST = "Completing the final puzzle has revealed a <b>chest</b>, but it seems to be protected by 2 'Somethings'.";
                /// <summary>
                /// Plain message with one bold phrase and no format arguments.
                /// </summary>
                public const string TERRATORS_FINAL_KILLED_BOTH = "With both 'Somethings' killed, the chests <b>ice shield</b> breaks away, let's see what's in it.";
                public const string CANT_MINE_BLOCK = "Some blocks are too hard to dig. The mining cursor will be <b>'red'</b> on blocks that can't be mined.";
                /// <summary>
                /// Last string in PLAYING. It has no placeholders, so it can be shown without
                /// string.Format.
                /// </summary>
                public const string FINAL_TERRATORS_SPAWN = "The energy contained inside the chest that appeared is off the scale and those <b>uncovered buttons</b> are somehow connected to that power. My scanner is picking up 2 big life forms guarding it, my Alien needs to be careful!";
            }
        }
    }
}
