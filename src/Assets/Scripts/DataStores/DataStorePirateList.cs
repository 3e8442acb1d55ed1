/*
 * Holds the pirate ransom list: an ordered list of groups, each asking for a needed quantity of
 * one or more inventory items, plus running totals of items needed and items handed over.
 * PirateListLoadData fills the list from the current game's saved rows. When no rows are stored,
 * it instead builds a fresh list for the current difficulty through BuildPirateList. SaveData
 * writes the list and both totals back. The PirateItem setters keep the static totals and the
 * static dirty flag in step with every change, and a GivenQty change also refreshes the ship
 * inventory's ransom text.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers itself in Globals on Awake. PirateListLoadData must run before any method that touches
/// PirateList, because the list is only created there.
/// </summary>
public class DataStorePirateList : MonoBehaviour
{
    /// <summary>
    /// Group container prefab. Awake reads the horizontal padding of its ShipListGroup items
    /// container to size each item.
    /// </summary>
    public GameObject               GroupPrefab;
    /// <summary>
    /// Item prefab whose RectTransform sizeDelta is the base of GroupItemSize.
    /// </summary>
    public GameObject               GroupItemPrefab;
    public GameObject               GroupItemFillerPrefab;
    public Utils.IntVector2         GroupScrollPadding = new Vector2(33,  27);
    public Vector2                  GroupSpacing       = new Vector2(33,  48);
    /// <summary>
    /// Set in Awake, so any inspector value is overwritten: it is the item prefab's sizeDelta plus
    /// the container's left and right padding, added to both axes.
    /// </summary>
    public Vector2                  GroupItemSize;

    /// <summary>
    /// Static running totals shared by every PirateItem. The NeededQty and GivenQty setters add the
    /// difference between the old and new value, so the sums stay right without a rescan.
    /// PirateListLoadData resets both to zero before rebuilding.
    /// </summary>
    private static int              TotalItemsOnList, TotalItemsGotOnList;

    /// <summary>
    /// One ransom group: one item type with one or more item IDs, and how many are needed versus
    /// how many have been handed over.
    /// </summary>
    public class PirateItem
    {
        private List<int>           itemIDs = new List<int>();
        /// <summary>
        /// Backing fields. Change them only through the properties, since the setters carry the
        /// totals and dirty-flag bookkeeping.
        /// </summary>
        private int groupType, subGroup, itemType, neededQty, givenBackQty, givenQty;
        /// <summary>
        /// Like most setters here, this marks the shared isDirty flag. The flag is static, so a
        /// change to any one item marks the whole list for saving.
        /// </summary>
        public int                  GroupType        { get => groupType;        set { groupType        = value; isDirty = true; }}
        public int                  SubGroup         { get => subGroup;         set { subGroup         = value; isDirty = true; }}
        public int                  ItemType         { get => itemType;         set { itemType         = value; isDirty = true; }}
        /// <summary>
        /// Adds the difference to TotalItemsOnList before storing the value. For example, changing
        /// 50 to 80 adds 30. On a new item the old value is 0, so the first assignment adds the
        /// whole quantity.
        /// </summary>
        public int                  NeededQty        { get => neededQty;        set { TotalItemsOnList    += value - neededQty;    neededQty    = value; isDirty = true; }}
        /// <summary>
        /// Unlike the other properties, this setter leaves isDirty alone, and SaveData does not
        /// write this value.
        /// </summary>
        public int                  GivenBackQty     { get => givenBackQty;     set { givenBackQty     = value; }}
        /// <summary>
        /// Uses the same delta bookkeeping as NeededQty, but into TotalItemsGotOnList. It then
        /// refreshes the ransom text when Globals.ShipInventory exists, so giving 30 more moves the
        /// shown count by 30 at once.
        /// </summary>
        public int                  GivenQty         { get => givenQty;         set { TotalItemsGotOnList += value - givenQty;     givenQty     = value; isDirty = true; if (Globals.ShipInventory) Globals.DataStorePirateList.UpdateRansomStatus(); }}
        public List<int>            ItemIDs          { get => itemIDs;          set { itemIDs          = value; isDirty = true; }}
    }

    private static bool             isDirty;        // Controls when to save data globally
    /// <summary>
    /// Read-only outside the class. PirateItem setters set it; SaveData and the end of
    /// PirateListLoadData clear it.
    /// </summary>
    public static bool              IsDirty         { get => isDirty; }

    /// <summary>
    /// Null until PirateListLoadData creates it. A group's index here is its GroupID in saves and
    /// the value stored in an item's PirateListGroup.
    /// </summary>
    private List<PirateItem>        PirateList;

    private void Awake()
    {
        // Registers this instance so PirateItem setters and other code can reach it through
        // Globals.
        Globals.DataStorePirateList = this;

        // Sum of the left and right padding of the HorizontalLayoutGroup on the group prefab's
        // items container.
        var x = ((HorizontalLayoutGroup)GroupPrefab.GetComponent<ShipListGroup>().ShipListItemsContainer.GetComponent<HorizontalLayoutGroup>()).padding.left +
                ((HorizontalLayoutGroup)GroupPrefab.GetComponent<ShipListGroup>().ShipListItemsContainer.GetComponent<HorizontalLayoutGroup>()).padding.right;
        // The same padding sum is added to width and height. For example, sizeDelta (100, 120)
        // with padding 10 + 10 gives (120, 140).
        GroupItemSize = GroupItemPrefab.GetComponent<RectTransform>().sizeDelta + new Vector2(x, x);
    }

    public void                     UpdateRansomStatus()
    {
        // Shows got / needed, then the ratio as a percentage rounded to one decimal. For example,
        // 30 of 210 is 14.2857, shown as 14.3%. The size tags are TextMeshPro rich text that
        // shrink the spaces around the slash.
        Globals.ShipInventory.RansomStatus.text = $"Ransom Status: {TotalItemsGotOnList}<size=20> </size>/<size=20> </size>{TotalItemsOnList} ({Math.Round((float)TotalItemsGotOnList / (float)TotalItemsOnList * 100, 1)}%)";
    }

    /// <summary>
    /// The totals are static, so these return sums across all groups of the loaded list.
    /// </summary>
    public int                      GetRansomTotalItems() { return TotalItemsOnList; }

    public int                      GetRansomTotalItemsGot() { return TotalItemsGotOnList; }

    public PirateItem               GetGroup(int groupID)
    {
        // Returns the live object, so setting quantities on the result updates the totals and the
        // dirty flag. The index must lie between 0 and GetGroupsCount() minus 1.
        return PirateList[groupID];
    }

    /// <summary>
    /// Valid group indices run from 0 to this count minus 1.
    /// </summary>
    public int                      GetGroupsCount()
    {
        return PirateList.Count;
    }

    public void                     SwitchGroupPosition(int group1, int group2)
    {
        // Swaps two entries in place. The items' PirateListGroup values are left as they were.
        var tempGroup = PirateList[group1];
        PirateList[group1] = PirateList[group2];
        PirateList[group2] = tempGroup;
    }

    public void                     MoveGroupPosition(int from, int to)
    {
        // The target index applies after the removal. For example, A,B,C,D with from 0 and to 2
        // becomes B,C,A,D. A to of -1 appends at the end.
        var tempItem = PirateList[from];

        PirateList.RemoveAt(from);

        if (to == -1)
            PirateList.Add(tempItem);
        else
            PirateList.Insert(to, tempItem);
    }

    public string                   GetPriateGroupTitle(int g)
    {
        // Stays empty for a GroupType that none of the cases match.
        var text = "";

        // Builds the title from the group's type: rarity or planet text chosen by SubGroup, or an
        // inventory item name, followed by the pluralized item type. The ShipPack1 case uses only
        // the name of the group's first item.
        switch (PirateList[g].GroupType)
        {
            case Consts.PirateList.GroupTypes.Ship:         text = Consts.INVENT.ITEM_RARITY_TEXT.DESC[PirateList[g].SubGroup] + " " + Globals.DataStoreInventory.PluralizeItemType(PirateList[g].ItemType); break;
            case Consts.PirateList.GroupTypes.UpgradeItems: text = Consts.INVENT.ITEM_PLANET_TEXT.DESC[PirateList[g].SubGroup] + " " + Globals.DataStoreInventory.PluralizeItemType(PirateList[g].ItemType); break;
            // Looks up the name with item type 20 and SubGroup as the item ID.
            case Consts.PirateList.GroupTypes.ShipPack3:    text = Globals.DataStoreInventory.GetItem(20, PirateList[g].SubGroup).ItemName  + " " + Globals.DataStoreInventory.PluralizeItemType(PirateList[g].ItemType); break;
            case Consts.PirateList.GroupTypes.LifeForm:     text = Consts.INVENT.ITEM_PLANET_TEXT.DESC[PirateList[g].SubGroup] + " " + Globals.DataStoreInventory.PluralizeItemType(PirateList[g].ItemType); break;
            // Needs at least one entry in ItemIDs; only the first ID names the group.
            case Consts.PirateList.GroupTypes.UpgradeItem:  text = Globals.DataStoreInventory.GetItem(PirateList[g].ItemType, PirateList[g].ItemIDs[0]).ItemName + " " + Globals.DataStoreInventory.PluralizeItemType(PirateList[g].ItemType); break;
            case Consts.PirateList.GroupTypes.ShipPack1:    text = Globals.DataStoreInventory.GetItem(PirateList[g].ItemType, PirateList[g].ItemIDs[0]).ItemName; break;
        }
        return text;
    }

    private void                    BuildPirateList()
    {
        // Each difficulty adds the same 36 single-item groups in the same order; only the
        // quantities differ. Any other level value adds none. Groups are numbered by the order of
        // these calls.
        switch (Globals.DataStoreGeneral.DifficultyLevel)
        {
            //  Easy
            case Consts.Levels.DifficultyLevel.Easy:
                // Ships & Capital Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 0, 120);     // Trade Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 1,  90);     // Mining Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 3,  30);     // Alien Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 7, 110);     // Repair Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 9,  10);     // Ice Transport Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 16, 16);     // Heavy Cruiser
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 19, 12);     // Ice Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 20, 20);     // Energy Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 24, 30);     // War
                // New Special Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  2, 20);     // Shrouded Freighter
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  3, 20);     // Pirate Mothership
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  5, 14);     // Ship Factory
                // New Other Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      0, 15);     // Science Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      2, 13);     // Drone Processor
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      4,  8);     // Plant Ship
                // Upgrade Items: Hyperdrive, Parts, Tools, Transports, Weapons, Shields, Dodgers
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       1, 3);      // Standard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       2, 2);      // Middle
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       5, 4);      // Outer
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       7, 2);      // Asteroids
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       8, 2);      // Krill
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       9, 1);      // Energy
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      10, 3);      // Shrouded
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      15, 2);      // Fossil Depths
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      16, 3);      // Deep Core
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      17, 1);      // Ice
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      20, 3);      // Plant
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      22, 2);      // Pirate Part
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      23, 4);      // Replicator
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      25, 3);      // Refinery
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      26, 6);      // Research Lab
                // ShipPack3: Shipyard, Defence Fleet, Repair Fleet, Mining Fleet, Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     1, 1);      // Mining Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     2, 1);      // Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     4, 1);      // Repair Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     5, 1);      // Defence Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     8, 1);      // Shipyard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,    11, 1);      // Fossil Garden
                // Starting from zero totals, the Easy groups above add up to 575 needed items: 438
                // ships, 54 special ships, 36 new ships, 41 upgrades and 6 packs.
                break;

            //  Medium
            case Consts.Levels.DifficultyLevel.Medium:
                // Ships & Capital Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 0, 170);     // Trade Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 1, 130);     // Mining Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 3,  50);     // Alien Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 7, 150);     // Repair Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 9,  16);     // Ice Transport Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 16, 25);     // Heavy Cruiser
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 19, 20);     // Ice Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 20, 30);     // Energy Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 24, 50);     // War
                // New Special Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  2, 40);     // Shrouded Freighter
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  3, 25);     // Pirate Mothership
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  5, 20);     // Ship Factory
                // New Other Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      0, 30);     // Science Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      2, 20);     // Drone Processor
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      4, 12);     // Plant Ship
                // Upgrade Items: Hyperdrive, Parts, Tools, Transports, Weapons, Shields, Dodgers
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       1, 7);      // Standard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       2, 5);      // Middle
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       5, 6);      // Outer
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       7, 5);      // Asteroids
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       8, 4);      // Krill
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       9, 2);      // Energy
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      10, 6);      // Shrouded
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      15, 4);      // Fossil Depths
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      16, 5);      // Deep Core
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      17, 2);      // Ice
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      20, 6);      // Plant
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      22, 6);      // Pirate Part
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      23, 10);     // Replicator
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      25, 6);      // Refinery
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      26, 8);      // Research Lab
                // ShipPack3: Shipyard, Defence Fleet, Repair Fleet, Mining Fleet, Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     1, 2);      // Mining Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     2, 2);      // Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     4, 2);      // Repair Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     5, 3);      // Defence Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     8, 2);      // Shipyard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,    11, 3);      // Fossil Garden
                break;

            // Hard
            case Consts.Levels.DifficultyLevel.Hard:
                // Ships & Capital Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 0, 195);     // Trade Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 1, 150);     // Mining Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 3,  70);     // Alien Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 7, 175);     // Repair Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 9,  21);     // Ice Transport Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 16, 28);     // Heavy Cruiser
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 19, 24);     // Ice Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 20, 40);     // Energy Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 24, 64);     // War
                // New Special Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  2, 45);     // Shrouded Freighter
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  3, 28);     // Pirate Mothership
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  5, 24);     // Ship Factory
                // New Other Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      0, 36);     // Science Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      2, 30);     // Drone Processor
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      4, 18);     // Plant Ship
                // Upgrade Items: Hyperdrive, Parts, Tools, Transports, Weapons, Shields, Dodgers
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       1, 7);      // Standard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       2, 6);      // Middle
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       5, 6);      // Outer
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       7, 6);      // Asteroids
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       8, 5);      // Krill
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       9, 3);      // Energy
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      10, 6);      // Shrouded
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      15, 6);      // Fossil Depths
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      16, 6);      // Deep Core
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      17, 4);      // Ice
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      20, 6);      // Plant
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      22, 7);      // Pirate Part
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      23, 10);     // Replicator
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      25, 7);      // Refinery
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      26, 9);      // Research Lab
                // ShipPack3: Shipyard, Defence Fleet, Repair Fleet, Mining Fleet, Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     1, 3);      // Mining Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     2, 3);      // Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     4, 3);      // Repair Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     5, 4);      // Defence Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     8, 3);      // Shipyard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,    11, 3);      // Fossil Garden
                break;

            // Extreme
            case Consts.Levels.DifficultyLevel.Extreme:
                // Ships & Capital Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 0, 215);     // Trade Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 1, 175);     // Mining Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 3,  80);     // Alien Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 7, 210);     // Repair Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 9,  27);     // Ice Transport Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 16, 31);     // Heavy Cruiser
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 19, 27);     // Ice Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 20, 47);     // Energy Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP       , 24, 80);     // War
                // New Special Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  2, 52);     // Shrouded Freighter
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  3, 31);     // Pirate Mothership
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_SPECIAL,  5, 29);     // Ship Factory
                // New Other Ships
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      0, 40);     // Science Ship
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      2, 42);     // Drone Processor
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_NEW,      4, 23);     // Plant Ship
                // Upgrade Items: Hyperdrive, Parts, Tools, Transports, Weapons, Shields, Dodgers
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       1, 8);      // Standard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       2, 7);      // Middle
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       5, 7);      // Outer
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       7, 7);      // Asteroids
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       8, 7);      // Krill
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,       9, 6);      // Energy
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      10, 7);      // Shrouded
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      15, 7);      // Fossil Depths
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      16, 8);      // Deep Core
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      17, 5);      // Ice
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      20, 7);      // Plant
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      22, 8);      // Pirate Part
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      23, 11);     // Replicator
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      25, 8);      // Refinery
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.UPGRADE,      26, 11);     // Research Lab
                // ShipPack3: Shipyard, Defence Fleet, Repair Fleet, Mining Fleet, Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     1, 4);      // Mining Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     2, 4);      // Exploration Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     4, 4);      // Repair Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     5, 5);      // Defence Fleet
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,     8, 4);      // Shipyard
                AddPirateListSingle(Consts.INVENT.ITEM_TYPE_CODES.SHIP_PACK,    11, 4);      // Fossil Garden
                break;
        }

        // Runs after all groups are added, so each item records its final group index.
        UpdateInvPirateGroups();
    }

    private void                    AddPirateListSingle(int type, int id, int qty)
    {
        // Every generated group is ShipPack1 with SubGroup 0 and one item ID. The NeededQty setter
        // adds qty to TotalItemsOnList and marks the data dirty, while GivenQty stays 0.
        PirateList.Add(new PirateItem { GroupType = Consts.PirateList.GroupTypes.ShipPack1, SubGroup = 0, ItemType = type, NeededQty = qty, ItemIDs = new List<int> { id }});
        // Stores the needed quantity as a negative inventory count, so qty 120 sets ItemInvCount
        // to -120.
        Globals.DataStoreInventory.GetItem(type, id).ItemInvCount = qty * -1;
    }

    private void                    UpdateInvPirateGroups()
    {
        // Walks every ID of every group and writes the group index into both the current and the
        // original group fields of the matching inventory item. For example, the first group built
        // sets both to 0.
        for (int g = 0; g < PirateList.Count; g++)
            for (int i = 0; i < PirateList[g].ItemIDs.Count; i++)
            {
                Globals.DataStoreInventory.GetItem(PirateList[g].ItemType, PirateList[g].ItemIDs[i]).PirateListGroup      = g;
                Globals.DataStoreInventory.GetItem(PirateList[g].ItemType, PirateList[g].ItemIDs[i]).ItemOrigPirateGroup = g;
            }
    }

    public void                     SaveData()
    {
        // Opens the current game's pirate list table for writing. One row per group follows, then
        // TableWriteClose ends the write, so these steps must stay in this order.
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GamePirateListData, Globals.DataStoreGeneral.CurrGameID);

        for (int i = 0; i < PirateList.Count; i++)
        {
            string g = "";

            // Joins the IDs with a comma after each one, then drops the last character. For
            // example, [3, 7] becomes "3,7," and then "3,7", the form PirateListLoadData splits
            // again.
            for (int h = 0; h < PirateList[i].ItemIDs.Count; h++)
                g += PirateList[i].ItemIDs[h] + ",";
            g = g.Substring(0, g.Length - 1);

            // GroupID is the current list index, so any reordering done with the move and switch
            // methods is kept in the save.
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GamePirateListData, new DataStoreDB.DataFields.GamePirateListData
                {
                    GroupID      = i,
                    GroupType    = PirateList[i].GroupType,
                    SubGroup     = PirateList[i].SubGroup,
                    ItemType     = PirateList[i].ItemType,
                    ItemIDs      = g,
                    NeededQty    = PirateList[i].NeededQty,
                    GivenQty     = PirateList[i].GivenQty
                });
        }
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GamePirateListData);

        // Copies both static totals into the game row for the current game ID.
        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData { NumRansomItemsToGet = TotalItemsOnList, NumRansomItemsGot = TotalItemsGotOnList }, Globals.DataStoreGeneral.CurrGameID);

        // Cleared only after both the list table and the game row have been written.
        isDirty = false;
    }

    public bool                     PirateListLoadData()
    {
        bool        somethingWrong = false;

        // The totals must be zero before rows are added, because the setters add each row's
        // quantities as deltas on top of them.
        TotalItemsOnList = 0;
        TotalItemsGotOnList = 0;

        // Replaces any previous list, so earlier PirateItem objects are no longer reached from
        // here.
        PirateList = new List<PirateItem>();

        // Each row becomes one group in read order. ItemIDs is split on commas and each part
        // parsed as an int, so "3,7" gives [3, 7]. The initializer sets NeededQty before GivenQty,
        // so when GivenQty refreshes the ransom text this group's need is already counted. For
        // example, rows needing 120 (30 given) and 90 (0 given) leave totals of 210 and 30.
        foreach (DataStoreDB.DataFields.GamePirateListData row in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePirateListData, null, Globals.DataStoreGeneral.CurrGameID))
        {
            PirateList.Add(new PirateItem
                           {
                                GroupType = row.GroupType,
                                SubGroup  = row.SubGroup,
                                ItemType  = row.ItemType,
                                ItemIDs   = new List<int>(Array.ConvertAll(row.ItemIDs.Split(','), int.Parse)),
                                NeededQty = row.NeededQty,
                                GivenQty  = row.GivenQty
                            });
        }

        // With no stored rows for this game ID, the list is built from the difficulty tables and
        // the method returns true.
        if (PirateList.Count == 0)
        {
            BuildPirateList();
            somethingWrong = true;
        }

        // Cleared even after a fresh build, so the built list counts as unsaved only once
        // something changes it.
        isDirty = false;

        return somethingWrong;
    }

    // All the checkers
    public bool                     IsGroupComplete(int g) { return PirateList[g].NeededQty == PirateList[g].GivenQty; }
    /// <summary>
    /// True when every group has GivenQty exactly equal to NeededQty, so a GivenQty above NeededQty
    /// does not count as complete. Stops at the first group that fails, and an empty list counts as
    /// complete.
    /// </summary>
    public bool                     IsListComplete()
    {
        bool        result = true;
        for (int g = 0; g < PirateList.Count; g++)
            if (!IsGroupComplete(g))
            {
                result = false;
                break;
            }

        return result;
    }
    /// <summary>
    /// Returns the first item ID of the first LIFE group whose item has bit p set in
    /// ItemDistribution and has been given at least once, or -1 when no group matches.
    /// </summary>
    public int                      HaveWeGivenFossilAnimal(int p, bool onlyChkNew)
    {
        int         result = -1;

        // Only ItemIDs[0] of each group is checked; groups of other item types are skipped.
        for (int g = 0; g < PirateList.Count; g++)
            if (PirateList[g].ItemType == Consts.INVENT.ITEM_TYPE_CODES.LIFE && Utils.IsBitSet(Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPE_CODES.LIFE, PirateList[g].ItemIDs[0]).ItemDistribution, p))
            {
                // With onlyChkNew, a matching group also needs a nonzero NewItems count. A group
                // failing this is skipped, and the scan moves on instead of falling through to the
                // plain check below.
                if (onlyChkNew)
                {
                    if (Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPE_CODES.LIFE, PirateList[g].ItemIDs[0]).NewItems != 0 &&
                        PirateList[g].GivenQty > 0)
                    {
                        result = PirateList[g].ItemIDs[0];
                        break;
                    }
                    continue;
                }
                // Without onlyChkNew, any GivenQty above zero is enough.
                if (PirateList[g].GivenQty > 0)
                {
                    result = PirateList[g].ItemIDs[0];
                    break;
                }
            }
        return result;
    }

    /// <summary>
    /// Returns how many more of item i of type t the ransom still needs, found through the group
    /// index stored on the inventory item.
    /// </summary>
    public int                      ItemsRemainingOnRansom(int t, int i)
    {
        int         result = 0;
        // A PirateListGroup of -1 means the item is on no group, and the result stays 0.
        int         g = Globals.DataStoreInventory.GetItem(t, i).PirateListGroup;

        // The result is NeededQty minus GivenQty, so a group needing 120 with 30 given returns 90.
        if (g != -1)
            result = PirateList[g].NeededQty - PirateList[g].GivenQty;

        return result;
    }

}
