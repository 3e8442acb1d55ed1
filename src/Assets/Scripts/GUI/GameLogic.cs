/// <summary>
/// Gathers game-facing names for values defined in Consts, grouped by use: item types and item
/// names, boosts, grave objects, modal message and button IDs, button text, sound IDs, tab indexes,
/// world IDs, global numbers, icon positions and item sources. Most names take their value from a
/// Consts constant, so they change only where Consts changes. The rest are plain numbers:
/// GRAVE_NOTWORTHY, COUNCIL, GOODY, the two tab groups and SPLASH. Several names differ from the
/// Consts names they stand for, so look up the Consts side when searching for a value.
/// </summary>
public static class GameLogic
{
  // Item types, as the inventory numbers them
  public const int Fossil = Consts.INVENT.ITEM_TYPES.FOSSIL;
  public const int Consumable = Consts.INVENT.ITEM_TYPES.CONSUMABLE;
  /// <summary>
  /// The items listed under RANSOM_MARKER are Consts.PHYS_OBJECT_TYPES values, not inventory item
  /// names like those under CONSUMABLE.
  /// </summary>
  public const int RansomMarker = Consts.INVENT.ITEM_TYPES.PHYS_OBJECT;
  public const int Paint = Consts.INVENT.ITEM_TYPES.FOSSIL_ANIMALS;
  public const int Token = Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN;
  public const int Relic = Consts.INVENT.ITEM_TYPES.RELICS;

  public static class Boost
  {
    public const int SPEED = Consts.PLAYER.BOOSTS.TYPES.WALK_SPEED;
    /// <summary>
    /// JUMP, DEPTH and EXOSUIT take the three madness boost types, so a boost found by its Consts
    /// name appears here under a different name.
    /// </summary>
    public const int JUMP = Consts.PLAYER.BOOSTS.TYPES.MINING_MADNESS;
    public const int DEPTH = Consts.PLAYER.BOOSTS.TYPES.EXPLOSIVE_MADNESS;
    public const int EXOSUIT = Consts.PLAYER.BOOSTS.TYPES.INVINCIBILITY_MADNESS;
  }

  public static class FossilPhysObject
  {
    public const int PhysObjectType_Grave = Consts.PHYS_OBJECT_TYPES.GRAVE;
    public const int GRAVE_NOTWORTHY = 1;
  }

  // Items of type Consumable
  public static class CONSUMABLE
  {
    /// <summary>
    /// The three health consumables take the 10, 20 and 30 health item names, in that order.
    /// </summary>
    public const int GOURD = Consts.INVENT.ITEM_NAMES.CONSUMABLES.HEALTH_10;
    public const int MAPLE_TREE_SAPLING = Consts.INVENT.ITEM_NAMES.CONSUMABLES.HEALTH_20;
    public const int SHIP_WOOD = Consts.INVENT.ITEM_NAMES.CONSUMABLES.HEALTH_30;
    public const int SANDWICH = Consts.INVENT.ITEM_NAMES.CONSUMABLES.MINING_MADNESS;
    public const int GLOWING_HORSERADISH = Consts.INVENT.ITEM_NAMES.CONSUMABLES.EXPLOSIVE_MADNESS;
    public const int EXOSUIT_MODULE = Consts.INVENT.ITEM_NAMES.CONSUMABLES.INVINCIBILITY_MADNESS;
    public const int ICE_CREAM = Consts.INVENT.ITEM_NAMES.CONSUMABLES.WALK_SPEED;
  }

  // Items of type RansomMarker
  public static class RANSOM_MARKER
  {
    public const int SWORD_IN_STONE = Consts.PHYS_OBJECT_TYPES.MINI_HEALTH;
    public const int OXYGEN_SYRINGE = Consts.PHYS_OBJECT_TYPES.MINI_OXYGEN;
    public const int PAINT_SHOP_PICTURE_FRAME = Consts.PHYS_OBJECT_TYPES.ENERGY;
  }

  // Pirate messages; COUNCIL is the default button of the modal
  public static class MSG
  {
    /// <summary>
    /// COUNCIL and CHAR_EXPRESS.GOODY are both 0, so only the class they sit in tells the default
    /// button from the cancel button.
    /// </summary>
    public const int COUNCIL = 0;

    public static class IDs
    {
      public const int FIRST_BACKPACK_FULL = Consts.UI_INFO.GAME_MSGS.MSG.BACKPACK_FULL_FIRST_TIME;
      public const int FIRST_S00_PLAYER_HAS_TOKEN = Consts.UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_00_MESSAGE_03;
      public const int FIRST_S01_BLUE_TOKEN = Consts.UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_07;
      public const int FIRST_S01_EXIT_UNLOCKED = Consts.UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_11;
      public const int PLAYER_FIRST_BLUE_TOKEN_IN_L0 = Consts.UI_INFO.GAME_MSGS.MSG.TOKEN_FIRST_TIME_AURA;          // + world
      public const int PLAYER_FIRST_BLUE_TOKEN_IN_SHOP = Consts.UI_INFO.GAME_MSGS.MSG.TOKEN_2;
      public const int PLAYER_THIRD_BLUE_TOKEN_IN_SHOP = Consts.UI_INFO.GAME_MSGS.MSG.TOKEN_3;
      public const int PLAYER_ALL_BLUE_TOKENS_IN_L0 = Consts.UI_INFO.GAME_MSGS.MSG.TOKEN_TERRATOR_ACTIVATED_AURA;   // + world
    }
  }

  // Cancel button of the modal
  public static class CHAR_EXPRESS
  {
    public const int GOODY = 0;
  }

  public static class LANG
  {
    public static class GENERAL
    {
      public const string OK = Consts.UI_INFO.BUTTON_TEXT.OK;
    }
  }

  public static class SOUNDS
  {
    public static class IDS
    {
      public const int FT_BACKPACK_FULL = Consts.SOUNDS.BACKPACK_FULL;
      public const int MODAL = Consts.SOUNDS.NEW_MESSAGE;
      public const int GRAVEYARD00 = Consts.SOUNDS.MUSIC_GAME_AURA;      // + world
      public const int REVEAL07 = Consts.SOUNDS.RELIC_PICKUP;
    }
  }

  // GUI_Hud.TabOrderIdx
  public const int TABGROUP_BACKPACK = 0;
  public const int TABGROUP_MAP = 7;

  // DataStoreGeneral.CurrWorldID
  public enum WORLD
  {
    /// <summary>
    /// MiniMapHelp and Statistics unpause the level only when CurrWorldID is not -1, so closing
    /// them on the splash screen leaves the pause state alone.
    /// </summary>
    SPLASH = -1,
    /// <summary>
    /// The shop world shares its ID with the teleporter's default planet.
    /// </summary>
    SHOP = Consts.TELEPORTER.DEFAULT_PLANET
  }

  public static class GLOBAL_CONST
  {
    /// <summary>
    /// This is a float, unlike the int constants around it.
    /// </summary>
    public const float BLOCK_MID = Consts.GLOBAL.LOCATION_OFFSET;
    public const int NUM_COLLECTIBLES_PER_WORLD = Consts.COSMIC_TOKEN.EXP_PER_WORLD;
  }

  // Icon type of DataStoreInventory.SetItemIconDetails
  public static class ItemInfoIconSpriteSource
  {
    public const int ComputerShipInvStage = Consts.INVENT.UNKNOWN_ICON_POS.INVENT;
    public const int ComputerRelicStage = Consts.INVENT.UNKNOWN_ICON_POS.CENTER;
  }

  // The from of GUI_Backpack.AddToBackpack
  public const int COLLECTIBLE_FROM_PICKUP = Consts.INVENT.ITEM_GOT_FROM.BLOCK;
  /// <summary>
  /// A collectible from the computer is recorded with the unknown-grave packet source.
  /// </summary>
  public const int COLLECTIBLE_FROM_COMPUTER = Consts.INVENT.ITEM_GOT_FROM.PACKET_UNKNOWN_GRAVE;
}
