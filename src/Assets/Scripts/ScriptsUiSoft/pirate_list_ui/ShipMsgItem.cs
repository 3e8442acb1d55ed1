/*
 * One row in a message list driven by the same ShipNetTabScrollView state as the group entries.
 * Unlike groups, a row identifies itself by its sibling index; ItemID is only passed to
 * DataStorePirateMessages.GetMsgTextColor to pick the text color. Hover, normal and selected looks
 * mirror the groups, switching between 5px and 2px outlines. SelectItem puts the old selection
 * back, moves the shared overlay onto this row and stores the row's sibling index as SelectedItem.
 * Because of that, moving rows after a selection changes which row SelectedItem points to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


public class ShipMsgItem : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler    // required interface when using the OnPointerClick method.
{
    public TextMeshProUGUI Text;
    public Image Icon;
    public ShipNetTabScrollView ShipNetTabScrollView;
    public Image MainOutLine;
    public Image MainAreaBackground;
    public Image EntityIcon;
    public Image BackGradient;



    // match the skill ID
    public int ItemID;


    // required interface when using the OnPointerClick method.
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Comparing positions keeps hover styling off the selected row.
        if (transform.GetSiblingIndex() != ShipNetTabScrollView.SelectedItem)
        {
            MouseOverItem(transform.GetSiblingIndex());
        }

        // Set even when the row is selected, so a later selection change can restore the hover
        // look.
        ShipNetTabScrollView.MouseOverItem = transform.GetSiblingIndex();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (transform.GetSiblingIndex() != ShipNetTabScrollView.SelectedItem)
        {
            NormalItem(transform.GetSiblingIndex());
        }

        // also want to show up as hightlighted by embedded item even when mouse is still and from code selection
        ShipNetTabScrollView.MouseOverItem = -1;
    }

    // required interface when using the OnPointerClick method.
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a left click selects, passing true and false for the two flags.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            SelectItem(true, false);
        }
    }

    
    /// <summary>
    /// Styles the sibling at index item; GetMsgTextColor's last argument is true for the hovered
    /// text color.
    /// </summary>
    private void MouseOverItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().MainOutLine.sprite = Globals.GUIController.Outline5px;

        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, transform.parent.GetChild(item).GetComponent<ShipMsgItem>().ItemID, true);
    }

    /// <summary>
    /// Same as MouseOverItem but with the thin outline and the non-hovered text color.
    /// </summary>
    private void NormalItem(int item)
    {
        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().MainOutLine.color = Globals.GUIController.GreenColor;
        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().MainOutLine.sprite = Globals.GUIController.Outline2px;

        transform.parent.GetChild(item).GetComponent<ShipMsgItem>().Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, transform.parent.GetChild(item).GetComponent<ShipMsgItem>().ItemID, false);
    }

    // select the item
    public void SelectItem(bool setRead = true, bool scrollTo = false)
    {
        // Reselecting the current row returns before any restyling. Further down, the column is
        // computed with the pirate-list group padding, item size and spacing, the same formula the
        // group entries use.
        if (ShipNetTabScrollView.SelectedItem == transform.GetSiblingIndex())
        {
            return;
        }

        // reset edges per item
        if (ShipNetTabScrollView.SelectedItem != -1)
        {
            // The old selection gets the hover look if the pointer is still over it, otherwise the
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



        ShipNetTabScrollView.SelectedItemOverlay.SetActive(true);
        // The overlay is reparented without keeping world position and placed first so it draws
        // behind the row's content.
        ShipNetTabScrollView.SelectedItemOverlay.transform.SetParent(transform, false);
        ShipNetTabScrollView.SelectedItemOverlay.transform.SetAsFirstSibling();
        // The overlay is 35 units larger on each axis than the row.
        ShipNetTabScrollView.SelectedItemOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x + 35, GetComponent<RectTransform>().sizeDelta.y + 35);

        MainOutLine.color = Globals.GUIController.OrangeLightColor;
        MainOutLine.sprite = Globals.GUIController.Outline5px;

        // The selected row uses the same text color as a hovered row.
        Text.color = Globals.DataStorePirateMessages.GetMsgTextColor(true, ItemID, true);


        // set selected item
        ShipNetTabScrollView.SelectedItem = transform.GetSiblingIndex();

        // find columns for up and down arrows
        ShipNetTabScrollView.virtualSelectedColumn = (int)((GetComponent<RectTransform>().localPosition.x - Globals.DataStorePirateList.GroupScrollPadding.X) / (Globals.DataStorePirateList.GroupItemSize.x + Globals.DataStorePirateList.GroupSpacing.x)) + 1;

        // like on top highlight/unhighlight all
        HighLightGroup(true);
    }


    // argument is if tab is selected or not
    public void HighLightGroup(bool highlight)
    {
        // Only the overlay and the main outline change color here; the text color stays as set.
        if (highlight == true)
        {
            ShipNetTabScrollView.SelectedItemOverlay.GetComponent<UnityEngine.UI.Image>().color = Globals.GUIController.OrangeLightColor;
            MainOutLine.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            ShipNetTabScrollView.SelectedItemOverlay.GetComponent<UnityEngine.UI.Image>().color = Globals.GUIController.GreenColor;
            MainOutLine.color = Globals.GUIController.GreenColor;
        }
    }
}
