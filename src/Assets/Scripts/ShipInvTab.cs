/*
 * Drives one tab header of the ship inventory. Hovering swaps its outline, gradient and title
 * colour. A left click moves focus to tab group 0, plays a sound, shows this tab's panel and hides
 * the one indexed by Globals.ShipInventory.CurrentTab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ShipInvTab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image OutLine;
    public Image Background;
    public GameObject SelectedTab;
    public TextMeshProUGUI SelectedTabText;
    public TextMeshProUGUI TabTitle;
    /// <summary>
    /// These panels are indexed by both TabID and CurrentTab, so both must be in range of this
    /// array.
    /// </summary>
    public GameObject[] Tabs = new GameObject[5];

    public int TabID;

    public Image GradientImage;

    public void OnPointerEnter(PointerEventData eventData)
    {
        OutLine.sprite = Globals.GUIController.TabOutline5px;
        GradientImage.material = Globals.GUIController.MatGradientUILight;
        TabTitle.color = Globals.GUIController.OrangeLightColor;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        OutLine.sprite = Globals.GUIController.TabOutline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        TabTitle.color = Globals.GUIController.OrangeMediumColor;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.ShipInventory.ChangeTabGroup(0);
            Globals.SoundController.PlaySound(9);
            SelectTab();
        }

    }
    public void SelectTab()
    {
        // Moves the shared selection marker onto this header and copies its title.
        SelectedTab.GetComponent<RectTransform>().localPosition = transform.localPosition;
        SelectedTabText.text = TabTitle.text;
       
        // The old panel is hidden before CurrentTab is overwritten. When TabID already equals
        // CurrentTab, the panel is hidden and then shown again.
        Tabs[Globals.ShipInventory.CurrentTab].SetActive(false);
        Tabs[TabID].SetActive(true);
        Globals.ShipInventory.CurrentTab = TabID;

        // Restores the info box to the selection remembered by the newly shown list, if it has
        // one.
        if (Tabs[TabID].GetComponent<ShipInvTabScrollView>().SelectedInternalID != -1)
        {
            Globals.ShipInventory.UpdateInfoBox(Tabs[TabID].GetComponent<ShipInvTabScrollView>().GetSelectedItemType(), Tabs[TabID].GetComponent<ShipInvTabScrollView>().GetSelectedItemID());
        }

    }

}
