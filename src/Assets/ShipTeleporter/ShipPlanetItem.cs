/*
 * Drives one cell of a planet item grid in the ship teleporter. Pointer hover swaps the outline,
 * name colour and back gradient between a normal and a highlighted look, and a left click switches
 * the teleporter to this cell's tab group and selects the cell. Selection state lives on the
 * owning ShipPlanetTabScrollView. Its SelectedItem and MouseOverItem hold sibling indices shared
 * by every cell in the grid, and it owns one overlay object that SelectItem moves under whichever
 * cell is selected. The styling helpers find cells by sibling index, so a cell's InternalID has to
 * equal its position under the parent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipPlanetItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public TextMeshProUGUI	ItemName;
    public RawImage			ItemIcon;
    public Image			OutLine;
    public Image			Background;
    public GameObject		ItemFiller;
    public ShipPlanetTabScrollView	ShipPlanetTabScrollView;

    public Image			GradientImage;
    public GameObject		RansomMarker;

    /// <summary>
    /// ItemType and ItemID are handed to DataStoreInventory and ShipTeleporter to pick this cell's
    /// gradient and info box contents.
    /// </summary>
    public int				ItemType;
    public int				ItemID;
    /// <summary>
    /// Stored in SelectedItem and MouseOverItem and looked up again with GetChild, so it must match
    /// this cell's sibling index.
    /// </summary>
    public int				InternalID;

   
    public void OnPointerEnter(PointerEventData eventData)
    {
        // show that we are above the item
        if(InternalID != ShipPlanetTabScrollView.SelectedItem)
            MouseOverItem(InternalID);

        // Recorded even when this cell is the selected one, so that SelectItem can tell whether
        // the previous selection is still under the pointer when choosing which look to restore.
        ShipPlanetTabScrollView.MouseOverItem = InternalID;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // no longer above the item..

        if(InternalID != ShipPlanetTabScrollView.SelectedItem)
            NormalItem(InternalID);

        ShipPlanetTabScrollView.MouseOverItem = -1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)   
        {
            // Change to the tab group that was populated
            Globals.ShipTeleporter.ChangeTabGroup(ShipPlanetTabScrollView.TabGroup);

            // Clicking the cell that is already selected still switches the tab group, and
            // SelectItem then returns at once.
            SelectItem();      
        }
    }

    private void MouseOverItem(int item)
    {
        // Restyles the sibling at index item, which need not be this cell; SelectItem uses this to
        // restyle the previously selected cell.
        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().OutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().OutLine.sprite = Globals.GUIController.Outline5px;

        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemName.color = Globals.GUIController.OrangeLightColor;

        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemType, 
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemID,
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().RansomMarker,
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().GradientImage, true);
    }

    private void NormalItem(int item)
    {
        // Same lookup as MouseOverItem, but it applies the thin outline, the medium name colour
        // and the non-highlighted gradient.
        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().OutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().OutLine.sprite = Globals.GUIController.Outline2px;

        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemName.color = Globals.GUIController.OrangeMediumColor;

        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemType, 
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().ItemID,
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().RansomMarker,
                                                        transform.parent.GetChild(item).GetComponent<ShipPlanetItem>().GradientImage, false);
    }

    public void SelectItem()
    {
        // When this cell is already the selection, the overlay, styling and info box are left as
        // they are.
        if(ShipPlanetTabScrollView.SelectedItem == InternalID)
            return;

        if (ShipPlanetTabScrollView.SelectedItem != -1)
        {
            // The old selection goes back to the hover style if the pointer is still over it, and
            // to the normal style otherwise.
            if (ShipPlanetTabScrollView.MouseOverItem == ShipPlanetTabScrollView.SelectedItem)
                MouseOverItem(ShipPlanetTabScrollView.SelectedItem);
            else
                NormalItem(ShipPlanetTabScrollView.SelectedItem);
        }

        ShipPlanetTabScrollView.SelectedItemOverlay.SetActive(true);
        // The overlay is reparented into this cell and placed first among its children, so it is
        // drawn behind the cell's own graphics.
        ShipPlanetTabScrollView.SelectedItemOverlay.transform.SetParent(transform, false);
        ShipPlanetTabScrollView.SelectedItemOverlay.transform.SetAsFirstSibling();
        ShipPlanetTabScrollView.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
        // The overlay is 35 units larger than the cell in each dimension; for example, a 172 by
        // 172 cell gets a 207 by 207 overlay.
        ShipPlanetTabScrollView.SelectedItemOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x + 35f, GetComponent<RectTransform>().sizeDelta.y + 35f);

        OutLine.color = Globals.GUIController.OrangeLightColor;
        OutLine.sprite = Globals.GUIController.Outline5px;

        ItemName.color = Globals.GUIController.OrangeLightColor;

        Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, true);

        ShipPlanetTabScrollView.SelectedItem = InternalID;

        // Converts x to a 1-based column using a 20 unit margin and a 188 unit pitch (172 cell
        // plus 16 gap). For example, x 20 gives column 1, and x 396 gives (376 / 188) + 1 = 3.
        // Vertical keyboard moves aim at this column.
        ShipPlanetTabScrollView.virtualSelectedColumn = (int)((GetComponent<RectTransform>().localPosition.x - 20) / (172 + 16)) + 1;

        Globals.ShipTeleporter.UpdateInfoBoxItem(ItemType, ItemID);
    }

    public void RefreshInfoBox()
    {
        Globals.ShipTeleporter.UpdateInfoBoxItem(ItemType, ItemID);
    }

    public void DeSelectItem()
    {
        ShipPlanetTabScrollView.SelectedItem = -1;
        // Restyles itself by its actual sibling index rather than by InternalID, and leaves
        // virtualSelectedColumn unchanged.
        NormalItem(transform.GetSiblingIndex());
        ShipPlanetTabScrollView.SelectedItemOverlay.SetActive(false);
    }

    public void EnableItem(bool enableItem)
    {
        // Without a filler object, the cell is shown or hidden as a whole.
        if(!ItemFiller)
        {
            // hide the item completely
            gameObject.SetActive(enableItem);
            return;
        }

        // adding a blank item to make it look greyed out
        // needed to make sure the mouse override works over all items

        ItemName.gameObject.SetActive(enableItem);
        ItemIcon.gameObject.SetActive(enableItem);
        OutLine.gameObject.SetActive(enableItem);
        Background.gameObject.SetActive(enableItem);

        // The filler is shown exactly when the cell's own parts are hidden, while the object
        // itself stays active.
        ItemFiller.SetActive(!enableItem);  
    }
}
