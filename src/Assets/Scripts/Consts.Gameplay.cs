public static partial class Consts
{
    public static class Terrator
    {
        /// <summary>
        /// These are upper counts. With 4 types and at most 4 Terrators of each type, a table
        /// indexed by both has 4 × 4 = 16 slots.
        /// </summary>
        public const int MAX_TERRATOR_OF_TYPE = 4;
        public const int MAX_TYPES = 4;
        public const int MAX_LEVELS = 5;
    }

    public static class BLOCK_SPRITE_SHEETS_ID
    {
        /// <summary>
        /// The sheet ids are SpriteInfo sprite types under other names. Renumbering
        /// SpriteInfo.SPRITE_TYPES moves these values and CATEGORIES.PHYS_OBJECTS with it.
        /// </summary>
        public const int PLAYERS = SpriteInfo.SPRITE_TYPES.PLAYER;
        public const int DEVICES = SpriteInfo.SPRITE_TYPES.PLAYER_WEAPON;
    }

    public static class CATEGORIES
    {
        public const int PHYS_OBJECTS = SpriteInfo.SPRITE_TYPES.PHYS_OBJECT;
    }

    public static class BLOCKS
    {
        public static class GROUPS
        {
            public const int NONE = 0;
        }

        /// <summary>
        /// This value is MINING.ON_HOLD.UNMINABLE (4), so a failed mining start and that on-hold
        /// state compare equal.
        /// </summary>
        public const int MINE_START_FAIL_CANT_MINE_THIS_BLOCK = MINING.ON_HOLD.UNMINABLE;

        public static class PUZZLE
        {
            public static class ID
            {
                /// <summary>
                /// NO_PUZZLE is 255, the largest value a byte holds. BOSS_AREA is -1, which only a
                /// signed type can store.
                /// </summary>
                public const int NO_PUZZLE = 255;
                public const int BOSS_AREA = -1;
            }
        }
    }

    public static class BLOCK
    {
        public static class TYPES
        {
            public const int CRYSTAL = 3;
            public const int BOMB = 4;
        }
    }

    public static class MINING
    {
        public static class ON_HOLD
        {
            /// <summary>
            /// The on-hold states are 0, 2, 3, 4 and 5; no member here takes 1.
            /// </summary>
            public const int NONE = 0;
            public const int NO_TARGET_HIDE_CURSORS = 2;
            public const int ENEMY_BLOCKED = 3;
            public const int UNMINABLE = 4;
            public const int START_MINE_NEW_BLOCK = 5;
        }
    }

    public static class LOOT_TYPE
    {
        /// <summary>
        /// Each loot type is a different INVENT.ITEM_TYPES value under another name: GEMS is
        /// MINERAL, COINS is GEM and PERK is GAS. Compare loot types by these values, not by how
        /// the names read.
        /// </summary>
        public const int GEMS = INVENT.ITEM_TYPES.MINERAL;
        public const int POTION = INVENT.ITEM_TYPES.ARTEFACT;
        public const int COINS = INVENT.ITEM_TYPES.GEM;
        public const int PERK = INVENT.ITEM_TYPES.GAS;
        public const int ITEM = INVENT.ITEM_TYPES.PHYS_OBJECT;
        public const int KEY_SILVER = INVENT.ITEM_TYPES.TELEPORTER_TOKEN;
        public const int WEAPON = INVENT.ITEM_TYPES.RELICS;
    }

    public static class WEAPONS
    {
        public enum INDEX
        {
            /// <summary>
            /// The enum members take their numbers from DEVICES. auto_gun, DEFAULT_INDEX and
            /// INVENTORY.Device_Fishing_Rifle all equal DEVICES.MAGNACER.
            /// </summary>
            auto_gun = DEVICES.MAGNACER,
            netgun = DEVICES.NETGUN,
        }

        /// <summary>
        /// Having no gun uses DEVICES.GUN_NONE, a device number like the others, not a separate
        /// sentinel.
        /// </summary>
        public const int SAY_NO_GUN_INDEX = DEVICES.GUN_NONE;
        public const int DEFAULT_INDEX = DEVICES.MAGNACER;
    }

    public static class FRAMERATE
    {
        /// <summary>
        /// This is 1 / 60, about 0.0167 seconds, which is one frame at 60 frames per second.
        /// LOAD_YIELD_TIME below reuses it.
        /// </summary>
        public const float PER_FRAME_60FPS = 1f / 60f;
    }

    public static class GLOBAL
    {
        public const float LOAD_YIELD_TIME = FRAMERATE.PER_FRAME_60FPS;
        public const float ENEMY_EXP_DURATION = 2f;
        public const float LOCATION_OFFSET = 0.5f;
    }

    public static class DIRECTION
    {
        /// <summary>
        /// These directions reuse the PHYS_BLOCKS move values. DIRECTION has no DOWN, so code that
        /// needs all four uses MOVING_TO_POINT.MOVE_DIRECTION, whose values match for the shared
        /// names.
        /// </summary>
        public const int LEFT = PHYS_BLOCKS.MOVE_LEFT;
        public const int RIGHT = PHYS_BLOCKS.MOVE_RIGHT;
        public const int UP = PHYS_BLOCKS.MOVE_UP;
    }

    public static class MOVING_TO_POINT
    {
        public static class MOVE_DIRECTION
        {
            public const int UP = PHYS_BLOCKS.MOVE_UP;
            public const int DOWN = PHYS_BLOCKS.MOVE_DOWN;
            public const int LEFT = PHYS_BLOCKS.MOVE_LEFT;
            public const int RIGHT = PHYS_BLOCKS.MOVE_RIGHT;
        }
    }

    public static class FIXTURES
    {
        public static class ID
        {
            /// <summary>
            /// Each fixture id is a FIXTURE_SPRITES number. EGG_PORTAL and
            /// AURAX_TELEPORTER_TERRATOR are both TELEPORTER_SECRET, so the two ids compare equal.
            /// </summary>
            public const int OXYGEN_STATION = FIXTURE_SPRITES.OXYGEN_STATION;
            public const int TELEPORTER = FIXTURE_SPRITES.TELEPORTER;
            public const int LIGHT = FIXTURE_SPRITES.LIGHT;
            public const int DOOR = FIXTURE_SPRITES.DOOR;
            public const int CHEST = FIXTURE_SPRITES.PUZZLE_CHEST;
            public const int EGG_PORTAL = FIXTURE_SPRITES.TELEPORTER_SECRET;
            public const int PORTAL = FIXTURE_SPRITES.PORTAL;
            /// <summary>
            /// NOT_ACTIVE is 255, the same marker value as PUZZLE.ID.NO_PUZZLE,
            /// WEBS.TYPE.NOT_ACTIVE and MISC.SPAWN_TEMPLATE_BLANK.
            /// </summary>
            public const int NOT_ACTIVE = 255;
        }

        public static class DOOR
        {
            public static class STATE
            {
                /// <summary>
                /// A door is open at 1 and force-closed at 4. DoorStates.OPENED takes OPEN, so
                /// either name matches the same state.
                /// </summary>
                public const int OPEN = 1;
                public const int FORCE_CLOSED = 4;
            }
        }

        public static class TELEPORTER
        {
            public static class STATE
            {
                public const int DISABLED = 2;
            }
        }

        public const int AURAX_TELEPORTER_TERRATOR = FIXTURE_SPRITES.TELEPORTER_SECRET;
    }

    public static class Difficulty
    {
        public const int REFLEX_FIRST_DOOR = 0;
    }

    public static class DoorStates
    {
        public const int OPENED = FIXTURES.DOOR.STATE.OPEN;
    }

    public static class SCANNER_MODULES
    {
        /// <summary>
        /// The scanner modules are numbered 0 to 6 in a row. HELPICONS.ID reuses the first three,
        /// so help icon ids and scanner module ids share numbers.
        /// </summary>
        public const int OXYGEN = 0;
        public const int PUZZLE = 1;
        public const int TOKEN = 2;
        public const int TERRATOR1 = 3;
        public const int TERRATOR2 = 4;
        public const int AURATERRATOR = 5;
        public const int GRAVE = 6;
    }

    public static class HELPICONS
    {
        public static class ID
        {
            public const int OXYGEN = SCANNER_MODULES.OXYGEN;
            public const int PUZZLE_AREAS = SCANNER_MODULES.PUZZLE;
            public const int TELEPORTER = SCANNER_MODULES.TOKEN;
        }
    }

    public static class PUZZLE
    {
        /// <summary>
        /// The grouped Aura id is 253, which sits just under NO_PUZZLE (255). AREA_2_X and AREA_2_Y
        /// are a fixed position given as two whole numbers.
        /// </summary>
        public const int AURA_AREAS_GROUPED_ID = 253;
        public const int AREA_2_X = 54;
        public const int AREA_2_Y = 76;
    }

    public static class LAIR
    {
        /// <summary>
        /// The crew count is MAX_PUZZLES, one crew member per puzzle.
        /// </summary>
        public const int NUMBER_CREW = MAX_PUZZLES;
    }

    public static class OBJECT
    {
        public const int TYPE_GRAVE_REVENEANT = PHYS_OBJECT_TYPES.GRAVE;
    }

    public static class ERROR_CODE
    {
        public const int OK = 0;
    }

    public static class PHYS_OBJECT_ANIM_TYPES
    {
        /// <summary>
        /// Each animation name maps to a different sub type: NORMAL is IDLE, INITIAL is CREATE and
        /// ACTIVATING is CLOSE.
        /// </summary>
        public const int NORMAL = SpriteInfo.SPRITE_SUB_TYPES.PHYS_OBJECT.IDLE;
        public const int INITIAL = SpriteInfo.SPRITE_SUB_TYPES.PHYS_OBJECT.CREATE;
        public const int ACTIVATING = SpriteInfo.SPRITE_SUB_TYPES.PHYS_OBJECT.CLOSE;
    }

    public static class SPRITE_TYPE
    {
        /// <summary>
        /// The names differ from the SpriteInfo types they hold: ITEM is MINERAL, ITEM_ANIM is
        /// ARTEFACT, PET is GEM and PUZZLE is BLOCK_DECAL.
        /// </summary>
        public const int BLOCK = SpriteInfo.SPRITE_TYPES.BLOCK;
        public const int CRACK = SpriteInfo.SPRITE_TYPES.CRACK;
        public const int ITEM = SpriteInfo.SPRITE_TYPES.MINERAL;
        public const int ITEM_ANIM = SpriteInfo.SPRITE_TYPES.ARTEFACT;
        public const int PET = SpriteInfo.SPRITE_TYPES.GEM;
        public const int GAS_ANIM = SpriteInfo.SPRITE_TYPES.GAS;
        public const int PUZZLE = SpriteInfo.SPRITE_TYPES.BLOCK_DECAL;
    }

    public static class SPRITE_ANIM
    {
        public static class PLAYERS
        {
            /// <summary>
            /// The player states map onto SpriteInfo player sub types: waiting plays IDLE, moving
            /// WALK, ball-up TAKEOFF and jetpack FLY.
            /// </summary>
            public const int WAIT = SpriteInfo.SPRITE_SUB_TYPES.PLAYER.IDLE;
            public const int MOVING = SpriteInfo.SPRITE_SUB_TYPES.PLAYER.WALK;
            public const int MOVING_BALL_UP = SpriteInfo.SPRITE_SUB_TYPES.PLAYER.TAKEOFF;
            public const int MOVING_JETPACK = SpriteInfo.SPRITE_SUB_TYPES.PLAYER.FLY;
        }
    }

    public static class FT
    {
        public static class TYPE
        {
            public const int ITEM_FOUND = FLOATING_TEXT.TYPES.ITEM_COLLECT;
        }
    }

    public static class WEBS
    {
        public static class TYPE
        {
            public const int NOT_ACTIVE = 255;
            /// <summary>
            /// TWEEN_SIZE and ENEMIES.CURE_DAMAGE_TYPE_E_WEB_LAUNCH are both WEB.DESTROY, so the
            /// two compare equal. CURE_DAMAGE_TYPE_SWARM_LAUNCH_SPORE takes WEB.BURN instead.
            /// </summary>
            public const int TWEEN_SIZE = SpriteInfo.SPRITE_SUB_TYPES.WEB.DESTROY;
        }
    }

    public static class ENEMIES
    {
        public const int CURE_DAMAGE_TYPE_E_WEB_LAUNCH = SpriteInfo.SPRITE_SUB_TYPES.WEB.DESTROY;
        public const int CURE_DAMAGE_TYPE_SWARM_LAUNCH_SPORE = SpriteInfo.SPRITE_SUB_TYPES.WEB.BURN;
    }

    public static class BOOSTS
    {
        /// <summary>
        /// The boosts take PLAYER.BOOSTS.TYPES values, and IDS.MINING repeats MINING, so both names
        /// give MADNESS boost numbers.
        /// </summary>
        public const int MINING = PLAYER.BOOSTS.TYPES.MINING_MADNESS;
        public const int MINING_CRIT = PLAYER.BOOSTS.TYPES.EXPLOSIVE_MADNESS;
        public const int INVINCIBILITY = PLAYER.BOOSTS.TYPES.INVINCIBILITY_MADNESS;
        public const int SPEED = PLAYER.BOOSTS.TYPES.WALK_SPEED;

        public static class IDS
        {
            public const int MINING = BOOSTS.MINING;
        }
    }

    public static class DAMAGE_TYPE
    {
        public const int LIGHT_POISON = 0;
        public const int HEAVY_POISON = 1;
        public const int WEB = 2;
        public const int ICE_FREEZE = 3;
        /// <summary>
        /// POISON is LIGHT_POISON (0) and HEAT is HEAVY_POISON (1). A switch over damage types
        /// can't have cases for both names of one value, because the compiler rejects duplicate
        /// case labels.
        /// </summary>
        public const int POISON = LIGHT_POISON;
        public const int HEAT = HEAVY_POISON;
    }

    public static class WORLD
    {
        /// <summary>
        /// WORLD and WORLD.ID both alias TELEPORTER.PLANETS: YUUP and UFFITH are AURA, TOXIC is
        /// TARTARUS, and LAVA and VOIDPS are METIS.
        /// </summary>
        public const int YUUP = TELEPORTER.PLANETS.AURA;
        public const int TOXIC = TELEPORTER.PLANETS.TARTARUS;
        public const int LAVA = TELEPORTER.PLANETS.METIS;
        public const int LELANTOS = TELEPORTER.PLANETS.LELANTOS;

        public static class ID
        {
            public const int UFFITH = TELEPORTER.PLANETS.AURA;
            public const int TARTARUS = TELEPORTER.PLANETS.TARTARUS;
            public const int VOIDPS = TELEPORTER.PLANETS.METIS;
        }
    }

    public static partial class LIQUIDS
    {
        public enum World
        {
            /// <summary>
            /// Each liquid takes the number of a world, so (int)World.liquid_mud equals WORLD.LAVA,
            /// which is TELEPORTER.PLANETS.METIS. Casting a world number back to this enum gives
            /// that world's liquid.
            /// </summary>
            liquid_water = WORLD.YUUP,
            liquid_lava = WORLD.TOXIC,
            liquid_mud = WORLD.LAVA,
            liquid_acid = WORLD.LELANTOS,
        }
    }

    public static class INTERACTABLE
    {
        public const int TELEPORTER = 2;
    }

    public static class CURSOR
    {
        /// <summary>
        /// The cursor names alias GUIController.CRS values, so a cursor id can be passed wherever a
        /// CRS number is expected.
        /// </summary>
        public const int NORMAL = GUIController.CRS.POINTER;
        public const int TARGET = GUIController.CRS.HAIR;
        public const int TARGET_REAL = GUIController.CRS.CROSSHAIRMINING;
        public const int GUI_RESIZE_HORIZ = GUIController.CRS.RESIZEHOR;
        public const int GUI_RESIZE_VERT = GUIController.CRS.RESIZEVER;
        public const int GUI_RESIZE_DIAG = GUIController.CRS.RESIZEBOTH;
    }

    public static class CONTROLLER
    {
        public static class INPUTS
        {
            /// <summary>
            /// Mining listens on the primary projectile fire binding, cast from KeyBindings.Control
            /// to int.
            /// </summary>
            public const int MINING = (int)KeyBindings.Control.PRI_PROJECTILE_FIRE;
        }
    }

    public static class DB
    {
        public static class INVENTABLES
        {
            public static class AURAX_BLOB
            {
                /// <summary>
                /// The blob is looked up as the WOWIUM type within the PHYS_OBJECT item category;
                /// both numbers come from INVENT.
                /// </summary>
                public const int CATEGORY = INVENT.ITEM_TYPES.PHYS_OBJECT;
                public const int TYPE = INVENT.ITEM_NAMES.PHYS_OBJECTS.WOWIUM;
            }
        }
    }

    public static class COSMIC_TOKEN
    {
        /// <summary>
        /// The value is one less than the tokens per planet; for example, with 5 tokens a planet it
        /// is 4.
        /// </summary>
        public const int EXP_PER_WORLD = INVENT.ITEM_NAMES.TELEPORTER_TOKENS.NUM_PER_PLANET - 1;
    }

    public static class PICKUPS
    {
        public static class BASE_VAL
        {
            /// <summary>
            /// Each array holds four equal values, so every index from 0 to 3 reads the same
            /// amount; for example, HEALTH_20[2] is 20. Being readonly stops only reassignment of
            /// the array, so its elements can still be written at runtime.
            /// </summary>
            public static readonly int[] HEALTH_10 = { 10, 10, 10, 10 };
            public static readonly int[] HEALTH_20 = { 20, 20, 20, 20 };
            public static readonly int[] HEALTH_30 = { 30, 30, 30, 30 };
            public static readonly int[] MINI_OXYGEN = { 5, 5, 5, 5 };
            public static readonly int[] MINI_HEALTH = { 5, 5, 5, 5 };
        }
    }

    public static class PROJECTILE
    {
        public static class TYPE
        {
            /// <summary>
            /// Every type points at a different ID, and ID_0 through ID_10 are each used once. The
            /// types are not in ID order: ROLLING_SPIKES is 8 and SPORE_PODS_BLUE is 0.
            /// </summary>
            public const int TYPE_ROLLING_SPIKES = ID.ID_8;
            public const int TYPE_BOMBER_BALLS = ID.ID_1;
            public const int TYPE_FLINGERS = ID.ID_2;
            public const int TYPE_DIPPERS = ID.ID_3;
            public const int TYPE_SHROOM_RELEASE = ID.ID_4;
            public const int TYPE_FIRE_CRAWLERS = ID.ID_5;
            public const int TYPE_NIBADOOS = ID.ID_6;
            public const int TYPE_PHANTUS = ID.ID_7;
            public const int TYPE_SPORE_PODS_BLUE = ID.ID_0;
            public const int TYPE_SLINGERS = ID.ID_9;
            public const int TYPE_FINGERS = ID.ID_10;

            public static class ID
            {
                public const int ID_0 = 0;
                public const int ID_1 = 1;
                public const int ID_2 = 2;
                public const int ID_3 = 3;
                public const int ID_4 = 4;
                public const int ID_5 = 5;
                public const int ID_6 = 6;
                public const int ID_7 = 7;
                public const int ID_8 = 8;
                public const int ID_9 = 9;
                public const int ID_10 = 10;
            }
        }
    }

    public static class SHADER
    {
        public static class PROPERTY
        {
            public static class COLOR
            {
                /// <summary>
                /// These are shader property names given as strings. They only take effect on a
                /// material whose shader declares a property with exactly that name.
                /// </summary>
                public const string TINT = "_TintColor";
                public const string EMISSION = "_EmissionColor";
            }
        }
    }

    public static class PHYSICS
    {
        public static class LIGHT
        {
            public static class STATE
            {
                public const int OFF = 0;
            }
        }
    }

    public static class LAYERS
    {
        public static class INDEX
        {
            /// <summary>
            /// The layer indexes run in a row from 8 to 21. Unity has 32 layers, so any index added
            /// here must stay between 0 and 31.
            /// </summary>
            public const int GEOM = 8;
            public const int DOORS = 9;
            public const int PHYS_BLOCKS = 10;
            public const int ENEMIES = 11;
            public const int ENEMIES_GEOM = 12;
            public const int ENEMIES_JAIL = 13;
            public const int ENEMIES_GEOM_JAIL = 14;
            public const int THE_PLAYER = 15;
            public const int PHYS_OBJECTS = 16;
            public const int ENEMIES_TOUCH_TRIGGER = 17;
            public const int WEBS = 18;
            public const int BACKGROUND_CAMERA = 19;
            public const int BACKGROUND_CAMERA_NO_LIGHT = 20;
            public const int FLOAT_ENEMIES = 21;
        }

        public static class MASKS
        {
            /// <summary>
            /// Each mask sets the bit of its layer: THE_PLAYER is 1 &lt;&lt; 15 = 32768, and
            /// ENEMY_COLLIDERS is 2048 | 8192 = 10240. PUZZLE_ZONE_KILL and REFRESH_COLLIDERS reuse
            /// that same 10240.
            /// </summary>
            public const int THE_PLAYER = 1 << INDEX.THE_PLAYER;
            public const int PHYS_OBJECTS = 1 << INDEX.PHYS_OBJECTS;
            public const int ENEMY_COLLIDERS = (1 << INDEX.ENEMIES) | (1 << INDEX.ENEMIES_JAIL);
            public const int PUZZLE_ZONE_KILL = ENEMY_COLLIDERS;
            public const int REFRESH_COLLIDERS = ENEMY_COLLIDERS;
            public const int ENEMIES_TOUCH_TRIGGER = 1 << INDEX.ENEMIES_TOUCH_TRIGGER;
            /// <summary>
            /// This mask covers the geometry, door and physics-block layers: 256 | 512 | 1024 =
            /// 1792.
            /// </summary>
            public const int GEOM_COLLIDERS = (1 << INDEX.GEOM) | (1 << INDEX.DOORS) | (1 << INDEX.PHYS_BLOCKS);
            /// <summary>
            /// The mask combines the touch-trigger and web layers, 131072 | 262144 = 393216. The
            /// player mask below adds 32768 to give 425984.
            /// </summary>
            public const int AOE_DAMAGE_MASK = ENEMIES_TOUCH_TRIGGER | (1 << INDEX.WEBS);
            public const int AOE_PLAYER_DAMAGE_MASK = AOE_DAMAGE_MASK | THE_PLAYER;
        }

        public static class SORTING_INDEX
        {
            public const int UI = 0;
        }
    }

    public static class INVENTORY
    {
        /// <summary>
        /// The inventory device names alias DEVICES: the fishing rifle is MAGNACER and the rail
        /// rifle is NETGUN, the same as WEAPONS.INDEX.
        /// </summary>
        public const int Device_Fishing_Rifle = DEVICES.MAGNACER;
        public const int Device_Rail_Rifle = DEVICES.NETGUN;
    }

    public static class AUDIO
    {
        public static class EFFECTS
        {
            /// <summary>
            /// Each effect name reuses a SOUNDS index of another weapon or sound; for example,
            /// FISH_RIFLE_FIRE plays MAGNACER_FIRE.
            /// </summary>
            public const int FISH_RIFLE_FIRE = SOUNDS.MAGNACER_FIRE;
            public const int FISH_RIFLE_IMPACT = SOUNDS.MAGNACER_IMPACT;
            public const int FISH_RIFLE_IMPACT_ENEMY = SOUNDS.MAGNACER_IMPACT_ENEMY_HIT;
            public const int RAIL_RIFLE_FIRE = SOUNDS.NETGUN_FIRE;
            public const int RAIL_RIFLE_IMPACT_ENEMY = SOUNDS.NETGUN_IMPACT_ENEMY_HIT;
            public const int ENEMY_WEB_LAUNCH = SOUNDS.SNIPER_TIGER_FIRE;
            public const int ENEMY_WEB_IMPACT = SOUNDS.SNIPER_TIGER_IMPACT;
            public const int ENEMY_WEB_IMPACT_ENEMY = SOUNDS.SNIPER_TIGER_IMPACT_ENEMY_HIT;
            public const int STASIS_LOOP = SOUNDS.GLOB_SPITTER_FIRE;
            public const int STASIS_IMPACT = SOUNDS.GLOB_SPITTER_IMPACT;
            public const int STASIS_IMPACT_ENEMY = SOUNDS.GLOB_SPITTER_IMPACT_ENEMY_HIT;
            public const int SWARM_BOMB_LAUNCH = SOUNDS.BOMB_LAUNCHER_FIRE;
            public const int SWARM_BOMB_BEEP = SOUNDS.BOMB_LAUNCHER_BOMB1;
            public const int SWARM_BOMB_MINING = SOUNDS.BOMB_LAUNCHER_EXPLODE;
        }

        public const int SFX_TELEPORT_DOWN_BUTTON = SOUNDS.UI_CLICK;
        public const int SFX_TELEPORTER_TOKEN_ADDED = SOUNDS.PLANET_UNLOCK;
        public const int SFX_RELIC_INTRO_SOUND = SOUNDS.CHATTER_RELIC_AURA;
    }

    public static class SOUND
    {
        public static class ID
        {
            /// <summary>
            /// These sound ids point into SOUNDS. The planet-effects sound is TARTARUS_EARTHQUAKE,
            /// apart from the Aura and Tartarus ambient entries below it.
            /// </summary>
            public const int ITEM_PICKUP = SOUNDS.PLAYER_MINE_ITEM;
            public const int MINING_LASER_LOOP = SOUNDS.MINING;
            public const int MINING_FAIL = SOUNDS.PLAYER_MINE_PROHIBIT;
            public const int MINE_BASE = SOUNDS.PLAYER_MINE_COMPLETE_AURA;
            public const int LOCKEDDOOR = SOUNDS.TOUCH_LOCKED_DOOR;
            public const int PLANET_EFFECTS = SOUNDS.TARTARUS_EARTHQUAKE;
            public const int PLANET_EFFECTS_AURA = SOUNDS.PLANET_ENV_EFFECTS_AURA;
            public const int PLANET_EFFECTS_TARTARUS = SOUNDS.PLANET_ENV_EFFECTS_TARTARUS;
        }

        public static class GROUPS
        {
            /// <summary>
            /// SELECT and AUDIO.SFX_TELEPORT_DOWN_BUTTON are both UI_CLICK, so they play the same
            /// sound.
            /// </summary>
            public const int SELECT = SOUNDS.UI_CLICK;
            public const int DOWN = SOUNDS.MUSIC_MENU;
        }

        public static class ENEMY_DEATH_PARAMETERS
        {
            public const bool KILLED_THIS_FRAME = false;
            public const float SOUND_DELAY = 0f;
        }

        /// <summary>
        /// A const float can only take a compile-time constant, so SOUNDS.SOUNDS_FADE_SPEED has to
        /// stay a const for this line to compile.
        /// </summary>
        public const float FADE_OUT_DEATH = SOUNDS.SOUNDS_FADE_SPEED;
    }

    public static class SOUND_FILES
    {
        public enum GAMEPLAY
        {
            /// <summary>
            /// The enum members take their SOUNDS numbers, so code must cast them to int wherever a
            /// sound index is expected.
            /// </summary>
            PLAYER_DAMAGE = SOUNDS.PLAYER_TAKE_DAMAGE,
            JETPACK_THRUST = SOUNDS.PLAYER_JETPAK,
            LAND_AFTER_FALL = SOUNDS.PLAYER_FALL_DAMAGE,
            PLAYER_MOVE_BLOCK_CANT = SOUNDS.INPUT_ERROR,
            DEVICE_CHANGE = SOUNDS.DEVICE_CHANGE,
            OXYGEN_LOW = SOUNDS.OXYGEN_LOW,
            PLAYER_DEATH = SOUNDS.PLAYER_DEATH,
            MAG_ATTRACT = SOUNDS.MAG_BLOCKS,
            ICE_CRACK = SOUNDS.ICE_BLOCK_DESTROY,
            PORTALTO = SOUNDS.PORTAL_EFFECT,
            HEALTH_LOW_PIP = SOUNDS.HEALTH_LOW,
            OXYGEN_LOW_PIP = SOUNDS.OXYGEN_LOW_PIP,
            PLAYER_MOVE_BLOCK = SOUNDS.PHYS_BLOCK_GRAB,
        }

        public static class MUSIC_PACKS
        {
            public const int SPACE = SOUNDS.MUSIC_GAME_AURA;
            public const int HUB = SOUNDS.MUSIC_GAME_TERRATOR_BATTLE_AURA;
        }
    }

    public static class Sound
    {
        /// <summary>
        /// The first two ids come from SOUNDS. speMinigunply01LoopID instead casts
        /// PhysBlockController.GAME_SOUND_INDEXER.MUSIC_BOSS, so its value follows that enum.
        /// </summary>
        public const int sndMainLevelID = SOUNDS.MUSIC_GAME_AURA;
        public const int sndMainStage01BossStartWorldID = SOUNDS.MUSIC_GAME_TERRATOR_BATTLE_AURA;
        public const int speMinigunply01LoopID = (int)PhysBlockController.GAME_SOUND_INDEXER.MUSIC_BOSS;
    }

    public static class SoundFile
    {
        /// <summary>
        /// SND_ICEBERG equals SOUND_FILES.GAMEPLAY.ICE_CRACK, and SND_FREEZER_2POINTO equals
        /// SOUND_INDEX.EventLiquidFreezing; each pair plays the same sound.
        /// </summary>
        public const int SND_OXYGEN_EMPTY = SOUNDS.OXYGEN_FINISHED;
        public const int SND_PERSON_GRUNT = SOUNDS.PLAYER_GET_OXYGEN;
        public const int SND_PERSON_YIKE = SOUNDS.OXYGEN_STATION_EMPTY;
        public const int SND_CHEST_SPAWN = SOUNDS.PUZLLE_COMPLETE;
        public const int SND_ICEBERG = SOUNDS.ICE_BLOCK_DESTROY;
        public const int SND_FREEZER_2POINTO = SOUNDS.FREEZER_TIC_TOK;
        public const int SND_FREEZER_3POINTO = SOUNDS.FREEZER_PULSE;
        public const int SND_FREEZER_4POINTO = SOUNDS.FREEZER_TERRATOR_ELECTRIC;
    }

    public static class SPAWN_NEW_BLOCK
    {
        /// <summary>
        /// Read as bits, MINABLE is 1 and UNMINABLE is 2, and ANY is 3, which is 1 | 2.
        /// ONLY_BLOCK_TYPES reuses the first two.
        /// </summary>
        public const int MINABLE = 1;
        public const int UNMINABLE = 2;
        public const int ANY = 3;
    }

    public static class ONLY_BLOCK_TYPES
    {
        public const int MINABLE = SPAWN_NEW_BLOCK.MINABLE;
        public const int UNMINABLE = SPAWN_NEW_BLOCK.UNMINABLE;
    }

    public static class SPAWN_ON_BLOCK_VALUE
    {
        /// <summary>
        /// The spawn checks return 0 to 5. Only NORMAL_SPAWNING_ALLOWED (1) has a name that reads
        /// as an allowed spawn.
        /// </summary>
        public const int SPAWNING_NOT_ALLOWED_ON_BLOCKS = 0;
        public const int NORMAL_SPAWNING_ALLOWED = 1;
        public const int FOUND_UNMINABLE = 2;
        public const int MINABLE = 3;
        public const int ON_PUZZLE_AREA = 4;
        public const int OUTSIDE_OF_MAY_BOUNDS = 5;
    }

    public static class MISC
    {
        public const int SPAWN_TEMPLATE_BLANK = 255;
    }

    public static class LOCATIONS
    {
        public static class TYPE
        {
            /// <summary>
            /// A location type reuses an INVENT.ITEM_TYPES value, CUSTOMIZE_GUN.
            /// </summary>
            public const int KATOR_DEVICE = INVENT.ITEM_TYPES.CUSTOMIZE_GUN;
        }
    }

    public static class PIRATE_MESSAGES
    {
        public static class GAMEPLAY
        {
            /// <summary>
            /// Each first-time message is a UI_INFO.GAME_MSGS.MSG number, so renumbering that list
            /// moves these values.
            /// </summary>
            public const int FIRST_LOW_HEALTH = UI_INFO.GAME_MSGS.MSG.HEALTH_LOW_FIRST_TIME;
            public const int FIRST_LOW_OXYGEN = UI_INFO.GAME_MSGS.MSG.OXYGEN_LOW_FIRST_TIME;
            public const int FIRST_LIQUID_LAVA = UI_INFO.GAME_MSGS.MSG.LIQUID_FIRST_TIME_AURA;
            public const int FIRST_MINING_MADNESS = UI_INFO.GAME_MSGS.MSG.MINING_MADNESS_FIRST_TIME;
            public const int FIRST_OUT_OF_FUEL = UI_INFO.GAME_MSGS.MSG.OUT_OF_FUEL_FIRST_TIME;
            public const int FIRST_STUCK_IN_WEB = UI_INFO.GAME_MSGS.MSG.STUCK_IN_WEB_FIRST_TIME;
            public const int FIRST_IN_PUZZLE_ROOM = UI_INFO.GAME_MSGS.MSG.PUZZLE_ROOM_FIRST_TIME;
            public const int FIRST_CANT_MINE = UI_INFO.GAME_MSGS.MSG.CANT_MINE_BLOCK;
        }

        public static class GAMEPLAY_MORE
        {
            /// <summary>
            /// The tutorial names copy the MSG stage and message numbers: stage 00 lists 01 and 04
            /// to 09, and stage 01 lists 00 to 05 and 11.
            /// </summary>
            public const int TUTORIAL_STAGE00_01 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_01;
            public const int TUTORIAL_STAGE00_04 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_04;
            public const int TUTORIAL_STAGE00_05 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_05;
            public const int TUTORIAL_STAGE00_06 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_06;
            public const int TUTORIAL_STAGE00_07 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_07;
            public const int TUTORIAL_STAGE00_08 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_08;
            public const int TUTORIAL_STAGE00_09 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_09;
            public const int TUTORIAL_STAGE01_00 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_00;
            public const int TUTORIAL_STAGE01_01 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_01;
            public const int TUTORIAL_STAGE01_02 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_02;
            public const int TUTORIAL_STAGE01_03 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_03;
            public const int TUTORIAL_STAGE01_04 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_04;
            public const int TUTORIAL_STAGE01_05 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_05;
            public const int TUTORIAL_STAGE01_11 = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_11;
        }
    }
}
