/*
 * Acts as a global registry: static fields hold references to controllers, GUI panels and data
 * stores, so any script can reach them, for example the flamethrower calling
 * Globals.EnemyController. Each field is null until some code assigns it. The nested static
 * classes give short aliases to constants, most of them copied from Consts and a few set to
 * literal values.
 */
using UnityEngine;

public class Globals
{
    public static GUIController GUIController;
    public static GUI_Hud GUI_Hud;
    public static MainMenuGameSelect MainMenuGameSelect;
    public static GUI_Messages GUI_Messages;
    public static GUI_Backpack GUI_Backpack;
    public static EnemyController EnemyController;
    public static LevelController LevelController;
    public static PlayerController PlayerController;
    public static Blocks Blocks;
    public static SoundController SoundController;
    public static StartUp Startup;
    public static PhysBlockController PhysBlockController;
    public static ShipNetwork ShipNetwork;
    public static ShipInventory ShipInventory;
    public static ShipTeleporter ShipTeleporter;
    public static DataStoreGeneral DataStoreGeneral;
    public static DataStoreInventory DataStoreInventory;
    public static DataStorePirateList DataStorePirateList;
    public static DataStorePirateMessages DataStorePirateMessages;
    public static DataStoreEnemy DataStoreEnemy;
    public static ShipComputer ShipComputer;
    public static PhysObjectController PhysObjectController;
    public static ShipCustomize ShipCustomize;
    public static DataStoreDB DataStoreDB;
    public static DataStoreStats DataStoreStats;
    public static ProjectileController ProjectileController;
    public static Achievements Achievements;
    public static StatsServer StatsServer;

    /// <summary>
    /// Each name maps directly to a terrator type constant, so KILLED has the same value as the
    /// BOSS type.
    /// </summary>
    public static class TERROR_STATES
    {
        public const int BACK = Consts.TERRATOR.TYPE.BACKGROUND;
        public const int FORE = Consts.TERRATOR.TYPE.FOREGROUND;
        public const int KILLED = Consts.TERRATOR.TYPE.BOSS;
    }

    public static class EXPLOSIONS
    {
        public const int NONE = 0;
    }

    /// <summary>
    /// These three plain literals are not linked to Consts, so changing Consts does not affect
    /// them.
    /// </summary>
    public static class TerrorDCommon
    {
        public const int SEG_FRONT = 0;
        public const int SEG_ALL = 1;
        public const int SEG_MINUS_ONE = 2;
    }

    public static class DeathType
    {
        public const int DT_MELEE = Consts.DEATH.TYPE.NORMAL;
    }

    /// <summary>
    /// These names alias fixture sprite ids: TELEPORTER_FINAL holds the secret teleporter sprite
    /// value and STATUE_C holds the freezer sprite value.
    /// </summary>
    public static class FIXTURE_TYPE
    {
        public const int TELEPORTER_FINAL = Consts.FIXTURE_SPRITES.TELEPORTER_SECRET;
        public const int STATUE_C = Consts.FIXTURE_SPRITES.FREEZER;
    }

    public static class INVENT
    {
        public static class ITEM_TYPES
        {
            public const int PHYSOBJECT = Consts.INVENT.ITEM_TYPES.PHYS_OBJECT;
        }
    }

    /// <summary>
    /// These are booster type names mapped to the player boost type values in Consts.
    /// </summary>
    public static class BOOSTER_TYPE
    {
        public const int MINING = Consts.PLAYER.BOOSTS.TYPES.MINING_MADNESS;
        public const int EXPLOSIVE = Consts.PLAYER.BOOSTS.TYPES.EXPLOSIVE_MADNESS;
        public const int INVINCIBILITY = Consts.PLAYER.BOOSTS.TYPES.INVINCIBILITY_MADNESS;
    }

    public static class TELEPORTER_STATUS
    {
        public const int ON = 1;
    }
}
