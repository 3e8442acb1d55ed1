/*
 * Drives the ship customization screen by mirroring inventory data from Globals.DataStoreInventory
 * into one weapon selector and four upgrade grid boxes, tracking which of five tab groups has
 * input focus, and filling an info panel with the selected item's icon, text and required
 * materials. On Awake it registers itself as Globals.ShipCustomize, draws the equipped weapons,
 * selects the default weapon, syncs every item's enabled and locked state, and then focuses the
 * energy-storage group. Each frame, Update reads Tab, shoulder, number-key and controller input to
 * move focus, quick-pick weapons or trigger the build button. UpdateItemInfo compares each
 * required material with stock, or with current energy for the energy resource, to tick rows and
 * enable building. This class only changes the display when SetItemStatus, RefreshUpgradesCanBuild
 * or RefreshMaterialList runs, so callers must invoke them after the inventory changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ShipCustomize : MonoBehaviour
{
    /// <summary>
    /// Weapon selector, handled apart from GridBoxes and addressed by WEAPON_DEVICE_PART item index
    /// in every enable, lock, unlock and material-dot call made from this class.
    /// </summary>
    public ShipCustWeapons WeaponsSelect;

    // Primary and secondary (show on console)
    public Image PrimaryWeapon;
    public Image SecondaryWeapon;

    // Grid boxes
    public ShipCustGridBox[] GridBoxes;

    // Info box
    public RawImage InfoIcon;
    /// <summary>
    /// InfoIcon shows a cell cut from the upgrade atlas, while InfoIconDevice shows a whole weapon
    /// sprite; UpdateItemInfo activates exactly one of the two for each item it shows.
    /// </summary>
    public Image InfoIconDevice;
    public TextMeshProUGUI InfoTitle;
    public TextMeshProUGUI InfoText;
    /// <summary>
    /// Carries a ShipCustInfoBuildButton component; UpdateItemInfo enables or disables it and
    /// stores the type and ID it targets, and the controller confirm press in Update calls its
    /// BuildItem.
    /// </summary>
    public GameObject InfoBuildButton;

    // Energy total text
    public TextMeshProUGUI EnergyTotal;

    // Set of panels to match the current top right planet selection button
    public Image[] AlphaPanels;

    // Weapon images
    public Sprite[] CustDevices;

    // Container holding the material items needed for the selected item
    public GameObject MaterialsNeededContainer;
    /// <summary>
    /// Hidden entirely when the no-gun weapon entry is chosen, because that entry has nothing to
    /// describe.
    /// </summary>
    public GameObject InfoBox;
    public GameObject MaterialsBox;
    public GameObject MaterialsMouseOver;

    public Color DisabledItemColScroll;
    public Color DisabledItemColGrid;

    /// <summary>
    /// Index of the focused tab group, cycled between 0 and 4 by ChangeTabGroup. It starts at 0
    /// before Awake runs, so the first ChangeTabGroup call removes focus from whichever group has
    /// the value 0.
    /// </summary>
    private int CurrentTabGroup;

    /// <summary>
    /// The global reference is set before anything else, so any later lookup of
    /// Globals.ShipCustomize finds this instance. After that come the weapon images, the default
    /// weapon choice, the enabled and locked sync, and finally focus on the energy-storage group.
    /// </summary>
    void Awake()
    {
        Globals.ShipCustomize = this;
        SetWeaponsImage();
        WeaponsSelect.SetItem(Consts.WEAPONS.DEFAULT_INDEX);
        SetItemStatus();
        ChangeTabGroup((int) Consts.CUST_TAB_GROUP.CHOOSE_ENERGY);
    }

    /// <summary>
    /// Clears the lock flag of item i of type t in the inventory data, then unlocks the matching
    /// entry in the weapon selector or in the grid box for that upgrade type. Any other type only
    /// changes the data. The enabled state, which follows the inventory count, is left as it was.
    /// </summary>
    public void UnlockItem(int t,int i)
    {
        // The data is changed first so that a later SetItemStatus, which reads ItemLocked, agrees
        // with the unlock shown next.
        Globals.DataStoreInventory.GetItem(t, i).ItemLocked =false;
        switch (t)
        {
            case (int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART:
                WeaponsSelect.ItemUnlock(i);
                break;
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemUnlock(i);
                break;
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemUnlock(i);
                break;
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemUnlock(i);
                break;
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemUnlock(i);
                break;
        }
    }

    // On Start, for each item disable, if item qty zero, disable item
    void SetItemStatus()
    {
        // Each item carries two independent display states: disabled while its inventory count is
        // 0, and locked while ItemLocked is set. Every flag is overwritten from inventory, so
        // calling this again resyncs the selectors, and it also resets each grid box to item 0.
        int ge;
        int g;
        int g2;

        // Primary and Secondary Gun - don't apply disable / enable to first two items - for build of parts
        ge = Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART);
        for (g = 0; g < ge; g++)
        {
            // The no-gun and default weapon entries are forced to enabled whatever their count,
            // and their lock state is not touched. Every other weapon follows its count and its
            // ItemLocked flag.
            if (g != Consts.WEAPONS.SAY_NO_GUN_INDEX && g != Consts.WEAPONS.DEFAULT_INDEX)
            {
                if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART, g).ItemInvCount == 0)
                {
                    WeaponsSelect.ItemDisable(g);
                }
                else
                {
                    WeaponsSelect.ItemEnable(g);
                }
            }
            else
            {
                WeaponsSelect.ItemEnable(g);
            }
            if (g != Consts.WEAPONS.SAY_NO_GUN_INDEX && g != Consts.WEAPONS.DEFAULT_INDEX)
            {
                if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART, g).ItemLocked)
                {
                    WeaponsSelect.ItemLock(g);
                }
                else
                {
                    WeaponsSelect.ItemUnlock(g);
                }
            }
        }

        // Radar
        GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].CurrItem = 0;
        // The radar grid box selection is reset to the first item before its flags are applied.
        // The same pattern, disable by count and then lock by flag, repeats below for armour,
        // energy storage and engine.
        ge = Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE);
        for (g2 = 0; g2 < ge; g2++)
        {
            // For example, a radar upgrade with count 0 and ItemLocked false ends up disabled but
            // unlocked, and one with count 1 and ItemLocked true ends up enabled but locked.
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE, g2).ItemInvCount == 0)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemDisable(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemEnable(g2);
            }
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE, g2).ItemLocked)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemLock(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemUnlock(g2);
            }
        }

        // Armour
        GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].CurrItem = 0;
        ge = Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR);
        for (g2 = 0; g2 < ge; g2++)
        {
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR, g2).ItemInvCount == 0)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemDisable(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemEnable(g2);
            }
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR, g2).ItemLocked)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemLock(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemUnlock(g2);
            }
        }

        //  Energy storage
        GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].CurrItem = 0;
        ge = Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE);
        for (g2 = 0; g2 < ge; g2++)
        {
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE, g2).ItemInvCount == 0)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemDisable(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemEnable(g2);
            }
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE, g2).ItemLocked)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemLock(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemUnlock(g2);
            }
        }

        // Engine
        GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].CurrItem = 0;
        ge = Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE);
        for (g2 = 0; g2 < ge; g2++)
        {
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE, g2).ItemInvCount == 0)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemDisable(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemEnable(g2);
            }
            if (Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE, g2).ItemLocked)
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemLock(g2);
            }
            else
            {
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemUnlock(g2);
            }
        }
    }

    /// <summary>
    /// Maps an inventory item type to its index in GridBoxes for the four upgrade kinds. Any other
    /// type, WEAPON_DEVICE_PART included, yields -1, which must not be used as an array index.
    /// </summary>
    public int ItemTypeToGridBox(int type)
    {
        int t = -1;
        switch (type)
        {
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE:
                t = (int)Consts.CUST_GRID_BOX_TYPE.RADAR;
                break;
            case (int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR:
                t = (int)Consts.CUST_GRID_BOX_TYPE.ARMOUR;
                break;
            case (int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE:
                t = (int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE;
                break;
            case (int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE:
                t = (int)Consts.CUST_GRID_BOX_TYPE.ENGINE;
                break;
        }

        return t;
    }

    /// <summary>
    /// Developer shortcut that unlocks every item of all five types and sets each count to 1, so
    /// UpdateItemInfo treats each one as built; it then resyncs the selector flags through
    /// SetItemStatus. Material dots and the info panel are not redrawn here.
    /// </summary>
    public void DEVCONSOLE_BuildAll()
    {
        int g2;
        // GetItemsCount is called again on every pass of the loop condition; nothing inside the
        // loop changes that count.
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART); g2++)
        {
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART, g2).ItemLocked = false;
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART, g2).ItemInvCount=1;
        }
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE); g2++)
        {
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE, g2).ItemLocked = false;
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE, g2).ItemInvCount=1;
        }
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR); g2++)
        {
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR, g2).ItemLocked = false;
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR, g2).ItemInvCount=1;
        }
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE); g2++)
        {
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE, g2).ItemLocked = false;
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE, g2).ItemInvCount=1;
        }
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE); g2++)
        {
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE, g2).ItemLocked = false;
            Globals.DataStoreInventory.GetItem((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE, g2).ItemInvCount=1;
        }
        SetItemStatus();
    }

    private void Update()
    {
        // All input is ignored while a GUI panel is open or the ship computer's ScreenDisable
        // object is active in the hierarchy.
        if (Globals.GUIController.GUI_PanelOpen || Globals.ShipComputer.ScreenDisable.activeInHierarchy)
        {
            return;
        }
        // Tab to change 
        if (Input.GetKeyDown(KeyCode.Tab) || Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_TAB) || Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_SHOULDER_SELECT))
        {
            // Passing -1 makes ChangeTabGroup step to the next group, or to the previous one when
            // Shift is held or shoulder-select is reported down, wrapping around the five groups.
            ChangeTabGroup(-1);
        }
        // Quick Change Weapon
        if (CurrentTabGroup == (int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON)
        {
            // Number keys 1 and 2 fire the first and second weapon-set buttons, but only while the
            // weapon group has focus.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                WeaponsSelect.WeaponSetButton1.SetWeaponType();
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                WeaponsSelect.WeaponSetButton2.SetWeaponType();
            }
        }
        // Info button press
        if (Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_CONFIRM))
        {
            // Controller confirm runs BuildItem on the info build button, which targets whichever
            // item the last UpdateItemInfo call stored in it.
            InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().BuildItem();
        }
        if (Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_HUD_WEAPON_1))
        {
            // The HUD weapon buttons move focus to the weapon group before firing the matching
            // weapon-set button, so they work from any tab.
            ChangeTabGroup((int)Consts.CUST_TAB_GROUP.CHOOSE_WEAPON);
            WeaponsSelect.WeaponSetButton1.SetWeaponType();
        }
        if (Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_HUD_WEAPON_2))
        {
            ChangeTabGroup((int)Consts.CUST_TAB_GROUP.CHOOSE_WEAPON);
            WeaponsSelect.WeaponSetButton2.SetWeaponType();
        }
    }

    /// <summary>
    /// Removes focus from the current group, chooses the new group, then gives that group focus.
    /// Any value other than -1 is stored as given, with no range check.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        switch(CurrentTabGroup)
        {
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON:
                WeaponsSelect.SetFocus(false);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_RADAR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].SetFocus(false);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENGINE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].SetFocus(false);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ARMOUR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].SetFocus(false);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENERGY:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].SetFocus(false);
                break;
        }

        // Cycling uses the literal bounds 0 and 4: stepping forward from 4 gives 0, and stepping
        // back from 0 gives 4.
        if (newGroup == -1)
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Globals.GUIController.InputNavUI_GetControllerDown(Consts.CUSTOMIZE_UI_BUTTONS.UI_SHOULDER_SELECT))
            {
                CurrentTabGroup--;
                if (CurrentTabGroup < 0)
                {
                    CurrentTabGroup = 4;
                }
            }
            else
            {
                CurrentTabGroup++;
                if (CurrentTabGroup > 4)
                {
                    CurrentTabGroup = 0;
                }
            }
        }
        else
        {
            CurrentTabGroup = newGroup;
        }
        // Only a value that matches a CUST_TAB_GROUP case gets focus; any other value leaves every
        // selector unfocused.
        switch (CurrentTabGroup)
        {
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON:
                WeaponsSelect.SetFocus(true);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_RADAR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].SetFocus(true);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENGINE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].SetFocus(true);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ARMOUR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].SetFocus(true);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENERGY:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].SetFocus(true);
                break;
        }
    }

    /// <summary>
    /// Builds a new ItemData from the focused group's InventoryType and CurrItem, so the result
    /// reflects the selection at the time of the call. It falls back to type 0 and item 0 when
    /// CurrentTabGroup matches no case.
    /// </summary>
    public ItemData GetCurrentItem()
    {
        var ret = new ItemData();
        var t = 0;
        var i = 0;
        switch (CurrentTabGroup)
        {
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON:
                t = WeaponsSelect.InventoryType;
                i = WeaponsSelect.CurrItem;
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_RADAR:
                t = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].InventoryType;
                i = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].CurrItem;
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENGINE:
                t = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].InventoryType;
                i = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].CurrItem;
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ARMOUR:
                t = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].InventoryType;
                i = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].CurrItem;
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENERGY:
                t = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].InventoryType;
                i = GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].CurrItem;
                break;
        }
        ret.ItemType = t;
        ret.ItemID = i;
        return ret;
    }

    /// <summary>
    /// Redraws the info panel for the focused group's current selection, which picks up any change
    /// in material counts since the panel was last drawn.
    /// </summary>
    public void RefreshMaterialList()
    {
        var item = this.GetCurrentItem();
        this.UpdateItemInfo(item.ItemType, item.ItemID);
    }

    // Update the crosses or ticks for whether all materials are available
    // This sets all the gridbox state as well as the weapons button above....

    public void RefreshUpgradesCanBuild()
    {
        // Asks each selector to refresh its per-item all-materials marker for every index of its
        // inventory type. The pairing of grid box and type here matches the one in
        // ItemTypeToGridBox.
        var g2 = 0;

        // known devices
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE); g2++)
        {
            GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].SetGotAllItemsDot(g2);
        }
        // known energy storage
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE); g2++)
        {
            GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].SetGotAllItemsDot(g2);
        }
        // known armour
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR); g2++)
        {
            GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].SetGotAllItemsDot(g2);
        }
        // known engines
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE); g2++)
        {
            GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].SetGotAllItemsDot(g2);
        }

        // weapons
        WeaponsSelect.GotAllMaterialsIcon.SetActive(false);
        // The shared weapon all-materials icon is hidden first, so it stays hidden unless the
        // per-weapon calls below make it active again.
        for (g2 = 0; g2 < Globals.DataStoreInventory.GetItemsCount((int) Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART); g2++)
        {
             WeaponsSelect.SetGotAllItemsDot(g2);
        }
    }

    /// <summary>
    /// Fills the info panel for one item: the icon, the name, the description, one row per required
    /// material, and the build button's state and target. canBuild starts true and is cleared when
    /// the item is locked or any material is short. The button is enabled only if canBuild still
    /// holds and the item is not already built.
    /// </summary>
    public void UpdateItemInfo(int itemType, int itemID)
    {
        // No gun selected - no info to show
        if (itemType == (int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART && itemID == Consts.WEAPONS.SAY_NO_GUN_INDEX)
        {
            // The no-gun entry has no info, so the whole box is hidden and nothing else is
            // updated, the build button included.
            this.InfoBox.SetActive(false);
            return;
        }

        var itemRarity = 0;
        var itemQty = 0;

        this.InfoBox.SetActive(true);

        // Info image
        if (itemType == (int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART)
        {
            this.InfoIcon.gameObject.SetActive(false);
            this.InfoIconDevice.gameObject.SetActive(true);
            // A weapon uses a whole sprite from CustDevices indexed by its item ID, so CustDevices
            // needs a sprite for every weapon index.
            this.InfoIconDevice.sprite = this.CustDevices[itemID];
        }
        else
        {
            this.InfoIcon.gameObject.SetActive(true);
            this.InfoIconDevice.gameObject.SetActive(false);
            Rect infoicon_uv = this.InfoIcon.uvRect;
            var spr = Globals.DataStoreInventory.GetItem(itemType, itemID).IconSprite;
            // IconSprite is a cell number in a grid atlas. The fractional part of spr divided by
            // the atlas width, times the width, gives the column, and the integer part gives the
            // row; each is scaled by the bordered cell size and offset by one pixel. With a width
            // of 8 and spr 11, 11/8 = 1.375, so the column is 0.375 × 8 = 3 and the row is 1.
            infoicon_uv.x = (Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) * ((float)spr / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX] % 1 * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
            infoicon_uv.y = (Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) * (int)((float)spr / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
            // Width and height use the cell size without the border, unlike the position step
            // above, which uses the bordered size.
            infoicon_uv.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
            infoicon_uv.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
            this.InfoIcon.uvRect = infoicon_uv;
        }

        this.InfoTitle.text = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;
        this.InfoText.text = Globals.DataStoreInventory.GetItem(itemType, itemID).InfoDesc;

        // info button build
        var alreadyBuilt = false;
        // A count above zero marks the item as built. Its materials are then shown as fully
        // supplied and greyed out, and the build button stays disabled.
        if (Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount > 0)
        {
            alreadyBuilt = true;
        }
        this.MaterialsBox.SetActive(true);
        var matListCount = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials.Count;

        // A locked item can never be built, whatever materials are on hand.
        var canBuild = true;
        if (Globals.DataStoreInventory.GetItem(itemType, itemID).ItemLocked)
        {
            canBuild = false;
        }

        // Shared between grid and list
        var mat_objs = this.MaterialsNeededContainer.transform.childCount;

        // Each child of MaterialsNeededContainer must carry an UpgradeMaterialItem. The first
        // matListCount children are filled in and the rest are hidden; materials past the number
        // of children are not shown.
        for (var mat_index = 0; mat_index < mat_objs; mat_index++)
        {
            if (mat_index < matListCount)
            {
                var matType = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemType;
                var matId = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemID;

                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemType = matType;
                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemID = matId;
                this.MaterialsNeededContainer.transform.GetChild(mat_index).gameObject.SetActive(true);

                // Quantity got so far
                itemQty = 0;
                if (alreadyBuilt)
                {
                    // For a built item the shown quantity is the full requirement, so a row
                    // needing 5 reads 5 of 5.
                    itemQty = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemQty;
                }
                else
                {
                    // hardcoded for energy
                    if (matType == (int)Consts.ITEM_DATA_TYPES.RESOURCE_AND_TRAVEL_DEVICE && matId == (int)Consts.RESOURCE_AND_TRAVEL_DEVICE.ENERGY)
                    {
                        // The energy resource is read from DataStoreGeneral.CurrEnergy rather than
                        // from inventory, and a negative value shows as 0.
                        itemQty = Mathf.Max(0, Globals.DataStoreGeneral.CurrEnergy);
                    }
                    else if (Globals.DataStoreInventory.GetItem(matType, matId).ItemInvCount > 0)
                    {
                        itemQty = Mathf.Max(0, Globals.DataStoreInventory.GetItem(matType, matId).ItemInvCount);
                    }
                    // make min of what is actually needed... 
                    itemQty = Mathf.Min(itemQty, Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemQty);
                }
                // The shown quantity is capped at the requirement: needing 5 with 7 in stock shows
                // 5, and needing 5 with 3 in stock shows 3.
                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyGot.text = itemQty.ToString();
                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyTotalNeeded.text = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemQty.ToString();

                // Icon
                Rect iconuv = this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.uvRect;
                // iname starts as the material's own name and is replaced only when the material
                // is unknown.
                var iname = Globals.DataStoreInventory.GetItem(matType, matId).ItemName;

                // There are three icon styles: a green full-texture placeholder for unknown
                // materials, a whole texture from ShipInventory.AnimalIcons at 256 by 128 for
                // animals, and an IconAtlas cell for everything else. Each branch sets texture,
                // colour and size, because rows are reused and would otherwise keep the previous
                // material's look.
                if (Globals.DataStoreInventory.IsUnknown(matType, matId))
                {
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.texture = Globals.GUIController.UnknownIconOffsetCenter;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.color = Globals.GUIController.GreenColor;
                    // The placeholder is drawn with the full texture at 120 by 120 and labelled
                    // Unknown, whatever the material's real name is.
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 120f);
                    iname = "Unknown";
                    iconuv.x = 0.0f;
                    iconuv.y = 0.0f;
                    iconuv.width = 1.0f;
                    iconuv.height = 1.0f;
                }
                else if(matType == (int) Consts.ITEM_DATA_TYPES.KNOWN_ANIMALS)
                {
                    // AnimalIcons is indexed directly by material ID, so it needs an entry for
                    // every animal ID used as a material.
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.texture = Globals.ShipInventory.AnimalIcons[matId];
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.color = Color.white;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(256f, 128f);
                    iconuv.x = 0.0f;
                    iconuv.y = 0.0f;
                    iconuv.width = 1.0f;
                    iconuv.height = 1.0f;
                }
                else
                {
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.texture = Globals.GUIController.IconAtlas;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.color = Color.white;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 120f);
                    // itemRarity holds the material's IconSprite cell number here, and the column
                    // and row come from the same arithmetic as the info icon.
                    itemRarity = Globals.DataStoreInventory.GetItem(matType, matId).IconSprite;
                    iconuv.x = (Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) * ((float)itemRarity / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX] % 1 * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
                    iconuv.y = (Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) * (int)((float)itemRarity / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
                    iconuv.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
                    iconuv.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.ATLAS_UPGRADE_INV_INDEX];
                }
                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.uvRect = iconuv;
                this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemName.text = iname;

                // Compare over all type 
                var matItemMatCheck = false;
                // The tick test compares the full stock, not the capped value shown, against the
                // requirement, and energy again uses CurrEnergy. For example, 3 in stock against 5
                // needed leaves the check false.
                if (matType == (int) Consts.ITEM_DATA_TYPES.RESOURCE_AND_TRAVEL_DEVICE && matId == (int)Consts.RESOURCE_AND_TRAVEL_DEVICE.ENERGY)
                {
                    // hard coded again for energy 
                    if (Globals.DataStoreGeneral.CurrEnergy >= Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemQty)
                    {
                        matItemMatCheck = true;
                    }
                }
                else
                {
                    if (Globals.DataStoreInventory.GetItem(matType, matId).ItemInvCount >= Globals.DataStoreInventory.GetItem(itemType, itemID).ItemMaterials[mat_index].itemQty)
                    {
                        matItemMatCheck = true;
                    }
                }
                // Ticks show only for an unbuilt item that has enough of this material; otherwise
                // the got-count text is shown and canBuild is cleared. That branch is also taken
                // for every row of an item that is already built.
                if (matItemMatCheck && !alreadyBuilt)
                {
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().GotAllCircle.SetActive(true);
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().GottAllTick.SetActive(true);
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyGot.gameObject.SetActive(false);
                }
                else
                {
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().GotAllCircle.SetActive(false);
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().GottAllTick.SetActive(false);
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyGot.gameObject.SetActive(true);
                    canBuild = false;
                }
                // Active state of item if already built
                if (alreadyBuilt)
                {
                    // Rows of a built item get the greyscale material and the disabled colour.
                    // Rows of an unbuilt item clear the material to null and restore the normal
                    // colours, which reused rows need.
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.material = Globals.GUIController.MatGreyScale;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemName.color = Globals.GUIController.ButtonDisableColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyGot.color = Globals.GUIController.ButtonDisableColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtySpacer.color = Globals.GUIController.ButtonDisableColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyTotalNeeded.color = Globals.GUIController.ButtonDisableColor;
                }
                else
                {
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemIcon.material = null;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemName.color = Globals.GUIController.GreenColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyGot.color = Globals.GUIController.OrangeLightColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtySpacer.color = Globals.GUIController.OrangeDarkColor;
                    this.MaterialsNeededContainer.transform.GetChild(mat_index).GetComponent<UpgradeMaterialItem>().ItemQtyTotalNeeded.color = Globals.GUIController.OrangeDarkColor;
                }
            }
            else
            {
                this.MaterialsNeededContainer.transform.GetChild(mat_index).gameObject.SetActive(false);
            }
        }
        // set up the info button active or not
        if (canBuild && !alreadyBuilt)
        {
            this.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().EnableButton();
        }
        else
        {
            this.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().DisableButton();
        }
        // The target is stored even when the button is disabled, so BuildItem always refers to the
        // item last shown.
        this.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().BuildItemType = itemType;
        this.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().BuildItemID = itemID;
    }

    /// <summary>
    /// Marks the focused group's current item as enabled, the same state SetItemStatus gives items
    /// with a nonzero count; the focus decides which selector is changed.
    /// </summary>
    public void EnableCurrItem()
    {
        switch (CurrentTabGroup)
        {
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON:
                WeaponsSelect.ItemEnable(WeaponsSelect.CurrItem);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_RADAR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].ItemEnable(GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.RADAR].CurrItem);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENGINE:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].ItemEnable(GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENGINE].CurrItem);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ARMOUR:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].ItemEnable(GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ARMOUR].CurrItem);
                break;
            case (int) Consts.CUST_TAB_GROUP.CHOOSE_ENERGY:
                GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].ItemEnable(GridBoxes[(int)Consts.CUST_GRID_BOX_TYPE.ENERGY_STORAGE].CurrItem);
                break;
        }
        
    }

    public void UpdatePanelAlphas()
    {
        // Change transparency for panels depending on planet selection
        for (int g2 = 0; g2 < this.AlphaPanels.Length; g2++)
        {
            // Keeps each panel's RGB and replaces only the alpha with the table entry for
            // ShipTeleporter.SelectedPlanetID, so that ID must be a valid index into ALPHA_VAL.
            this.AlphaPanels[g2].color = new Color(this.AlphaPanels[g2].color.r, this.AlphaPanels[g2].color.g, this.AlphaPanels[g2].color.b, Consts.UI_INFO.BACKGROUND_IMG_ALPHA_PANELS.ALPHA_VAL[Globals.ShipTeleporter.SelectedPlanetID]);
        }
    }

    /// <summary>
    /// Opens the customize panel on the wheel, switches to the tab that holds type t, and selects
    /// item i there. Weapons go through WeaponsSelect.SetItem, and upgrades select child i of the
    /// grid box container. t must be the weapon type or one of the four types mapped by
    /// ItemTypeToGridBox, and i must be a valid child index.
    /// </summary>
    public void SelectUpgradeFromType(int t, int i)
    {
        Globals.ShipComputer.TheWheelController.SelectPanel((int)Consts.PLAYER_PANELS.CUSTOMIZE, true);
        if (t == (int) Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART)
        {
            this.ChangeTabGroup((int) Consts.CUST_TAB_GROUP.CHOOSE_WEAPON);
            this.WeaponsSelect.SetItem(i);
        }
        else
        {
            // The tab comes from the grid box's own GridBoxTabGroup, so each grid box must be set
            // up with the group that focuses it.
            this.ChangeTabGroup(Globals.ShipCustomize.GridBoxes[(int)Globals.ShipCustomize.ItemTypeToGridBox(t)].GridBoxTabGroup);
            this.GridBoxes[(int)Globals.ShipCustomize.ItemTypeToGridBox(t)].GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().SelectItem();
        }
    }

    /// <summary>
    /// Shows the equipped primary and secondary guns from the saved customize data, indexing
    /// CustDevices by gun item index. A slot holding the no-gun entry is tinted with the HUD
    /// outline colour instead of white.
    /// </summary>
    public void SetWeaponsImage()
    {
        this.PrimaryWeapon.sprite = this.CustDevices[Globals.DataStoreGeneral.Customize.CurrPrimaryGun];
        this.SecondaryWeapon.sprite = this.CustDevices[Globals.DataStoreGeneral.Customize.CurrSecondaryGun];
        if (Globals.DataStoreGeneral.Customize.CurrPrimaryGun == (int)Consts.WEAPONS.SAY_NO_GUN_INDEX)
        {
            this.PrimaryWeapon.color = Globals.GUIController.GreenHudOutlineColor;
        }
        else
        {
            this.PrimaryWeapon.color = Color.white;
        }
        if (Globals.DataStoreGeneral.Customize.CurrSecondaryGun == (int)Consts.WEAPONS.SAY_NO_GUN_INDEX)
        {
            this.SecondaryWeapon.color = Globals.GUIController.GreenHudOutlineColor;
        }
        else
        {
            this.SecondaryWeapon.color = Color.white;
        }
    }

    /// <summary>
    /// Unlocks BILGE when every checked weapon is built, and WEEBLE_TANK when that holds and all
    /// four upgrade types are also fully built. The unlock call is repeated on every call for as
    /// long as its condition holds.
    /// </summary>
    public void AchievementsChkBuiltItems()
    {
        var weapons = BuiltAllType((int) Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART);
        var upgrades = (BuiltAllType((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE) && BuiltAllType((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE) && BuiltAllType((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE) && BuiltAllType((int)Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR)) && weapons;

        if (weapons)
        {
            Globals.Achievements.AchievementUnlock((int) Consts.ACHIEVEMENTS_LIST.BILGE);
        }
        if (upgrades)
        {
            Globals.Achievements.AchievementUnlock((int) Consts.ACHIEVEMENTS_LIST.WEEBLE_TANK);
        }
    }

    /// <summary>
    /// Starts at index 2, so indices 0 and 1 of every type are never checked. It stops at the first
    /// checked item with a count of 0 and returns false; otherwise it returns true, which includes
    /// types with two or fewer items.
    /// </summary>
    private bool BuiltAllType(int t)
    {
        var ret = true;
        var ge = Globals.DataStoreInventory.GetItemsCount(t);
        for (var g2 = 2; g2 < ge; g2++)
        {
            if (Globals.DataStoreInventory.GetItem(t, g2).ItemInvCount == 0)
            {
                ret = false;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Developer shortcut for one item that unlocks it and sets its count to 1 without redrawing
    /// any selector or the info panel.
    /// </summary>
    public void DEVCONSOLE_BuildItem(int t, int i)
    {
        Globals.DataStoreInventory.GetItem(t, i).ItemLocked = false;
        Globals.DataStoreInventory.GetItem(t, i).ItemInvCount = 1;
    }

    /// <summary>
    /// Pair returned by GetCurrentItem and read by RefreshMaterialList, naming an item by its
    /// inventory type and its index within that type.
    /// </summary>
    public class ItemData
    {
        public int ItemType;
        public int ItemID;
    }
}
