/*
 * Drives one main menu entry. Hovering swaps its outline and colours, and a left click or
 * ClickButton selects it and hands the action to MainMenu; Select, UnSelect, Enable and Disable
 * set its look. Its sibling index is stored in MainMenu.selectedButton, so it must equal its place
 * in MainMenuButtons. Background.raycastTarget acts as its enabled flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public MainMenu MainMenu;
	public Image Background;
	public Image Outline;
	public TextMeshProUGUI Text;
	public Image GradientImage;
	
	public void OnPointerEnter (PointerEventData eventData) {
        Outline.sprite          = Globals.GUIController.Outline5px;
        GradientImage.material  = Globals.GUIController.MatGradientUILight;
        Text.color              = Globals.GUIController.OrangeLightColor;
	}
	public void OnPointerExit (PointerEventData eventData) {
        Outline.sprite          = Globals.GUIController.Outline2px;
		Text.color				= Globals.GUIController.OrangeMediumColor;
		// Keeps the light gradient while this button is the keyboard or controller selection.
		if (MainMenu.selectedButton != transform.GetSiblingIndex()) {
			GradientImage.material  = Globals.GUIController.MatGradientUI;
		}
	}
	public void OnPointerClick (PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			ClickButton();
		}
	}
	public void ClickButton() {
        // Disabled buttons ignore mouse clicks, shortcuts and confirm alike.
        if (Background.raycastTarget) { // If not disabled
            SelectButton();
            MainMenu.ButtonAction();
        }
	}
    public void UnSelectButton() {
        Outline.color			= Globals.GUIController.GreenColor;
        GradientImage.material  = Globals.GUIController.MatGradientUI;
        GetComponent<ControllerButtonController>().SetSelected(false);
    }
    public void DisableButton() {
        Outline.color			= Globals.GUIController.GreenDisabledColor;
		Text.color				= Globals.GUIController.OrangeDisabledColor;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        Background.raycastTarget = false;
    }
    public void EnableButton() {
        Outline.color = Globals.GUIController.GreenColor;
        Text.color = Globals.GUIController.OrangeMediumColor;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        Background.raycastTarget = true;
    }
	public void SelectButton() {
		// First unselect old button
		if (MainMenu.selectedButton != -1) {
			MainMenu.MainMenuButtons[MainMenu.selectedButton].UnSelectButton();
		}
		MainMenu.selectedButton = transform.GetSiblingIndex(); // We only need to set this if selected
        GradientImage.material  = Globals.GUIController.MatGradientUILight;
        Outline.color = Globals.GUIController.OrangeLightColor;
        GetComponent<ControllerButtonController>().SetSelected(true);
	}
}
