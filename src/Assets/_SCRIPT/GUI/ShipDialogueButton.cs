/*
 * Drives one dialogue choice button. Hovering and leaving swap its look using shared styles from
 * Globals.GUIController. A left click records this button's ButtonType on the linked ShipDialogue
 * and then calls that dialogue's ButtonAction.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipDialogueButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    public ShipDialogue ShipDialogue;
    public Image Background;
    public Image Outline;
    public TextMeshProUGUI Text;
    public Image GradientImage;
    public int ButtonType;
    
    public void OnPointerEnter(PointerEventData eventData) {
        // Type 1 buttons only tint the Image on this same object. Every other type swaps the
        // outline sprite, the gradient material and the text colour instead, and exit restores the
        // thinner outline and medium colour.
        if (ButtonType == 1) {
            GetComponent<Image>().color = Globals.GUIController.GreenColor;
        } else {
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            Text.color = Globals.GUIController.OrangeLightColor;
        }
    }
    
    public void OnPointerExit(PointerEventData eventData) {
        if (ButtonType == 1) {
            GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
        } else {
            Outline.sprite = Globals.GUIController.Outline2px;
            GradientImage.material = Globals.GUIController.MatGradientUI;
            Text.color = Globals.GUIController.OrangeMediumColor;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            ClickButton();
        }
    }
    
    /// <summary>
    /// selectedButton is set first so the dialogue already holds this button's type when
    /// ButtonAction runs. Because this method is public, it can also be called without a pointer
    /// event.
    /// </summary>
    public void ClickButton() {
        ShipDialogue.selectedButton = ButtonType;
        ShipDialogue.ButtonAction();
    }

}
