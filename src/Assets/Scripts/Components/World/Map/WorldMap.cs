/*
 * Runs the planet map window. It shows a planet's minimap, lists the activated teleporters the
 * player can jump to, and offers an item scanner that marks up to three chosen items on the map.
 * OpenWindow rebuilds everything from database reads on each open: the teleporter rows and
 * hotspots, the minimap sprite, the puzzle count, the scanner list, and the flashing graves and
 * chests. Update turns keyboard and controller input into movement between TabOrder groups and
 * within the two lists. Buttons go through ChangeTabGroup and then ButtonAction, which blocks the
 * panel, plays a sound and runs the chosen action after it. Scanner choices live in three type/ID
 * slot pairs that SetIconsItem fills and clears, SetItemIcon draws from positions gathered by
 * AddPlanetItems, and WorldMapSaveData stores per planet when the window closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Lives on the window root and reads its PanelBackground component in OpenWindow. Update only does
/// work while the component is enabled, which DisablePanel and EnablePanel switch.
/// </summary>
public class WorldMap : MonoBehaviour
{
    public WorldMapButton[] WorldMapButtons;
    /// <summary>
    /// Overlay that DisablePanel turns on, so the window takes no clicks while a button's sound
    /// plays before its action runs.
    /// </summary>
    public GameObject       PanelDisable;
    /// <summary>
    /// Each content child is one teleporter row, and a row's child index is the teleporter ID.
    /// Awake sizes TeleporterInGamePos from this child count, so rows must not be added later.
    /// </summary>
    public ScrollRect       theTeleportersListBox;
    /// <summary>
    /// Its content is destroyed and rebuilt by OpenWindow each time. The layout is a title row for
    /// each item type followed by that type's item rows.
    /// </summary>
    public ScrollRect       theItemScannerListBox;
    /// <summary>
    /// New parent of the HUD's shared minimap sprite while this window is open.
    /// </summary>
    public GameObject       TheMiniMapContainer;
    public TextMeshProUGUI  TheTitle;
    /// <summary>
    /// Moved by SelectTeleporter onto the selected teleporter's map position. OpenWindow shows it
    /// only if the last used teleporter is activated.
    /// </summary>
    public GameObject       TeleporterMarker;
    /// <summary>
    /// Children are map hotspots indexed by teleporter ID, in the same order as the rows of
    /// theTeleportersListBox.
    /// </summary>
    public GameObject       TeleporterHSContainer;
    /// <summary>
    /// Highlight object that is reparented under the selected teleporter row.
    /// </summary>
    public GameObject       TeleporterListBoxSelectedItem;
    /// <summary>
    /// These four toggles mirror the DataStoreGeneral flags for the four HUD icon groups;
    /// OpenWindow loads them and the OnChangeColor handlers save them back.
    /// </summary>
    public Toggle           PuzzleIconsCB;
    public Toggle           PortalIconsCB;
    public Toggle           ItemIconsCB;
    public Toggle           MiscIconsCB;
    /// <summary>
    /// Sprites for scanner slots 1 to 3, indexed 0 to 2. They are used both on the list row and on
    /// the map icon.
    /// </summary>
    public Sprite[]         ItemNumbers;
    /// <summary>
    /// Active when the ship tracker project is not owned. Update's group cycling then skips the
    /// ITEM_SCANNER group.
    /// </summary>
    public GameObject       ItemScannerDisable;
    public TextMeshProUGUI  PuzzlesSolved;
    /// <summary>
    /// Three legend objects, one per scanner slot, shown only while that slot holds an item.
    /// </summary>
    public GameObject[]     ItemScannerNums;

    /// <summary>
    /// Built once in Awake with the length of the UI_SELECT_2 sound. It is a realtime wait, so a
    /// change in Time.timeScale does not stretch the delay before a button's action.
    /// </summary>
    private WaitForSecondsRealtime WFSR;

    /// <summary>
    /// Indexed by the TAB_GROUPS constants, so the inspector order must match them. TELEPORTERS and
    /// ITEM_SCANNER entries must carry a ScrollRect; the other entries are read as WorldMapButton
    /// where one exists.
    /// </summary>
    public GameObject[] TabOrder;
    /// <summary>
    /// -1 means no group has focus. Update indexes TabOrder with it directly, so SetTabIdx must
    /// have set it before Update runs; OpenWindow does this at its end.
    /// </summary>
    private int         TabOrderIdx = -1;

    /// <summary>
    /// Child index of the selected teleporter row, or -1 when none is selected. OpenWindow resets
    /// it and then selects the last used teleporter if it is activated.
    /// </summary>
    public int           selectedTeleporter  = -1;
    /// <summary>
    /// Index into the scanner list's children. Child 0 is always the first title row built by
    /// PopulateWorldMapItems, so 1 is the first row after it.
    /// </summary>
    public int           selectedScannerItem = 1;

    /// <summary>
    /// In-game grid position for each teleporter ID, filled only for activated teleporters. It
    /// feeds the marker position and the spawn point written when teleporting.
    /// </summary>
    private Vector2[]                    TeleporterInGamePos;

    /// <summary>
    /// The action ButtonActionInternal runs after the sound delay. It holds a TAB_GROUPS value.
    /// </summary>
    public int                           CurrTabGroup = (int)TAB_GROUPS.TELEPORT;

    /// <summary>
    /// Keyed by "type:id", so item type 2 with ID 5 is "2:5". Each key holds every grid position
    /// recorded for that item through AddPlanetItems.
    /// </summary>
    private Dictionary<string, List<Utils.IntVector2>> AllPlanetItems = new Dictionary<string, List<Utils.IntVector2>>();

    // Item icon loading
    private int           worldMapIconsItems1Type;
    /// <summary>
    /// Current scanner slot contents as type/ID pairs. -1 in a slot's type means the slot is empty,
    /// which is what SetIconsItem tests before filling it.
    /// </summary>
    private int           worldMapIconsItems1ID;
    private int           worldMapIconsItems2Type;
    private int           worldMapIconsItems2ID;
    private int           worldMapIconsItems3Type;
    private int           worldMapIconsItems3ID;
    /// <summary>
    /// Filled from the GameData row in PopulateWorldMapItems and compared only while list rows are
    /// built.
    /// </summary>
    private int           TMPworldMapIconsItems1Type;   // Used as a TEMP place holder,
    private int           TMPworldMapIconsItems1ID;     //  so we don't change the master values first.
    private int           TMPworldMapIconsItems2Type;   //
    private int           TMPworldMapIconsItems2ID;     //
    private int           TMPworldMapIconsItems3Type;   //
    private int           TMPworldMapIconsItems3ID;
    /// <summary>
    /// Set at the start of OpenWindow. Names, sizes, database reads, CalcMapPos and the save
    /// columns all key off it.
    /// </summary>
    private int           planetID;
    public  int           NumberItemIconsSelected = 0;
    /// <summary>
    /// Child index in the HUD ItemsNumbersGroup that SetItemIcon used last. It starts at -1 so the
    /// first search begins at child 0.
    /// </summary>
    private int           itemIconsXrefIdx;
    /// <summary>
    /// One entry per HUD item icon, recording which item type/ID that icon shows. SetItemIcon
    /// indexes it by ItemsNumbersGroup child index, so ItemIcons and those children must line up
    /// one to one.
    /// </summary>
    private ItemData[]    itemIconData;
    /// <summary>
    /// While the list is built, holds the checkbox of the saved item for slots 1 to 3 (indices 0 to
    /// 2), or null when that item has no visible row.
    /// </summary>
    private Toggle[]      tmpLoadingScannerItems = new Toggle[3];
    /// <summary>
    /// Slot index (0 to 2) that SetIconsItem must use while saved choices are reapplied. -1 means
    /// any free slot, which is the normal state.
    /// </summary>
    private int           loadingItemIconForceNum;

    // Auto Repeat Delay Timer
    private float keyDownStartTime = -1;
    private float autoRepeatLastTime = -1;
    private bool autoRepeatDoneOne = false;

    /// <summary>
    /// Sizes both arrays once, so the teleporter row count and the HUD item icon count must stay
    /// fixed for the life of this component.
    /// </summary>
    private void Awake()
    {
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength((int)SoundController.SOUNDS.UI_SELECT_2));
        TeleporterInGamePos  = new Vector2[theTeleportersListBox.content.childCount];
        itemIconData = new ItemData[Globals.GUI_Hud.MiniMap.ItemIcons.Length];
    }

    /// <summary>
    /// Activating the object re-enables Update and hides the blocking overlay, so a panel left
    /// disabled by ButtonAction is usable again when it is shown.
    /// </summary>
    private void OnEnable()
    {
        EnablePanel();
    }

    /// <summary>
    /// Scrolls a list just far enough to show child item of TabOrder[tabType]. World y values are
    /// divided by the canvas scale so they compare with rect sizes, and position ± half height is
    /// taken as an edge, which assumes rows and viewport have centred pivots. If the row sticks out
    /// below, content moves so its far edge meets the viewport's far side plus the layout spacing.
    /// If it sticks out above, its near edge lands 10 units inside. Example: row at local y -250,
    /// height 40, viewport 200, spacing 4 gives 250+20-200+4 = 74 in the first case and 250-20-10 =
    /// 220 in the second.
    /// </summary>
    private void ScrollLBItemIntoView(int tabType, int item)
    {
        float         canvasScale                 =   Globals.GUIController.mainCanvas.GetComponent<RectTransform>().localScale.y;   // Our canvas is at a reduced scale to match the canvas 1.0 pixel mapping
        float         item_top_y                  =   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().position.y  / canvasScale   -   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2;
        float         visibleBox_top_y            =   TabOrder[tabType].GetComponent<ScrollRect>().viewport.position.y                                /  canvasScale   -   TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y / 2;

        if (item_top_y < visibleBox_top_y)
        {
            float local_delta_y  =   Mathf.Abs(TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().localPosition.y)   +   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y/2;
            TabOrder[tabType].GetComponent<ScrollRect>().content.anchoredPosition = new Vector3(0, local_delta_y - TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y + TabOrder[tabType].GetComponent<ScrollRect>().content.GetComponent<VerticalLayoutGroup>().spacing, 0);
        }

        float item_bottom_y       =   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().position.y / canvasScale    +   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2;
        float visibleBox_bottom_y =   TabOrder[tabType].GetComponent<ScrollRect>().viewport.position.y                               / canvasScale    +   TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y / 2;

        if (item_bottom_y > visibleBox_bottom_y)
        {
            float local_delta_y  =   Mathf.Abs(TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().localPosition.y)   -   TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y/2;
            TabOrder[tabType].GetComponent<ScrollRect>().content.anchoredPosition = new Vector3(0, local_delta_y - 10, 0);
        }
    }

    /// <summary>
    /// Lets the first step after a key press through at once. While the key stays held, it lets
    /// steps through only after 0.5 s and then at most one per 0.1 s. Example: press at t=0 steps
    /// at 0; at 0.3 no step; 0.51 steps; 0.55 no step; 0.62 steps.
    /// </summary>
    private bool AutoRepeatDelay()
    {
        bool doesActionForKeyDown = (autoRepeatDoneOne == false) ||
                                (autoRepeatDoneOne &&
                                    (
                                    (Time.unscaledTime-keyDownStartTime>0.5f) &&
                                    (Time.unscaledTime-autoRepeatLastTime>1.0f/10.0f)
                                    ));
        if ( doesActionForKeyDown )
        {
            autoRepeatDoneOne   = true;
            autoRepeatLastTime  = Time.unscaledTime;
        }
        return doesActionForKeyDown;
    }
    private void Update()
    {
        // While game time is stopped the window ignores all input.
        if ( Time.timeScale == 0 )
        {
            return;
        }

        // Input also waits while a further modal sits above this one or the ship computer's
        // disable screen is up.
        if ( Globals.GUIController.IsManyModal()                ||
             Globals.ShipComputer.ScreenDisable.activeInHierarchy )
        {
            return;
        }
        // Closing this way also saves the scanner slots, through CloseWindow.
        if ( Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape)                ||
             Globals.GUIController.InputNavUI_GetControllerCancelUpDown()  )
        {
            CloseWindow();
            return;
        }
        Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx]);

        if ( TabOrderIdx == (int)TAB_GROUPS.ITEM_SCANNER )                  // When we're looking for item IDs, "space-bar" means CHECK the check-box.
        {
            if ( (Input.GetKeyDown(KeyCode.Space)   || Input.GetKeyDown(KeyCode.Return)))
            {
                // Flips the selected scanner row's checkbox. The navigation loops only ever land
                // on rows that have a WorldMapIconsItem, so the lookup finds one.
                TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedScannerItem).GetComponent<WorldMapIconsItem>().TheChkBox.isOn  =   !TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedScannerItem).GetComponent<WorldMapIconsItem>().TheChkBox.isOn;
            }
            Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedScannerItem).GetComponent<WorldMapIconsItem>().TheChkBox.gameObject);
        }

        // A fresh press restarts the auto-repeat clock, so AutoRepeatDelay lets the first step
        // through at once.
        if ( Globals.GUIController.InputNavUI_AnyKeyDown() )
        {
            keyDownStartTime    = Time.unscaledTime;
            autoRepeatLastTime  = Time.unscaledTime;
            autoRepeatDoneOne   = false;
        }
        // Counts the navigation keys held this frame, from direct keyboard reads and from
        // GUIController's arrow reads. Moving inside a list happens only when the total is exactly
        // 1, so pressing two of them together does nothing.
        int myKeysPressCount = 0;
        if ( Input.anyKey )
        {
            myKeysPressCount   += Input.GetKey(KeyCode.DownArrow)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.S)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.UpArrow)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.W)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.Home)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.End)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.PageDown)? 1:0;
            myKeysPressCount   += Input.GetKey(KeyCode.PageUp)? 1:0;
        }

        myKeysPressCount   += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow,true)? 1:0;
        myKeysPressCount   += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow,true)? 1:0;
        myKeysPressCount   += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow,true)? 1:0;
        myKeysPressCount   += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow,true)? 1:0;

        // True while any key that moves within a list is held through GUIController: up, down,
        // page up or down, home or end.
        bool myControllerArrowKeyPressed = Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) ||
                                            Globals.GUIController.InputNavUI_GetKey(KeyCode.PageDown) || Globals.GUIController.InputNavUI_GetKey(KeyCode.PageUp) ||
                                            Globals.GUIController.InputNavUI_GetKey(KeyCode.Home) || Globals.GUIController.InputNavUI_GetKey(KeyCode.End);

        // Inside a focused list, arrows move the selection. On any other group, or with Tab or the
        // shoulder buttons, focus moves between groups instead.
        if ( myControllerArrowKeyPressed ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab)         ||
                Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.LEFTSHOULD)  ||
                Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.RIGHTSHOULD))
        {
            // Teleporter list navigation needs the list to have focus and a teleporter already
            // selected.
            if ( (selectedTeleporter != -1          &&
                        TabOrderIdx == (int)TAB_GROUPS.TELEPORTERS) &&
                            myControllerArrowKeyPressed)
            {
                if (myKeysPressCount==1)
                {
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
                    {
                        // Requires at least one row after the current one. It then takes the next
                        // active row, skipping teleporters that are not activated. Example: rows 0
                        // to 5 with only 0, 2 and 5 active and 2 selected; Down passes 3 and 4 and
                        // selects 5.
                        if (AutoRepeatDelay() && selectedTeleporter<=TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount-2)
                        {
                            for ( int i=(selectedTeleporter+1); i<TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount; i++ )
                            {
                                if ( TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy )
                                {
                                    SelectTeleporter(i);
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow))
                    {
                        // Mirror of the Down case: takes the nearest active row before the current
                        // one.
                        if (AutoRepeatDelay() && selectedTeleporter>0)
                        {
                            for ( int i=(selectedTeleporter-1); i>=0; i-- )
                            {
                                if ( TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy )
                                {
                                    SelectTeleporter(i);
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    if (!Globals.GUIController.InputNavUI_GetKey(KeyCode.PageDown) &&
                        !Globals.GUIController.InputNavUI_GetKey(KeyCode.PageUp)   )
                    {
                        // Selects the first active row, or the last one for End. SelectTeleporter
                        // scrolls it into view.
                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home))
                        {
                            for ( int i=0; i<TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount; i++ )
                            {
                                if ( TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy )
                                {
                                    SelectTeleporter(i);
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    break;
                                }
                            }
                        }
                        else if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End))
                        {
                            for ( int i=(TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount-1); i>=0; i-- )
                            {
                                if ( TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy )
                                {
                                    SelectTeleporter(i);
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (selectedScannerItem        != -1 &&
                     TabOrderIdx           == (int)TAB_GROUPS.ITEM_SCANNER &&
                     myControllerArrowKeyPressed)
            {
                if (myKeysPressCount==1)
                {
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
                    {
                        // Picks the next visible item row. Scrolling is done here because, unlike
                        // the teleporter path, nothing else scrolls the scanner list.
                        if (AutoRepeatDelay() && selectedScannerItem<=TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount-2)
                        {
                            for ( int i=(selectedScannerItem+1); i<TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount; i++ )
                            {
                                if ( (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy) && TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>())
                                {
                                    selectedScannerItem = i;
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    ScrollLBItemIntoView( TabOrderIdx, i );
                                    break;
                                }
                            }
                        }
                    }
                    else
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow))
                    {
                        if (AutoRepeatDelay() && selectedScannerItem>0)
                        {
                            for ( int i=(selectedScannerItem-1); i >= 0; i-- )
                            {
                                if ( (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy) && TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>())
                                {
                                    selectedScannerItem = i;
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    ScrollLBItemIntoView( TabOrderIdx, i );
                                    break;
                                }
                            }
                        }
                    }
                    else
                    if (!Globals.GUIController.InputNavUI_GetKey(KeyCode.PageDown) &&
                        !Globals.GUIController.InputNavUI_GetKey(KeyCode.PageUp)   )
                    {
                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home))
                        {
                            for ( int i=0; i<TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount; i++ )
                            {
                                if ((TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy) && TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>())
                                {
                                    selectedScannerItem = i;
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    ScrollLBItemIntoView( TabOrderIdx, i );
                                    break;
                                }
                            }
                        }
                        else if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End))
                        {
                            for ( int i=(TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount-1); i>=0; i-- )
                            {
                                if ((TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy) && TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>())
                                {
                                    selectedScannerItem = i;
                                    TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(false);
                                    ScrollLBItemIntoView( TabOrderIdx, i );
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Works on a copy so SetTabIdx can compare the new index with the current one.
                int myLocalGroupIdx = TabOrderIdx;

                // Shift, an Up press or the left shoulder moves focus backwards, wrapping from 0
                // to the last group. It skips groups that ControllerSkipThisObject reports and
                // skips the scanner while it is disabled. The search ends at the first group not
                // skipped.
                if (Input.GetKey(KeyCode.RightShift)        ||
                    Input.GetKey(KeyCode.LeftShift)         ||
                    Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow)     ||
                    Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.LEFTSHOULD) )
                {
                    bool mySkip = true;
                    while(mySkip)
                    {
                        myLocalGroupIdx--;
                        if (myLocalGroupIdx<0)
                        {
                            myLocalGroupIdx = TabOrder.Length-1;
                        }
                        mySkip  = Globals.GUIController.ControllerSkipThisObject(TabOrder[myLocalGroupIdx].GetComponent<WorldMapButton>());
                        if (!mySkip && myLocalGroupIdx == (int)TAB_GROUPS.ITEM_SCANNER && ItemScannerDisable.activeInHierarchy)
                        {
                            mySkip = true;
                        }
                    }
                    // Marks the step as taken and restarts the held timer, so keeping Up held
                    // waits 0.5 s before any list auto-repeat.
                    autoRepeatDoneOne       = true;
                    autoRepeatLastTime      = Time.unscaledTime;
                    keyDownStartTime        = autoRepeatLastTime;
                }

                // Forward moves need Shift to be up, so Shift+Tab only ever moves backwards. Tab,
                // a Down press or the right shoulder advance with wraparound to 0.
                if (!Input.GetKey(KeyCode.RightShift) &&
                    !Input.GetKey(KeyCode.LeftShift) )
                {
                    if ( Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab)     ||
                         Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) ||
                         Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.RIGHTSHOULD))
                    {
                        bool mySkip = true;
                        while(mySkip)
                        {
                            myLocalGroupIdx++;
                            if (myLocalGroupIdx>=TabOrder.Length)
                            {
                                myLocalGroupIdx = 0;
                            }
                            mySkip              = Globals.GUIController.ControllerSkipThisObject(TabOrder[myLocalGroupIdx].GetComponent<WorldMapButton>());
                            if (!mySkip && myLocalGroupIdx == (int)TAB_GROUPS.ITEM_SCANNER && ItemScannerDisable.activeInHierarchy)
                            {
                                mySkip = true;
                            }
                        }
                        autoRepeatDoneOne   = true;
                        autoRepeatLastTime  = Time.unscaledTime;
                    }
                }

                // When no move happened the index is unchanged and SetTabIdx returns at once.
                SetTabIdx(TabOrder[myLocalGroupIdx]);
            }
        }

        // A confirm press acts only when the focused group is a button; list groups have no
        // WorldMapButton and are left alone.
        if ( Globals.GUIController.KeyBoardMouseClick()   &&
            TabOrder[TabOrderIdx].GetComponent<WorldMapButton>() )
        {
            TabOrder[TabOrderIdx].GetComponent<WorldMapButton>().ClickButton();
        }

        // Start opens help and F5 or Select teleports. Both go through the same delayed
        // ButtonAction path as clicks, so the action follows the sound.
        if ( Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.START) )
        {
            ChangeTabGroup((int)TAB_GROUPS.HELP);
            ButtonAction();
        }

        if ( Input.GetKeyDown(KeyCode.F5) || Globals.GUIController.InputNavUI_GetControllerDown((int)GUIController.XBOX_CONTROLLER_BUTTON.SELECT) )
        {
            ChangeTabGroup((int)TAB_GROUPS.TELEPORT);
            ButtonAction();
        }
    }

    /// <summary>
    /// Saves first, while planetID and the slot fields still describe this planet. Then it hides
    /// the window and releases the modal.
    /// </summary>
    public void CloseWindow()
    {
        WorldMapSaveData();
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
    }

    /// <summary>
    /// Selects the group's object in the EventSystem only when it is not already selected, then
    /// records it as focused.
    /// </summary>
    private void FocusItem(int item)
    {
        if ( EventSystem.current.currentSelectedGameObject != TabOrder[item] )
        {
            EventSystem.current.SetSelectedGameObject(TabOrder[item]);
        }
        TabOrderIdx = item;
    }

    /// <summary>
    /// Only records which action to run. ButtonAction must follow for anything to happen, as Update
    /// does.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        CurrTabGroup = newGroup;
    }

    /// <summary>
    /// Rebuilds the whole window for the ship's selected planet. The order matters: planetID first,
    /// the minimap size before any CalcMapPos call, the scanner list before the saved slots are
    /// reapplied, and the terrator flag cleared only after every position is computed.
    /// </summary>
    public void OpenWindow()
    {
        EnablePanel();
        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);
        GetComponent<PanelBackground>().CalcBackground();

        // The planet comes from the ship teleporter's selected planet child. Every lookup below is
        // keyed by it.
        planetID = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet).GetComponent<ShipPlanet>().PlanetID;
        // The flag stays true only while this method builds the map; CalcMapPos reads it to offset
        // Aura lair positions. It is cleared again before OpenWindow returns.
        Globals.DataStoreGeneral.IsTerratorLevel = false;
        if (Globals.GUIController.ComeFromAuraTerratorLevel(planetID))
        {
            Globals.DataStoreGeneral.IsTerratorLevel = true;
        }

        // Initialize item icons on map
        itemIconsXrefIdx = -1;

        // Item scanner icons
        worldMapIconsItems1Type = -1;
        worldMapIconsItems1ID   = -1;
        worldMapIconsItems2Type = -1;
        worldMapIconsItems2ID   = -1;
        worldMapIconsItems3Type = -1;
        worldMapIconsItems3ID   = -1;

        // Init marker
        TeleporterMarker.GetComponent<MarkerController>().MarketInit();

        // init chk boxes
        PuzzleIconsCB.isOn      = Globals.DataStoreGeneral.WorldMapPuzzleIcons;
        PortalIconsCB.isOn      = Globals.DataStoreGeneral.WorldMapPortalIcons;
        ItemIconsCB.isOn        = Globals.DataStoreGeneral.WorldMapItemIcons;
        MiscIconsCB.isOn        = Globals.DataStoreGeneral.WorldMapMiscIcons;

        OnChangeColorPuzzleIcons();
        OnChangeColorPortalIcons();
        OnChangeColorItemIcons();
        OnChangeColorMiscIcons();

        // Every teleporter row and hotspot starts hidden, and only activated ones are shown later.
        // On the lair level only row 0 is renamed; otherwise rows get TELEPORTER_NAMES entries up
        // to that array's length and rows past it keep their text.
        for ( int teleporterCnt=0; teleporterCnt<theTeleportersListBox.content.childCount; teleporterCnt++ )
        {
            if ( Globals.DataStoreGeneral.IsTerratorLevel )
            {
                if (teleporterCnt == 0)
                {
                    theTeleportersListBox.content.GetChild(teleporterCnt).GetComponent<WorldMapTeleporterListBoxItem>().TheTeleporterListBoxItemText.text = "Frozen Lair";
                }
            }
            else if ( teleporterCnt < Consts.TELEPORTER.TELEPORTER_NAMES[planetID].Length )
            {
                theTeleportersListBox.content.GetChild(teleporterCnt).GetComponent<WorldMapTeleporterListBoxItem>().TheTeleporterListBoxItemText.text = Consts.TELEPORTER.TELEPORTER_NAMES[planetID][teleporterCnt];
            }

            theTeleportersListBox.content.GetChild(teleporterCnt).gameObject.SetActive(false);
            TeleporterHSContainer.transform.GetChild(teleporterCnt).gameObject.SetActive(false);
        }

        TheTitle.text = "Planet Map - " + Consts.INVENT.ITEM_PLANET_TEXT.DESC[planetID];

        // Load the minimap
        Texture2D theMap        = Globals.DataStoreDB.ReadMiniMapPNG(Globals.DataStoreGeneral.CurrGameID, planetID);
        if ( theMap )
        {
            Globals.GUI_Hud.MiniMap.spr.GetComponent<Image>().color = Color.white;
        }
        else
        {
            Globals.GUI_Hud.MiniMap.spr.GetComponent<Image>().color = Color.black;
        }

        // Move the minimap display so that it fits proper...
        Globals.GUI_Hud.MiniMap.spr.transform.SetParent(TheMiniMapContainer.transform);
        Globals.GUI_Hud.MiniMap.spr.transform.SetSiblingIndex(1);
        Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().localPosition     = Vector3.zero;
        Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().anchoredPosition  = Vector2.zero;
        // Display size is grid cells × PPSQUARE × SCALE on each axis. For example, a 100 × 80 grid
        // with PPSQUARE 4 and SCALE 2 gives 800 × 640. CalcMapPos reads this size to centre
        // positions.
        Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().sizeDelta = new Vector2((int)Consts.LEVELS.LEVEL_SIZE[planetID].x*Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE, (int)Consts.LEVELS.LEVEL_SIZE[planetID].y*Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE);
        Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().sizeDelta = new Vector2((int)Consts.LEVELS.LEVEL_SIZE[planetID].x*Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE, (int)Consts.LEVELS.LEVEL_SIZE[planetID].y*Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE);
        Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().localScale        = new Vector3(1f, 1f, 1f);
        // The player's position icon is hidden on this map.
        Globals.GUI_Hud.MiniMap.playerIcon.SetActive( false );

        // Takes LEVEL_SIZE × PPSQUARE pixels from the texture's origin, centred pivot. The
        // sizeDelta above then scales it up by SCALE.
        Sprite theMapSprite     =   Sprite.Create(theMap, new Rect(0, 0, (int)Consts.LEVELS.LEVEL_SIZE[planetID].x*Consts.MINIMAP.PPSQUARE, (int)Consts.LEVELS.LEVEL_SIZE[planetID].y*Consts.MINIMAP.PPSQUARE), new Vector2(0.5f,0.5f), Consts.MINIMAP.PIXELS_TO_UNIT);
        Globals.GUI_Hud.MiniMap.spr.GetComponent<Image>().sprite   = theMapSprite;

        int PuzzleNumMax         = Globals.DataStoreStats.NumPuzzles[planetID];
        int PuzzleNumComplete    = Globals.DataStoreStats.NumPuzzlesCompleted[planetID];

        // On Aura the crew count is handled apart from other puzzles. The lair level subtracts
        // NUMBER_CREW from both numbers; the normal level clamps both to 0 to 10, so 12 of 14
        // would show as 10/10.
        if (planetID == 0)  // Aura has 10 crew...
        {
            if (Globals.DataStoreGeneral.IsTerratorLevel)
            {
                PuzzleNumMax        -=  Consts.LAIR.NUMBER_CREW;
                PuzzleNumComplete   -=  Consts.LAIR.NUMBER_CREW;
            }
            else
            {
                PuzzleNumMax         = Mathf.Clamp(PuzzleNumMax,      0, 10);    // AURA gets NUMBER_CREW (10) number of puzzles for normal level...
                PuzzleNumComplete    = Mathf.Clamp(PuzzleNumComplete, 0, 10);
            }
        }

        PuzzlesSolved.text = String.Format("Puzzles Solved {0}/{1}", PuzzleNumComplete, PuzzleNumMax);

        // Clear the items found...
        AllPlanetItems.Clear();
        for (int i=0; i<Globals.GUI_Hud.MiniMap.ItemIcons.Length; i++)
        {
            Globals.GUI_Hud.MiniMap.ItemIcons[i].transform.localScale = new Vector3(1f, 1f, 1f);
            Globals.GUI_Hud.MiniMap.ItemIcons[i].SetActive(false);
            itemIconData[i] = new ItemData();
        }

        // Grid positions indexed by fixture ID, used below to place flashing chests.
        Vector2[] itemMapXRef = Globals.DataStoreDB.ReadGridDataWorldMap(planetID);

        // Draw item scanner items
        Globals.GUIController.FocusRect.SetActive(false);   // Reset it so that it's no longer the parent of an eliminated group for the destroy below..
        Globals.GUIController.FocusRect.transform.SetParent(Globals.GUIController.ScreenScalerUI.transform);

        // Destroy takes effect at the end of the frame, so the old rows still sit in content until
        // then, ahead of the rows added below.
        foreach(Transform child in theItemScannerListBox.content.transform)
        {
            Destroy(child.gameObject);
        }

        // Legend entries come back only as SetIconsItem fills slots.
        ItemScannerNums[0].SetActive(false);
        ItemScannerNums[1].SetActive(false);
        ItemScannerNums[2].SetActive(false);

        // The scanner is built only when the ship tracker project has a non-zero count. Otherwise
        // the overlay covers it and Update's cycling skips its group.
        if (Globals.DataStoreInventory.GetItem( (int)DataStoreInventory.ITEM_TYPE.TYPE_PROJECTS, (int)DataStoreInventory.PROJECT_ID.PROJECT_SHIP_TRACKER ).ItemInvCount != 0 )
        {
            ItemScannerDisable.SetActive(false);
            PopulateWorldMapItems();
        }
        else
        {
            ItemScannerDisable.SetActive(true);
        }

        // Flash graves...
        int chestCnt = 0;
        Globals.GUI_Hud.MiniMap.RemoveAllFlashingGraves();
        foreach(DataStoreDB.DataFields.GamePhysObjData gamePhysObjData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePhysObjData, null, Globals.DataStoreGeneral.CurrGameID, planetID))
        {
            if (gamePhysObjData.ObjectType == Consts.OBJECT.TYPE_GRAVE_REVENEANT)
            {
                Globals.GUI_Hud.MiniMap.FlashGrave(chestCnt, (int)gamePhysObjData.PosX, (int)gamePhysObjData.PosY, true);
                chestCnt++;
            }
        }

        // Flash Chests ....
        int graveCnt = 0;
        Globals.GUI_Hud.MiniMap.RemoveAllFlashingChests();
        // Marks each chest ID whose saved state is CLOSED. Chest IDs must stay below 10 to fit
        // this array.
        bool[] chests = new bool[10];
        foreach(DataStoreDB.DataFields.GamePuzzleChestData gamePuzzleChestData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePuzzleChestData, null, Globals.DataStoreGeneral.CurrGameID, planetID))
        {
            if( gamePuzzleChestData.ChestState == (int)DataStorePuzzleChest.CHEST_STATE.CLOSED )
            {
                chests[gamePuzzleChestData.ChestID] = true;
            }
        }
        // A packet item lying in a closed chest's fixture flashes at that fixture's map position.
        // The loop stops after the first match, so at most one chest flashes.
        foreach(DataStoreDB.DataFields.GamePacketItemData gamePacketItemData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePacketItemData, null, Globals.DataStoreGeneral.CurrGameID, planetID))
        {
            if (gamePacketItemData.FixtureType == (int)DataStorePuzzleChest.CHEST_TYPE.TYPE )
            {
                if (chests[gamePacketItemData.FixtureID])
                {
                    Globals.GUI_Hud.MiniMap.FlashChest(graveCnt, (int)itemMapXRef[gamePacketItemData.FixtureID].x, (int)itemMapXRef[gamePacketItemData.FixtureID].y, true);
                    graveCnt++;
                    break;  // Don't add any more in case we accidentally get more than 1 puzzle chests...
                }
            }
        }

        // The scanner selection starts on the first row after the first title.
        selectedScannerItem = 1;
        selectedTeleporter  = -1;
        // If the planet has several world rows the last one wins. If none, -1 leaves no teleporter
        // selected and the marker hidden.
        int lastTeleporterUsed = -1;

        // Reset scroll box
        theTeleportersListBox.content.anchoredPosition = new Vector3(0, 0, 0);
        foreach(DataStoreDB.DataFields.GameWorldData gameWorldData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, Globals.DataStoreGeneral.CurrGameID, planetID))
        {
            lastTeleporterUsed = gameWorldData.CurrentTeleport.Value;
        }

        // Only ACTIVATED teleporters get a visible row, a placed hotspot and a stored position.
        // Their IDs must be valid child indexes of both containers. The last used teleporter is
        // selected and the marker shown.
        foreach(DataStoreDB.DataFields.GameTeleporterData gameTeleporterData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameTeleporterData, null, Globals.DataStoreGeneral.CurrGameID, planetID))
        {
            if (gameTeleporterData.TeleporterStatus == (int)DataStorePlayerWorldState.TELEPORTER_STATUS.ACTIVATED)
            {
                theTeleportersListBox.content.GetChild(gameTeleporterData.TeleporterID).gameObject.SetActive(true);
                theTeleportersListBox.content.GetChild(gameTeleporterData.TeleporterID).GetComponent<WorldMapTeleporterListBoxItem>().TeleporterID = gameTeleporterData.TeleporterID;
                TeleporterHSContainer.transform.GetChild(gameTeleporterData.TeleporterID).GetComponent<RectTransform>().anchoredPosition = CalcMapPos(gameTeleporterData.TeleporterPosX, gameTeleporterData.TeleporterPosY);
                TeleporterHSContainer.transform.GetChild(gameTeleporterData.TeleporterID).gameObject.SetActive(true);
                TeleporterHSContainer.transform.GetChild(gameTeleporterData.TeleporterID).GetComponent<WorldMapTeleporterHS>().TeleporterID = gameTeleporterData.TeleporterID;
                TeleporterInGamePos[gameTeleporterData.TeleporterID]   = new Vector2((float)gameTeleporterData.TeleporterPosX, (float)gameTeleporterData.TeleporterPosY);
                if (gameTeleporterData.TeleporterID == lastTeleporterUsed)
                {
                    SelectTeleporter(gameTeleporterData.TeleporterID);
                    TeleporterMarker.SetActive( true );
                }
            }
        }

        // When all 10 tokens on Tartarus, Metis or Lelantos have been collected, the warning
        // dialogue and message are issued once. Its flag then keeps it from repeating.
        switch (planetID)
        {
            case (int)Consts.LEVELS.LEVEL.TARTARUS:
                if (!Globals.DataStoreGeneral.MsgFirstTerratorWarningTartarus && Globals.DataStoreInventory.NumberOfTokensGot(planetID, false) == 10)
                {
                    Globals.GUIController.DisplayPanelArgs(GUIController.PANELS.MSG_DIALOGUE, (int)DataStorePirateMessages.ID.TERRATOR_TARTARUS);
                    Globals.DataStoreGeneral.MsgFirstTerratorWarningTartarus = true;
                    Globals.DataStorePirateMessages.IssueMsg( (int)DataStorePirateMessages.ID.Mira_E24_TERRATOR_CORELLIA, false, true );
                }
            break;

            case (int)Consts.LEVELS.LEVEL.METIS:
                if (!Globals.DataStoreGeneral.MsgFirstTerratorWarningMetis && Globals.DataStoreInventory.NumberOfTokensGot(planetID, false) == 10)
                {
                    Globals.GUIController.DisplayPanelArgs(GUIController.PANELS.MSG_DIALOGUE, (int)DataStorePirateMessages.ID.TERRATOR_METIS);
                    Globals.DataStoreGeneral.MsgFirstTerratorWarningMetis = true;
                    Globals.DataStorePirateMessages.IssueMsg( (int)DataStorePirateMessages.ID.Mira_E24_TERRATOR_METIS, false, true );
                }
            break;

            case (int)Consts.LEVELS.LEVEL.LELANTOS:
                if (!Globals.DataStoreGeneral.MsgFirstTerratorWarningLelantos && Globals.DataStoreInventory.NumberOfTokensGot(planetID, false) == 10)
                {
                    Globals.GUIController.DisplayPanelArgs(GUIController.PANELS.MSG_DIALOGUE, (int)DataStorePirateMessages.ID.TERRATOR_LELANTOS);
                    Globals.DataStoreGeneral.MsgFirstTerratorWarningLelantos = true;
                    Globals.DataStorePirateMessages.IssueMsg( (int)DataStorePirateMessages.ID.Mira_E24_TERRATOR_ARETHUSA, false, true );
                }
            break;
        }

        // The world map tutorial message shows once, and only after the main tutorial has been
        // shown.
        if ( Globals.DataStoreGeneral.TutorialWasShown && !Globals.DataStoreGeneral.TutorialWorldMapMessage )
        {
            Globals.DataStoreGeneral.TutorialWorldMapMessage    = true;
            Globals.GUIController.DisplayPanelArgs(GUIController.PANELS.MSG_DIALOGUE, (int)DataStorePirateMessages.ID.WORLD_MAP_TUTORIAL);
            Globals.DataStorePirateMessages.IssueMsg((int)DataStorePirateMessages.ID.Mira_E5_CHANGE_LOCATION, false, true);
        }

        // The game-complete teleport message also shows only once, guarded by its flag.
        if ( Globals.DataStoreInventory.IsGameComplete()            &&
            !Globals.DataStoreGeneral.GameCompleteTeleportMsg )
        {
            Globals.DataStoreGeneral.GameCompleteTeleportMsg    = true;
            Globals.GUIController.DisplayPanelArgs(GUIController.PANELS.MSG_DIALOGUE, (int)DataStorePirateMessages.ID.CONGRATS_GAME_COMPLETE_TELEPORT);
            Globals.DataStorePirateMessages.IssueMsg((int)DataStorePirateMessages.ID.Mira_END1_PRECURSOR_PREDICTION, false, true);
        }

        Globals.DataStoreGeneral.IsTerratorLevel = false;
        // Clearing the index makes SetTabIdx treat the next focus as a change and skip
        // un-highlighting an old group.
        TabOrderIdx = -1;
        // With a controller, focus starts in the teleporter list; otherwise it starts on the
        // Teleport button. CurrTabGroup is kept in step with the focused group.
        if ( Globals.DataStoreGeneral.IsControllerActive() )
        {
            //  Get the selection center...
            SetTabIdx(TabOrder[(int)TAB_GROUPS.TELEPORTERS]);
            ChangeTabGroup((int)TAB_GROUPS.TELEPORTERS);
        }
        else
        {
            SetTabIdx(TabOrder[(int)TAB_GROUPS.TELEPORT]);
            ChangeTabGroup((int)TAB_GROUPS.TELEPORT);
        }
    }

    /// <summary>
    /// Turns a grid cell into an anchored position relative to the minimap's centre, so the minimap
    /// sizeDelta must already be set. (x+1) × cell size is the cell's far edge. Example: cell size
    /// 8, map width 800, x=9 gives 80-400 = -320, and SetItemIcon's half-cell shift then gives
    /// -324, the cell's centre.
    /// </summary>
    public Vector2 CalcMapPos(int x, int y)
    {
        int     TempX   = x;
        int     TempY   = y;

        // The Aura lair grid is smaller than the full map and is drawn centred in it, so half the
        // size difference is added. The cast comes before /2, making it integer division: 120-100
        // gives +10.
        if (planetID == (int)Consts.LEVELS.LEVEL.AURA && Globals.DataStoreGeneral.IsTerratorLevel)
        {
            TempX += (int)(Consts.LEVELS.LEVEL_SIZE[(int)Consts.LEVELS.LEVEL.AURA].x - Consts.LEVELS.TERRATOR_LEVEL_SIZE[(int)Consts.LEVELS.LEVEL.AURA].x)/2;
            TempY += (int)(Consts.LEVELS.LEVEL_SIZE[(int)Consts.LEVELS.LEVEL.AURA].y - Consts.LEVELS.TERRATOR_LEVEL_SIZE[(int)Consts.LEVELS.LEVEL.AURA].y)/2;
        }

        float mapIconPositionX  = (TempX+1) * Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE;
        float mapIconPositionY  = (TempY+1) * Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE;

        float mapX              = mapIconPositionX - (Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().sizeDelta.x) / 2;
        mapIconPositionY        -=  (Globals.GUI_Hud.MiniMap.spr.GetComponent<RectTransform>().sizeDelta.y) / 2;
        return new Vector2(mapX, mapIconPositionY);
    }

    /// <summary>
    /// Selecting the row already selected does nothing. Otherwise it moves the marker, restarts its
    /// animation, puts the highlight behind the row's own children as first sibling, and scrolls
    /// the row into view. TeleporterInGamePos[t] must have been filled by OpenWindow.
    /// </summary>
    public void SelectTeleporter(int t)
    {
        if (t != selectedTeleporter)
        {
            TeleporterMarker.GetComponent<RectTransform>().anchoredPosition = CalcMapPos((int)TeleporterInGamePos[t].x, (int)TeleporterInGamePos[t].y);
            TeleporterMarker.GetComponent<MarkerController>().ResetMarker();
            TeleporterListBoxSelectedItem.transform.SetParent(theTeleportersListBox.content.GetChild(t));
            TeleporterListBoxSelectedItem.GetComponent<RectTransform>().anchoredPosition    = Vector2.zero;
            TeleporterListBoxSelectedItem.transform.SetAsFirstSibling();
            ScrollLBItemIntoView(TAB_GROUPS.TELEPORTERS, t);
            selectedTeleporter = t;
            // Row focus is only drawn while the teleporter list itself has focus.
            if ( TabOrderIdx == (int)TAB_GROUPS.TELEPORTERS )
            {
                TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(t).GetComponent<FocusControlWorldMap>().SetFocus(false);
            }
        }
    }

    /// <summary>
    /// Stops Update and covers the window, so no input lands while a button action waits on its
    /// sound.
    /// </summary>
    private void DisablePanel()
    {
         enabled = false;
        PanelDisable.SetActive( true );
    }

    /// <summary>
    /// Also run from OnEnable and OpenWindow, which undo DisablePanel.
    /// </summary>
    public void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive( false );
    }

    /// <summary>
    /// Input is blocked first, so the coroutine's action runs only once per press.
    /// </summary>
    public void ButtonAction()
    {
        DisablePanel();
        Globals.SoundController.PlaySound((int)SoundController.SOUNDS.UI_SELECT_2);
        StartCoroutine(ButtonActionInternal());
    }

    /// <summary>
    /// Waits out the select sound, then acts on CurrTabGroup. Teleport writes the selected
    /// teleporter's grid position as the spawn point for this planet, starts the teleport and
    /// closes. Cancel just closes. Help opens its panel and leaves this one disabled until
    /// EnablePanel runs again.
    /// </summary>
    public IEnumerator ButtonActionInternal()
    {
        yield return WFSR;
        switch (CurrTabGroup)
        {
            case (int)TAB_GROUPS.HELP:
                Globals.GUIController.DisplayPanel(GUIController.PANELS.WORLD_MAP_HELP);
            break;

            case (int)TAB_GROUPS.TELEPORT:
                // Save the teleporter we are going to...
                DataStoreDB.DataFields.GameWorldData gameWorldData = new DataStoreDB.DataFields.GameWorldData();
                gameWorldData.SpawnPosX = TeleporterInGamePos[selectedTeleporter].x;
                gameWorldData.SpawnPosY = TeleporterInGamePos[selectedTeleporter].y;

                Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameWorldData, gameWorldData, Globals.DataStoreGeneral.CurrGameID, planetID);

                Globals.ShipTeleporter.TeleportButton.TeleportToWorld();

                CloseWindow();
            break;

            case (int)TAB_GROUPS.CANCEL:
                CloseWindow();
            break;
        }
    }

    /// <summary>
    /// Each of the four handlers shows or hides its HUD icon group and stores the toggle in
    /// DataStoreGeneral, so the choice carries to the next opening.
    /// </summary>
    public void OnChangeColorPuzzleIcons()
    {
        Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.SetActive(PuzzleIconsCB.isOn);
        Globals.DataStoreGeneral.WorldMapPuzzleIcons = PuzzleIconsCB.isOn;
    }

    /// <summary>
    /// Same pattern for the portal icon group.
    /// </summary>
    public void OnChangeColorPortalIcons()
    {
        Globals.GUI_Hud.MiniMap.PortalNumbersGroup.SetActive(PortalIconsCB.isOn);
        Globals.DataStoreGeneral.WorldMapPortalIcons = PortalIconsCB.isOn;
    }

    /// <summary>
    /// Same pattern for the item number icon group, which also holds the scanner's map icons.
    /// </summary>
    public void OnChangeColorItemIcons()
    {
        Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.SetActive(ItemIconsCB.isOn);
        Globals.DataStoreGeneral.WorldMapItemIcons = ItemIconsCB.isOn;
    }

    /// <summary>
    /// Same pattern for the misc icon group.
    /// </summary>
    public void OnChangeColorMiscIcons()
    {
        Globals.GUI_Hud.MiniMap.MiscIconsGroup.SetActive(MiscIconsCB.isOn);
        Globals.DataStoreGeneral.WorldMapMiscIcons = MiscIconsCB.isOn;
    }

    /// <summary>
    /// Reads the game-wide GameData row (planet -1) and takes the three saved slot pairs for the
    /// current planet. It builds the list in a fixed type order, then re-checks the saved items'
    /// boxes.
    /// </summary>
    private void PopulateWorldMapItems()
    {
        foreach(DataStoreDB.DataFields.GameData gameData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID, -1))
        {
            switch (planetID)
            {
                case (int)Consts.LEVELS.LEVEL.METIS:
                    TMPworldMapIconsItems1Type      = (int)gameData.MiniMapMetisIconsItems1Type;
                    TMPworldMapIconsItems1ID        = (int)gameData.MiniMapMetisIconsItems1ID;
                    TMPworldMapIconsItems2Type      = (int)gameData.MiniMapMetisIconsItems2Type;
                    TMPworldMapIconsItems2ID        = (int)gameData.MiniMapMetisIconsItems2ID;
                    TMPworldMapIconsItems3Type      = (int)gameData.MiniMapMetisIconsItems3Type;
                    TMPworldMapIconsItems3ID        = (int)gameData.MiniMapMetisIconsItems3ID;
                    break;

                case (int)Consts.LEVELS.LEVEL.TARTARUS:
                    TMPworldMapIconsItems1Type      = (int)gameData.MiniMapTartarusIconsItems1Type;
                    TMPworldMapIconsItems1ID        = (int)gameData.MiniMapTartarusIconsItems1ID;
                    TMPworldMapIconsItems2Type      = (int)gameData.MiniMapTartarusIconsItems2Type;
                    TMPworldMapIconsItems2ID        = (int)gameData.MiniMapTartarusIconsItems2ID;
                    TMPworldMapIconsItems3Type      = (int)gameData.MiniMapTartarusIconsItems3Type;
                    TMPworldMapIconsItems3ID        = (int)gameData.MiniMapTartarusIconsItems3ID;
                    break;

                case (int)Consts.LEVELS.LEVEL.LELANTOS:
                    TMPworldMapIconsItems1Type      = (int)gameData.MiniMapLelantosIconsItems1Type;
                    TMPworldMapIconsItems1ID        = (int)gameData.MiniMapLelantosIconsItems1ID;
                    TMPworldMapIconsItems2Type      = (int)gameData.MiniMapLelantosIconsItems2Type;
                    TMPworldMapIconsItems2ID        = (int)gameData.MiniMapLelantosIconsItems2ID;
                    TMPworldMapIconsItems3Type      = (int)gameData.MiniMapLelantosIconsItems3Type;
                    TMPworldMapIconsItems3ID        = (int)gameData.MiniMapLelantosIconsItems3ID;
                    break;

                case (int)Consts.LEVELS.LEVEL.AURA:
                    TMPworldMapIconsItems1Type      = (int)gameData.MiniMapAuraIconsItems1Type;
                    TMPworldMapIconsItems1ID        = (int)gameData.MiniMapAuraIconsItems1ID;
                    TMPworldMapIconsItems2Type      = (int)gameData.MiniMapAuraIconsItems2Type;
                    TMPworldMapIconsItems2ID        = (int)gameData.MiniMapAuraIconsItems2ID;
                    TMPworldMapIconsItems3Type      = (int)gameData.MiniMapAuraIconsItems3Type;
                    TMPworldMapIconsItems3ID        = (int)gameData.MiniMapAuraIconsItems3ID;
                    break;
            }
        }

        NumberItemIconsSelected          = 0;
        tmpLoadingScannerItems[0] = null;
        tmpLoadingScannerItems[1] = null;
        tmpLoadingScannerItems[2] = null;

        PopuplateItems((int)DataStoreInventory.ITEM_TYPE.TYPE_KEYS);
        PopuplateItems((int)DataStoreInventory.ITEM_TYPE.TYPE_TOOLS);
        PopuplateItems((int)DataStoreInventory.ITEM_TYPE.TYPE_WEAPONS);
        PopuplateItems((int)DataStoreInventory.ITEM_TYPE.TYPE_ARTIFACT_SCANNER);
        PopuplateItems((int)DataStoreInventory.ITEM_TYPE.TYPE_CREW);

        // Forcing the slot index keeps each saved item in its own slot. If only slot 3 was saved,
        // SetIconsItem would otherwise put it in free slot 1; with the force set to 2, only the
        // slot-3 branch can match.
        for(int i=0; i<tmpLoadingScannerItems.Length; i++)
        {
            if (tmpLoadingScannerItems[i])
            {

                loadingItemIconForceNum = i;
                tmpLoadingScannerItems[i].isOn = true;
            }
        }
        // Back to -1 so player clicks take the first free slot.
        loadingItemIconForceNum = -1;

        theItemScannerListBox.content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Adds a title row, then one row per item of this type whose ItemDistribution passes
    /// Utils.IsBitSet for planetID. Crew items use the plural label of type 3. Rows for items
    /// marked unknown are created but hidden, so navigation and saved-slot matching skip them. A
    /// title with no visible rows is hidden too.
    /// </summary>
    private void PopuplateItems(int itemType)
    {
        GameObject      NewTitle       =   Instantiate(Globals.GUIController.prefabWorldMapIconsItemTitle, theItemScannerListBox.content.transform);

        int itemTypeModified = itemType;
        if (itemType == (int)DataStoreInventory.ITEM_TYPE.TYPE_CREW)
        {
            itemTypeModified = 3;
        }
        NewTitle.GetComponent<TextMeshProUGUI>().text = Globals.DataStoreInventory.PluralizeItemType(itemTypeModified) + ":";
        bool itemFound = false;
        for (int i=0; i<Globals.DataStoreInventory.GetItemsCount(itemType); i++)
        {
            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem( itemType, i ).ItemDistribution, planetID))
            {
                GameObject      NewItem        =   Instantiate(Globals.GUIController.prefabWorldMapIconsItem, theItemScannerListBox.content.transform);
                NewItem.GetComponent<TextMeshProUGUI>().text                                    = Globals.DataStoreInventory.GetItem( itemType, i ).ItemName;
                NewItem.GetComponent<WorldMapIconsItem>().ItemType                              = itemType;
                NewItem.GetComponent<WorldMapIconsItem>().ItemID                                = i;
                // Row checkboxes take the puzzle toggle's colour, and their focus handling is
                // routed back to this window and the scanner group.
                NewItem.GetComponent<WorldMapIconsItem>().TheChkBox.targetGraphic.color         =  PuzzleIconsCB.targetGraphic.color;
                NewItem.GetComponent<WorldMapIconsItem>().TheChkBox.isOn                        =   false;
                NewItem.GetComponent<FocusControlWorldMap>().TheMain                            =   this;
                NewItem.GetComponent<FocusControlWorldMap>().FocusObjectGroup                   =   TabOrder[(int)TAB_GROUPS.ITEM_SCANNER];

                if (Globals.DataStoreInventory.IsUnknown(itemType, i)) //This means the player has skipped this item
                {
                    NewItem.SetActive(false);
                }
                else
                {
                    if (itemType == TMPworldMapIconsItems1Type && i == TMPworldMapIconsItems1ID)
                    {
                        tmpLoadingScannerItems[0] = NewItem.GetComponent<WorldMapIconsItem>().TheChkBox;
                    }
                    if (itemType == TMPworldMapIconsItems2Type && i == TMPworldMapIconsItems2ID)
                    {
                        tmpLoadingScannerItems[1] = NewItem.GetComponent<WorldMapIconsItem>().TheChkBox;
                    }
                    if (itemType == TMPworldMapIconsItems3Type && i == TMPworldMapIconsItems3ID)
                    {
                        tmpLoadingScannerItems[2] = NewItem.GetComponent<WorldMapIconsItem>().TheChkBox;
                    }
                    itemFound   =  true;
                    NewItem.SetActive(true);
                }
            }
        }
        if (itemFound == false)
        {
            NewTitle.SetActive(false);
        }
    }

    /// <summary>
    /// Checking puts the item in the first empty slot allowed by loadingItemIconForceNum, shows
    /// that slot's number on the row and in the legend, then draws every recorded position of the
    /// item. With all three slots full, no slot is taken and nothing is drawn. Unchecking empties
    /// the slot that holds the item and hides every map icon whose record matches it.
    /// </summary>
    public void SetIconsItem(int itemType, int itemID, bool chk, GameObject TheCB)
    {
        if (chk)
        {
            bool alreadySet = false;

            if (worldMapIconsItems1Type == -1 && ( loadingItemIconForceNum == -1 || loadingItemIconForceNum == 0 ))
            {
                worldMapIconsItems1Type       = itemType;
                worldMapIconsItems1ID         = itemID;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( true );
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[0];
                ItemScannerNums[0].SetActive(true);
                alreadySet  =  true;
            }
            else
            if (worldMapIconsItems2Type == -1 && ( loadingItemIconForceNum == -1 || loadingItemIconForceNum == 1 ))
            {
                worldMapIconsItems2Type       = itemType;
                worldMapIconsItems2ID         = itemID;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( true );
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[1];
                ItemScannerNums[1].SetActive(true);
                alreadySet  =  true;
            }
            else
            if (worldMapIconsItems3Type == -1 && ( loadingItemIconForceNum == -1 || loadingItemIconForceNum == 2 ))
            {
                worldMapIconsItems3Type       = itemType;
                worldMapIconsItems3ID         = itemID;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( true );
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[2];
                ItemScannerNums[2].SetActive(true);
                alreadySet  =  true;
            }

            if ( alreadySet )
            {
                // Show all the "found already" items...
                string key  = itemType + ":" + itemID;
                if ( AllPlanetItems.ContainsKey(key) )
                {
                    for (int i=0; i<AllPlanetItems[key].Count; i++)
                    {
                        SetItemIcon(itemType, itemID, AllPlanetItems[key][i].X, AllPlanetItems[key][i].Y);
                    }
                }
            }
        }
        else
        {
            bool unsetItem  =  false;

            if (worldMapIconsItems1Type == itemType && worldMapIconsItems1ID == itemID)
            {
                worldMapIconsItems1Type       = -1;
                worldMapIconsItems1ID         = -1;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( false );
                ItemScannerNums[0].SetActive(false);
                unsetItem       =  true;
            }
            else
            if (worldMapIconsItems2Type == itemType && worldMapIconsItems2ID == itemID)
            {
                worldMapIconsItems2Type       = -1;
                worldMapIconsItems2ID         = -1;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( false );
                ItemScannerNums[1].SetActive(false);
                unsetItem       =  true;
            }
            else
            if (worldMapIconsItems3Type == itemType && worldMapIconsItems3ID == itemID)
            {
                worldMapIconsItems3Type       = -1;
                worldMapIconsItems3ID         = -1;
                TheCB.GetComponent<WorldMapIconsItem>().TheIcon.SetActive( false );
                ItemScannerNums[2].SetActive(false);
                unsetItem       =  true;
            }

            if ( unsetItem == true )
            {
                // Hide all the map icons of this item...
                for (int i=0; i<itemIconData.Length; i++)
                {
                    if (itemIconData[i].itemType == itemType && itemIconData[i].itemID == itemID)
                    {
                        Globals.GUI_Hud.MiniMap.ItemIcons[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes a slot number from 1 to 3. Any other number, or an empty slot, leaves itemID at -1 and
    /// does nothing. Otherwise it selects, focuses and scrolls to the first visible row of that
    /// slot's item.
    /// </summary>
    public void ScrollToItemIconNum(int itemIconNum)
    {
        int    itemType            =   -1;
        int    itemID              =   -1;
        switch(itemIconNum)
        {
            case 1:
                itemType            =   worldMapIconsItems1Type;
                itemID              =   worldMapIconsItems1ID;
            break;

            case 2:
                itemType            =   worldMapIconsItems2Type;
                itemID              =   worldMapIconsItems2ID;
            break;

            case 3:
                itemType            =   worldMapIconsItems3Type;
                itemID              =   worldMapIconsItems3ID;
            break;
        }

        if (itemID != -1)
        {
            for (int i=0; i<TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.childCount; i++)
            {
                if ((TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy) && TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>() &&
                    TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>().ItemType == itemType &&
                    TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<WorldMapIconsItem>().ItemID   == itemID)
                {
                    selectedScannerItem = i;
                    TabOrder[(int)TAB_GROUPS.ITEM_SCANNER].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<FocusControlWorldMap>().SetFocus(true);
                    ScrollLBItemIntoView((int)TAB_GROUPS.ITEM_SCANNER, i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Writes the slot pairs into the current planet's columns of the game-wide GameData row
    /// (planet -1). A planet outside the four cases leaves those columns unset in the object passed
    /// to the update.
    /// </summary>
    private void WorldMapSaveData()
    {
        DataStoreDB.DataFields.GameData gameData = new DataStoreDB.DataFields.GameData();
        switch (planetID)
        {
            case (int)Consts.LEVELS.LEVEL.METIS:
                gameData.MiniMapMetisIconsItems1Type     = worldMapIconsItems1Type;
                gameData.MiniMapMetisIconsItems1ID       = worldMapIconsItems1ID;
                gameData.MiniMapMetisIconsItems2Type     = worldMapIconsItems2Type;
                gameData.MiniMapMetisIconsItems2ID       = worldMapIconsItems2ID;
                gameData.MiniMapMetisIconsItems3Type     = worldMapIconsItems3Type;
                gameData.MiniMapMetisIconsItems3ID       = worldMapIconsItems3ID;
                break;

            case (int)Consts.LEVELS.LEVEL.TARTARUS:
                gameData.MiniMapTartarusIconsItems1Type  = worldMapIconsItems1Type;
                gameData.MiniMapTartarusIconsItems1ID    = worldMapIconsItems1ID;
                gameData.MiniMapTartarusIconsItems2Type  = worldMapIconsItems2Type;
                gameData.MiniMapTartarusIconsItems2ID    = worldMapIconsItems2ID;
                gameData.MiniMapTartarusIconsItems3Type  = worldMapIconsItems3Type;
                gameData.MiniMapTartarusIconsItems3ID    = worldMapIconsItems3ID;
                break;

            case (int)Consts.LEVELS.LEVEL.LELANTOS:
                gameData.MiniMapLelantosIconsItems1Type  = worldMapIconsItems1Type;
                gameData.MiniMapLelantosIconsItems1ID    = worldMapIconsItems1ID;
                gameData.MiniMapLelantosIconsItems2Type  = worldMapIconsItems2Type;
                gameData.MiniMapLelantosIconsItems2ID    = worldMapIconsItems2ID;
                gameData.MiniMapLelantosIconsItems3Type  = worldMapIconsItems3Type;
                gameData.MiniMapLelantosIconsItems3ID    = worldMapIconsItems3ID;
                break;

            case (int)Consts.LEVELS.LEVEL.AURA:
                gameData.MiniMapAuraIconsItems1Type      = worldMapIconsItems1Type;
                gameData.MiniMapAuraIconsItems1ID        = worldMapIconsItems1ID;
                gameData.MiniMapAuraIconsItems2Type      = worldMapIconsItems2Type;
                gameData.MiniMapAuraIconsItems2ID        = worldMapIconsItems2ID;
                gameData.MiniMapAuraIconsItems3Type      = worldMapIconsItems3Type;
                gameData.MiniMapAuraIconsItems3ID        = worldMapIconsItems3ID;
                break;
        }

        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, gameData, Globals.DataStoreGeneral.CurrGameID, -1);
    }

    // Returns the index number of which slot icon was used...
    private int SetItemIcon(int itemType, int itemID, int x, int y)
    {
        int itemIconNum = -1;
        int iType = -1;

        if (itemType == worldMapIconsItems1Type && itemID == worldMapIconsItems1ID)
        {
            iType   = 0;
        }
        if (itemType == worldMapIconsItems2Type && itemID == worldMapIconsItems2ID)
        {
            iType   = 1;
        }
        if (itemType == worldMapIconsItems3Type && itemID == worldMapIconsItems3ID)
        {
            iType   = 2;
        }

        if (iType != -1)
        {
            itemIconsXrefIdx++;
            int tries = 0;
            while (true)
            {
                if (itemIconsXrefIdx >= Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.childCount)
                {
                    itemIconsXrefIdx = 0;
                }
                // Our check is if it's active, keep checking for different numbers until it wraps...
                if (!Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.GetChild( itemIconsXrefIdx ).gameObject.activeInHierarchy)
                {
                    break;
                }
                if (++tries >= Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.childCount)
                {
                    return itemIconNum;
                }
                itemIconsXrefIdx++;
            }
            Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.GetChild( itemIconsXrefIdx ).gameObject.SetActive( true );
            // Subtracting half a cell moves the icon from the cell's far edge given by CalcMapPos
            // to its centre.
            Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.GetChild( itemIconsXrefIdx ).GetComponent<RectTransform>().anchoredPosition = CalcMapPos(x,y) - new Vector2(Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE/2, Consts.MINIMAP.PPSQUARE*Consts.MINIMAP.SCALE/2);
            Globals.GUI_Hud.MiniMap.ItemsNumbersGroup.transform.GetChild( itemIconsXrefIdx ).GetComponent<Image>().sprite = ItemNumbers[iType];
            // Records the item on this icon so unchecking can find and hide it.
            itemIconData[itemIconsXrefIdx].itemType = itemType;
            itemIconData[itemIconsXrefIdx].itemID   = itemID;
            return itemIconsXrefIdx;
        }

        return itemIconNum;
    }


    /// <summary>
    /// Appends a grid position under the item's "type:id" key; duplicates are kept. It draws
    /// nothing: SetIconsItem draws the stored positions when the item's box is checked.
    /// </summary>
    public void AddPlanetItems(int itemType, int itemID, int x, int y)
    {
        string key  = itemType + ":" + itemID;

        if ( AllPlanetItems.ContainsKey(key) )
        {
            AllPlanetItems[key].Add((Utils.IntVector2)new Vector2(x,y));
        }
        else
        {
            AllPlanetItems.Add(key, new List<Utils.IntVector2>{new Utils.IntVector2(x, y)} );
        }
    }

    /// <summary>
    /// Moves focus to the TabOrder group go. An object not in TabOrder leaves the index unchanged
    /// and returns early. The old group loses its button highlight, or the shared FocusRect if it
    /// was not a button. A button gets the highlight with FocusRect hidden and EventSystem
    /// selection cleared. Either list scrolls to and focuses its current row under FocusRect. Any
    /// other group is shown with FocusRect and selected through FocusItem.
    /// </summary>
    public void SetTabIdx(GameObject go)
    {
        // Have we selected the same group?   If so, just return.
        int oldIdx  =   TabOrderIdx;
        for (int i=0; i<TabOrder.Length; i++)
        {
            if (TabOrder[i]==go)
            {
                TabOrderIdx = i;
                break;
            }
        }

        if (oldIdx==TabOrderIdx)
        {
            return;
        }

        if (oldIdx!=-1)
        {
            if (TabOrder[oldIdx].GetComponent<WorldMapButton>())
            {
                TabOrder[oldIdx].GetComponent<WorldMapButton>().Highlight( false );
            }
            else
            {
                Globals.GUIController.FocusRect.SetActive(false);
            }
        }

        if ( TabOrder[TabOrderIdx].GetComponent<WorldMapButton>())
        {
            Globals.GUIController.FocusRect.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
            TabOrder[TabOrderIdx].GetComponent<WorldMapButton>().Highlight(true);
        }
        else
        {
            if (TabOrderIdx == (int)TAB_GROUPS.TELEPORTERS)
            {
                EventSystem.current.SetSelectedGameObject(null);
                ScrollLBItemIntoView( TabOrderIdx, selectedTeleporter );
                // selectedTeleporter must be a valid row index here; OpenWindow sets it when the
                // last used teleporter is activated.
                TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedTeleporter).GetComponent<FocusControlWorldMap>().SetFocus(false);
                Globals.GUIController.FocusRect.SetActive(true);
            }
            else if (TabOrderIdx == (int)TAB_GROUPS.ITEM_SCANNER)
            {
                EventSystem.current.SetSelectedGameObject(null);
                ScrollLBItemIntoView( TabOrderIdx, selectedScannerItem );
                TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedScannerItem).GetComponent<FocusControlWorldMap>().SetFocus(false);
                Globals.GUIController.FocusRect.SetActive(true);
            }
            else
            {
                Globals.GUIController.FocusRect.SetActive(true);
                FocusItem( TabOrderIdx );
            }
        }
    }

    /// <summary>
    /// Indices into TabOrder and values of CurrTabGroup. Declared as int constants, so they serve
    /// as case labels and array indexes, and the (int) casts on them change nothing.
    /// </summary>
    public static class TAB_GROUPS
    {
        public const int HELP                     =  0;
        public const int TELEPORT                 =  1;
        public const int CANCEL                   =  2;
        public const int TELEPORTERS              =  3;
        public const int ICONS_PUZZLES            =  4;
        public const int ICONS_PORTALS            =  5;
        public const int ICONS_ITEMS              =  6;
        public const int ICONS_MISC               =  7;
        public const int ITEM_SCANNER             =  8;
    }

    /// <summary>
    /// Record of which item one HUD item icon shows. A new instance holds 0 in both fields.
    /// </summary>
    public class ItemData
    {
        public int itemType;
        public int itemID;
    }
}
