/*
 * Drives a button on the KeyBindings panel whose role is set by ButtonType. Types 0 to 3 switch to
 * tab groups 2 to 5 and take selected styling. Type 4 only recolours its own Image on hover and
 * never changes tab or tab group. A click records the type in KeyBindings.selectedButton and then
 * calls KeyBindings.ButtonAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyBindingsButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
  public KeyBindings KeyBindings;
  public Image Background;
  public Image Outline;
  public TMPro.TextMeshProUGUI Text;
  public UnityEngine.UI.Image GradientImage;
  public int ButtonType;

  public void OnPointerEnter(PointerEventData eventData) {
    if (ButtonType == 4) {
      GetComponent<Image>().color = Globals.GUIController.GreenColor;
    } else {
      Outline.sprite = Globals.GUIController.Outline5px;
      GradientImage.material = Globals.GUIController.MatGradientUILight;
      Text.color = Globals.GUIController.OrangeLightColor;
    }
  }

  public void OnPointerExit(PointerEventData eventData) {
    if (ButtonType == 4) {
      GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
    } else {
      Outline.sprite = Globals.GUIController.Outline2px;
      Text.color = Globals.GUIController.OrangeMediumColor;
      // The selected button keeps its light gradient after the pointer leaves.
      if (KeyBindings.selectedButton != ButtonType) {
        GradientImage.material = Globals.GUIController.MatGradientUI;
      }
    }
  }

  public void OnPointerClick(PointerEventData eventData) {
    if (eventData.button == PointerEventData.InputButton.Left) {
      ClickButton();
    }
  }

  public void ClickButton() {
    // Set before ButtonAction, so the new type is already current when that call runs.
    KeyBindings.selectedButton = ButtonType;
    if (ButtonType != 4) {
      KeyBindings.SetTabIdx(gameObject);
      SetTabGRoup();
    }
    KeyBindings.ButtonAction();
  }

  private void SetTabGRoup() {
    switch (ButtonType) {
      case 0:
        KeyBindings.ChangeTabGroup(2);
        break;
      case 1:
        KeyBindings.ChangeTabGroup(3);
        break;
      case 2:
        KeyBindings.ChangeTabGroup(4);
        break;
      case 3:
        KeyBindings.ChangeTabGroup(5);
        break;
    }
  }

  public void UnSelectButton() {
    Outline.color = Globals.GUIController.GreenColor;
    GradientImage.material = Globals.GUIController.MatGradientUI;
  }

  public void SelectButton() {
    // KeyBindingsButtons is indexed by ButtonType, so its order must match the types for the right
    // button to be unselected; -1 means none is selected.
    if (KeyBindings.selectedButton != -1) {
      KeyBindings.KeyBindingsButtons[KeyBindings.selectedButton].UnSelectButton();
    }

    KeyBindings.selectedButton = ButtonType;
    if (ButtonType != 4) {
      SetTabGRoup();
      Outline.color = Globals.GUIController.OrangeLightColor;
      GradientImage.material = Globals.GUIController.MatGradientUILight;
    }
  }
}
