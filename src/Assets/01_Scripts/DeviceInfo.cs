/*
 * Styles the HUD toggle for the dev info panel and opens or closes that panel on a left click. The
 * hover look depends on whether the panel is open: green and dark while open, orange and light
 * while closed. Leaving the button always restores the green, dark look.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DeviceInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    #region ========== VARIABLES ==========

    public TextMeshProUGUI TheText;
    public Image Background, Outline;

    #endregion ========== VARIABLES ==========

    #region ========== SELECTION STUFF ==========

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The text turns orange on every hover. Only the outline and background depend on the
        // panel state.
        TheText.color = Globals.GUIController.OrangeLightColor;

        if (Globals.GUI_Hud.IsDevInfoOpen())
        {
            Outline.color = Globals.GUIController.GreenHudOutlineColor;
            Outline.sprite = Globals.GUIController.Outline5px;
            Background.color = Globals.GUIController.BackgroundDarkColor;
            return;
        }

        Outline.color = Globals.GUIController.OrangeLightColor;
        Outline.sprite = Globals.GUIController.Outline5px;
        Background.color = Globals.GUIController.BackgroundLightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TheText.color = Globals.GUIController.GreenColor;
        Outline.color = Globals.GUIController.GreenHudOutlineColor;
        Outline.sprite = Globals.GUIController.Outline5px;
        Background.color = Globals.GUIController.BackgroundDarkColor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        // The panel is toggled before its state is read, so the styling below matches the new
        // state. Because the pointer is still over the button, this is the same look
        // OnPointerEnter would give.
        Globals.SoundController.PlaySound(9);
        Globals.GUI_Hud.ToggleDevInfo();

        if (Globals.GUI_Hud.IsDevInfoOpen())
        {
            Outline.color = Globals.GUIController.GreenHudOutlineColor;
            Outline.sprite = Globals.GUIController.Outline5px;
            Background.color = Globals.GUIController.BackgroundDarkColor;
            return;
        }

        Outline.color = Globals.GUIController.OrangeLightColor;
        Outline.sprite = Globals.GUIController.Outline5px;
        Background.color = Globals.GUIController.BackgroundLightColor;
    }

    #endregion ========== SELECTION STUFF ==========
}
