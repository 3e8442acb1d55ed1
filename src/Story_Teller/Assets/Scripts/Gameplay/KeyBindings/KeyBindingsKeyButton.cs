/*
 * Holds one binding row of the KeyBindings panel: a keyboard key or mouse button, plus a
 * controller button and optional modifier shown as sprites. KeyBindSet writes new values through
 * SetKeyVal, SetMouseVal and SetControllerButtonVal. Hovering restyles the row. A single click
 * selects it and moves the panel's shared SelectedKeyOverlay onto it, and a second click within
 * half a second starts rebinding through GetBindKey. The panel's SelectedKey holds the selected
 * row's sibling index, which the hover and selection code compare against.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class KeyBindingsKeyButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
  public KeyBindings ThePanel;
  public Image Background;
  public Image Outline;
  public TMPro.TextMeshProUGUI Text;
  public TMPro.TextMeshProUGUI KeyAssignedDesc;
  public UnityEngine.UI.Image GradientImage;
  public GameObject KeyAssignedButtonMod;
  public GameObject KeyAssignedButton;
  public Image KeyAssignedImage;
  public Image KeyAssignedButtonImage;
  public bool KeyDisabled;
  public bool KeyDisabledController;
  public KeyCode KeyCodeVal;
  /// <summary>
  /// Time of the last single click. Starting at -1 means the first click is never a double click,
  /// because Time.time is not negative.
  /// </summary>
  private float timeLastClicked = -1;

  /// <summary>
  /// -1 means none; SetMouseVal(-2) is used for the scroll wheel.
  /// </summary>
  public int MouseButton = -1;
  public int ControllerButton = -1;
  public int ControllerButtonMod = -1;

  /// <summary>
  /// Keyboard and mouse share one slot: a key clears MouseButton and a mouse button sets KeyCodeVal
  /// to None. Controller values are kept separately.
  /// </summary>
  public void SetKeyVal(KeyCode k) {
    KeyAssignedDesc.text = ThePanel.GetDescKey(k, false);
    KeyCodeVal = k;
    MouseButton = -1;
  }
  public void SetMouseVal(int m) {
    KeyAssignedDesc.text = ThePanel.GetDescMouse(m, false);
    KeyCodeVal = KeyCode.None;
    MouseButton = m;
  }

  /// <summary>
  /// Redraws the icons from the stored values, picking sprites for the current ControllerType.
  /// </summary>
  public void ResetControllerButtons() {
    SetControllerButtonVal(ControllerButtonMod, ControllerButton);
  }

  public void SetControllerButtonVal(int butMod, int but) {
    int ctype = Globals.DataStoreGeneral.ControllerType;
    // An unset controller type (-1) falls back to sprite set 0.
    if (ctype == -1) { ctype = 0; }

    if (butMod == -1) {
      KeyAssignedButtonMod.SetActive(false);
    } else {
      KeyAssignedButtonMod.SetActive(true);
      KeyAssignedButtonMod.GetComponent<Image>().sprite = ThePanel.ControllerButtonImgs[ctype].TheImage[butMod];
      // Indices 3 to 6 are drawn at 60x60 and all others at 100x100; -1 hides the icon.
      if (butMod >= 3 && butMod <= 6) {
        KeyAssignedButtonMod.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
      } else {
        KeyAssignedButtonMod.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
      }
    }

    if (but == -1) {
      KeyAssignedButton.SetActive(false);
    } else {
      KeyAssignedButton.SetActive(true);
      KeyAssignedButton.GetComponent<Image>().sprite = ThePanel.ControllerButtonImgs[ctype].TheImage[but];
      if (but >= 3 && but <= 6) {
        KeyAssignedButton.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
      } else {
        KeyAssignedButton.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
      }
    }

    // Stored after drawing, so ResetControllerButtons can replay them.
    ControllerButton = but;
    ControllerButtonMod = butMod;
  }

  public void OnPointerEnter(PointerEventData eventData) {
    // Hover only restyles rows other than the selected one, which keeps its selection styling.
    if (ThePanel.SelectedKey != transform.GetSiblingIndex()) {
      Outline.color = Globals.GUIController.GreenColor;
      Outline.sprite = Globals.GUIController.Outline5px;
      GradientImage.material = Globals.GUIController.MatGradientUILight;
      Text.color = Globals.GUIController.OrangeLightColor;
    }
  }

  public void OnPointerExit(PointerEventData eventData) {
    if (ThePanel.SelectedKey != transform.GetSiblingIndex()) {
      NormalItem();
    }
  }

  public void OnPointerClick(PointerEventData eventData) {
    if (eventData.button == PointerEventData.InputButton.Left) {
      ThePanel.ChangeTabGroup(0);
      // A click within 0.5 s of the last single click starts rebinding and leaves timeLastClicked
      // unchanged. With clicks at 1.0 and 1.3 the second is a double click, and a third at 1.4 is
      // one too, since it is still measured from 1.0.
      if (Time.time - timeLastClicked <= 0.5f) {
        DoubleClick();
        return;
      }
      timeLastClicked = Time.time;
      Globals.SoundController.PlaySound(9);
      ClickButton();
    }
  }

  public void NormalItem() {
    Outline.color = Globals.GUIController.GreenColor;
    Outline.sprite = Globals.GUIController.Outline2px;
    GradientImage.material = Globals.GUIController.MatGradientUI;
    Text.color = Globals.GUIController.OrangeMediumColor;
  }

  private void DoubleClick() {
    ThePanel.ChangeTabGroup(0);
    ThePanel.DisablePanel();
    ThePanel.GetBindKey(transform.GetSiblingIndex());
  }

  public void ClickButton() {
    ThePanel.SetTabIdx(ThePanel.TabOrder[0]);
    SelectButton();
  }

  public void SelectButton() {
    // The previously selected row returns to normal styling unless it is this row.
    if (ThePanel.SelectedKey != -1 && ThePanel.SelectedKey != transform.GetSiblingIndex()) {
      ThePanel.KeyItemsContainer.transform.GetChild(ThePanel.SelectedKey).GetComponent<KeyBindingsKeyButton>().NormalItem();
    }

    ThePanel.SelectedKey = transform.GetSiblingIndex();

    Outline.sprite = Globals.GUIController.Outline5px;
    Outline.color = Globals.GUIController.OrangeLightColor;
    Text.color = Globals.GUIController.OrangeLightColor;
    GradientImage.material = Globals.GUIController.MatGradientUILight;

    ThePanel.SelectedKeyOverlay.SetActive(true);
    // The shared overlay becomes this row's first child, so it draws behind the row's other
    // children. It is sized 35 units larger than the row on each axis.
    ThePanel.SelectedKeyOverlay.transform.SetParent(transform, false);
    ThePanel.SelectedKeyOverlay.transform.SetAsFirstSibling();
    ThePanel.SelectedKeyOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x + 35, GetComponent<RectTransform>().sizeDelta.y + 35);
    ThePanel.SelectedKeyOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
  }

  /// <summary>
  /// Recolours the overlay and this row orange when true and green when false; SelectedKey is not
  /// changed.
  /// </summary>
  public void Highlight(bool highlight) {
    if (highlight) {
      ThePanel.SelectedKeyOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
      Outline.color = Globals.GUIController.OrangeLightColor;
      GradientImage.material = Globals.GUIController.MatGradientUILight;
    } else {
      ThePanel.SelectedKeyOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
      Outline.color = Globals.GUIController.GreenColor;
      GradientImage.material = Globals.GUIController.MatGradientUI;
    }
  }
}
