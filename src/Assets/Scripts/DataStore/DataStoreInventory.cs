/*
 * Holds the player's unlocked inventory list on a Unity component and publishes the component
 * through Globals when it awakes. The enums and constants map this inventory's own names onto
 * shared Consts item type and item id values.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public partial class DataStoreInventory : MonoBehaviour
{
    static private int DefAccessLevel = 99;
    static private int DefCrackLevel = 99;

    [SerializeField] private List<InventoryTypes> Inventory;    //List of all things unlocked by the player and stored here.
    private int nextIconSprite = 0;

    /// <summary>
    /// Static, so one flag is shared by every instance; outside code can read it through IsDirty
    /// but cannot set it.
    /// </summary>
    static private bool isDirty = false;
    static public bool IsDirty {get { return isDirty; }}

    // Item types of the world map item scanner
    public enum ITEM_TYPE
    {
        /// <summary>
        /// Each member takes its value from Consts, so casting between ITEM_TYPE and those Consts
        /// values keeps the same number.
        /// </summary>
        TYPE_KEYS = Consts.INVENT.ITEM_TYPES.MINERAL,
        TYPE_TOOLS = Consts.INVENT.ITEM_TYPES.GEM,
        TYPE_WEAPONS = Consts.INVENT.ITEM_TYPES.GAS,
        TYPE_ARTIFACT_SCANNER = Consts.INVENT.ITEM_TYPES.ARTEFACT,
        TYPE_CREW = Consts.INVENT.ITEM_TYPES.FOSSIL_ANIMALS,
        TYPE_PROJECTS = Consts.INVENT.ITEM_TYPES.CUSTOMIZE_EQUIPMENT
    }

    // Items of ITEM_TYPE.TYPE_PROJECTS
    public enum PROJECT_ID
    {
        PROJECT_SHIP_TRACKER = Consts.INVENT.ITEM_NAMES.CUSTOMIZE_ITEMS.EQUIPMENT.SCANNER_MINIMAP_ITEMS
    }

    // Consumables checked by AchievementInvTotalsConsume
    public static class INVENTORYITEM_TYPE
    {
        /// <summary>
        /// Plain int constants can be compared with int item ids without a cast.
        /// </summary>
        public const int BATTERY = Consts.INVENT.ITEM_NAMES.CONSUMABLES.HEALTH_10;
        public const int MATERIAL = Consts.INVENT.ITEM_NAMES.CONSUMABLES.MINING_MADNESS;
    }

    public enum ItemType
    {
        RELIC = Consts.INVENT.ITEM_TYPES.RELICS
    }

    private void Awake() {
        // If several instances exist, whichever runs Awake last is the one Globals holds.
        Globals.DataStoreInventory = this;
    }
}
