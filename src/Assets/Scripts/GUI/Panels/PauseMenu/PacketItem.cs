/*
 * Each instance is one cell in the packet's item grid. Packet.OpenWindow copies an entry's type,
 * ID and quantity into it, and its sibling index is its position, which Packet uses to match cells
 * to its list. The active state of Selected is the selection flag that Packet reads when taking
 * items and deselecting all. Clicks go through SelectItem, which applies plain, Ctrl-toggle and
 * Shift-range selection and moves Packet.CurrItem and the Shift anchor CurrShiftSelItem. Weight
 * times quantity is added to or taken from Packet's running selected weight only when Selected
 * actually changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PacketItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Packet Packet;
    public TextMeshProUGUI ItemName;
    public RawImage ItemIcon;
    public TextMeshProUGUI ItemQtyText;
    public Image OutLine;
    public Image Background;
    public GameObject Selected;
    public Image GradientImage;
    public GameObject RansomMarker;

    public GameObject ItemQtyContainer;

    public int ItemType;
    public int ItemID;
    public int ItemQty;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover styling is skipped for selected items so it doesn't overwrite their selected look.
        if (!Selected.activeSelf)
        {
            MouseOverItem(transform.GetSiblingIndex());
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!Selected.activeSelf)
        {
            NormalItem(transform.GetSiblingIndex());
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) // or .Right
        {
            // Move tab focus to the item list first, which unselects any focused button.
            Packet.ChangeTabGroup(Packet.TAB_GROUPS.ITEMS);
            SelectItem(false);
        }
    }

    private void MouseOverItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<PacketItem>().OutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<PacketItem>().OutLine.sprite = Globals.GUIController.Outline5px;
        transform.parent.GetChild(item).GetComponent<PacketItem>().ItemName.color = Globals.GUIController.OrangeLightColor;

        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<PacketItem>().ItemType,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().ItemID,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().RansomMarker,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().GradientImage, true, true);
    }

    private void NormalItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<PacketItem>().OutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<PacketItem>().OutLine.sprite = Globals.GUIController.Outline2px;
        transform.parent.GetChild(item).GetComponent<PacketItem>().ItemName.color = Globals.GUIController.OrangeMediumColor;

        Globals.DataStoreInventory.SetItemBackGradient(transform.parent.GetChild(item).GetComponent<PacketItem>().ItemType,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().ItemID,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().RansomMarker,
                                                       transform.parent.GetChild(item).GetComponent<PacketItem>().GradientImage, false, true);
    }

    /// <summary>
    /// multiSelectForce is true when Packet selects everything (Ctrl+A and OpenWindow), so nothing
    /// is cleared and each call range-selects from the anchor. For example, OpenWindow with three
    /// items: the first call finds CurrItem -1, anchors at 0 and selects item 0. The second
    /// reselects 0 (no weight added) and selects 1. The third adds 2, with the anchor following
    /// each time while no Shift is held.
    /// </summary>
    public void SelectItem(bool multiSelectForce)
    {
        // Clear other selections if neither ctrl or shift keys are held down
        if (!multiSelectForce && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
        {
            Packet.DeSelectAll();
        }

        // Shift key not being used it's a single item
        if (!multiSelectForce && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
        {
            // A Ctrl-click on an already selected item toggles it off; CurrItem moves here but the
            // Shift anchor stays.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                if (Selected.activeSelf) // Was already selected
                {
                    DeSelectItem();
                    Packet.CurrItem = transform.GetSiblingIndex();
                    return;
                }
            }
        }

        // Multi select with Shift key, Remember start item for multi select.
        if (multiSelectForce || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // With no current item, anchor the range at the first item.
            if (Packet.CurrItem == -1)
            {
                Packet.CurrItem = 0;
                Packet.CurrShiftSelItem = 0;
            }

            // Select from the anchor up to, but not including, this item, in either direction;
            // this item itself is selected below. For example, anchor 2 and a Shift-click on 5
            // select 2, 3 and 4 here, then 5.
            if (Packet.CurrShiftSelItem < transform.GetSiblingIndex())
            {
                for (int i = Packet.CurrShiftSelItem; i < transform.GetSiblingIndex(); i++)
                {
                    transform.parent.GetChild(i).GetComponent<PacketItem>().SelectThisItem();
                }
            }
            else
            {
                for (int i = Packet.CurrShiftSelItem; i > transform.GetSiblingIndex(); i--)
                {
                    transform.parent.GetChild(i).GetComponent<PacketItem>().SelectThisItem();
                }
            }
        }

        SelectThisItem();
        Packet.CurrItem = transform.GetSiblingIndex();

        // While Shift is held the anchor stays put, so successive Shift-clicks extend from the
        // same start.
        if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
        {
            Packet.CurrShiftSelItem = Packet.CurrItem; // Remember for next shift selection
        }
    }

    private void SelectThisItem()
    {
        // Add weight only on a real change, so items reselected during a range aren't counted
        // twice. For example, weight 1.5 with quantity 4 adds 6 to Packet's total.
        if (!Selected.activeSelf)
        {
            Packet.SetWeight(Globals.DataStoreInventory.GetItem(ItemType, ItemID).Weight * ItemQty);
        }
        Selected.SetActive(true);
        Selected.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;

        OutLine.color = Globals.GUIController.OrangeLightColor;
        OutLine.sprite = Globals.GUIController.Outline5px;

        ItemName.color = Globals.GUIController.OrangeLightColor;
        Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, true, true);
    }
    public void DeSelectItem()
    {
        // Subtract only if the item was selected, so Packet's total stays the sum over selected
        // items.
        if (Selected.activeSelf)
        {
            Packet.SetWeight(-Globals.DataStoreInventory.GetItem(ItemType, ItemID).Weight * ItemQty);
        }

        Selected.SetActive(false);
        NormalItem(transform.GetSiblingIndex());
    }
    public void HighlightFocus(bool focus)
    {
        // Only selected items change: orange while the item list has focus, green when focus moves
        // to a button.
        if (Selected.activeSelf)
        {
            if (focus)
            {
                Selected.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
                OutLine.color = Globals.GUIController.OrangeLightColor;
            }
            else
            {
                Selected.GetComponent<Image>().color = Globals.GUIController.GreenColor;
                OutLine.color = Globals.GUIController.GreenColor;
            }

            Globals.DataStoreInventory.SetItemBackGradient(ItemType, ItemID, RansomMarker, GradientImage, focus, true);
        }
    }
}
