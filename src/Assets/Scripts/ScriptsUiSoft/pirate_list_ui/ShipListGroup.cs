/*
 * One entry in a grid of groups driven by a ShipNetTabScrollView, which holds the shared
 * SelectedItem and MouseOverItem indices and a single SelectedItemOverlay that moves from entry to
 * entry. When the pointer enters or leaves, the entry switches between a hover look (5px green
 * outline, light orange text) and a normal look (2px outline, medium orange text), unless it is
 * the selected entry. A click selects it. SelectItem puts the old selection back to its hover or
 * normal look, moves the overlay onto this entry and paints it orange, then stores ItemID as the
 * selection. The styling helpers use ItemID as a sibling index under the shared parent, so ItemID
 * must match the entry's position there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


public class ShipListGroup : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler    // required interface when using the OnPointerClick method.
{
    public GameObject ShipListItemsContainer;
    public GameObject ShipListGroupQtyContainer;
    public TextMeshProUGUI ShipListGroupQty;
    public TextMeshProUGUI ShipListGroupName;
    public ShipNetTabScrollView ShipNetTabScrollView;
    public Image MainOutLine;
    public Image QtyOutLine;
    public Image MainAreaBackground;
    public GameObject CheckMark;
    public GameObject GreyOutMain;
    public GameObject RansomMarker;
    public Image GradientImage;


    /// <summary>
    /// Time of the last left click that was not counted as a double click; -1 until the first
    /// click.
    /// </summary>
    private float timeLastClicked = -1;


    // match the skill ID
    public int ItemID;




    /// <summary>
    /// Only the entry with ItemID 0 selects itself on start, so the first group is selected by
    /// default.
    /// </summary>
    private void Start()
    {
        // click first by default
        if (ItemID == 0)
        {
            SelectItem();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The selected entry keeps its orange look, so hover styling skips it.
        if (ItemID != ShipNetTabScrollView.SelectedItem)
        {
            MouseOverItem(ItemID);
        }

        // This is recorded even for the selected entry, so SelectItem can tell whether the old
        // selection is still under the pointer.
        ShipNetTabScrollView.MouseOverItem = ItemID;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (ItemID != ShipNetTabScrollView.SelectedItem)
        {
            NormalItem(ItemID);
        }

        // also want to show up as hightlighted by embedded item even when mouse is still and from code selection
        ShipNetTabScrollView.MouseOverItem = -1;
    }

    // required interface when using the OnPointerClick method.
    public void OnPointerClick(PointerEventData eventData)
    {
        // Any mouse button selects, and SelectItem returns at once if this entry is already
        // selected; only left clicks take part in double-click timing.
        SelectItem();


        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Left clicks at 10.0 and 10.4 count as a double click. Because timeLastClicked is not
            // updated then, a third click at 10.45 (0.45 after 10.0) also counts.
            if ((Time.time - timeLastClicked) <= 0.5f)
            {
                DoubleClick();
            }
            else
            {
                timeLastClicked = Time.time;
            }
        }
    }


    private void DoubleClick()
    {
    }



    /// <summary>
    /// The item argument is a sibling index, and the sibling at that index is styled, not
    /// necessarily this entry. This lets SelectItem restyle the previously selected entry from the
    /// newly clicked one.
    /// </summary>
    private void MouseOverItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().MainOutLine.sprite = Globals.GUIController.Outline5px;

        transform.parent.GetChild(item).GetComponent<ShipListGroup>().ShipListGroupName.color = Globals.GUIController.OrangeLightColor;

        // The sibling's own ItemID, ransom marker and gradient are passed on, with true for the
        // hovered variant.
        Globals.DataStoreInventory.SetItemBackGradientList(transform.parent.GetChild(item).GetComponent<ShipListGroup>().ItemID, transform.parent.GetChild(item).GetComponent<ShipListGroup>().RansomMarker, transform.parent.GetChild(item).GetComponent<ShipListGroup>().GradientImage, true);

        transform.parent.GetChild(item).GetComponent<ShipListGroup>().QtyOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().QtyOutLine.sprite = Globals.GUIController.Outline5px;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().ShipListGroupQty.color = Globals.GUIController.OrangeLightColor;
    }

    /// <summary>
    /// Mirror of MouseOverItem with the thin outline, medium orange text and the non-highlighted
    /// gradient.
    /// </summary>
    private void NormalItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().MainOutLine.sprite = Globals.GUIController.Outline2px;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().ShipListGroupName.color = Globals.GUIController.OrangeMediumColor;

        Globals.DataStoreInventory.SetItemBackGradientList(transform.parent.GetChild(item).GetComponent<ShipListGroup>().ItemID, transform.parent.GetChild(item).GetComponent<ShipListGroup>().RansomMarker, transform.parent.GetChild(item).GetComponent<ShipListGroup>().GradientImage, false);

        transform.parent.GetChild(item).GetComponent<ShipListGroup>().QtyOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().QtyOutLine.sprite = Globals.GUIController.Outline2px;
        transform.parent.GetChild(item).GetComponent<ShipListGroup>().ShipListGroupQty.color = Globals.GUIController.OrangeMediumColor;
    }

    /// <summary>
    /// virtualSelectedColumn is 1-based: with localPosition.x 410, padding 10, item width 180 and
    /// spacing 20, (410 - 10) / 200 = 2, so the column is 3.
    /// </summary>
    public void SelectItem()
    {
        // Reselecting the same entry returns here, so the overlay and column stay as they are.
        if (ShipNetTabScrollView.SelectedItem == ItemID)
        {
            return;
        }

        // reset edges per item
        if (ShipNetTabScrollView.SelectedItem != -1)
        {
            // The old selection gets the hover look if the pointer is still on it, otherwise the
            // normal look.
            if (ShipNetTabScrollView.MouseOverItem == ShipNetTabScrollView.SelectedItem)
            {
                MouseOverItem(ShipNetTabScrollView.SelectedItem);
            }
            else
            {
                NormalItem(ShipNetTabScrollView.SelectedItem);
            }
        }


        // set outline to selected color
        ShipNetTabScrollView.SelectedItemOverlay.SetActive(true);
        // worldPositionStays false keeps the overlay's local layout relative to its new parent. As
        // first sibling, the overlay draws behind the entry's other children.
        ShipNetTabScrollView.SelectedItemOverlay.transform.SetParent(transform, false);
        ShipNetTabScrollView.SelectedItemOverlay.transform.SetAsFirstSibling();
        // The overlay is 35 units larger than the entry on each axis; a 200x80 entry gives
        // 235x115.
        ShipNetTabScrollView.SelectedItemOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x + 35, GetComponent<RectTransform>().sizeDelta.y + 35);

        MainOutLine.color = Globals.GUIController.OrangeLightColor;
        MainOutLine.sprite = Globals.GUIController.Outline5px;
        ShipListGroupName.color = Globals.GUIController.OrangeLightColor;

        Globals.DataStoreInventory.SetItemBackGradientList(ItemID, RansomMarker, GradientImage, true);


        // ShipListGroupQtyContainer may just be qty and not have other attachments
        QtyOutLine.color = Globals.GUIController.OrangeLightColor;
        // The quantity box gets the same selected styling as the main outline.
        QtyOutLine.sprite = Globals.GUIController.Outline5px;
        ShipListGroupQty.color = Globals.GUIController.OrangeLightColor;


        // set selected item
        ShipNetTabScrollView.SelectedItem = ItemID;

        // find columns for up and down arrows
        ShipNetTabScrollView.virtualSelectedColumn = (int)((GetComponent<RectTransform>().localPosition.x - Globals.DataStorePirateList.GroupScrollPadding.X) / (Globals.DataStorePirateList.GroupItemSize.x + Globals.DataStorePirateList.GroupSpacing.x)) + 1;

        // like on top highlight/unhighlight all
        HighLightGroup(true);
    }

    // argument is if tab is selected or not
    public void HighLightGroup(bool highlight)
    {
        // Highlight colors the overlay and both outlines orange, otherwise green; the name and
        // quantity text colors are left alone.
        if (highlight == true)
        {
            ShipNetTabScrollView.SelectedItemOverlay.GetComponent<UnityEngine.UI.Image>().color = Globals.GUIController.OrangeLightColor;
            MainOutLine.color = Globals.GUIController.OrangeLightColor;
            QtyOutLine.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            ShipNetTabScrollView.SelectedItemOverlay.GetComponent<UnityEngine.UI.Image>().color = Globals.GUIController.GreenColor;
            MainOutLine.color = Globals.GUIController.GreenColor;
            QtyOutLine.color = Globals.GUIController.GreenColor;
        }

        // The gradient and ransom marker follow the same highlight flag.
        Globals.DataStoreInventory.SetItemBackGradientList(ItemID, RansomMarker, GradientImage, highlight);
    }
}
