/*
 * Drives the ship's inventory screen. At wake-up it builds item cells from the data store. It
 * tracks which of three focus groups (tab strip, item grid, relics) takes input and routes
 * keyboard and controller presses between them. Item type and ID pairs are turned into cell
 * lookups through the tab, mineral-slot and relic-order maps and through each item's
 * ItemInternalID, which is recorded when a cell is created; the refresh, pulse-clearing and
 * position lookups rely on that mapping. UpdateInfoBox fills the side panel for one item, using
 * GetItemInfoStrings for its text and atlas UV math for icons.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShipInventory : MonoBehaviour
{
    /// <summary>
    /// Indexed by animal item ID in UpdateInfoBox, so its order must follow the animal IDs.
    /// </summary>
    public Texture[] AnimalIcons;

    /// <summary>
    /// These three arrays run in parallel: index n of each refers to the same tab. CreateObjects
    /// puts lubtrients and non-consumable minerals in tab 0, fertilisers in tab 1, tech samples
    /// (type 9) in tab 2, civils in tab 3, and animals with their fossils in tab 4.
    /// </summary>
    public ShipInvTabScrollView[] TabScrollViews = new ShipInvTabScrollView[5];
    /// <summary>
    /// Parent objects whose child order defines cell indexes; ItemInternalID and the animal and
    /// fossil IDs are used as child indexes here.
    /// </summary>
    public GameObject[] TabScrollViewsContent = new GameObject[5];
    public ShipInvTab[] TabButtons = new ShipInvTab[5];

    public TextMeshProUGUI EnergyTotal;
    public GameObject EnergyContainer;

    public RectTransform TheTabContainer;
    public ShipInvTabSelected TabSelected;

    /// <summary>
    /// Chooses which group handles input and highlighting; ChangeTabGroup keeps it within 0 to 2.
    /// </summary>
    public int CurrentTabGroup = 1;
    // 0-Tabs
    // 1-Inventory
    // 2-Relics

    public int RelicSelectedItem = -1;
    public int RelicSelectedItemMO = -1;

    public RawImage InfoIcon;
    public TextMeshProUGUI InfoBoxTitle;
    public TextMeshProUGUI InfoBoxLine1;
    public PanelBackgroundAI TheBackground;
    public PanelBackgroundAI TheBackgroundRelic;

    public GameObject ShipInvItem;
    public GameObject ShipInvItemFiller;

    private int FossilAnimalIndex = 0;

    /// <summary>
    /// Index of the active tab into TabButtons, TabScrollViews and TabScrollViewsContent; keyboard
    /// and D-pad code reads it to find the neighbouring tab.
    /// </summary>
    public int CurrentTab = 0;

    public TextMeshProUGUI InfoQty;

    /// <summary>
    /// Filled by UpdateInfoBox with the buildings that use the shown item; BuildingNothing is shown
    /// only when both lists stay empty.
    /// </summary>
    public GameObject BuildingWeaponsContainer;
    public GameObject BuildingUpgradesContainer;
    public GameObject BuildingNothing;

    public TextMeshProUGUI RansomStatus;

    /// <summary>
    /// Holds the relic cells in a fixed order; GetObjIdxFromItemID converts a relic ID into a child
    /// index here.
    /// </summary>
    public GameObject RelicItems;
    public GameObject RelicSelectedItemOverlay;
    public RawImage RelicsInfoIcon;
    public TextMeshProUGUI RelicsInfoName;
    public TextMeshProUGUI RelicsInfoText;

    public GameObject RelicsEntityIcon;

    public GameObject SideBarBuildingInfo;
    public GameObject SideBarRelicInfo;

    private void Awake()
    {
        // Set before CreateObjects because its relic loop reaches this component through
        // Globals.ShipInventory.
        Globals.ShipInventory = this;

        CreateObjects();

        // Runs once the item cells exist.
        Globals.DataStorePirateList.UpdateRansomStatus();
    }

    // Update is called once per frame
    void Update()
    {
        // Ignores all input while a modal is open or the ship computer screen is disabled.
        if (Globals.GUIController.IsModalOpen() || Globals.ShipComputer.ScreenDisable.activeInHierarchy) return;

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // Passing -1 asks ChangeTabGroup to cycle to the next group, or to the previous one
            // when shift is held.
            ChangeTabGroup(-1);
        }

        // Keyboard
        if (CurrentTabGroup == 0)
        {
            // Keyboard tab movement works only while the tab strip has focus, and it stops at
            // either end rather than wrapping.
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (CurrentTab < TabButtons.Length - 1) TabButtons[CurrentTab + 1].SelectTab();
            }
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (CurrentTab > 0) TabButtons[CurrentTab - 1].SelectTab();
            }

            if (Input.GetKeyDown(KeyCode.Home)) TabButtons[0].SelectTab();
            if (Input.GetKeyDown(KeyCode.End)) TabButtons[TabButtons.Length - 1].SelectTab();
        }


        // The grid and relic groups both pass keys to the current tab's scroll view.
        if (CurrentTabGroup == 1 || CurrentTabGroup == 2) TabScrollViews[CurrentTab].KeyBoardCheck();

        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            // D-Pad Right
            if (Globals.GUIController.InputNavUI_GetControllerDown(10))
            {
                // Controller navigation treats the tabs and the relic panel as one ring: right
                // from the last tab enters the relics group, and right from relics returns to the
                // inventory group on tab 0.
                if (CurrentTabGroup == 2)
                {
                    ChangeTabGroup(1);
                    TabButtons[0].SelectTab();
                }
                else
                {
                    if (CurrentTab == (TabButtons.Length - 1))
                    {
                        ChangeTabGroup(2);
                    }
                    else
                    {
                        TabButtons[CurrentTab + 1].SelectTab();
                    }
                }
            }

            // D-Pad Left
            if (Globals.GUIController.InputNavUI_GetControllerDown(8))
            {
                // Left mirrors the right press: from relics it returns to the last tab, and from
                // tab 0 it enters relics. The early returns stop the final SelectTab from reading
                // index CurrentTab - 1, which would be -1 on tab 0.
                if (CurrentTabGroup == 2)
                {
                    ChangeTabGroup(1);
                    TabButtons[(TabButtons.Length - 1)].SelectTab();
                    return;
                }

                if (CurrentTab == 0)
                {
                    ChangeTabGroup(2);
                    return;
                }
                // Any other left press moves focus to the inventory group before stepping back one
                // tab, so a press made in the tab strip also leaves the strip.
                ChangeTabGroup(1);

                TabButtons[CurrentTab - 1].SelectTab();
            }
        }
    }

    /// <summary>
    /// Moves focus between groups. It unhighlights the current group, picks the new one, highlights
    /// it and refreshes the selected entry. A request for the group already active is ignored, but
    /// -1 always cycles. Example: on group 2, Tab gives 2 + 1 = 3, which wraps to 0; Shift+Tab from
    /// group 0 gives -1, which wraps to 2.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        // Already on Group?
        if ((newGroup != -1) && (newGroup == CurrentTabGroup)) return;

        // Turn off current
        switch (CurrentTabGroup)
        {
            case 0: // Tabs
                TabSelected.Highlight(false);
                break;
            case 1: // Inventory
                for (int i = 0; i < TabScrollViews.Length; i++)
                {
                    TabScrollViews[i].HighLightGroup(false);
                }
                break;
            case 2: // Relics
                // For the relic group, RelicSelectedItem must hold a valid child index of
                // RelicItems, since it is passed straight to GetChild.
                RelicItems.transform.GetChild(RelicSelectedItem).GetComponent<ShipRelicItem>().HighLightGroup(false);
                break;
        }

        if (newGroup == -1)
        {
            // shift
            int Dir = 1;
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) Dir = -1;
            // The loop body runs exactly once: the condition is checked while Found is false, then
            // the step sets it to true and the loop ends.
            for (bool Found = false; Found == false; Found = true)
            {
                CurrentTabGroup += Dir;

                if (CurrentTabGroup > 2) CurrentTabGroup = 0;
                if (CurrentTabGroup < 0) CurrentTabGroup = 2;
            }
        }
        else
        {
            CurrentTabGroup = newGroup;
        }

        // Turn on the new
        switch (CurrentTabGroup)
        {
            case 0: // Tabs
                TabSelected.Highlight(true);
                break;
            case 1: // Inventory
                for (int i = 0; i < TabScrollViews.Length; i++)
                {
                    TabScrollViews[i].HighLightGroup(true);
                }
                break;
            case 2: // Relics
                RelicItems.transform.GetChild(RelicSelectedItem).GetComponent<ShipRelicItem>().HighLightGroup(true);
                break;
        }

        // Runs only after CurrentTabGroup holds the new value, so the refresh targets the relic or
        // grid entry of the new group.
        RefreshCurrItem();
    }

    /// <summary>
    /// Redraws the selected entry of the active group. In the relic group it refreshes the child at
    /// RelicSelectedItem. Otherwise it reads the selected cell from the current tab's scroll view.
    /// On the animal tab it refreshes the selected sub-item inside that cell, because one animal
    /// cell holds both the animal and its fossils.
    /// </summary>
    public void RefreshCurrItem()
    {
        if (CurrentTabGroup == 2)
        {
            RelicItems.transform.GetChild(RelicSelectedItem).GetComponent<ShipRelicItem>().Refresh();
            return;
        }

        // Type 20 is the animal tab's main type; its cells hold sub-items, which are selected
        // separately through SelectedSubInteralID.
        if (TabScrollViews[CurrentTab].TabMainItemType == 20)
        {
            // Animals
            TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[TabScrollViews[CurrentTab].SelectedSubInteralID].Refresh();
        }
        else
        {
            TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().Refresh();
        }
    }

    /// <summary>
    /// Returns where an item's cell sits. Grid cells give their anchoredPosition within their
    /// content parent. Relics give their world position shifted right by a quarter of the cell's
    /// width, scaled by the RelicItems x scale, so the two kinds of result are in different spaces.
    /// </summary>
    public Vector2 GetItemObjectPos(int itemType, int item)
    {
        Vector2 OutPos;

        switch (itemType)
        {
            case 20: // Animal
                // The animal ID is taken directly as the child index in the animal tab.
                OutPos = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(item).GetComponent<RectTransform>().anchoredPosition;
                break;
            case 3: // Fossil
                int animal = Globals.DataStoreInventory.GetItem(itemType,item).FossilAnimal;
                int animalFossil = Globals.DataStoreInventory.GetItem(itemType,item).AnimalFossilID;
                // A fossil has no cell of its own, so the position of its animal's cell is
                // returned.
                OutPos = TabScrollViewsContent[GetTabFromItemType(20)].transform.GetChild(animal).GetComponent<RectTransform>().anchoredPosition;
                break;
            case 17: // Mineral
                // Mineral 5 has no grid cell, because CreateObjects skips it, and points at the
                // energy total instead.
                if (item == 5)
                {
                    OutPos = EnergyTotal.GetComponent<RectTransform>().anchoredPosition;
                }
                else
                {
                    // Mineral cells follow all lubtrient cells in tab 0, so the child index is the
                    // lubtrient count plus the mineral's slot. Example: 12 lubtrients and mineral
                    // 4 give 12 + 1 = child 13.
                    OutPos = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(Globals.DataStoreInventory.GetItemsCount(2)+GetPhysMineralSeq(item)).GetComponent<RectTransform>().anchoredPosition;
                }
                break;
            case 30: //Relic
                OutPos = RelicItems.transform.GetChild( GetObjIdxFromItemID(item)).GetComponent<RectTransform>().position;
                // Example: a cell 80 wide under a 0.5 x scale moves 80 * 0.5 / 4 = 10 units right.
                OutPos.x += (RelicItems.transform.GetChild(GetObjIdxFromItemID(item)).GetComponent<RectTransform>().sizeDelta.x * RelicItems.transform.localScale.x) / 4;
                break;

            default: // Alien
                // Other types rely on ItemInternalID, which AddNewItemGO sets to the cell's child
                // index.
                int invid = Globals.DataStoreInventory.GetItem(itemType, item).ItemInternalID;
                OutPos = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(invid).GetComponent<RectTransform>().anchoredPosition;
                break;
        }

        return OutPos;
    }

    /// <summary>
    /// Maps a distribution value to a planet index: 1, 2, 4 and 8 give 0 to 3. Any other value
    /// gives -1, including 3, where two bits are set. Example: 4 gives 2.
    /// </summary>
    public int DistrubutionToPlanetID(byte dist)
    {
        int OutID = -1;

        switch (dist)
        {
            case 1:
                OutID = 0;
                break;
            case 2:
                OutID = 1;
                break;
            case 3:
                break;
            case 4:
                OutID = 2;
                break;
            case 8:
                OutID = 3;
                break;
        }

        return OutID;
    }

    /// <summary>
    /// Redraws the cell showing one item after its count changes. A fossil refreshes its sub-item
    /// in the parent animal's cell. Mineral 5 updates the ship computer's energy display instead of
    /// a cell. An animal refreshes the last sub-item of its cell, which this code treats as the
    /// animal's own entry.
    /// </summary>
    public void RefreshItem(int itemType, int item)
    {
        switch (itemType)
        {
            case 3: // Fossil
                int animal = Globals.DataStoreInventory.GetItem(itemType, item).FossilAnimal;
                int animalFossil = Globals.DataStoreInventory.GetItem(itemType, item).AnimalFossilID;

                TabScrollViewsContent[GetTabFromItemType(20)].transform.GetChild(animal).GetComponent<ShipInvItem>().ShipInvSubItem[animalFossil].Refresh();
                break;
            case 17: // Mineral
                if (item == 5)
                {
                    Globals.ShipComputer.UpdateEnergy();
                }
                else
                {
                    // Uses the same lubtrient-count-plus-slot index as GetItemObjectPos.
                    TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(Globals.DataStoreInventory.GetItemsCount(2) + GetPhysMineralSeq(item)).GetComponent<ShipInvItem>().Refresh();
                }
                break;
            default:
                if (itemType == 20) // Animals
                {
                    int subanimal = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem.Length - 1;
                    TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem[subanimal].Refresh();
                }
                else
                {
                    int invid = Globals.DataStoreInventory.GetItem(itemType, item).ItemInternalID;

                    TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(invid).GetComponent<ShipInvItem>().Refresh();
                }
                break;
        }
    }

    /// <summary>
    /// Stops the quantity pulse on whichever display shows the item, then zeroes its NewItems
    /// counter. immediately is passed straight to each TextPulse.StopEffect. The counter reset runs
    /// for every type, including mission text and relics, which have no pulse to stop here.
    /// </summary>
    public void ClearQtyEffect(int itemType, int item, bool immediately = true)
    {
        switch (itemType)
        {
            case 20: // Animals
                int subanimal = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem.Length - 1;
                TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem[subanimal].Amt.GetComponent<TextPulse>().StopEffect(immediately);
                break;
            case 3: // Fossil
                int animal = Globals.DataStoreInventory.GetItem(itemType, item).FossilAnimal;
                int animalFossil = Globals.DataStoreInventory.GetItem(itemType, item).AnimalFossilID;

                TabScrollViewsContent[GetTabFromItemType(20)].transform.GetChild(animal).GetComponent<ShipInvItem>().ShipInvSubItem[animalFossil].Amt.GetComponent<TextPulse>().StopEffect(immediately);
                break;
            case 17: // Mineral
                if (item == 5)
                {
                    // Energy is shown on both the inventory and customize screens, so both pulses
                    // are stopped.
                    Globals.ShipInventory.EnergyTotal.GetComponent<TextPulse>().StopEffect(immediately);
                    Globals.ShipCustomize.EnergyTotal.GetComponent<TextPulse>().StopEffect(immediately);
                }
                else
                {
                    TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(Globals.DataStoreInventory.GetItemsCount(2) + GetPhysMineralSeq(item)).GetComponent<ShipInvItem>().ItemAmt.GetComponent<TextPulse>().StopEffect(immediately);
                }
                break;
            case 29: // Mission Text
                // Mission text items pulse on the first wheel button, not on an inventory cell.
                Globals.ShipComputer.TheWheelController.transform.GetChild(0).GetComponent<WheelButton>().ClearEffect();
                break;
            case 30: // Relic
                break;
            default:
                int invid = Globals.DataStoreInventory.GetItem(itemType, item).ItemInternalID;
                TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(invid).GetComponent<ShipInvItem>().ItemAmt.GetComponent<TextPulse>().StopEffect(immediately);
                break;
        }

        // Runs after the switch for every type, so the data store needs an entry for type 29 and
        // type 30 items too.
        Globals.DataStoreInventory.GetItem(itemType, item).NewItems = 0;
    }

    /// <summary>
    /// Gives a mineral's slot among the mineral cells in tab 0: mineral 0 is slot 0, mineral 4 is
    /// slot 1, and any other ID gives -1. Callers add the lubtrient count, so this order must match
    /// the order in which CreateObjects appends the non-consumable minerals.
    /// </summary>
    int GetPhysMineralSeq(int i)
    {
        int OutSeq = -1;
        switch (i)
        {
            case 0:
                OutSeq = 0;
                break;
            case 4:
                OutSeq = 1;
                break;
        }
        return OutSeq;
    }


    /// <summary>
    /// Returns the GameObject of an item's cell. Minerals use the lubtrient count plus their slot,
    /// type 30 uses the fixed relic order, and every other type uses ItemInternalID. Unlike
    /// GetItemObjectPos, it has no animal, fossil or energy branch, so those types also go through
    /// ItemInternalID.
    /// </summary>
    public GameObject GetItemObject(int itemType, int item)
    {
        GameObject itemGO = null;
        switch (itemType)
        {
            case 17: // Mineral
                itemGO = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(Globals.DataStoreInventory.GetItemsCount(2) + GetPhysMineralSeq(item)).gameObject;
                break;
            case 30: // Relic
                itemGO = RelicItems.transform.GetChild(GetObjIdxFromItemID(item)).gameObject;
                break;
            default:
                int invid = Globals.DataStoreInventory.GetItem(itemType, item).ItemInternalID;
                itemGO = TabScrollViewsContent[GetTabFromItemType(itemType)].transform.GetChild(invid).gameObject;
                break;
        }
        return itemGO;
    }
    /// <summary>
    /// Converts a relic ID into its child index under RelicItems: relic 0 is child 3, relic 1 child
    /// 1, relic 2 child 0 and relic 3 child 2. Any other ID gives -1.
    /// </summary>
    int GetObjIdxFromItemID(int itemID)
    {
        int idx = -1;
        switch (itemID)
        {
            case 0:
                idx = 3;
                break;
            case 1:
                idx = 1;
                break;
            case 2:
                idx = 0;
                break;
            case 3:
                idx = 2;
                break;
        }
        return idx;
    }
    /// <summary>
    /// Finds the tab that shows an item type. Minerals map straight to tab 0 without checking
    /// TabMainItemType. Other types return the first tab whose TabMainItemType matches, or -1 when
    /// none does.
    /// </summary>
    int GetTabFromItemType(int itemType)
    {
        int Tab = -1;

        if (itemType == 17) {
            Tab = 0;
        }
        else { 
            for (int i = 0; i < TabScrollViews.Length; i++)
            {
                if (TabScrollViews[i].TabMainItemType == itemType)
                {
                    Tab = i; break;
                }
            }
        }

        return Tab;
    }


    /// <summary>
    /// Pairs an item type with an item ID, as returned by GetSelectedItem.
    /// </summary>
    public class ItemData
    {
        public int ItemType;
        public int ItemID;
    }

    /// <summary>
    /// Reads the selected cell of the current tab and returns its type and ID. In an animal cell,
    /// the selected sub-item decides the result: an animal sub-item yields type 20 and the cell's
    /// animal ID, and a fossil sub-item yields type 3 and the fossil index that CreateObjects
    /// stored in it. Other cells report their own type and ID.
    /// </summary>
    public ItemData GetSelectedItem()
    {
        ItemData OutItemData = new ItemData();
        

        if (TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ItemType == 20) // Animals
        {
            if (TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[TabScrollViews[CurrentTab].SelectedSubInteralID].isAnimal == true)
            {
                OutItemData.ItemType = 20;
                OutItemData.ItemID = TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ItemID;
            }
            else
            {
                OutItemData.ItemType = 3;
                OutItemData.ItemID = TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[TabScrollViews[CurrentTab].SelectedSubInteralID].ItemID;
            }
        }
        else
        {
            OutItemData.ItemType = TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ItemType;
            OutItemData.ItemID = TabScrollViewsContent[CurrentTab].transform.GetChild(TabScrollViews[CurrentTab].SelectedInternalID).GetComponent<ShipInvItem>().ItemID;
        }

        return OutItemData;
    }

    /// <summary>
    /// Fades out, over one second, any relic sound that is playing. Relic i uses sound ID 155 + i,
    /// so those IDs must stay consecutive in relic order.
    /// </summary>
    public void StopRelicSound()
    {
        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(30); i++)
        {
            if (Globals.SoundController.IsPlaying(155 + i)) Globals.SoundController.FadeOut(155 + i, 1.0f, null, false);
        }
    }

    /// <summary>
    /// Builds the grid from the data store. Every item of every type is visited once. Types 2, 8
    /// and 9 and the non-consumable minerals get new cells in tabs 0 to 2, while animals and
    /// fossils write into existing cells in tab 4. Civils are then added per planet in tab 3, tabs
    /// 0 to 3 are padded with fillers to 28 cells, and the relic cells get their IDs and icons.
    /// Order matters, because each cell's child index becomes its item's ItemInternalID.
    /// </summary>
    public void CreateObjects()
    {
        // Tabs
        for (int i = 0; i < Globals.DataStoreInventory.GetTypesCount(); i++)
        {
            for (int j = 0; j < Globals.DataStoreInventory.GetItemsCount(i); j++)
            {
                int TabGroup = -1;
                switch (i)
                {
                    case 2: // Lubtrient
                        TabGroup = 0;
                        break;
                    case 8: // Fertiliser
                        TabGroup = 1;
                        break;
                    case 9:
                        TabGroup = 2;
                        break;
                    case 3: // Fossil
                        TabGroup = 4;
                        break;
                    case 20: // Animals
                        TabGroup = 4;
                        break;

                    case 17: // Mineral
                        // Consumable minerals keep TabGroup at -1 and get no cell.
                        if (!Globals.DataStoreInventory.GetItem(i, j).Consumable) TabGroup = 0;
                        // Mineral 5 is skipped even when it is non-consumable; the energy total
                        // shows it.
                        if (j == 5) continue;
                        break;
                }

                if (TabGroup != -1)
                {
                    if (i == 20) // Animals
                    {
                        // An animal's cell is the child whose index is its FossilAnimal, and the
                        // animal's own count goes in the sub-item at its AnimalFossilID.
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ItemType = 20;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ItemID = Globals.DataStoreInventory.GetItem(i, j).FossilAnimal;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().InternalID = Globals.DataStoreInventory.GetItem(i, j).FossilAnimal;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ItemName.text = Globals.DataStoreInventory.GetItem(i, j).ItemName;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].Amt.text = Globals.DataStoreInventory.GetItem(i, j).ItemInvCount.ToString();
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].InternalID = Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].ItemID = Globals.DataStoreInventory.GetItem(i, j).FossilAnimal;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].isAnimal = true;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].SetAmtColor(false);
                        Globals.DataStoreInventory.SetItemBackGradient(i, j, TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().RansomMarker, TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().GradientImage,false);

                    }
                    else if (i == 3) // Fossils
                    {
                        // A fossil writes only its sub-item inside the same animal cell. ItemID
                        // here is the fossil's own index j, which GetSelectedItem returns for
                        // fossils.
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].Amt.text = Globals.DataStoreInventory.GetItem(i, j).ItemInvCount.ToString();
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].InternalID = Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].ItemID = j;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].isAnimal = false;
                        TabScrollViewsContent[TabGroup].transform.GetChild(Globals.DataStoreInventory.GetItem(i, j).FossilAnimal).GetComponent<ShipInvItem>().ShipInvSubItem[Globals.DataStoreInventory.GetItem(i, j).AnimalFossilID].SetAmtColor(false);
                    }
                    else
                    {
                        AddNewItemGO(i, j, TabGroup);
                    }
                }
            }
        }

        // Each planet gets seven civil items with IDs planet * 7 + 0 to 6, added in the planet
        // container's child order. Example: planet 2 adds IDs 14 to 20.
        for (int i = 0; i < Globals.ShipTeleporter.PlanetContainer.transform.childCount; i++)
        {
            int p = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>().PlanetID;

            for (int m = 0; m < 7; m++)
            {
                AddNewItemGO(4, (p * 7) + m, 3);
            }
        }

        // Blanks
        for (int i = 0; i < (TabScrollViewsContent.Length-1); i++)
        {
            // Each tab except the last (animals) is padded to 28 children. A tab already at or
            // above 28 gets none, since tot is then zero or negative. Example: a tab with 19 cells
            // gets 9 fillers.
            int tot = 28 - TabScrollViewsContent[i].transform.childCount;
            for (int j = 0; j < tot; j++)
            {
                GameObject NewItemGO = Instantiate(ShipInvItemFiller, TabScrollViewsContent[i].transform);
            }
        }


        // ------------------Relics----------------

        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(30); i++)
        {
            // Relic cells already exist under RelicItems, so they are found through the relic
            // order map rather than created.
            GameObject NewItemGO = Globals.ShipInventory.GetItemObject(30, i);
            NewItemGO.GetComponent<ShipRelicItem>().ItemID = i;

            Globals.DataStoreInventory.SetItemIconDetails(3, 30, i, NewItemGO.GetComponent<ShipRelicItem>().ItemIcon, null, null, null);
        }
    }

    /// <summary>
    /// Appends one cell to a tab and links it both ways: the cell gets its type, ID and child
    /// index, and the data store item gets that index as ItemInternalID. Because the cell is
    /// appended last, childCount - 1 is its index, and later lookups pass that index to GetChild.
    /// </summary>
    void AddNewItemGO(int t, int i, int tab)
    {
        GameObject NewItemGO = Instantiate(ShipInvItem, TabScrollViewsContent[tab].transform);
        TabScrollViews[tab].ActiveItems++;
        NewItemGO.GetComponent<ShipInvItem>().ShipInvTabScrollView = TabScrollViews[tab];
        NewItemGO.GetComponent<ShipInvItem>().ItemType = t;
        NewItemGO.GetComponent<ShipInvItem>().ItemID = i;
        NewItemGO.GetComponent<ShipInvItem>().InternalID = TabScrollViewsContent[tab].transform.childCount - 1;

        NewItemGO.GetComponent<ShipInvItem>().SetQty();
        Globals.DataStoreInventory.GetItem(t, i).ItemInternalID = NewItemGO.GetComponent<ShipInvItem>().InternalID;
        Globals.DataStoreInventory.SetItemIconDetails(1, t, i, NewItemGO.GetComponent<ShipInvItem>().ItemIcon, NewItemGO.GetComponent<ShipInvItem>().ItemName,NewItemGO.GetComponent<ShipInvItem>().RansomMarker,NewItemGO.GetComponent<ShipInvItem>().GradientImage); 
    }

    /// <summary>
    /// Holds the title and the three text lines for the info box.
    /// </summary>
    public class ItemInfoStrings
    {
        public string Title;
        public string Line1;
        public string Line2;
        public string Line3;
    }
    /// <summary>
    /// Builds the info box text for one item: a title, a type line, a location line and a weight
    /// line. The location lists each planet whose bit is set in the item's distribution. Values not
    /// yet known are replaced with ??? through UnknownText, and an unknown item's title becomes
    /// Unknown.
    /// </summary>
    public ItemInfoStrings GetItemInfoStrings(int itemType, int itemID)
    {
        string ItemNameString = "";

        // Level
        string LevelString = "";
        string LocationString = "";
        string WeightString = "";
        string LocationStringWrap = "";

        // planets
        for (int i = 0; i < Consts.INVENT.ITEM_PLANET_TEXT.DESC.Length; i++)
        {
            // The planet container's child i supplies the bit number to test. Example: with bits 0
            // and 2 set, the text is DESC[0] + ", " + DESC[2].
            int p = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>().PlanetID;

            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(itemType, itemID).ItemDistribution, p))
            {
                LocationStringWrap += Consts.INVENT.ITEM_PLANET_TEXT.DESC[p]+", ";
            }
        }
        // Drops the ", " left after the last name.
        LocationStringWrap = LocationStringWrap.Substring(0, LocationStringWrap.Length - 2);

        switch (itemType)
        {
            case 3:
                // A fossil is titled with its animal's name, and the fossil's own name moves to
                // the type line.
                ItemNameString = Globals.DataStoreInventory.GetItem(20, Globals.DataStoreInventory.GetItem(3, itemID).FossilAnimal).ItemName;
                LevelString = Globals.DataStoreInventory.GetItemTypeText(itemType) + ", " + Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;
                LocationString = string.Format("Location: {0}", LocationStringWrap);
                WeightString = string.Format("Unit Weight: {0}kg", Globals.DataStoreInventory.GetItem(itemType, itemID).Weight);
                break;
            case 20: // Animals
                ItemNameString = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;
                LevelString = Globals.DataStoreInventory.GetItemTypeText(itemType);
                LocationString = string.Format("Location: {0}", LocationStringWrap);
                WeightString = string.Format("Unit Weight: {0}kg", Globals.DataStoreInventory.GetItem(itemType, itemID).Weight);
                break;
            case 4: // Civils
                ItemNameString = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;
                // There are seven civils per planet, so itemID / 7 picks the planet. Example:
                // itemID 15 gives 2.
                LevelString = Globals.DataStoreInventory.GetItemTypeText(itemType)
                            + ", " + Consts.INVENT.PLANET_CIVIL[itemID/7];
                LocationString = string.Format("Location: {0}", LocationStringWrap);
                WeightString = string.Format("Unit Weight: {0}kg", UnknownText(itemType, itemID, Globals.DataStoreInventory.GetItem(itemType, itemID).Weight.ToString()));
                break;
            default: // Alien
                ItemNameString = string.Format("{0} ({1})", Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName, Globals.DataStoreInventory.GetItem(itemType, itemID).ItemShortName);
                LevelString = Globals.DataStoreInventory.GetItemTypeText(itemType)
                            + ", " + UnknownText(itemType, itemID, Consts.INVENT.ITEM_RARITY_TEXT.DESC[Globals.DataStoreInventory.GetItem(itemType, itemID).Rarity]);
                LocationString = string.Format("Location: {0}", LocationStringWrap);
                WeightString = string.Format("Unit Weight: {0}kg", UnknownText(itemType, itemID, Globals.DataStoreInventory.GetItem(itemType, itemID).Weight.ToString()));
                break;
        }

        // For mineral 0, this replaces the type line set in the default branch.
        if ((itemType == 17) && (itemID == 0))
        {
            LevelString = Globals.DataStoreInventory.GetItemTypeText(itemType) + ", " + UnknownText(itemType, itemID, "Eff & Uff drops");
        }


        // Unknown
        if (Globals.DataStoreInventory.IsUnknown(itemType, itemID))
        {
            ItemNameString = "Unknown";
        }



        ItemInfoStrings outData = new ItemInfoStrings();
        outData.Title = ItemNameString;
        outData.Line1 = LevelString;
        outData.Line2 = LocationString;
        outData.Line3 = WeightString;

        return outData;
    }
    /// <summary>
    /// Returns ??? for an item not yet known, otherwise the given text.
    /// </summary>
    string UnknownText(int t, int i, string text)
    {
        string str;
        if (Globals.DataStoreInventory.IsUnknown(t, i))
        {
            str = "???";
        }
        else
        {
            str = text;
        }
        return str;
    }

    /// <summary>
    /// Fills the side panel for one item. A relic shows the relic panel with its name and text. Any
    /// other item shows the building panel with the item's text, its icon, its quantity or
    /// remaining ransom, and the buildings it feeds.
    /// </summary>
    public void UpdateInfoBox(int itemType, int itemID)
    {
        /*************** RELICS **************/
        if (itemType == 30)
        {
            SideBarBuildingInfo.SetActive(false);
            SideBarRelicInfo.SetActive(true);

            // Rect is a struct, so this copy is changed freely and written back to the icon at the
            // end.
            Rect NewUVSize = RelicsInfoIcon.uvRect;
            if (Globals.DataStoreInventory.IsUnknown(itemType, itemID))
            {
                RelicsInfoIcon.texture = Globals.GUIController.UnknownIconOffsetCenter;
                RelicsInfoIcon.color = Globals.GUIController.GreenColor;
                // Unknown icons use the whole texture, not an atlas cell.
                NewUVSize.x = 0.0f;
                NewUVSize.y = 0.0f;
                NewUVSize.width = 1.0f;
                NewUVSize.height = 1.0f;

                RelicsInfoName.text = "Unknown";
                RelicsInfoText.text = "";
                RelicsEntityIcon.SetActive(false);
            }
            else
            {
                RelicsInfoIcon.texture = Globals.GUIController.IconAtlas;
                RelicsInfoIcon.color = Color.white;
                int SpriteNo = Globals.DataStoreInventory.GetItem(itemType, itemID).IconSprite;
                // The UV origin picks the sprite's cell in atlas 3. The column comes from the
                // sprite's position within its row, and the row from the integer part of SpriteNo
                // divided by the atlas width in sprites. Each step includes the cell border, plus
                // a one-pixel inset.
                NewUVSize.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3] % 1.0f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                NewUVSize.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((int)(SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                NewUVSize.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
                NewUVSize.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];

                RelicsInfoName.text = Consts.RELICS.RELIC_NAME[itemID];
                RelicsInfoText.text = Consts.RELICS.RELIC_TEXT[itemID];
                RelicsEntityIcon.SetActive(true);
            }

            RelicsInfoIcon.uvRect = NewUVSize;
        }
        else
        {
            // Moving off a relic fades out any relic sound.
            StopRelicSound();

            SideBarBuildingInfo.SetActive(true);
            SideBarRelicInfo.SetActive(false);

            ItemInfoStrings IIS = GetItemInfoStrings(itemType, itemID);
            // Icon
            Rect NewUVSize = InfoIcon.uvRect;

            if (Globals.DataStoreInventory.IsUnknown(itemType, itemID))
            {
                InfoIcon.texture = Globals.GUIController.UnknownIconOffsetCenter;
                InfoIcon.color = Globals.GUIController.GreenColor;
                InfoIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
                NewUVSize.x = 0.0f;
                NewUVSize.y = 0.0f;
                NewUVSize.width = 1.0f;
                NewUVSize.height = 1.0f;
            }
            else if (itemType == 20)
            {
                InfoIcon.texture = AnimalIcons[itemID];
                InfoIcon.color = Color.white;
                // Animal pictures are separate wide textures, shown at 320 by 160 with
                // full-texture UVs.
                InfoIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 160);
                NewUVSize.x = 0.0f;
                NewUVSize.y = 0.0f;
                NewUVSize.width = 1.0f;
                NewUVSize.height = 1.0f;
            }
            else
            {
                InfoIcon.texture = Globals.GUIController.IconAtlas;
                InfoIcon.color = Color.white;
                InfoIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
                int SpriteNo = Globals.DataStoreInventory.GetItem(itemType, itemID).IconSprite;
                NewUVSize.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3] % 1.0f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                NewUVSize.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((int)(SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                NewUVSize.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
                NewUVSize.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
            }

            InfoIcon.uvRect = NewUVSize;

            InfoBoxTitle.text = IIS.Title;
            InfoBoxLine1.text = IIS.Line1 + "<br>" + IIS.Line2 + "<br>" + IIS.Line3;

            // A negative count means ransom is still owed: -3 shows quantity 0 and ransom 3 in
            // red, while 5 shows quantity 5 and ransom 0.
            int QtyColor = 0;
            string RansomString = "0";
            if (Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount >= 0)
            {
                QtyColor = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount;
            }
            else
            {
                RansomString = string.Format("<color=#ba0000>{0}</color>", Mathf.Abs(Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount));
            }
            InfoQty.text = string.Format("Quantity In Hold: {0}<br>Ransom Remaining: {1}", QtyColor, RansomString);


            // Build Materials
            int WeaponCount = -1;
            // Both counters start at -1, so each increment gives the next child index, and -1
            // after the loop means nothing was shown. Example: two weapons leave WeaponCount at 1,
            // so the children from 2 on are hidden.
            int UpgradeCount = -1;

            int IDType = itemType;
            int IDIndex = itemID;
            // A fossil uses its animal's IncludedInBuilding list.
            if (IDType == 3) //Fossil to Animal
            {
                IDIndex = Globals.DataStoreInventory.GetItem(IDType, IDIndex).FossilAnimal;
                IDType = 20;
            }

            for (int i = 0; i < Globals.DataStoreInventory.GetItem(IDType, IDIndex).IncludedInBuilding.Count; i++)
            {
                int BuildingType = Globals.DataStoreInventory.GetItem(IDType, IDIndex).IncludedInBuilding[i].buildType;
                int BuildingID = Globals.DataStoreInventory.GetItem(IDType, IDIndex).IncludedInBuilding[i].buildID;

                // Only buildings whose own count is zero are listed.
                if (Globals.DataStoreInventory.GetItem(BuildingType, BuildingID).ItemInvCount == 0)
                {
                    // Type 24 entries go to the weapons row with a device sprite; every other type
                    // goes to the upgrades row with an atlas icon.
                    if (BuildingType == 24)
                    {
                        WeaponCount++;
                        BuildingWeaponsContainer.transform.GetChild(WeaponCount).GetComponent<Image>().sprite = Globals.ShipCustomize.CustDevices[BuildingID];
                        BuildingWeaponsContainer.transform.GetChild(WeaponCount).GetComponent<BuildItem>().upgradeType = BuildingType;
                        BuildingWeaponsContainer.transform.GetChild(WeaponCount).GetComponent<BuildItem>().upgradeID = BuildingID;
                        if (Globals.DataStoreInventory.GotAllBuildMats(BuildingType, BuildingID, true))
                        {
                            BuildingWeaponsContainer.transform.GetChild(WeaponCount).GetComponent<BuildItem>().GotAllMaterials.SetActive(true);
                        }
                        else
                        {
                            BuildingWeaponsContainer.transform.GetChild(WeaponCount).GetComponent<BuildItem>().GotAllMaterials.SetActive(false);
                        }
                        BuildingWeaponsContainer.transform.GetChild(WeaponCount).gameObject.SetActive(true);
                    }
                    else
                    {
                        UpgradeCount++;
                        int SpriteNo = Globals.DataStoreInventory.GetItem(BuildingType, BuildingID).IconSprite;
                        // NewUVSize is reused here after InfoIcon.uvRect has already taken its
                        // copy, so the info icon is not affected.
                        NewUVSize.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3] % 1.0f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                        NewUVSize.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((int)(SpriteNo / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                        NewUVSize.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
                        NewUVSize.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];

                        // The containers need at least as many children as there are matching
                        // buildings, since each child is reached by index.
                        BuildingUpgradesContainer.transform.GetChild(UpgradeCount).GetComponent<RawImage>().uvRect = NewUVSize;
                        BuildingUpgradesContainer.transform.GetChild(UpgradeCount).GetComponent<BuildItem>().upgradeType = BuildingType;
                        BuildingUpgradesContainer.transform.GetChild(UpgradeCount).GetComponent<BuildItem>().upgradeID = BuildingID;
                        if (Globals.DataStoreInventory.GotAllBuildMats(BuildingType, BuildingID, true))
                        {
                            BuildingUpgradesContainer.transform.GetChild(UpgradeCount).GetComponent<BuildItem>().GotAllMaterials.SetActive(true);
                        }
                        else
                        {
                            BuildingUpgradesContainer.transform.GetChild(UpgradeCount).GetComponent<BuildItem>().GotAllMaterials.SetActive(false);
                        }
                        BuildingUpgradesContainer.transform.GetChild(UpgradeCount).gameObject.SetActive(true);
                    }

                }
            }

            // Hide Rest
            for (int i = WeaponCount + 1; i < BuildingWeaponsContainer.transform.childCount; i++)
            {
                BuildingWeaponsContainer.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = UpgradeCount + 1; i < BuildingUpgradesContainer.transform.childCount; i++)
            {
                BuildingUpgradesContainer.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Each container is shown only when it received an entry.
            BuildingWeaponsContainer.SetActive((WeaponCount != -1));
            BuildingUpgradesContainer.SetActive((UpgradeCount != -1));
            BuildingNothing.SetActive((WeaponCount == -1) && (UpgradeCount == -1));
        }
    }

    /// <summary>
    /// Jumps the grid to one item. It focuses the inventory group and selects the tab for the
    /// item's type. It then gives the wheel controller a callback that selects and scrolls to the
    /// cell once panel 1 is chosen. t must be one of the listed types; an animal is found by its
    /// FossilAnimal and any other item by its ItemInternalID.
    /// </summary>
    public void SelectItemFromType(int t, int i)
    {
        int Tab = -1;
        ChangeTabGroup(1);

        switch (t)
        {
            case 2:  // Lubtrients
            case 17: // Physical minerals
                Tab = 0;
                break;
            case 8: // Fertilisers
                Tab = 1;
                break;
            case 9: // Tech Samples
                Tab = 2;
                break;
            case 4: // Civils
                Tab = 3;
                break;
            case 20: // Animals
                Tab = 4;
                break;
        }

        TabButtons[Tab].SelectTab();

        // The cell index is read inside the callback, at the time the callback runs.
        System.Action CallOnMove = () =>
        {
            int TabInvId = Globals.DataStoreInventory.GetItem(t,i).ItemInternalID;
            if (t == 20) // Animals
            {
                TabInvId = Globals.DataStoreInventory.GetItem(t, i).FossilAnimal;
            }

            TabScrollViews[Tab].SelectItem(TabInvId, true);
            TabScrollViews[Tab].ScrollItemIntoView3(TabInvId);
        };

        Globals.ShipComputer.TheWheelController.SelectPanel(1, true, CallOnMove);
    }

    /// <summary>
    /// Recomputes both panel backgrounds for the planet currently selected in the teleporter.
    /// </summary>
    public void ReCalcPanelBackgrounds()
    {
        TheBackground.CalcBackground(Globals.ShipTeleporter.SelectedPlanetID, 0);
        TheBackgroundRelic.CalcBackground(Globals.ShipTeleporter.SelectedPlanetID, 0);
    }

}
