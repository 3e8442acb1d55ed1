/*
 * Handles a check box on a row of the item scanner list. Ticking it shows that item's icons on the
 * mini-map and unticking it removes them. A counter on the mini-map, shared by all rows, caps the
 * selection at three.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// An item of the mini-map's item scanner list: its check box shows the item's icons on the mini-map
public class MiniMapIconsItem : MonoBehaviour
{
    public Toggle TheChkBox;

    public GameObject TheIcon;

    public GameObject TheTitle;

    public int ItemType;

    public int ItemID;

    public void ChkBoxChanged()
    {
        if (TheChkBox.isOn)
        {
            Globals.GUI_Hud.MiniMap.NumberItemIconsSelected++;
            if (Globals.GUI_Hud.MiniMap.NumberItemIconsSelected > 3)
            {
                TheChkBox.isOn = false;
                Globals.GUIController.DisplayModalInfo("The scanner can only handle a maximum of 3 items at a time.", new string[] { "OK" }, new Action[]
                {
                    () =>
                    {
                    }
                });
            }
            else
            {
                Globals.GUI_Hud.MiniMap.SetIconsItem(ItemType, ItemID, true, gameObject);
            }
        }
        else
        {
            Globals.GUI_Hud.MiniMap.NumberItemIconsSelected--;
            Globals.GUI_Hud.MiniMap.SetIconsItem(ItemType, ItemID, false, gameObject);
        }
        // Clears the event system's selection, then records this row's index and gives its box HUD
        // focus, so keyboard or controller navigation carries on from this row.
        EventSystem.current.SetSelectedGameObject(null);
        Globals.GUI_Hud.selectedItemScannerItem = transform.GetSiblingIndex();
        TheChkBox.GetComponent<FocusControlHUD>().SetFocus();
    }
}
