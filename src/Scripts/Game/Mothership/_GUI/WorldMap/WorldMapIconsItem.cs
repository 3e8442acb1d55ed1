/*
 * Handles a scanner item checkbox on the world map. It keeps the WorldMap's count of selected item
 * icons and shows or hides that item's icons through SetIconsItem. After any change it clears the
 * event system selection and moves the map's scanner focus to this row by its sibling index.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapIconsItem : MonoBehaviour
{
    public void ChkBoxChanged()
    {
        if (this.TheChkBox.isOn)
        {
            // The count is raised before the limit check, so a fourth tick makes it 4. The box is
            // then unticked and a notice is shown instead of the icons.
            Globals.GUIController._WorldMap.NumberItemIconsSelected++;
            if (Globals.GUIController._WorldMap.NumberItemIconsSelected > 3)
            {
                this.TheChkBox.isOn = false;
                Globals.GUIController.DisplayModalInfo("The scanner can only handle a maximum of 3 items at a time.", new string[]
                {
                    "OK"
                }, new Action[]
                {
                    delegate()
                    {
                    }
                });
            }
            else
            {
                Globals.GUIController._WorldMap.SetIconsItem(this.ItemType, this.ItemID, true, base.gameObject);
            }
        }
        else
        {
            Globals.GUIController._WorldMap.NumberItemIconsSelected--;
            Globals.GUIController._WorldMap.SetIconsItem(this.ItemType, this.ItemID, false, base.gameObject);
        }
        EventSystem.current.SetSelectedGameObject(null);
        Globals.GUIController._WorldMap.selectedScannerItem = base.transform.GetSiblingIndex();
        base.GetComponent<FocusControlWorldMap>().SetFocus(true);
    }

    public Toggle TheChkBox;

    public GameObject TheIcon;

    public int ItemType;

    public int ItemID;
}
