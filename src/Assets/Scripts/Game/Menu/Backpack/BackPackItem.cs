/*
 * Drives one backpack slot: hover lightens it, a left click selects it and opens or closes the
 * item info panel, and HighLight recolours it for keyboard or controller focus. The selected slot
 * is tracked in Globals.GUI_Backpack.CurrItem as a sibling index under the shared parent.
 * SelectItem uses that index to unselect the previous slot before storing its own. An active
 * SelectedImg marks the selected slot, and the hover handlers leave that slot alone.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackPackItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public RawImage TheIcon;
    public TextMeshProUGUI TheQty;
    public Image SelectedImg;
    public Image Background;
    public Image Outline;
    public GameObject RansomMarker;
    public Image BackGradient;
    public GameObject TheQtyContainer;
    /// <summary>
    /// ItemType and ItemID identify the item in the inventory data store and are passed on to the
    /// description and the info panel.
    /// </summary>
    public int ItemType;
    public int ItemID;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (SelectedImg.gameObject.activeSelf == false)
        {
            Background.color = Globals.GUIController.BackgroundLightColor;
            Outline.sprite = Globals.GUIController.Outline5px;
            Outline.color = Globals.GUIController.GreenColor;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // If controller selected, do not change the background to normal state only
        if (SelectedImg.gameObject.activeSelf == false)
        {
            NormalItem();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Saved before SelectItem overwrites CurrItem, so a second click on the same slot can
            // be told apart from a click on another slot.
            int prevSelectedItem = Globals.GUI_Backpack.CurrItem;

            // Give back keyboard control to grid control
            Globals.GUI_Hud.ChangeTabGroupHUD(0);
            SelectItem();
            // Toggle open
            if (Globals.GUI_Backpack.BackpackItemInfo.gameObject.activeInHierarchy == true &&
                Globals.GUI_Backpack.CurrItem == prevSelectedItem)
            {
                // A repeat click on the slot whose info is showing closes the panel; any other
                // click opens it for this item, e.g. clicking slot 4 while slot 2's info is open
                // shows slot 4.
                Globals.GUI_Backpack.BackpackItemInfo.gameObject.SetActive(false);
            }
            else
            {
                Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoOpenWindow(this.ItemType, this.ItemID);
            }
        }
    }

    /* Can be called from the backpack reset to get the info updated */
    public void InfoOpenWindow()
    {
        // Toggle open
        if (Globals.GUI_Backpack.BackpackItemInfo.gameObject.activeInHierarchy == true)
        {
            // Unlike a click, this toggles without comparing slots, so an open panel closes even
            // when it shows another item.
            Globals.GUI_Backpack.BackpackItemInfo.gameObject.SetActive(false);
        }
        else
        {
            Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoOpenWindow(this.ItemType, this.ItemID);
        }
    }

    private void NormalItem()
    {
        Background.color = Globals.GUIController.BackgroundDarkColor;
        Outline.sprite = Globals.GUIController.Outline2px;
        Outline.color = Globals.GUIController.GreenColor;
    }

    public void SelectItem()
    {
        // Deselect the prior item
        if (Globals.GUI_Backpack.CurrItem != -1)
        {
            // The previous slot is found by sibling index, so every slot must share this parent in
            // CurrItem order; when the previous slot is this one, it is unselected and then
            // selected again below.
            transform.parent.GetChild(Globals.GUI_Backpack.CurrItem).GetComponent<BackPackItem>().UnSelectItem();
        }

        // Highlight the selected one
        SelectedImg.gameObject.SetActive(true);
        SelectedImg.color = Globals.GUIController.OrangeLightColor;
        Background.color = Globals.GUIController.BackgroundLightColor;
        Outline.color = Globals.GUIController.OrangeLightColor;
        Outline.sprite = Globals.GUIController.Outline5px;

        Background.color = Globals.GUIController.BackgroundLightColor;
        // Outside HUD tab index 0, the selection is tinted green by HighLight(false) instead of
        // staying orange.
        if (Globals.GUI_Hud.TabOrderIdx != 0)
        {
            HighLight(false);
        }

        // Populate the header
        Globals.GUI_Backpack.UpdateDesc(ItemType, ItemID);

        // Set as current
        Globals.GUI_Backpack.CurrItem = transform.GetSiblingIndex();

        // Toggle open
        if (Globals.GUI_Backpack.BackpackItemInfo.gameObject.activeInHierarchy == true)
        {
            // An open panel is refreshed to show this slot; a closed panel stays closed, and
            // opening it is left to the caller.
            Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoOpenWindow(this.ItemType, this.ItemID);            
        }
    }

    public void UnSelectItem()
    {
        NormalItem();
        SelectedImg.gameObject.SetActive(false);
    }

    // Controller use only - used for kb/controller navigation
    public void HighLight(bool highlight)
    {
        // Only colours change here; SelectedImg visibility and the 5px outline set by SelectItem
        // stay as they are.
        if (highlight)
        {
            SelectedImg.color = Globals.GUIController.OrangeLightColor;
            Outline.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            SelectedImg.color = Globals.GUIController.GreenColor;
            Outline.color = Globals.GUIController.GreenColor;
        }
    }
}
