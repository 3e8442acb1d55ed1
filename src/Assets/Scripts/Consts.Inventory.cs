/*
 * Gives second names to existing game constants, grouped by the screen or system that uses them.
 * Most members are const ints or enum values copied from ITEM_TYPES, PHYS_OBJECT_TYPES,
 * Consts.TELEPORTER, DEVICES and similar tables, and a few are plain literals. Because they are
 * consts, each value is fixed at compile time from its source, so changing a source constant
 * changes every alias that points at it. Several aliases share one value, so once stored as an int
 * they can't be told apart.
 */
using UnityEngine;

public static partial class Consts
{
    public static partial class INVENT
    {
        // Item types (ITEM_TYPES) of the pirate list
        public static class ITEM_TYPE_CODES
        {
            public const int SHIP = ITEM_TYPES.MINERAL;
            public const int SHIP_SPECIAL = ITEM_TYPES.GEM;
            public const int SHIP_NEW = ITEM_TYPES.GAS;
            public const int UPGRADE = ITEM_TYPES.ARTEFACT;
            /// <summary>
            /// SHIP_PACK and LIFE both take FOSSIL_ANIMALS, so a switch over these codes can hold
            /// only one of them as a case label.
            /// </summary>
            public const int SHIP_PACK = ITEM_TYPES.FOSSIL_ANIMALS;
            public const int LIFE = ITEM_TYPES.FOSSIL_ANIMALS;
        }

        // Item types of the teleporter info box
        public static class ITEM_TYPE
        {
            public const int TOKENS = ITEM_TYPES.TELEPORTER_TOKEN;
            public const int ENEMIES = ITEM_TYPES.ENEMY;
        }

        /// <summary>
        /// TELEPORTER_TOKENS here, ITEM_TYPE.TOKENS above and TYPE_TELEPORTER_TOKENS below all
        /// equal ITEM_TYPES.TELEPORTER_TOKEN.
        /// </summary>
        public static class INVENT_CLASS_TYPES
        {
            public const int CRAFTING_RESOURCES = ITEM_TYPES.PHYS_OBJECT;
            public const int TELEPORTER_TOKENS = ITEM_TYPES.TELEPORTER_TOKEN;
        }

        // Items of INVENT_CLASS_TYPES.CRAFTING_RESOURCES
        public static class ITEM_KEYS
        {
            public const int UPGRADE_TOKEN = PHYS_OBJECT_TYPES.WOWIUM;
            public const int ENERGY_PACK_LIFE = PHYS_OBJECT_TYPES.ENERGY;
        }

        // Planets in the order they are unlocked
        public static class ITEM_PLANET_ID
        {
            public const int GAZA = Consts.TELEPORTER.PLANETS.METIS;
            public const int BARON = Consts.TELEPORTER.PLANETS.TARTARUS;
            public const int TORMENT9 = Consts.TELEPORTER.PLANETS.LELANTOS;
            public const int ORANGETENTACLE = Consts.TELEPORTER.PLANETS.AURA;
        }

        // ShipTeleporter.TeleportLockReason
        public static class TELEPORT_LOCK_REASON
        {
            /// <summary>
            /// These carry Consts.TELEPORTER.LOCK_REASONS values, so they compare directly with a
            /// lock reason taken from that table.
            /// </summary>
            public const int NONE = Consts.TELEPORTER.LOCK_REASONS.UNLOCKED;
            public const int PLANET = Consts.TELEPORTER.LOCK_REASONS.PLANET_LOCKED;
        }

        // ShipTeleporter.TeleportLockPerson
        public static class TELEPORT_LOCK_PERSON
        {
            /// <summary>
            /// A plain literal, not an alias of another table.
            /// </summary>
            public const int HUMAN = 1;
        }

        public const int TYPE_TELEPORTER_TOKENS = ITEM_TYPES.TELEPORTER_TOKEN;
        public const int TYPE_RELICS = ITEM_TYPES.RELICS;
        public const int TYPE_TELEPORTER_BUTTONS = 2;                               // Negated: the item type of the teleport button in ShipTeleporter.UpdateInfoBoxItem
        public const int TYPE_SHIP_INVENTORY = UNKNOWN_ICON_POS.TOKENS;             // Icon type of DataStoreInventory.SetItemIconDetails
        public const int TAB_RELICS = TAB_GROUPS.RELICS;
        /// <summary>
        /// TAB_TELEPORTER_BUTTONS and ITEM_TELEPORTER_GROUP_ID both take
        /// Consts.TELEPORTER.TAB_GROUPS.TELEPORT and are equal.
        /// </summary>
        public const int TAB_TELEPORTER_BUTTONS = Consts.TELEPORTER.TAB_GROUPS.TELEPORT;
        public const int ITEM_TOKENS_GROUP_ID = Consts.TELEPORTER.TAB_GROUPS.TOKENS;
        public const int ITEM_TELEPORTER_GROUP_ID = Consts.TELEPORTER.TAB_GROUPS.TELEPORT;

        public static partial class ITEM_NAMES
        {
            /// <summary>
            /// Inside ITEM_NAMES the simple name PHYS_OBJECT_TYPES means this nested class, so its
            /// members reach the outer table through the full Consts.PHYS_OBJECT_TYPES path;
            /// without the prefix the names would be looked up in this class instead.
            /// </summary>
            public static class PHYS_OBJECT_TYPES
            {
                public const int EFFICIENCY = Consts.PHYS_OBJECT_TYPES.EFF_MINERAL;
                public const int HEALTH = Consts.PHYS_OBJECT_TYPES.MINI_HEALTH;
                public const int OXYGEN = Consts.PHYS_OBJECT_TYPES.MINI_OXYGEN;
                public const int ENERGY = Consts.PHYS_OBJECT_TYPES.ENERGY;
            }

            /// <summary>
            /// WEAPONPRI.NONE and WEAPONSEC.NONE share Consts.DEVICES.GUN_NONE.
            /// </summary>
            public static class WEAPONPRI
            {
                public const int NONE = Consts.DEVICES.GUN_NONE;
            }

            public static class WEAPONSEC
            {
                public const int NONE = Consts.DEVICES.GUN_NONE;
            }
        }
    }

    // Item types of the ship customize screen
    public enum ITEM_DATA_TYPES
    {
        /// <summary>
        /// Each member's int value is the INVENT.ITEM_TYPES value itself, so a cast in either
        /// direction between this enum and an item type int keeps the same number.
        /// </summary>
        WEAPON_DEVICE_PART = INVENT.ITEM_TYPES.CUSTOMIZE_GUN,
        KNOWN_UPGRADES_ENGINE = INVENT.ITEM_TYPES.CUSTOMIZE_MINING,
        KNOWN_UPGRADES_DEVICE = INVENT.ITEM_TYPES.CUSTOMIZE_EQUIPMENT,
        KNOWN_UPGRADES_ENERGY_STORAGE = INVENT.ITEM_TYPES.CUSTOMIZE_BIOMETRICS,
        KNOWN_UPGRADES_ARMOUR = INVENT.ITEM_TYPES.CUSTOMIZE_SUIT,
        RESOURCE_AND_TRAVEL_DEVICE = INVENT.ITEM_TYPES.PHYS_OBJECT,
        KNOWN_ANIMALS = INVENT.ITEM_TYPES.FOSSIL_ANIMALS
    }

    // Items of ITEM_DATA_TYPES.RESOURCE_AND_TRAVEL_DEVICE
    public enum RESOURCE_AND_TRAVEL_DEVICE
    {
        ENERGY = PHYS_OBJECT_TYPES.ENERGY
    }

    public static class ITEM_ID
    {
        public const int ROBINIUM = INVENT.ITEM_NAMES.PHYS_OBJECTS.ROBINIUM;
    }

    public static class ITEMS
    {
        public static class TYPE
        {
            public const int FOSSILS = INVENT.ITEM_TYPES.FOSSIL;
        }
    }

    // Item types of the mini-map item scanner
    public static class POSSESSION_ITEMS
    {
        /// <summary>
        /// These reuse the five ITEM_TYPES values of INVENT.ITEM_TYPE_CODES in the same order, so
        /// TECH_PACK equals SHIP, INVENTORY equals SHIP_SPECIAL, and FOSSIL equals both SHIP_PACK
        /// and LIFE.
        /// </summary>
        public const int TECH_PACK = INVENT.ITEM_TYPES.MINERAL;
        public const int INVENTORY = INVENT.ITEM_TYPES.GEM;
        public const int STORY = INVENT.ITEM_TYPES.GAS;
        public const int ANCIENT_RELIC = INVENT.ITEM_TYPES.ARTEFACT;
        public const int FOSSIL = INVENT.ITEM_TYPES.FOSSIL_ANIMALS;
        public const int FOSSIL_SHARD = INVENT.ITEM_TYPES.FOSSIL;
        public const int OTHER = INVENT.ITEM_TYPES.CUSTOMIZE_EQUIPMENT;
    }

    public static class RESOURCES
    {
        /// <summary>
        /// ATLAS_FG_EMIS_COLOR has four entries, one per world, so a world index of 4 or more is
        /// out of range; static readonly fixes the array reference but not its elements, which code
        /// can still change at runtime.
        /// </summary>
        public static class MATS
        {
            // Per world
            public static readonly Color[] ATLAS_FG_EMIS_COLOR = new Color[]
            {
                Color.white,
                Color.white,
                Color.white,
                Color.white
            };
        }

        /// <summary>
        /// C# requires the initializer count to match the declared size, so DEVICES.NUM_OF must
        /// equal the seven paths listed; adding a device means adding a path here or the class
        /// won't compile.
        /// </summary>
        public static class PREFABS
        {
            // Per device (DEVICES)
            public static readonly string[] PLAYER_PROJECTILES = new string[DEVICES.NUM_OF]
            {
                "Prefabs/PlayerProjectiles_Type0",
                "Prefabs/PlayerProjectiles_Type1",
                "Prefabs/PlayerProjectiles_Type2",
                "Prefabs/PlayerProjectiles_Type3",
                "Prefabs/PlayerProjectiles_Type4",
                "Prefabs/PlayerProjectiles_Type5",
                "Prefabs/PlayerProjectiles_Type6"
            };
        }
    }

    // Messages when the tokens of a planet are handed over
    public static class PIRATEMSG
    {
        /// <summary>
        /// The three messages are the METIS, TARTARUS and LELANTOS unlocks, the planets of the
        /// first three entries in ITEM_PLANET_ID.
        /// </summary>
        public const int TELEPORTER_TOKENS_45_PALIIS = UI_INFO.GAME_MSGS.MSG.PLANET_UNLOCKED_METIS_2;
        public const int TELEPORTER_TOKENS_46_GRESHKO = UI_INFO.GAME_MSGS.MSG.PLANET_UNLOCKED_TARTARUS_2;
        public const int TELEPORTER_TOKENS_47_URSUUL = UI_INFO.GAME_MSGS.MSG.PLANET_UNLOCKED_LELANTOS_2;
    }

    public static class PirateList
    {
        // DataStorePirateList.PirateItem.GroupType
        public static class GroupTypes
        {
            /// <summary>
            /// Plain numbers rather than aliases: the groups run from 0 to 5, and a GroupType
            /// outside that range matches none of them.
            /// </summary>
            public const int Ship = 0;
            public const int UpgradeItems = 1;
            public const int ShipPack3 = 2;
            public const int LifeForm = 3;
            public const int UpgradeItem = 4;
            public const int ShipPack1 = 5;
        }
    }

    public static class Levels
    {
        // DataStoreGeneral.DifficultyLevel
        public static class DifficultyLevel
        {
            /// <summary>
            /// Medium and Extreme take NORMAL and INSANE, so the names here differ from
            /// GAME_DIFFICULTY's while the numbers are the same.
            /// </summary>
            public const int Easy = GAME_DIFFICULTY.VALUES.EASY;
            public const int Medium = GAME_DIFFICULTY.VALUES.NORMAL;
            public const int Hard = GAME_DIFFICULTY.VALUES.HARD;
            public const int Extreme = GAME_DIFFICULTY.VALUES.INSANE;
        }
    }
}
