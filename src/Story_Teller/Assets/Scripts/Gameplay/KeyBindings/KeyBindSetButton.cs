/*
 * Cancel button of the binding window. Pointer enter and exit swap its outline, gradient and text
 * colour and keep MouseOver current; KeyBindSet.OnGUI reads MouseOver to skip binding clicks made
 * on this button. A left click calls KeyBindSet.ButtonAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyBindSetButton: MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
  public KeyBindSet KeyBindSet;
  public Image Background;
  public Image Outline;
  public TMPro.TextMeshProUGUI Text;
  public UnityEngine.UI.Image GradientImage;
  public bool MouseOver;

  public void OnPointerEnter(PointerEventData eventData) {
    Outline.sprite = Globals.GUIController.Outline5px;
    GradientImage.material = Globals.GUIController.MatGradientUILight;
    Text.color = Globals.GUIController.OrangeLightColor;
    MouseOver = true;
  }

  public void OnPointerExit(PointerEventData eventData) {
    Outline.sprite = Globals.GUIController.Outline2px;
    GradientImage.material = Globals.GUIController.MatGradientUI;
    Text.color = Globals.GUIController.OrangeMediumColor;
    MouseOver = false;
  }

  public void OnPointerClick(PointerEventData eventData) {
    if (eventData.button == PointerEventData.InputButton.Left) {
      KeyBindSet.ButtonAction();
    }
  }
}
