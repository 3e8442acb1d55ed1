/*
 * Drives one row of a ship inventory list. It reacts to pointer hover and left clicks, paints the
 * row as normal, hovered or selected, and keeps its quantity and grey-out display in step with the
 * inventory data store. All rows in a list share their selection and hover state through the
 * ShipInvTabScrollView fields SelectedInternalID and MouseOverInternalID, where -1 means none. A
 * row restyles other rows by finding them with transform.parent.GetChild, so InternalID must equal
 * the row's sibling index. When the list's TabMainItemType is 20, a row shows ShipInvSubItem cells
 * instead of a quantity box, and row and cell selection are kept together.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipInvItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI ItemAmt;
    public RawImage ItemIcon;
    public Image MainOutLine;
    public Image QtyOutLine;
    public Image MainAreaBackground;
    public GameObject MainArea;
    public ShipInvTabScrollView ShipInvTabScrollView;
    public ShipInvSubItem[] ShipInvSubItem;
    /// <summary>
    /// Indexes into ShipInvSubItem. Its last entry names the cell that is selected by default when
    /// this row is selected in a type 20 list.
    /// </summary>
    public int[] ShipInvSubItemKeyboardOrder;

    public GameObject GreyOutMain;
    public GameObject GreyOutQty;
    public GameObject RansomMarker;

    public Image GradientImage;

    /// <summary>
    /// ItemType and ItemID together are the key for Globals.DataStoreInventory.GetItem and for the
    /// info box.
    /// </summary>
    public int ItemType;
    public int ItemID;

    /// <summary>
    /// This is the row's sibling index under its parent. MouseOverItem, NormalItem and the shared
    /// SelectedInternalID all rely on that match.
    /// </summary>
    public int InternalID;

    private void Start()
    {
        // Selects the first row when the list starts with nothing chosen. SelectItem then sets
        // SelectedInternalID, so later rows fail this check.
        if (ShipInvTabScrollView.SelectedInternalID == -1 && InternalID == 0)
        {
            SelectItem(true);
        }               
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The selected row keeps its selected look under the pointer, so only other rows get hover
        // styling. The hover ID is still recorded so that a later change of selection can restore
        // the right look.
        if (InternalID != ShipInvTabScrollView.SelectedInternalID)
        {
            MouseOverItem(InternalID);
        }
        ShipInvTabScrollView.MouseOverInternalID = InternalID;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (InternalID != ShipInvTabScrollView.SelectedInternalID)
        {
            NormalItem(InternalID);
        }
        ShipInvTabScrollView.MouseOverInternalID = -1;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Switching to tab group 1 before SelectItem makes the new selection use the light
            // focus colours instead of green.
            Globals.ShipInventory.ChangeTabGroup(1);
            SelectItem(true);
        }
    }


    /// <summary>
    /// Applies the hover look (5px outline, light text) to the sibling at index item. That can be a
    /// row other than this one, such as the old selection when SelectItem hands it off.
    /// </summary>
    private void MouseOverItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().MainOutLine.sprite = Globals.GUIController.Outline5px;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemName.color = Globals.GUIController.OrangeLightColor;
        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemType, transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemID, transform.parent.GetChild(item).GetComponent<ShipInvItem>().RansomMarker, transform.parent.GetChild(item).GetComponent<ShipInvItem>().GradientImage, true);

        // Type 20 rows have no quantity box, so their cell amounts are tinted instead and the
        // quantity outline is left untouched.
        if (ShipInvTabScrollView.TabMainItemType == 20)
        {
            for (int i = 0; i < transform.parent.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem.Length; i++)
            {
                transform.parent.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem[i].Amt.color = Globals.GUIController.OrangeLightColor;
            }
            return;
        }

        transform.parent.GetChild(item).GetComponent<ShipInvItem>().QtyOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().QtyOutLine.sprite = Globals.GUIController.Outline5px;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemAmt.color = Globals.GUIController.OrangeLightColor;
    }
    /// <summary>
    /// Mirrors MouseOverItem but restores the resting look: a 2px outline and medium orange text.
    /// </summary>
    private void NormalItem(int item)
    {
        
        
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().MainOutLine.sprite = Globals.GUIController.Outline2px;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemName.color = Globals.GUIController.OrangeMediumColor;
        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemType, transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemID, transform.parent.GetChild(item).GetComponent<ShipInvItem>().RansomMarker, transform.parent.GetChild(item).GetComponent<ShipInvItem>().GradientImage, false);

        if (ShipInvTabScrollView.TabMainItemType == 20)
        {
            for (int i = 0; i < transform.parent.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem.Length; i++)
            {
                transform.parent.GetChild(item).GetComponent<ShipInvItem>().ShipInvSubItem[i].Amt.color = Globals.GUIController.OrangeMediumColor;
            }
            return;
        }

        transform.parent.GetChild(item).GetComponent<ShipInvItem>().QtyOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().QtyOutLine.sprite = Globals.GUIController.Outline2px;
        transform.parent.GetChild(item).GetComponent<ShipInvItem>().ItemAmt.color = Globals.GUIController.OrangeMediumColor;
    }
    /// <summary>
    /// Makes this row the list's selection and returns at once if it already is. With
    /// processSubItem true, which is how the row calls it from a click or Start, it also selects
    /// the row's default cell and highlights the selected cell.
    /// </summary>
    public void SelectItem(bool processSubItem)
    {
        if (ShipInvTabScrollView.SelectedInternalID == InternalID)
        {
            return;
        }
        if (ShipInvTabScrollView.TabMainItemType == 20 && processSubItem)
        {
            // This runs before SelectedInternalID changes, so the cell's own reset still finds the
            // previously selected cell in the old row. Passing false stops the cell from selecting
            // the row again.
            ShipInvSubItem[ShipInvSubItemKeyboardOrder[ShipInvSubItemKeyboardOrder.Length - 1]].SelectItem(false);
        }
       

        //last Item Reset
        if (ShipInvTabScrollView.SelectedInternalID != -1)
        {
            // The old row returns to its hover look if the pointer is still on it. For example,
            // selecting row 3 while the pointer rests on old row 1 leaves row 1 with the 5px
            // outline.
            if (ShipInvTabScrollView.MouseOverInternalID == ShipInvTabScrollView.SelectedInternalID)
            {
                MouseOverItem(ShipInvTabScrollView.SelectedInternalID);
            }
            else
            {
                NormalItem(ShipInvTabScrollView.SelectedInternalID);
            }
        }

        //current item set
        ShipInvTabScrollView.SelectedItemOverlay.SetActive(true);
        // With worldPositionStays false the overlay keeps its local layout inside the new row. As
        // first sibling it is drawn beneath the row's other graphics.
        ShipInvTabScrollView.SelectedItemOverlay.transform.SetParent(transform, false);
        ShipInvTabScrollView.SelectedItemOverlay.transform.SetAsFirstSibling();
        MainOutLine.color = Globals.GUIController.OrangeLightColor;
        MainOutLine.sprite = Globals.GUIController.Outline5px;
        ItemName.color = Globals.GUIController.OrangeLightColor;
        Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, true);

        if (ShipInvTabScrollView.TabMainItemType == 20)
        {
            for (int i = 0; i < ShipInvSubItem.Length; i++)
            {
                ShipInvSubItem[i].Amt.color = Globals.GUIController.OrangeLightColor;
            }
        }
        else
        {
            QtyOutLine.color = Globals.GUIController.OrangeLightColor;
            QtyOutLine.sprite = Globals.GUIController.Outline5px;
            ItemAmt.color = Globals.GUIController.OrangeLightColor;
        }

        // Updated only after the old row has been restyled above, because that step reads the
        // previous ID.
        ShipInvTabScrollView.SelectedInternalID = InternalID;

        /// update info box and if selected group is current group then highlight while on this item
        if (Globals.ShipInventory.CurrentTabGroup == 1)
        {
            // Tab group 1 means the item list has focus, so the selection is lit in light orange.
            // Otherwise it stays green.
            HighLightGroup(true, processSubItem);
        }
        else
        {
            HighLightGroup(false, processSubItem);
        }

        // For type 20 lists the info box is filled by the selected cell's UpdateInfoBox instead.
        if (ShipInvTabScrollView.TabMainItemType != 20)
        {
            Globals.ShipInventory.UpdateInfoBox(ItemType, ItemID);
        }
        
    }
    /// <summary>
    /// Recolours the selected row's overlay, outline and gradient material for focused (light
    /// orange) or unfocused (green) state. The back gradient follows the same flag.
    /// </summary>
    public void HighLightGroup(bool highlight, bool processSubItem)
    {
        if (highlight)
        {
            ShipInvTabScrollView.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
            MainOutLine.color = Globals.GUIController.OrangeLightColor;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            if (ShipInvTabScrollView.TabMainItemType != 20)
            {
                QtyOutLine.color = Globals.GUIController.OrangeLightColor;
            }
            // SelectedSubInteralID indexes this row's ShipInvSubItem array, and -1 means no cell
            // is selected.
            if (processSubItem && ShipInvTabScrollView.SelectedSubInteralID != -1)
            {
                ShipInvSubItem[ShipInvTabScrollView.SelectedSubInteralID].HighLightGroup(true);
            }
        }
        else
        {
            ShipInvTabScrollView.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            MainOutLine.color = Globals.GUIController.GreenColor;
            GradientImage.material = Globals.GUIController.MatGradientUI;
            if (ShipInvTabScrollView.TabMainItemType != 20)
            {
                QtyOutLine.color = Globals.GUIController.GreenColor;
            }
            if (processSubItem && ShipInvTabScrollView.SelectedSubInteralID != -1)
            {
                ShipInvSubItem[ShipInvTabScrollView.SelectedSubInteralID].HighLightGroup(false);
            }
        }
        Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, highlight);
    }

    /// <summary>
    /// Re-reads the item after an inventory change. The info box is redrawn only when this row is
    /// the selection in the tab currently shown, and the back gradient is reset to its
    /// unhighlighted form.
    /// </summary>
    public void Refresh()
    {
        SetQty();
        if (ShipInvTabScrollView == Globals.ShipInventory.TabScrollViews[Globals.ShipInventory.CurrentTab] && ShipInvTabScrollView.SelectedInternalID == InternalID)
        {
            Globals.ShipInventory.UpdateInfoBox(ItemType, ItemID);
        }
        Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, false);
    }
    public void SetQty()
    {
        // The displayed amount is the data store's ItemInvCount for this ItemType and ItemID.
        ItemAmt.text = Globals.DataStoreInventory.GetItem(ItemType, ItemID).ItemInvCount.ToString();

        // An empty slot with no new arrivals is greyed out. With count 0, NewItems 0 and
        // PlayerSeen false, both parts are greyed; with PlayerSeen true, only the quantity box is
        // greyed. The pulse is stopped in both cases.
        if (Globals.DataStoreInventory.GetItem(ItemType, ItemID).ItemInvCount == 0 && Globals.DataStoreInventory.GetItem(ItemType, ItemID).NewItems == 0)
        {
            if (Globals.DataStoreInventory.GetItem(ItemType, ItemID).PlayerSeen)
            {
                GreyOutMain.SetActive(false);
            }
            else
            {
                GreyOutMain.SetActive(true);
            }
            
            GreyOutQty.SetActive(true);
            ItemAmt.GetComponent<TextPulse>().StopEffect(true);
        }
        else
        {
            GreyOutMain.SetActive(false);
            GreyOutQty.SetActive(false);

            // The pulse starts only for exactly one new item. Other non-zero NewItems values leave
            // the pulse as it was.
            if (Globals.DataStoreInventory.GetItem(ItemType, ItemID).NewItems == 1)
            {
                ItemAmt.GetComponent<TextPulse>().StartEffect(8);
            }
        }
        
    }

}
