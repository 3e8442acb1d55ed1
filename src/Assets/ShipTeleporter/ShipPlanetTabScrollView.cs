/*
 * Manages one scrollable grid of planet items for the ship teleporter. PopulateItems fills
 * pre-built child cells under ScrollViewContent from inventory, animal or enemy data for a planet.
 * KeyBoardCheck moves the selection through the filled cells with the arrow, WASD, Page, Home and
 * End keys. Filled cells occupy sibling indices 0 to NumActiveItems - 1, and SelectedItem,
 * MouseOverItem and each cell's InternalID all refer to those indices. Selection itself is done by
 * ShipPlanetItem.SelectItem, which writes SelectedItem and virtualSelectedColumn back here.
 * Vertical moves compare cell positions rather than stepping by NumColumns, because enemy rows mix
 * cell widths.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipPlanetTabScrollView : MonoBehaviour, IPointerClickHandler
{
    public GameObject	SelectedItemOverlay;
    public GameObject	ScrollViewContent;

    /// <summary>
    /// These hold the time of the last navigation key press and of the last accepted repeat;
    /// AutoRepeatDelay compares Time.time against both.
    /// </summary>
    private float       keyDownStartTime = -1;
    private float       autoRepeatLastTime = -1;
    /// <summary>
    /// Sibling index of the selected cell, or -1 when nothing is selected; it is written by
    /// ShipPlanetItem.SelectItem and DeSelectItem.
    /// </summary>
    public int			SelectedItem = -1;
    public int			NumColumns;
    public int			NumRowsVisible;
    public int			NumRowsTotal;
    /// <summary>
    /// Sibling index of the cell under the pointer, or -1 when there is none.
    /// </summary>
    public int			MouseOverItem = -1;
    /// <summary>
    /// The 1-based column that vertical moves try to stay in, so that passing through a shorter row
    /// and back returns to the starting column.
    /// </summary>
    public int			virtualSelectedColumn = -1;

    public int			TabGroup;
    /// <summary>
    /// Stays false until the first move after a key press has been allowed.
    /// </summary>
    private bool        autoRepeatDoneOne;

    /// <summary>
    /// Number of filled cells at the front of ScrollViewContent; the right, down and End moves stay
    /// below it.
    /// </summary>
    public int          NumActiveItems;

    public void RefreshInfoBoxCurrItem()
    {
        // Only valid while a cell is selected, because SelectedItem is used directly as a child
        // index.
        ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<ShipPlanetItem>().RefreshInfoBox();
    }

    public void HighLightGroup(bool highlight)
    {
        // When nothing is selected, highlighting the group selects the first cell.
        if (SelectedItem == -1 && highlight)
        {
            ScrollViewContent.transform.GetChild(0).GetComponent<ShipPlanetItem>().SelectItem();
            return;
        }

        // DeSelectItem sets SelectedItem to -1, so highlighting again after a deselect goes
        // through the branch above and starts over from cell 0.
        if (SelectedItem != -1)
        {
            if (highlight)
                ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<ShipPlanetItem>().SelectItem();
            else
                ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<ShipPlanetItem>().DeSelectItem();
        }
    }
   
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks on a group with no filled cells are ignored, so the teleporter does not switch to
        // an empty tab.
        if (eventData.button == PointerEventData.InputButton.Left && NumActiveItems != 0)
        {
            // Change to the tab group that was populated
            Globals.ShipTeleporter.ChangeTabGroup(TabGroup);
        }
    }

    public void KeyBoardCheck()
    {
        // Each new press restarts the repeat timing, so AutoRepeatDelay lets the first move
        // through at once.
        if (Globals.GUIController.InputNavUI_AnyKeyDown())
        {
            keyDownStartTime = Time.time;
            autoRepeatLastTime = Time.time;
            autoRepeatDoneOne = false;
        }

        // Counts every held navigation key, from both the raw keyboard and the GUIController
        // navigation input. The moves below run only when the total is exactly one, so key
        // combinations do nothing.
        int keyCount = 0;
        if (Input.anyKey)
        {
            keyCount += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.S) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.W) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.LeftArrow) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.A) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.D) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.Home) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.End) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.PageDown) ? 1 : 0;
            keyCount += Input.GetKey(KeyCode.PageUp) ? 1 : 0;
        }

        keyCount += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true, true) ? 1 : 0;
        keyCount += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true, true) ? 1 : 0;
        keyCount += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true, true) ? 1 : 0;
        keyCount += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true, true) ? 1 : 0;

        if (keyCount == 1)
        {
            // The repeat check runs only when Right is held, because && short-circuits. The move
            // goes to the next filled cell in index order, and nothing happens on the last cell.
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false, true) && AutoRepeatDelay())
            {
                if (SelectedItem + 1 < NumActiveItems)
                {
                    // Throughout this method, dir 1 is used for forward moves and 0 for backward
                    // ones.
                    ScrollItemIntoView(SelectedItem + 1, 1);
                    SelectItem(SelectedItem + 1);
                }
            }

            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false, true) && AutoRepeatDelay())
            {
                // Left stops at the first cell.
                if (SelectedItem > 0)
                {
                    ScrollItemIntoView(SelectedItem - 1, 0);
                    SelectItem(SelectedItem - 1);
                }
            }

            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false, true) || Input.GetKey(KeyCode.PageDown))
            {
                if (AutoRepeatDelay())
                {
                    // PageDown repeats the one-row step NumRowsVisible times, and each pass starts
                    // from the cell the previous pass selected.
                    int jump = 1;
                    if (Input.GetKey(KeyCode.PageDown))
                        jump = NumRowsVisible;  // page down

                    for (int jet = 0; jet < jump; jet++)
                    {
                        // what is the relative x position to stay when changing rows
                        float refX = 20 + ((virtualSelectedColumn - 1) * (172 + 16)) + (172/2); // center of column
                        // refX is the centre of the remembered column; for example, column 2 gives
                        // 20 + 188 + 86 = 294. refY is the y of the current row.
                        float refY = ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<RectTransform>().localPosition.y;
                        int itemSelected = -1;

                        bool foundRow = false;
                        // Cleared only when the end of the list is hit, so that the last cell's
                        // own column then becomes the remembered one.
                        bool resetVirtualSelectedColumn = true;
                        // down arrow, go foward a row
                        for (int i = 1; i <= (NumColumns * jump); i++)
                        {
                            // Reaching the end before any lower row is seen means the selection is
                            // already on the last row, so nothing moves. If a lower row was seen
                            // but none of its cells reached refX, the last cell is taken.
                            if (SelectedItem + i == NumActiveItems)
                            {
                                // end of buttons - press to the bottom, if first loop, stay put, nothing to do
                                if (foundRow == false)
                                    break;

                                itemSelected = NumActiveItems - 1;
                                resetVirtualSelectedColumn = false;
                                break;
                            }


                            // find next row
                            if (ScrollViewContent.transform.GetChild(SelectedItem + i).GetComponent<RectTransform>().localPosition.y < refY)
                            {
                                // Local y decreases downwards, so a smaller y marks a later row.
                                foundRow = true;

                                // The first cell in that row whose right edge passes the column
                                // centre is the one under the column or just right of it.
                                if (ScrollViewContent.transform.GetChild(SelectedItem + i).GetComponent<RectTransform>().localPosition.x +
                                    ScrollViewContent.transform.GetChild(SelectedItem + i).GetComponent<RectTransform>().sizeDelta.x > refX)
                                {
                                    itemSelected = SelectedItem + i;
                                    // A drop of more than one row pitch (172 + 16 = 188) means the
                                    // scan went through a short row into the row after it. In that
                                    // case, the cell before, which is the last cell of the short
                                    // row, is taken instead.
                                    if (refY - ScrollViewContent.transform.GetChild(SelectedItem + i).GetComponent<RectTransform>().localPosition.y > 188)
                                        itemSelected--;

                                    break;
                                }
                            }
                        }

                        if (itemSelected != -1)
                        {
                            ScrollItemIntoView(itemSelected, 1);

                            int column = virtualSelectedColumn;  // store virtual column and restore, as this selection shouldn't change it
                            SelectItem(itemSelected);
                            if(resetVirtualSelectedColumn == true)
                                virtualSelectedColumn = column;
                        }
                    }
                }
            }

            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, false, true) || Input.GetKey(KeyCode.PageUp))
            {
                if (AutoRepeatDelay())
                {
                    int jump = 1;
                    if(Input.GetKey(KeyCode.PageUp))
                        jump = NumRowsVisible;  // page up

                    for (int jet = 0; jet < jump; jet++)
                    {
                        // what is the relative x position to stay when changing rows
                        float refX = 20 + ((virtualSelectedColumn - 1) * (172 + 16)) + (172/2); // center of column
                        float refY = ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<RectTransform>().localPosition.y;

                        int itemSelected = -1;
                        // up arrow, go back a row
                        for (int i = 1; i <= (NumColumns * jump); i++)
                        {
                            if (SelectedItem - i < 0)
                                // top of the buttons - press to the top, if first loop, stay put, nothing to do
                                break;

                            // find previous row
                            if (ScrollViewContent.transform.GetChild(SelectedItem - i).GetComponent<RectTransform>().localPosition.y > refY)
                            {
                                // Scanning backwards, the first cell in the row above whose left
                                // edge lies left of the column centre is the one covering the
                                // column, or the nearest one to its left.
                                if (ScrollViewContent.transform.GetChild(SelectedItem - i).GetComponent<RectTransform>().localPosition.x < refX)
                                {
                                    itemSelected = SelectedItem - i;
                                    break;
                                }
                            }
                        }

                        if (itemSelected != -1)
                        {
                            ScrollItemIntoView(itemSelected, 0);

                            int column = virtualSelectedColumn;  // store virtual column and restore, as this selection shouldn't change it
                            SelectItem(itemSelected);
                            // Unlike the down move, the up move always restores the remembered
                            // column.
                            virtualSelectedColumn = column;
                        }
                    }
                }
            }

            // Home and End skip AutoRepeatDelay; reselecting a cell that is already selected
            // returns early in ShipPlanetItem.SelectItem.
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true))
            {
                if (GetComponent<ScrollRect>().verticalScrollbar)
                    GetComponent<ScrollRect>().verticalScrollbar.value = 1; // start of view

                SelectItem(0);
            }

            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true))
            {
                if (GetComponent<ScrollRect>().verticalScrollbar)
                    GetComponent<ScrollRect>().verticalScrollbar.value = 0; // end of view

                SelectItem(NumActiveItems - 1);
            }
        }
    }

    public void ScrollItemIntoView(int item, int dir)
    {
        // Nothing scrolls when the ScrollRect has no vertical scrollbar. Otherwise, the direction
        // is passed on along with the 16 unit spacing, the 20 unit margin and the visible row
        // count.
        if (GetComponent<ScrollRect>().verticalScrollbar)
            Globals.GUIController.GridScrollIntoView(dir, ScrollViewContent.transform.GetChild(item).GetComponent<RectTransform>(), ScrollViewContent.GetComponent<RectTransform>(), 16f, 20, NumRowsVisible);
    }

    private void SelectItem(int item)
    {
        // Selecting through the cell runs its styling, overlay and info box updates and writes
        // SelectedItem and virtualSelectedColumn back here.
        ScrollViewContent.transform.GetChild(item).GetComponent<ShipPlanetItem>().SelectItem();
    }

    private bool AutoRepeatDelay()
    {
        // delay initial key repeat - like standard keyboard key repeat
        bool delayValue = !autoRepeatDoneOne || (autoRepeatDoneOne && (Time.time - keyDownStartTime) > 0.5f && (Time.time - autoRepeatLastTime) > 0.1f);
        // For a key pressed at t = 0, calls pass at 0, fail at 0.3 and pass at 0.55. After that
        // they fail at 0.62 and pass at 0.66, which gives a 0.1 second repeat after a half-second
        // delay.
        if (delayValue)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
        }

        return delayValue;
    }

    public void PopulateItems(int planet)
    {
        // Tab groups 3, 4, 5 and 7 list inventory item types 2, 8, 9 and 4; group 6 lists animals
        // and group 8 lists enemies. Any other group fills nothing.
        switch (TabGroup)
        {
            case 3:
                PopulateInv(planet, 2);
                break;
            case 5:
                PopulateInv(planet, 9);
                break;
            case 4:
                PopulateInv(planet, 8);
                break;
            case 6:
                PopulateAnimals(planet);
                break;
            case 7:
                PopulateInv(planet, 4);
                break;
            case 8:
                PopulateEnemies(planet);
                break;
        }

        // scroll to the top to start ... 
        if (ScrollViewContent.transform.GetChild(0).GetComponent<ShipPlanetItem>().ShipPlanetTabScrollView.GetComponent<ScrollRect>().verticalScrollbar)
            ScrollViewContent.transform.GetChild(0).GetComponent<ShipPlanetItem>().ShipPlanetTabScrollView.GetComponent<ScrollRect>().verticalScrollbar.value = 1;

        // hide the empty slots
        for (int del = NumActiveItems; del < ScrollViewContent.transform.childCount; del++)
        {
            // Cells past NumActiveItems become blanks or are hidden through EnableItem. The enemy
            // group is skipped because PopulateEnemies has already laid out its fillers and
            // deactivated its spare cells.
            if(TabGroup != 8)
                ScrollViewContent.transform.GetChild(del).GetComponent<ShipPlanetItem>().EnableItem(false);
        }
    }

    private void PopulateAnimals(int planet)
    {
        // Cells are reused in order. Each animal whose distribution bit for the planet is set
        // takes the next child, so InternalID equals the child index. The content needs at least
        // as many children as there are matching animals.
        NumActiveItems = 0;
        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(20); i++)
        {
            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(20, i).ItemDistribution, planet))
            {
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().EnableItem(true);
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemName.text = Globals.DataStoreInventory.GetItem(20, i).ItemName;
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemType = 20;
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemID = i;
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().InternalID = NumActiveItems;
                // The icon array is indexed by the animal's position in the data store, not by the
                // cell.
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemIcon.texture = Globals.ShipTeleporter.AnimalIcons[i];

                Globals.DataStoreInventory.SetItemBackGradient(20, i, 
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().RansomMarker,
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().GradientImage,
                                                                false);

                NumActiveItems++;
            }
        }
    }

    private void PopulateInv(int planet, int iType)
    {
        // Follows the same pattern as PopulateAnimals for the given inventory type, but the icon,
        // name, marker and gradient all come from SetItemIconDetails.
        NumActiveItems = 0;
        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(iType); i++)
        {
            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(iType, i).ItemDistribution, planet))
            {
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().EnableItem(true);
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemType = iType;
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemID = i;
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().InternalID = NumActiveItems;

                Globals.DataStoreInventory.SetItemIconDetails(0, 
                                                                iType, 
                                                                i, 
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemIcon,
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().ItemName,
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().RansomMarker,
                                                                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().GradientImage);
                NumActiveItems++;
            }
        }
    }

    private void PopulateEnemies(int planet)
    {
        // Enemies are placed by hand from a 20 unit margin on a 188 unit pitch, with y going
        // negative downwards.
        float posX = 20;
        float posY = -20;

        NumActiveItems = 0;
        NumRowsTotal = 1;

        // The row width limit comes from the RectTransform three levels above the content.
        float standardItemWidth = ScrollViewContent.transform.parent.parent.parent.GetComponent<RectTransform>().sizeDelta.x;
        int stdItemCountUsed = 0;
        int stdBoxesUsed = 0;
        // Two passes are made, SizeX 1 enemies first and then SizeX 2 ones, and each pass ends
        // with filler cells. Terrator class enemies are skipped here; the planet's Terrator is
        // added once at the end.
        for (int type = 1; type <= 2; type++)
        {
            for (int e = 0; e < Globals.DataStoreEnemy.GetEnemyTypeCount(); e++)
            {
                if (Globals.DataStoreEnemy.GetEnemyData(e).Class == Consts.ENEMY.ENEMY_CLASS.TERRATOR)
                    continue;

                if (Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(e).Distribution, planet) && Globals.DataStoreEnemy.GetEnemyData(e).SizeX == type)
                {
                    // AddEnemy makes the cell 188 * type - 16 wide, which is 172 for type 1 and
                    // 360 for type 2.
                    AddEnemy(NumActiveItems, e, posX, posY, type);

                    stdItemCountUsed += type;

                    // A cell that would pass the row width is moved to the start of a new row, and
                    // the standard count restarts at this one cell.
                    if ((posX + ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta.x) > standardItemWidth)
                    {
                        posY -= (ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta.y + 16);
                        NumRowsTotal++;

                        posX = 20;
                        ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().localPosition = new Vector2(posX, posY);

                        stdItemCountUsed = 1;   // count the new box for this row
                    }

                    posX += ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta.x + 16;

                    NumActiveItems++;
                }
            }

            // For standard enemies, the filler tops the last row up to NumColumns; for example, 5
            // columns with 3 enemies in the row gives 2 fillers. The wide pass always gets one
            // filler.
            int filler = 0;
            if (type == 1)  // size standard
                filler = NumColumns - stdItemCountUsed;
            else
                filler = 1;

            stdBoxesUsed += filler;
            for (int f = 0; f < filler; f++)
            {
                // Each filler takes the next unused child, is greyed out through
                // EnableItem(false), and is placed and sized like a cell.
                ScrollViewContent.transform.GetChild(NumActiveItems).gameObject.SetActive(true);
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<ShipPlanetItem>().EnableItem(false);
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().localPosition = new Vector2(posX, posY);
                ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta = new Vector2(188 * type - 16, 172);
                posX += ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta.x + 16;
                // Moving the filler to the end keeps the next unused child at index
                // NumActiveItems. It also keeps the filled enemies contiguous at the front, and
                // NumActiveItems is not counted up for fillers.
                ScrollViewContent.transform.GetChild(NumActiveItems).SetAsLastSibling();
            }

            // stdBoxesUsed accumulates across both passes, so after the wide pass a new row is
            // always started.
            if (stdBoxesUsed > 0)
            {
                NumRowsTotal++;
                posX = 20;
                posY -= (ScrollViewContent.transform.GetChild(NumActiveItems).GetComponent<RectTransform>().sizeDelta.y + 16);
            }
        }

        // add terrator
        AddEnemy(NumActiveItems, 39 + planet, posX, posY, 4);
        // The planet's Terrator is enemy 39 + planet and spans four columns, 188 * 4 - 16 = 736
        // units wide.
        NumActiveItems++;

        // The fillers now sit in the last stdBoxesUsed children, so only the children between the
        // filled cells and the fillers are deactivated.
        for (int del = NumActiveItems; del < ScrollViewContent.transform.childCount - stdBoxesUsed; del++)
        {
            ScrollViewContent.transform.GetChild(del).gameObject.SetActive(false);
        }

        // The content height covers down to the last row; for example, a last row at y -396 gives
        // 396 + 172 + 20 = 588.
        ScrollViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(ScrollViewContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.Abs(posY) + 172 + 20);
    }

    private void AddEnemy(int child, int e, float posX, float posY, int width)
    {
        // Spare cells may have been deactivated by an earlier enemy layout, so the cell is
        // activated first.
        ScrollViewContent.transform.GetChild(child).gameObject.SetActive(true);
        ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemName.text = Globals.DataStoreEnemy.GetEnemyData(e).Name;
        ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().EnableItem(true);
        ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemType = 21;
        ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemID = e;
        ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().InternalID = child;
        ScrollViewContent.transform.GetChild(child).GetComponent<RectTransform>().localPosition = new Vector2(posX, posY);
        ScrollViewContent.transform.GetChild(child).GetComponent<RectTransform>().sizeDelta = new Vector2(188 * width - 16, 172);

        // Enemies from index 39 up that have not been seen show a tinted unknown icon at 128 by
        // 128. All others show their own icon at its texture size.
        if (e >= 39 && !Globals.DataStoreEnemy.GetEnemyData(e).TerratorSeenFlag)
        {
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.texture = Globals.GUIController.UnknownIconOffsetCenter;
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.color = Globals.GUIController.GreenDisabledColor2;
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(128, 128);
        }
        else
        {
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.texture = Globals.ShipTeleporter.EnemyIcons[e];
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.color = Color.white;
            ScrollViewContent.transform.GetChild(child).GetComponent<ShipPlanetItem>().ItemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(Globals.ShipTeleporter.EnemyIcons[e].width, Globals.ShipTeleporter.EnemyIcons[e].height);
        }
    }
}
