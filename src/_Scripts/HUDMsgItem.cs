/*
 * Handles one row of the HUD message list. Hover gives a thick outline and hover text colour, and
 * leaving restores the thin outline, except on the selected row. A left click moves the HUD to tab
 * group 2 and selects the row. Globals.GUI_Messages.CurrItem stores the selected row as a sibling
 * index, so rows are found by position under their shared parent. SelectItem resets the previous
 * row, moves the one shared overlay onto this row, and then HighLight sets orange or green
 * depending on HUD focus.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDMsgItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public TextMeshProUGUI Text;
    public Image MainOutLine;
    public Image MainAreaBackground;
    public int ItemID;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover is ignored on the selected row so its selected outline stays.
        if (transform.GetSiblingIndex() != Globals.GUI_Messages.CurrItem)
        {
            MouseOverItem();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (transform.GetSiblingIndex() != Globals.GUI_Messages.CurrItem)
        {
            NormalItem();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Switches HUD focus to tab group 2 first, so SelectItem's TabOrderIdx check keeps the
            // orange highlight.
            Globals.GUI_Hud.ChangeTabGroupHUD(2);
            SelectItem(true, false);
        }
    }

    private void MouseOverItem()
    {
        MainOutLine.color = Globals.GUIController.GreenColor;
        MainOutLine.sprite = Globals.GUIController.Outline5px;
        Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, ItemID, true);
    }

    private void NormalItem()
    {
        MainOutLine.color = Globals.GUIController.GreenColor;
        MainOutLine.sprite = Globals.GUIController.Outline2px;
        Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, ItemID);
    }

    public void SelectItem(bool setRead, bool scrollTo)
    {
        // -1 means nothing is selected yet, so there is no previous row to reset.
        if (Globals.GUI_Messages.CurrItem != -1)
        {
            // The old row's flash is stopped only when marking as read and moving to a different
            // row.
            if (setRead && Globals.GUI_Messages.CurrItem != transform.GetSiblingIndex())
            {
                transform.parent.GetChild(Globals.GUI_Messages.CurrItem).GetComponent<HUDMsgFlash>().FlashInstaStop();
            }
            transform.parent.GetChild(Globals.GUI_Messages.CurrItem).GetComponent<HUDMsgItem>().UnSelectItem();
        }

        Globals.GUI_Messages.SelectedItemOverlay.SetActive(true);
        // One overlay object is reparented to the selected row. Being first sibling, it draws
        // behind the row's own graphics.
        Globals.GUI_Messages.SelectedItemOverlay.transform.SetParent(transform, false);
        Globals.GUI_Messages.SelectedItemOverlay.transform.SetAsFirstSibling();
        // The overlay is 35 units larger than the row each way; for example, a 400×60 row gets
        // 435×95.
        Globals.GUI_Messages.SelectedItemOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x + 35f, GetComponent<RectTransform>().sizeDelta.y + 35f);
        MainOutLine.color = Globals.GUIController.OrangeLightColor;
        MainOutLine.sprite = Globals.GUIController.Outline5px;
        Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, ItemID, true);
        // Set after the previous row is unselected, because that code looks the old row up through
        // CurrItem.
        Globals.GUI_Messages.CurrItem = transform.GetSiblingIndex();
        if (scrollTo) Globals.GUIController.GridScrollIntoView2(1, GetComponent<RectTransform>(), Globals.GUI_Messages.MessageContainer.GetComponent<RectTransform>(), true);
        // When the HUD focus is not tab group 2, outline and overlay turn green right after being
        // set orange.
        if (Globals.GUI_Hud.TabOrderIdx != 2)
        {
            HighLight(false);
        }
    }

    public void UnSelectItem()
    {
        // Resets only the outline and text; the overlay stays until another row takes it.
        NormalItem();
    }

    public void HighLight(bool highlight)
    {
        if (highlight)
        {
            Globals.GUI_Messages.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
            MainOutLine.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            Globals.GUI_Messages.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            MainOutLine.color = Globals.GUIController.GreenColor;
        }
    }
}
