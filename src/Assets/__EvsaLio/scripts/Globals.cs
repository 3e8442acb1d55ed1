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
}
