using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Keyboard and controller navigation for one inventory tab's grid, and for the relic list when tab
/// group 2 is active. Indices here are child positions under ScrollViewContent, and -1 means
/// nothing is selected.
/// </summary>
public class ShipInvTabScrollView : MonoBehaviour, IPointerClickHandler    // required interface when using the OnPointerClick method.
{
    public int SelectedInternalID = -1;
    public int MouseOverInternalID = -1;
    public int SelectedSubInteralID = -1;
    public int MouseOverSubInternalID = -1;
    public GameObject SelectedItemOverlay;
    public GameObject ScrollViewContent;
    public int NumColumns;
    public int NumRows;
    public int ActiveItems;

    
    private float ScrollWindowSize;
    /// <summary>
    /// These hold Time.time values used by AutoRepeatDelay. They stay at -1 until a navigation key
    /// has been pressed.
    /// </summary>
    private float keyDownStartTime = -1f;
    private float autoRepeatLastTime = -1f;
    private bool autoRepeatDoneOne;

    public int TabMainItemType;

    // this is so that after a gui change if the direction key is still pressed from original object it ignores it until released.
    public bool NeedRightKeyUpFirst;


    // argument is if tab is selected or not
    public void HighLightGroup(bool highlight)
    {
        // There is nothing to highlight until an item has been selected, and GetChild(-1) would
        // throw.
        if(SelectedInternalID != -1)
        {
            ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().HighLightGroup(highlight, true);
        }
    }



    // required interface when using the OnPointerClick method.
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking this view makes it the active tab group (1), where the grid keys below take
        // effect.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Change tab group
            Globals.ShipInventory.ChangeTabGroup(1);
        }
    }






    // this is to check for arrows to switch between lists like in pirate games
    public void KeyBoardCheck()
    {
        // This flag is set from outside while right is still held, so that press is not replayed
        // as a move in this list.
        if(NeedRightKeyUpFirst == true)
        {
            // if still down check on next frames
            if (Input.GetKey(KeyCode.RightArrow) == true)
            {
                return;
            }
            else// if released after a frame has passed its okay to start checking again
            {
                NeedRightKeyUpFirst = false;
                // On the frame the key comes up, processing is skipped so the release frame is not
                // read as new input.
                if (Input.GetKeyUp(KeyCode.RightArrow) == true)
                {
                    return;
                }
            }
        }



        // check for held any key down somewhere to see if auto advance should benign and track time
        // this is basically to make sure use has at least held a key for at least 0.5 seconds so it doesn't start advancing


        bool anyOfControllerKeyDown = false;

        //  GetKey = button held down - GetKeyDown = would just say pressed. 
        if (Globals.GUIController.InputNavUI_AnyKeyDown() == true) 
        {
            // track hold time and auto loop direction
            keyDownStartTime = Time.time;
            // Resetting these on each fresh press makes the first move happen at once and restarts
            // the repeat timing from this press.
            autoRepeatLastTime = Time.time;
            autoRepeatDoneOne = false;
        }



        // for the various lists and such we don't want to turn inputs into keybaord controller
        int TotalKeys = 0;
        // Keyboard keys are counted only while some key is down. The controller directions below
        // are counted either way.
        if (Input.anyKey == true) // using a key board instead of any controller?
        {
            // main keys, used as a total count to make sure only one key is held down
            TotalKeys += Input.GetKey(KeyCode.DownArrow) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.S) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.UpArrow) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.W) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.LeftArrow) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.A) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.RightArrow) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.D) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.Home) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.End) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.PageDown) == true ? 1 : 0;
            TotalKeys += Input.GetKey(KeyCode.PageUp) == true ? 1 : 0;
        }
        // main controller buttons as well
        TotalKeys += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true, true) == true ? 1 : 0;
        TotalKeys += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true, true) == true ? 1 : 0;
        TotalKeys += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true, true) == true ? 1 : 0;
        TotalKeys += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true, true) == true ? 1 : 0;

        // Exactly one navigation input must be held. With two, such as Up and Right, no move
        // happens.
        if (TotalKeys == 1)
        {

            // magic item animals live in their own container who the parent is the egg so we need to deal with that a bit different


            // HOLDING SHIFT
            if (TabMainItemType == 20 && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ||
                Globals.GUIController.InputNavUI_GetControllerHeld(9) || Globals.GUIController.InputNavUI_GetControllerHeld(7)))
            {
                // On a type 20 tab, Shift or controller buttons 9 or 7 step through the sub items
                // of the selected item instead of the grid. In every condition the key test comes
                // before AutoRepeatDelay, so the repeat timer is only used up by a key that is
                // actually down.
                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false, true) == true && AutoRepeatDelay() == true)
                {
                    // find animal sub item internal id we are currently on
                    int NewID = -1;
                    // The loop stops one short of the end so [i + 1] stays in range. With 4 sub
                    // items, i runs 0 to 2. When the current sub item is last in the order, NewID
                    // stays -1 and nothing moves.
                    for (int i = 0; i < ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem.Length - 1; i++)
                    {
                        if (ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItemKeyboardOrder[i] == SelectedSubInteralID)
                        {
                            NewID = ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItemKeyboardOrder[i + 1];
                            break;
                        }
                    }

                    // select new sub item if found
                    if(NewID != -1)
                    {
                        // NewID is a sub item index read from the keyboard order, not a position
                        // within that order.
                        ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[NewID].SelectItem(true);
                    }
                }

                // LEFT ARROW
                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false, true) == true && AutoRepeatDelay() == true)
                {
                    // find animal sub item internal id we are currently on
                    int NewID = -1;
                    // The loop starts at 1 so [i - 1] stays in range. When the current sub item is
                    // first in the order, NewID stays -1.
                    for (int i = 1; i < ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem.Length; i++)
                    {
                        if (ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItemKeyboardOrder[i] == SelectedSubInteralID)
                        {
                            NewID = ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItemKeyboardOrder[i - 1];
                            break;
                        }
                    }

                    // select new sub item if found
                    if (NewID != -1)
                    {
                        ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[NewID].SelectItem(true);
                    }
                }

                // HOME
                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true) == true)
                {
                    // Home and End pick by array position, not keyboard order, and need at least
                    // one sub item.
                    ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[0].SelectItem(true);
                }

                // END
                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true) == true)
                {
                    ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem.Length - 1].SelectItem(true);
                }
            }
            else // NO HOLDING SHIFT
            {



                // RIGHT ROW ARROW
                if (Globals.ShipInventory.CurrentTabGroup == 1)
                {
                    // items
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        // Right and left move by one index, so they run across row ends in the
                        // grid and stop only at 0 and ActiveItems - 1.
                        if (SelectedInternalID + 1 < ActiveItems)
                        {
                            // ok to bump right on inv items
                            ScrollItemIntoView(SelectedInternalID + 1, 1);
                            SelectItem(SelectedInternalID + 1, true);
                        }
                    }

                    // LEFT ROW ARROW
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        if (SelectedInternalID > 0)
                        {
                            // ok to bump left on inv items
                            ScrollItemIntoView(SelectedInternalID - 1, 0);
                            SelectItem(SelectedInternalID - 1, true);
                        }
                    }

                    // DOWN ARROW
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        // GridDown is given the last valid index, ActiveItems - 1, as its limit.
                        // An unchanged result means no move.
                        int NewValue = Globals.GUIController.GridDown(SelectedInternalID, ActiveItems - 1, NumColumns);
                        if (NewValue != SelectedInternalID)
                        {
                            // The view scrolls before the selection changes. Direction 1 is used
                            // for moves toward higher indices and 0 for lower ones.
                            ScrollItemIntoView(NewValue, 1);
                            SelectItem(NewValue, true);
                        }
                    }

                    // PageDown and PageUp read the keyboard directly, not through
                    // InputNavUI_GetKey like the arrows.
                    if (Input.GetKey(KeyCode.PageDown) == true && AutoRepeatDelay() == true)
                    {
                        int NewValue = Globals.GUIController.GridPageDown(SelectedInternalID, ActiveItems - 1, NumColumns, NumRows);
                        if (NewValue != SelectedInternalID)
                        {
                            ScrollItemIntoView(NewValue, 1);
                            SelectItem(NewValue, true);
                        }
                    }

                    // UP ARROW
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        // Up steps back one row by index: with 4 columns, 9 goes to 5. From 2 the
                        // result would be -2, so nothing moves.
                        int NewValue = SelectedInternalID - NumColumns;
                        if (NewValue >= 0)
                        {
                            ScrollItemIntoView(NewValue, 0);
                            SelectItem(NewValue, true);
                        }
                    }

                    if (Input.GetKey(KeyCode.PageUp) == true && AutoRepeatDelay() == true)
                    {
                        int NewValue = Globals.GUIController.GridPageUp(SelectedInternalID, NumColumns, NumRows);
                        if (NewValue != SelectedInternalID)
                        {
                            ScrollItemIntoView(NewValue, 0);
                            SelectItem(NewValue, true);
                        }
                    }

                    // HOME KEY
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true) == true)
                    {
                        // The scrollbar is set only when this object has a ScrollRect. The
                        // selection changes either way.
                        if (GetComponent<ScrollRect>())
                        {
                            GetComponent<ScrollRect>().verticalScrollbar.value = 1;
                        }

                        SelectItem(0, true);
                        // set scroll rect sroll bar to the top
                    }

                    // END KEY
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true) == true)
                    {
                        if (GetComponent<ScrollRect>())
                        {
                            GetComponent<ScrollRect>().verticalScrollbar.value = 0;
                        }

                        // This needs ActiveItems to be at least 1.
                        SelectItem(ActiveItems - 1, true);
                        // set scroll rect sroll bar to the bottom
                    }
                }

                // relics
                if (Globals.ShipInventory.CurrentTabGroup == 2)
                {
                    // RIGHT ROW ARROW//RightArrow
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        // Bounds use the live child count of RelicItems, so the last relic is at
                        // childCount - 1.
                        if (Globals.ShipInventory.RelicSelectedItem < Globals.ShipInventory.RelicItems.transform.childCount - 1)
                        {
                            // ok to bump right on inv items
                            Globals.ShipInventory.RelicItems.transform.GetChild(Globals.ShipInventory.RelicSelectedItem + 1).GetComponent<ShipRelicItem>().SelectItem();
                        }
                    }

                    // LEFT ROW ARROW
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false, true) == true && AutoRepeatDelay() == true)
                    {
                        if (Globals.ShipInventory.RelicSelectedItem > 0)
                        {
                            // ok to bump left on inv items
                            Globals.ShipInventory.RelicItems.transform.GetChild(Globals.ShipInventory.RelicSelectedItem - 1).GetComponent<ShipRelicItem>().SelectItem();
                        }
                    }

                    // HOME KEY
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true) == true)
                    {
                        // Home and End need at least one relic child.
                        Globals.ShipInventory.RelicItems.transform.GetChild(0).GetComponent<ShipRelicItem>().SelectItem();
                    }

                    // END KEY
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true) == true)
                    {

                        Globals.ShipInventory.RelicItems.transform.GetChild(Globals.ShipInventory.RelicItems.transform.childCount - 1).GetComponent<ShipRelicItem>().SelectItem();
                    }


                }
            }
        }
    }



    /// <summary>
    /// Scrolling happens only when a ScrollRect is on this object. item is a child index of
    /// ScrollViewContent, and spacing and top padding come from its GridLayoutGroup.
    /// </summary>
    public void ScrollItemIntoView(int item, int dir)
    {
        if (GetComponent<ScrollRect>())
        {
            Globals.GUIController.GridScrollIntoView(dir, ScrollViewContent.transform.GetChild(item).GetComponent<RectTransform>(), 
                ScrollViewContent.GetComponent<RectTransform>(), ScrollViewContent.GetComponent<GridLayoutGroup>().spacing.y,
                ScrollViewContent.GetComponent<GridLayoutGroup>().padding.top,
                NumRows);
        }
    }


    /// <summary>
    /// This works like ScrollItemIntoView but takes no direction.
    /// </summary>
    public void ScrollItemIntoView3(int item)
    {
        if (GetComponent<ScrollRect>())
        {
            Globals.GUIController.GridScrollIntoView3(ScrollViewContent.transform.GetChild(item).GetComponent<RectTransform>(),
                ScrollViewContent.GetComponent<RectTransform>(), ScrollViewContent.GetComponent<GridLayoutGroup>().spacing.y,
                ScrollViewContent.GetComponent<GridLayoutGroup>().padding.top,
                NumRows);
        }
    }




    public void SelectItem(int internalID, bool processSubItem)
    {
        // select the item
        ScrollViewContent.transform.GetChild(internalID).GetComponent<ShipInvItem>().SelectItem(processSubItem);
    }



    /// <summary>
    /// Returns true on the first call after a fresh press. After that it returns true only once the
    /// key has been held over 0.5 s and more than 0.1 s has passed since the last move. Example: a
    /// press at t = 10.0 moves at 10.0, moves again on the first frame after 10.5, then about every
    /// 0.1 s.
    /// </summary>
    private bool AutoRepeatDelay()
    {
        if(autoRepeatDoneOne == false || (autoRepeatDoneOne == true && Time.time - keyDownStartTime > 0.5f && Time.time - autoRepeatLastTime > 0.1f))
        {
            // its time to move
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
            return true;
        }

        return false;
    }



    // type of the selected item, sub items decide between animal and non animal
    public int GetSelectedItemType()
    {
        int SelectedType;
        // On type 20 tabs the type comes from the selected sub item: 20 when isAnimal, otherwise
        // 3. SelectedSubInteralID must therefore be a valid sub item index.
        if (TabMainItemType == 20)
        {
            if (ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[SelectedSubInteralID].isAnimal == true)
            {
                SelectedType = 20;
            }
            else
            {
                SelectedType = 3;
            }
        }
        else
        {
            SelectedType = ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ItemType;
        }

        return SelectedType;
    }



    // id of the selected item, taken from the sub item on grouped tabs
    public int GetSelectedItemID()
    {
        int SelectedID;
        // Same rule as GetSelectedItemType: on type 20 tabs the ID is read from the selected sub
        // item.
        if (TabMainItemType == 20)
        {
            SelectedID = ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[SelectedSubInteralID].ItemID;
        }
        else
        {
            SelectedID = ScrollViewContent.transform.GetChild(SelectedInternalID).GetComponent<ShipInvItem>().ItemID;
        }

        return SelectedID;
    }
}
