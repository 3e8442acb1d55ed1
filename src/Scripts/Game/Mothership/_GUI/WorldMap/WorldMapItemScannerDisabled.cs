/*
 * Stands in for the item scanner while its upgrade is not built: a left click only shows a modal
 * notice with a single OK button whose action does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapItemScannerDisabled : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.GUIController.DisplayModalInfo("The Item Scanner Upgrade needs to be built in the Customization panel before this can be used.", new string[]
            {
                "OK"
            }, new Action[]
            {
                delegate()
                {
                }
            });
        }
    }
}
