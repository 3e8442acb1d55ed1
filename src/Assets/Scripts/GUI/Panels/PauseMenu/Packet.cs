using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// Transparent full screen backdrop and child panel to hold items open upon collecting them.
public class Packet : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Fillers pad the grid to whole rows of this many cells. Keep it equal to NumColumns or the
    /// last row comes out ragged.
    /// </summary>
    private const int NUM_ITEMS_PER_LINE = 4;

    public PacketButton[] PacketButtons;                          // 0: Take all, 1: Take selected, 2: Close
    public GameObject PanelDisable;                               // The prevents GUI being usable when a messagebox is up
    public GameObject PacketItemsContainer;                       // Holds list of items
    public GameObject PacketItemPrefab;                           // Instantiate one of these for each item
    public GameObject PacketItemFillerPrefab;                     // Instantiate filler to pretty layout last row
    public TextMeshProUGUI TheTitle;                                // Title of chest
    public TextMeshProUGUI TheWeight;                               // Total weight of selected item(s)

    /// <summary>
    /// TakeToken and the mini map chest flash act only when this is not -1.
    /// </summary>
    private int puzzleID = -1;  // If it's -1 then dlg is viewing a chest, if 0 or greater then it's a chest token puzzle
    public int selectedButton = -1;                                 // Current selected button 0, 1 or 2
    public int CurrItem = -1;                                       // Current selected item 0, 1, etc
    public int CurrShiftSelItem = -1;                               // Current multi item select with shift (could double as current SelItem)

    /// <summary>
    /// These use unscaled time, so auto repeat still runs while the game is paused behind the
    /// panel.
    /// </summary>
    private float keyDownStartTime = -1, autoRepeatLastTime = -1;   // Used to add auto repeat when a key / dpad held down
    /// <summary>
    /// This is a running total. SetWeight adds deltas to it, and OpenWindow resets it to 0.
    /// </summary>
    private float selectedWeight = 0;                               // Total weight of selected item(s)

    int NumColumns = 4;                                             // Colums of items
    int NumRows = 2;                                                // Rows of items

    private System.Action EmptyCallBack;                            // What to do when chest has been emptied
    private List<PacketData> RefToPacketList;                       // Reference to packet list in data store

    /// <summary>
    /// Only the first itemCount children are real items; any after them are filler prefabs. Every
    /// loop bounded by itemCount therefore skips fillers.
    /// </summary>
    private int itemCount;                                          // Number of items shown in the list

    // What tab group should be highlighted 
    public int CurrTabGroup = TAB_GROUPS.ITEMS;                     // 0: Item list, 1 = Take All button, 2 = Take selected button

    public static class BUTTONS
    {
        public const int TAKE_ALL = 0;
        public const int TAKE_SELECTED = 1;
        public const int CLOSE = 2;
    }

    public static class TAB_GROUPS
    {
        public const int ITEMS = 0;
        public const int TAKE_ALL = 1;
        public const int TAKE_SELECTED = 2;
    }

    // Packet types of SetData and the item type of a token
    public const int PACKET_PUZZLECHEST = Consts.INVENT.PACKET_INFO.PACKET_TYPE.CHEST;
    public const int PACKET_UNKNGRAVE = Consts.INVENT.PACKET_INFO.PACKET_TYPE.UNKNOWN_GRAVE;
    public const int PACKET_ITEM_TOKEN = Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN;

    public class PacketData
    {
        public int ItemType, ItemID, Qty;
    }

    /// <summary>
    /// The value is a delta, positive on select and negative on deselect. The warning colour shows
    /// once backpack plus selection passes the max, e.g. 40 + 15 = 55 &gt; 50.
    /// </summary>
    public void SetWeight(float val)
    {
        selectedWeight += val;
        TheWeight.text = string.Format("Weight: {0}kg", selectedWeight);

        if (Globals.GUI_Backpack.GetCurrWeight() + selectedWeight > Globals.GUI_Backpack.maxWeight)
        {
            TheWeight.color = Globals.GUIController.TextWarningDark;
        }
        else
        {
            TheWeight.color = Globals.GUIController.OrangeDarkColor;
        }
    }

    /// <summary>
    /// Call this before OpenWindow, which reads the list. The list is kept by reference: Take
    /// writes remaining quantities into it and removes emptied entries from it directly.
    /// </summary>
    public void SetData(int type, List<PacketData> refToPacketList, System.Action emptyCallBack, int pID = -1)
    {
        string title = "";

        switch (type)
        {
            case 1: title = "Puzzle Chest"; break;
            case 0: title = "Grave"; break;
            case 2: title = "Unknown Grave"; break;
        }

        // Take maps this type to the reason code passed to AddToBackpack.
        packetType = type;

        TheTitle.text = title;
        RefToPacketList = refToPacketList;
        EmptyCallBack = emptyCallBack;
        puzzleID = pID;
    }

    public void DeSelectAll()
    {
        for (int i = 0; i < itemCount; i++)
        {
            // Only selected items are deselected, so each one's weight is subtracted exactly once.
            if (PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().Selected.activeSelf)
            {
                PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().DeSelectItem();
            }
        }
    }

    bool autoRepeatDoneOne;

    private void Awake() // called during Init not Start
    {
        // The wait uses the length of the same sound ButtonAction plays, so the action starts as
        // the sound ends. It must be set before the first ButtonAction.
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) // or .Right
        {
            // Click out of item focus
            ChangeTabGroup(0);
        }
    }

    private void OnEnable()
    {
        EnablePanel();
    }

    public void Update()
    {
        // Check input for Ctrl + A, Up, Down, Left, Right, Home, End, PgUp, PgDown
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            // Closing does not return here, so the checks below still run this frame on a
            // deactivated panel.
            CloseWindow();
        }

        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab))
        {
            // -1 means cycle to the next group; ChangeTabGroup reads Shift itself to step
            // backwards.
            ChangeTabGroup(-1);
        }

        // Input nav explicitely listening to both left or right control keys as either can be held down
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                // Select all
                for (int i = 0; i < itemCount; i++)
                {
                    // Forced multi select adds to the selection without clearing it. The weight of
                    // items already selected is not added again.
                    PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().SelectItem(true);
                }
                // With no current item, the next single nav key jumps to item 0 instead of moving
                // from the last item.
                CurrItem = -1;
            }
        }

        if (Globals.GUIController.InputNavUI_AnyKeyDown())
        {
            // A fresh press resets the repeat timers, so the first AutoRepeatDelay call after it
            // passes at once.
            keyDownStartTime = Time.unscaledTime;
            autoRepeatLastTime = Time.unscaledTime;
            autoRepeatDoneOne = false;
        }

        // Check for input from arrow keys. We need to schedule some of this for next update to ensure OpenWindow() has completed.
        int numKeysPressed = 0;
        // Navigation below runs only when exactly one nav key is held. Ctrl is counted, so Ctrl+A
        // or Ctrl+arrow does nothing here. Shift is not counted, so Shift+arrow still moves and
        // extends the selection.
        if (Input.anyKey)
        {
            // Input from keyboard. Allow multiple arrows and ctrl key for multi-select.
            // This also needs to be done because in some control layouts NAV keys are in different places
            numKeysPressed = (Input.GetKey(KeyCode.DownArrow)    ? 1 : 0) +
                             (Input.GetKey(KeyCode.S)            ? 1 : 0) +
                             (Input.GetKey(KeyCode.UpArrow)      ? 1 : 0) +
                             (Input.GetKey(KeyCode.W)            ? 1 : 0) +
                             (Input.GetKey(KeyCode.LeftArrow)    ? 1 : 0) +
                             (Input.GetKey(KeyCode.A)            ? 1 : 0) +
                             (Input.GetKey(KeyCode.RightArrow)   ? 1 : 0) +
                             (Input.GetKey(KeyCode.D)            ? 1 : 0) +
                             (Input.GetKey(KeyCode.Home)         ? 1 : 0) +
                             (Input.GetKey(KeyCode.End)          ? 1 : 0) +
                             (Input.GetKey(KeyCode.PageUp)       ? 1 : 0) +
                             (Input.GetKey(KeyCode.PageDown)     ? 1 : 0) +
                             (Input.GetKey(KeyCode.LeftControl)  ? 1 : 0) +
                             (Input.GetKey(KeyCode.RightControl) ? 1 : 0);
        }

        // Joystick may send both axis at the same time. No don't who so set max of one axis
        numKeysPressed += (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true)    ? 1 : 0) +
                          (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true)   ? 1 : 0) +
                          (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true)      ? 1 : 0) +
                          (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true)    ? 1 : 0);

        switch (CurrTabGroup)
        {
            case TAB_GROUPS.ITEMS:

                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    // Confirm with no focused item takes everything; otherwise it takes the
                    // selection.
                    if (CurrItem == -1)
                    {
                        PacketButtons[0].ClickButton(); // TAKE_ALL
                    }
                    else
                    {
                        PacketButtons[1].ClickButton(); // TAKE_SELECTED
                    }
                }

                if (numKeysPressed == 1)
                {
                    // Single cursor key pressed
                    if (CurrItem == -1 && Globals.GUIController.InputNavUI_AnyKeyDown())
                    {
                        // The first press with nothing current only selects item 0 and does not
                        // move.
                        if (AutoRepeatDelay())
                        {
                            // Select first item in list
                            ScrollItemIntoView(0, 1);
                            PacketItemsContainer.transform.GetChild(0).GetComponent<PacketItem>().SelectItem(false);
                        }
                    }
                    else
                    {
                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow))
                        {
                            // Cursor Right
                            if (AutoRepeatDelay() && CurrItem < itemCount - 1)
                            {
                                // Movement stops at either end of the list and never wraps.
                                ScrollItemIntoView(CurrItem + 1, 1);
                                PacketItemsContainer.transform.GetChild(CurrItem + 1).GetComponent<PacketItem>().SelectItem(false);
                            }
                        }

                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow))
                        {
                            // Cursor left
                            if (AutoRepeatDelay() && CurrItem > 0)
                            {
                                ScrollItemIntoView(CurrItem - 1, 0);
                                PacketItemsContainer.transform.GetChild(CurrItem - 1).GetComponent<PacketItem>().SelectItem(false);
                            }
                        }

                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
                        {
                            // Cursor down
                            if (AutoRepeatDelay())
                            {
                                // An unchanged result means there was no row to move to, so
                                // nothing is reselected.
                                int newSelItem = Globals.GUIController.GridDown(CurrItem, itemCount - 1, NumColumns);
                                if (newSelItem != CurrItem)
                                {
                                    ScrollItemIntoView(newSelItem, 1);
                                    PacketItemsContainer.transform.GetChild(newSelItem).GetComponent<PacketItem>().SelectItem(false);
                                }
                            }
                        }

                        // PageUp and PageDown are read straight from the keyboard, not through the
                        // UI nav input.
                        if (Input.GetKey(KeyCode.PageDown))
                        {
                            // Page down with multi select
                            if (AutoRepeatDelay())
                            {
                                int newSelItem = Globals.GUIController.GridPageDown(CurrItem, itemCount - 1, NumColumns, NumRows);
                                if (newSelItem != CurrItem)
                                {
                                    ScrollItemIntoView(newSelItem, 1);
                                    PacketItemsContainer.transform.GetChild(newSelItem).GetComponent<PacketItem>().SelectItem(false);
                                }
                            }
                        }

                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow))
                        {
                            // Cursor up
                            if (AutoRepeatDelay())
                            {
                                // Up goes back one row. With 4 columns, item 6 goes to 2; item 2
                                // gives -2 and is ignored.
                                int newSelItem = CurrItem - NumColumns;

                                if (newSelItem >= 0)
                                {
                                    ScrollItemIntoView(newSelItem, 0);
                                    PacketItemsContainer.transform.GetChild(newSelItem).GetComponent<PacketItem>().SelectItem(false);
                                }
                            }
                        }

                        if (Input.GetKey(KeyCode.PageUp))
                        {
                            // Page Up with multi select
                            if (AutoRepeatDelay())
                            {
                                int newSelItem = Globals.GUIController.GridPageUp(CurrItem, NumColumns, NumRows);
                                if (newSelItem != CurrItem)
                                {
                                    ScrollItemIntoView(newSelItem, 0);
                                    PacketItemsContainer.transform.GetChild(newSelItem).GetComponent<PacketItem>().SelectItem(false);
                                }
                            }
                        }

                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home))
                        {
                            // Select first item in list
                            ScrollItemIntoView(0, 0);
                            // Home and End skip the repeat delay and reselect every frame while
                            // held. Reselecting the same item leaves the weight unchanged.
                            PacketItemsContainer.transform.GetChild(0).GetComponent<PacketItem>().SelectItem(false);
                        }

                        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End))
                        {
                            // Select last item in list
                            ScrollItemIntoView(itemCount - 1, 1);
                            PacketItemsContainer.transform.GetChild(itemCount - 1).GetComponent<PacketItem>().SelectItem(false);
                        }

                    }
                }
                break;

            case TAB_GROUPS.TAKE_ALL:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    PacketButtons[0].ClickButton(); // TAKE_ALL
                }
                break;

            case TAB_GROUPS.TAKE_SELECTED:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    PacketButtons[1].ClickButton(); // TAKE_SELECTED
                }
                break;
        }
        // These controller shortcuts work whatever the current tab group is.
        if (Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            PacketButtons[0].ClickButton(); // TAKE_ALL
        }
        if (Globals.GUIController.InputNavUI_GetControllerDown(21))
        {
            PacketButtons[1].ClickButton(); // TAKE_SELECTED
        }
    }


    /// Scroll item into view if not already visible. Point at top if scroll up, bottom if scroll down
    private void ScrollItemIntoView(int item, int dir)
    {
        Globals.GUIController.GridScrollIntoView(dir,
                                                 PacketItemsContainer.transform.GetChild(item).GetComponent<RectTransform>(),
                                                 PacketItemsContainer.GetComponent<RectTransform>(),
                                                 PacketItemsContainer.GetComponent<GridLayoutGroup>().spacing.y,
                                                 PacketItemsContainer.GetComponent<GridLayoutGroup>().padding.top,
                                                 NumRows
                                                 );
    }

    private bool AutoRepeatDelay() // Auto repeat a key held down.
    {
        // The first call after a press passes. Later calls wait until 0.5 s after the press and
        // then pass at most once per 0.1 s. A key held for 1 s acts about six times.
        bool canPerform = (!autoRepeatDoneOne ||
                           (autoRepeatDoneOne && (Time.unscaledTime - keyDownStartTime > 0.5f &&
                                                  Time.unscaledTime - autoRepeatLastTime > 0.1f)));

        if (canPerform)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.unscaledTime;
        }

        return canPerform;
    }

    private void CloseWindow()
    {
        // The game is only paused in a world, so it is only unpaused there.
        if (Globals.DataStoreGeneral.CurrWorldID != -1) // If in the game world (so not in the menu)
        {
            Globals.LevelController.UnPauseGame();
        }

        while (PacketItemsContainer.transform.childCount != 0)
        {
            // DestroyImmediate lowers childCount at once. A deferred Destroy would leave the count
            // unchanged and this loop would never end.
            GameObject.DestroyImmediate(PacketItemsContainer.transform.GetChild(0).gameObject);
        }

        // Deactivating also stops Update from running.
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
    }

    public void OpenWindow()
    {
        // Deselect the button if one is selected
        if (selectedButton != -1 && selectedButton != 2)
        {
            // The Close button has no selected styling, since SelectButton skips type 2.
            PacketButtons[selectedButton].UnSelectButton();
        }

        // Reset some stuff
        selectedButton = -1;
        CurrItem = -1;
        CurrShiftSelItem = -1;
        itemCount = 0;
        selectedWeight = 0;

        // Called directly because OnEnable only fires if the object was inactive.
        EnablePanel();

        this.gameObject.SetActive(true);

        // Stop ability to bring up other screens with inventory button
        Globals.GUIController.ModalShow(gameObject);
        GetComponent<PanelBackground>().CalcBackground();

        // Set scroll to top initially
        PacketItemsContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // Fill packet with items
        for (int i = 0; i < RefToPacketList.Count; i++)
        {
            // Children are created in list order, so sibling index i matches RefToPacketList[i].
            // Take depends on this.
            GameObject packetItem = GameObject.Instantiate(PacketItemPrefab, PacketItemsContainer.transform);
            packetItem.GetComponent<PacketItem>().Packet = this;

            // Same item details
            packetItem.GetComponent<PacketItem>().ItemType = RefToPacketList[i].ItemType;
            packetItem.GetComponent<PacketItem>().ItemID = RefToPacketList[i].ItemID;
            packetItem.GetComponent<PacketItem>().ItemQty = RefToPacketList[i].Qty;
            // The quantity box widens with digit count: 70 up to 99, 80 from 100 to 999, and 100
            // from 1000.
            packetItem.GetComponent<PacketItem>().ItemQtyContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 45);
            if (RefToPacketList[i].Qty > 99)
            {
                packetItem.GetComponent<PacketItem>().ItemQtyContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 45);
            }
            if (RefToPacketList[i].Qty > 999)
            {
                packetItem.GetComponent<PacketItem>().ItemQtyContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 45);
            }
            packetItem.GetComponent<PacketItem>().ItemName.text = Globals.DataStoreInventory.GetItem(RefToPacketList[i].ItemType, RefToPacketList[i].ItemID).ItemName;
            packetItem.GetComponent<PacketItem>().ItemQtyText.text = RefToPacketList[i].Qty.ToString();

            var rect = new Rect();
            // Column is the fractional part of index / atlas width times the width; row is the
            // whole part. Each is offset by one pixel to skip the border. With 16 sprites per row,
            // icon 37 is 37/16 = 2.3125, giving column 5, row 2.
            rect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] *
                    (Globals.DataStoreInventory.GetItem(RefToPacketList[i].ItemType, RefToPacketList[i].ItemID).IconSprite / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3] % 1f *
                    Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];

            rect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] *
                    (int)(Globals.DataStoreInventory.GetItem(RefToPacketList[i].ItemType, RefToPacketList[i].ItemID).IconSprite / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) +
                    Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];

            rect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
            rect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
            packetItem.GetComponent<PacketItem>().ItemIcon.uvRect = rect;

            // Backgrounds under ransom marker and item row
            Globals.DataStoreInventory.SetItemBackGradient(RefToPacketList[i].ItemType,
                                                           RefToPacketList[i].ItemID,
                                                           packetItem.GetComponent<PacketItem>().RansomMarker,
                                                           packetItem.GetComponent<PacketItem>().GradientImage, false, true);

            // Every item starts selected, and its weight is added as it goes.
            packetItem.GetComponent<PacketItem>().SelectItem(true);

            itemCount++;
        }
        CurrItem = -1;

        // Filler row of items to keep everything neat and tidy
        int numItemsToFillOut = NUM_ITEMS_PER_LINE - (RefToPacketList.Count % NUM_ITEMS_PER_LINE);
        if (numItemsToFillOut == NUM_ITEMS_PER_LINE)
        {
            numItemsToFillOut = 0;
        }
        if (RefToPacketList.Count <= 4)
        {
            // Fill a full line when there's only 1 line.
            numItemsToFillOut += 4;
        }
        for (int i = 0; i < numItemsToFillOut; i++)
        {
            GameObject.Instantiate(PacketItemFillerPrefab, PacketItemsContainer.transform);
        }

        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            // With a controller the list takes focus so it can be navigated straight away.
            ChangeTabGroup(TAB_GROUPS.ITEMS);
        }
        else
        {
            ChangeTabGroup(TAB_GROUPS.TAKE_ALL); // else controller won't be able to navigate when it's next used
        }
    }

    private void DisablePanel()
    {
        // This stops Update input, and the blocker covers the GUI while the sound plays or a
        // message box is up.
        enabled = false;
        PanelDisable.SetActive(true);
    }

    private void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive(false);
    }

    public void ButtonAction()
    {
        DisablePanel();
        Globals.SoundController.PlaySound(9);
        StartCoroutine(ButtonActionInternal());
    }

    WaitForSecondsRealtime WFSR; // Set this up during Init, not Start
    public IEnumerator ButtonActionInternal()
    {
        yield return WFSR; // Let sound play out first before reloading the level

        // selectedButton was set by SelectButton just before ButtonAction, and is read after the
        // delay.
        switch (selectedButton)
        {
            case 0: // Take all
                Take(true);
                break;
            case 1: // Take selected
                Take(false);
                break;
            case 2: // Close
                CloseWindow();
                break;
        }
    }

    private int packetType;

    private void Take(bool takeAll)
    {
        bool ransomTaken = false;
        bool cantTakeAll = true;

        Globals.SoundController.PlaySound(3);

        int dataIndex = 0;
        int tokenID = -1;

        // dataIndex runs in step with the child index, relying on the order set up in OpenWindow.
        // Nothing is removed from the list until after this loop, so the indices stay aligned.
        for (int i = 0; i < itemCount; i++)
        {
            if (takeAll || PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().Selected.activeSelf)
            {
                int r = -1;
                switch (packetType)
                {
                    case 1: r = 4; break; // Puzzle chest
                    case 0: r = 3; break; // Grave
                    case 2: r = 5; break; // Unknown grave
                }

                // Give items to player
                int remainder = Globals.GUI_Backpack.AddToBackpack(RefToPacketList[dataIndex].ItemType, RefToPacketList[dataIndex].ItemID, RefToPacketList[dataIndex].Qty, true, -1, false, r);
                // Any amount taken at all sets ransomTaken, and records the ID if the item is type
                // 29.
                if (remainder != RefToPacketList[dataIndex].Qty)
                {
                    ransomTaken = true;
                    if (RefToPacketList[dataIndex].ItemType == 29)
                    {
                        tokenID = RefToPacketList[dataIndex].ItemID;
                    }
                }
                // cantTakeAll stays true only if every attempted item fit in full.
                if (remainder != 0)
                {
                    RefToPacketList[dataIndex].Qty = remainder;
                    cantTakeAll = false;
                }
                else
                {
                    RefToPacketList[dataIndex].Qty = 0;
                }
            }
            dataIndex++;
        }

        // Remove all collected (qty == 0) from list
        for (int i = RefToPacketList.Count - 1; i >= 0; i--)
        {
            // Removing from the end keeps the remaining indices valid.
            if (RefToPacketList[i].Qty == 0)
            {
                RefToPacketList.RemoveAt(i);
            }
        }

        if (RefToPacketList.Count == 0) // List of data might be empty
        {
            // The callback runs before TakeToken and CloseWindow, matching the order the comments
            // require.
            EmptyCallBack.Invoke(); // Packet level deletes chest data in data store. Level will be deleted too.
            TakeToken(tokenID); // Must do before close window or data will be deleted by close window (closeWindow calls exit level)           

            CloseWindow();

            // Stop flashing on mini map picture
            if (puzzleID != -1)
            {
                Globals.GUI_Hud.MiniMap.StopFlashingChest(puzzleID);
            }
        }
        else
        {
            // Everything attempted fit, and only unselected items remain, so close with no
            // message.
            if (cantTakeAll)
            {
                TakeToken(tokenID); // token is rendered invisble if one item successful removed
                CloseWindow();
                return;
            }
            string str;
            if (ransomTaken)
            {
                str = "Can't get all items. Backpack is too heavy!";
            }
            else
            {
                str = "Can't get items. Backpack is too heavy!";
            }

            // Input stays blocked until OK, which then gives the token and closes the window.
            DisablePanel();
            Globals.GUIController.DisplayModalInfo(str, new string[] { "OK" }, new System.Action[] {
                () =>
                {
                    TakeToken(tokenID);
                    CloseWindow();
                } },
                0, 0, 0);
        }
    }

    private void TakeToken(int tID)
    {
        if (puzzleID != -1)
        {
            Globals.GUI_Backpack.AddedTokenToBackPack(tID);
        }
    }

    // Tab groups for directional input control.
    // 0: Item list, 1 = Take All button, 2 = Take selected button
    public void ChangeTabGroup(int newGroup)
    {
        // A -1 always proceeds, since it means cycle; picking the current group again is ignored.
        if (newGroup != -1 && newGroup == CurrTabGroup) // If clicking on same spot, do nothing
        {
            return;
        }

        // Set background of current selection back to orange
        switch (CurrTabGroup)
        {
            case 0: // Item List
                for (int i = 0; i < itemCount; i++)
                {
                    PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().HighlightFocus(false);
                }
                break;
            case 1: // Take All
                PacketButtons[0].UnSelectButton();
                break;
            case 2: // Take Selected
                PacketButtons[1].UnSelectButton();
                break;
        }

        if (newGroup == -1)
        {
            // Tabbing around screen. Special tool tip highlight switching sorted.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                // Groups wrap around in the range 0 to 2.
                CurrTabGroup--;
                if (CurrTabGroup < 0)
                {
                    CurrTabGroup = TAB_GROUPS.TAKE_SELECTED;
                }
            }
            else
            {
                CurrTabGroup++;
                if (CurrTabGroup > TAB_GROUPS.TAKE_SELECTED)
                {
                    CurrTabGroup = TAB_GROUPS.ITEMS;
                }
            }
        }
        else
        {
            // Switching with mouse
            CurrTabGroup = newGroup;
        }
        // Set background of new selection to dark grey

        switch (CurrTabGroup)
        {
            case 0: // Item List
                for (int i = 0; i < itemCount; i++)
                {
                    PacketItemsContainer.transform.GetChild(i).GetComponent<PacketItem>().HighlightFocus(true);
                }
                break;
            case 1: // Take All
                PacketButtons[0].SelectButton();
                break;
            case 2: // Take Selected
                PacketButtons[1].SelectButton();
                break;
        }
    }
}
