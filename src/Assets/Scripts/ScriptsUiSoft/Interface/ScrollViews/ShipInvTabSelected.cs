using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Tab header. A left click activates tab group 0, and Highlight switches outline colors and
/// gradient material between the light orange and green looks.
/// </summary>
public class ShipInvTabSelected : MonoBehaviour, IPointerClickHandler    // required interface when using the OnPointerClick method.
{
    public Image SelectedTabOutline;
    public Image SelectedTabFuzz;
    public Image GradientImage;

    // required interface when using the OnPointerClick method.
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Change tab group
            Globals.ShipInventory.ChangeTabGroup(0);
        }
    }

    // argument is if tab is selected or not
    public void Highlight(bool highlight)
    {
        if (highlight == true)
        {
            SelectedTabOutline.color = Globals.GUIController.OrangeLightColor;
            SelectedTabFuzz.color = Globals.GUIController.OrangeLightColor;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
        }
        else
        {
            SelectedTabOutline.color = Globals.GUIController.GreenColor;
            SelectedTabFuzz.color = Globals.GUIController.GreenColor;
            GradientImage.material = Globals.GUIController.MatGradientUI;
        }
    }
}
