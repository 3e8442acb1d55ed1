/*
 * A row in the ship's build materials list that highlights on hover and, on a left click, selects
 * its item in the ship inventory. One shared highlight object from ShipCustomize is moved under
 * whichever row the pointer enters. MouseOver decides whether enter, exit and click react at all,
 * so all three stay silent for the same rows.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpgradeMaterialItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{

    public GameObject GotAllCircle;
    public GameObject GottAllTick;
    public RawImage ItemIcon;
    public TextMeshProUGUI ItemQtyGot;
    public TextMeshProUGUI ItemQtySpacer;
    public TextMeshProUGUI ItemQtyTotalNeeded;
    public TextMeshProUGUI ItemName;
    public int ItemType;
    public int ItemID;

    /// <summary>
    /// Hover is refused for the physical object with ID 5, and for every row while the item being
    /// customized already has at least one in the inventory.
    /// </summary>
    private bool MouseOver()
    {
        bool CanMouseOver = true;
        if (ItemType == Consts.INVENT.ITEM_TYPES.PHYS_OBJECT && ItemID == 5)
        {
            CanMouseOver = false;
        }

        ShipCustomize.ItemData CurrItemD = Globals.ShipCustomize.GetCurrentItem();
        if (Globals.DataStoreInventory.GetItem(CurrItemD.ItemType, CurrItemD.ItemID).ItemInvCount > 0)
        {
            CanMouseOver = false;
        }

        return CanMouseOver;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (MouseOver() == false)
            return;

        //move item to background slot
        Globals.ShipCustomize.MaterialsMouseOver.transform.SetParent(transform, false);
        Globals.ShipCustomize.MaterialsMouseOver.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        // Placed just after the needed-total text, so the highlight draws over that text and the
        // siblings before it.
        Globals.ShipCustomize.MaterialsMouseOver.transform.SetSiblingIndex(ItemQtyTotalNeeded.transform.GetSiblingIndex() + 1);

        ItemQtyGot.color = Globals.GUIController.OrangeDarkColor;

        Globals.ShipCustomize.MaterialsMouseOver.SetActive(true);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (MouseOver() == false)
            return;

        ItemQtyGot.color = Globals.GUIController.OrangeLightColor;
        Globals.ShipCustomize.MaterialsMouseOver.SetActive(false);

    }

    public void OnPointerClick(PointerEventData eventData)
    {

        if (eventData.button == PointerEventData.InputButton.Left)
        {

            if (MouseOver() == false)
                return;

            ItemQtyGot.color = Globals.GUIController.OrangeLightColor;
            Globals.ShipCustomize.MaterialsMouseOver.SetActive(false);

            // While the wheel's second button reports locked, the click only shows a hint and the
            // inventory selection is skipped.
            if (Globals.ShipComputer.TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().IsLocked())
            {
                Globals.GUIController.DisplayModalInfo("Press the <b>'Build'</b> button on the right to build the Mining Upgrade.", new[] { "OK" }, new System.Action[] {
                    () => {} }, 0, 0, 1);
                return;
            }
            Globals.ShipInventory.SelectItemFromType(ItemType, ItemID);
        }
    }
}
