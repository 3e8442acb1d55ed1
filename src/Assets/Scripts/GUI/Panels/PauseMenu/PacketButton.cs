/*
 * Drives one of the packet dialog's buttons. Hover and exit restyle it, and a left click reaches
 * ClickButton, as does Packet's own keyboard and controller input. ClickButton records this
 * ButtonType in Packet.selectedButton, unselecting the previous one, before calling
 * Packet.ButtonAction. That order matters because the delayed action switches on selectedButton to
 * take all, take selected or close. The close button (type 2) only tints its own Image and skips
 * the outline and gradient styling.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PacketButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Packet Packet;                     // Script needed in action
    public Image Background;                  // Background color of panel
    public Image Outline;                     // Outline color of panel
    public TextMeshProUGUI Text;                // Text is similar color to book text for folders etc
    public int ButtonType;                    // 0: Take all, 1: Take selected, 2: Close
    public Image GradientImage;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The close button has no outline or gradient styling, so hovering only swaps its own
        // tint.
        if (ButtonType == 2) // Close
        {
            GetComponent<Image>().color = Globals.GUIController.GreenColor;
            return;
        }

        Outline.sprite = Globals.GUIController.Outline5px;
        GradientImage.material = Globals.GUIController.MatGradientUILight;
        Text.color = Globals.GUIController.OrangeLightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (ButtonType == 2) // Close
        {
            GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
            return;
        }

        Outline.sprite = Globals.GUIController.Outline2px;
        Text.color = Globals.GUIController.OrangeMediumColor;

        // Keep the light gradient while this button is the one recorded as selected, so moving the
        // pointer away doesn't hide the pending choice.
        if (Packet.selectedButton != ButtonType)
        {
            GradientImage.material = Globals.GUIController.MatGradientUI;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) // or .Right
        {
            ClickButton();
        }
    }

    public void ClickButton()
    {
        SelectButton();
        Packet.ButtonAction();
    }
    public void UnSelectButton()
    {
        Outline.color = Globals.GUIController.GreenColor;
        GradientImage.material = Globals.GUIController.MatGradientUI;
    }
    public void SelectButton()
    {
        // Only one button is shown as selected at a time, so clear the previous one first.
        if (Packet.selectedButton != -1)
        {
            Packet.PacketButtons[Packet.selectedButton].UnSelectButton();
        }
        Packet.selectedButton = ButtonType;

        if (ButtonType != 2) // Close
        {
            Outline.color = Globals.GUIController.OrangeLightColor;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
        }
    }
}
