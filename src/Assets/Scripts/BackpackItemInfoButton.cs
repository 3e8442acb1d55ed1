/*
 * Close button for the backpack item info window. The X image is lit green while the pointer is
 * over it and dimmed otherwise. A left click dims it again and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackpackItemInfoButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image TheX;

    public void OnPointerEnter(PointerEventData eventData)
    {
        TheX.color = Globals.GUIController.GreenColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TheX.color = Globals.GUIController.GreenDisabledColor;
    }

    public void OnPointerClick(PointerEventData eventData) 
    {
        if(eventData.button == PointerEventData.InputButton.Left) 
        {
            TheX.color = Globals.GUIController.GreenDisabledColor;
            Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoCloseWindow();
        }
    }
}
