/*
 * Runs the modal that captures one new binding for the key row chosen in the KeyBindings panel.
 * OpenWindow reads that panel's SelectedKey and sets the prompt. OnGUI then catches keyboard,
 * mouse and scroll input while Update polls controller buttons; either path writes into the row's
 * KeyBindingsKeyButton and sets closeWindow. The next Update sees closeWindow and calls
 * CloseWindow, which re-enables the parent panel and hides the modal. When a press is refused, an
 * info modal opens, this component is switched off until OK is pressed, and Update then waits for
 * A to be released.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KeyBindSet: MonoBehaviour {
  public GameObject PanelDisable;
  public TextMeshProUGUI KeyAction;
  public TextMeshProUGUI KeyDesc;
  public KeyBindSetButton TheCancelButton;

  /// <summary>
  /// Built in Awake from the length of sound 9, so ButtonActionInternal closes the window after
  /// that sound; a realtime wait ignores Time.timeScale.
  /// </summary>
  private WaitForSecondsRealtime WFSR;
  /// <summary>
  /// Set by OnGUI or Update once a binding is stored. While it is true OnGUI reads no more input,
  /// and the next Update closes the window. Only OpenWindow clears it.
  /// </summary>
  private bool closeWindow = false;
  /// <summary>
  /// Sibling index under KeyItemsContainer of the row being rebound, copied from SelectedKey when
  /// the window opens.
  /// </summary>
  private int keyBeingModded;

  void Awake() {
    WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
  }

  public void CloseWindow() {
    Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().EnablePanel();
    gameObject.SetActive(false);
    Globals.GUIController.ModalHide();
    Globals.GUIController.PanelClosed();
  }

  /// <summary>
  /// Switching the component off stops Update and OnGUI, so no input is captured while an info
  /// modal is up; PanelDisable is shown over the window.
  /// </summary>
  private void DisablePanel() {
    enabled = false;
    PanelDisable.SetActive(true);
  }

  private void EnablePanel() {
    enabled = true;
    PanelDisable.SetActive(false);
  }

  /// <summary>
  /// When set, a button must be released before anything else is read, so a press that is still
  /// down is not taken as the new binding.
  /// </summary>
  bool waitForControllerButtonUpX = false;
  bool waitForControllerButtonUpA = false;

  private void Update() {
    // While a wait flag is set, Update returns early every frame until that button comes up.
    if (waitForControllerButtonUpX) {
      if (Globals.GUIController.InputNavUI_GetControllerUp((int)ControllerButtons.X)) {
        waitForControllerButtonUpX = false;
      }
      return;
    }

    if (waitForControllerButtonUpA) {
      if (Globals.GUIController.InputNavUI_GetControllerUp((int)ControllerButtons.A)) {
        waitForControllerButtonUpA = false;
      }
      return;
    }

    // closeWindow is seen here one frame after a binding was stored; Escape or controller B cancel
    // without changing the row.
    if (closeWindow || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape, true) || Globals.GUIController.InputNavUI_GetControllerDown((int)ControllerButtons.B)) {
      CloseWindow();
    }

    if (Globals.DataStoreGeneral.IsControllerActive()) {
      int chkController = -1;
      int chkControllerMod = -1;
      bool multipleControllerButtons = false;
      bool multipleModControllerButtons = false;
      // Scans each controller button index below DisplayCount except the last. The first button
      // released this frame becomes the binding and the first one still held becomes its modifier;
      // for example, holding 4 while releasing 0 gives button 0 with modifier 4. Any further match
      // of either kind only sets a flag.
      for (int i = 0; i < (int)ControllerButtons.DisplayCount; i++) {
        if (i != (int)ControllerButtons.DisplayCount - 1) {
          if (Globals.GUIController.InputNavUI_GetControllerUp(i, true)) {
            if (chkController == -1) {
              chkController = i;
            } else {
              multipleControllerButtons = true;
            }
          } else if (Globals.GUIController.InputNavUI_GetControllerHeld(i)) {
            if (chkControllerMod == -1) {
              chkControllerMod = i;
            } else {
              multipleModControllerButtons = true;
            }
          }
        }
      }

      // Two buttons released in the same frame are refused; the panel stays paused until OK, and A
      // must then be let go.
      if (multipleControllerButtons) {
        DisablePanel();
        _ = Globals.GUIController.DisplayModalInfo(
          $"Only 1 button can be pressed at a time.", new string[] { "OK" },
          new System.Action[] {
          () => {
            EnablePanel();
          },
        });
        waitForControllerButtonUpA = true;
      } else {
        // Several held buttons only count as an error when a button was also released this frame.
        if (chkController != -1 && multipleModControllerButtons) {
          DisablePanel();
          _ = Globals.GUIController.DisplayModalInfo(
            $"Only 1 button can be held and used as a modifier.", new string[] { "OK" },
            new System.Action[] {
            () => {
              EnablePanel();
            },
          });
          waitForControllerButtonUpA = true;
        } else {
          if (chkController != -1) {
          if (ChkCanMod(true)) {
            // Row 20 only accepts a released button numbered 11 to 20 with no modifier held; any
            // other press is ignored silently and the window stays open.
            if (keyBeingModded == 20) {
              bool actionOnlyAllowButtons = false;
              switch (chkController) {
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                  actionOnlyAllowButtons = true;
                  break;
              }

              switch (chkController) {
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                  actionOnlyAllowButtons = true;
                  break;
              }

              if (!actionOnlyAllowButtons || chkControllerMod != -1) {
                return;
              }
            }

            // Stores button and modifier on the row, which also redraws its icons.
            Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().SetControllerButtonVal(chkControllerMod, chkController);
            closeWindow = true;
          }
          }
        }
      }
    }
  }

  public void OpenWindow() {
    // Cleared first because CloseWindow leaves it true after a stored binding.
    closeWindow = false;
    EnablePanel();
    gameObject.SetActive(true);
    Globals.GUIController.ModalShow(gameObject);
    GetComponent<PanelBackground>().CalcBackground();

    keyBeingModded = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().SelectedKey;

    // The action name is quoted with single quotes, or with double quotes when it has an
    // apostrophe past its first character.
    string q = "'";
    string kTxt = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().Text.text;
    if (kTxt.IndexOf('\'') > 0) {
      q = "\"";
    }
    KeyAction.text = q + kTxt + q;
    // Later checks override earlier ones: controller-enabled rows mention controllers, rows 21 and
    // 22 ask for a controller button, and row 20 asks for a stick click.
    KeyDesc.text = "Press the key or mouse button you wish to bind to this action.";

    if (Globals.DataStoreGeneral.IsControllerActive() && !Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().KeyDisabledController) {
      KeyDesc.text = "Press the key, mouse or controller button you wish to bind to this action.";
    }
    if (keyBeingModded == 21 || keyBeingModded == 22) {
      KeyDesc.text = "Press the controller button you wish to bind to this action.";
    }
    if (keyBeingModded == 20) {
      KeyDesc.text = "Click the controller Stick that you wish to bind to this action.";
    }

    // An X still held as the window opens must be released before Update reads controller input.
    if (Globals.GUIController.InputNavUI_GetControllerHeld((int)ControllerButtons.X)) {
      waitForControllerButtonUpX = true;
    }


  }

  /// <summary>
  /// Cancel path: it stops input, plays sound 9 and closes after the cached wait without touching
  /// the row.
  /// </summary>
  public void ButtonAction() {
    DisablePanel();
    Globals.SoundController.PlaySound(9);
    _ = StartCoroutine(ButtonActionInternal());
  }

  public IEnumerator ButtonActionInternal() {
    yield return WFSR;
    CloseWindow();
  }

  private void OnGUI() {
    // Once a binding is stored, no later event can overwrite it before Update closes the window.
    if (closeWindow) {
      return;
    }

    Event e = Event.current;

    if (e.isKey) {
      // Escape is left to Update, which treats it as cancel.
      if (e.type == EventType.KeyDown && e.keyCode != KeyCode.Escape) {
        if (ChkCanMod(false)) {
          Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().SetKeyVal(e.keyCode);
          closeWindow = true;
        }
      }
    }

    // Only row 9 accepts the scroll wheel, stored as mouse value -2; scrolling over the cancel
    // button is ignored.
    if (!TheCancelButton.MouseOver && keyBeingModded == 9 && e.type == EventType.ScrollWheel) {
      if (ChkCanMod(false)) {
        Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().SetMouseVal(-2);
        closeWindow = true;
      }
    }

    // Clicks over the cancel button are skipped, so pressing it cancels instead of binding that
    // mouse button.
    if (e.isMouse && !TheCancelButton.MouseOver && e.type == EventType.MouseDown) {
      if (ChkCanMod(false)) {
        Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().SetMouseVal(e.button);
        closeWindow = true;
      }
    }
  }

  /// <summary>
  /// Refuses controller input for keyboard/mouse-only rows and keyboard/mouse input for
  /// controller-only rows. On refusal it pauses this component behind an info modal whose OK
  /// re-enables it, sets the wait for A and returns false; otherwise it returns true and changes
  /// nothing.
  /// </summary>
  private bool ChkCanMod(bool controllerButton) {
    bool canMod = true;

    if (controllerButton) {
      if (Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().KeyDisabledController) {
        DisablePanel();
        _ = Globals.GUIController.DisplayModalInfo(
          $"'{Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().Text.text}' is for keyboard/mouse only.", new string[] { "OK" },
          new System.Action[] {
          () => {
            EnablePanel();
          },
        });
        waitForControllerButtonUpA = true;
        canMod = false;
      }
    } else {
      if (Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().KeyDisabled) {
        DisablePanel();
        _ = Globals.GUIController.DisplayModalInfo(
          $"'{Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(keyBeingModded).GetComponent<KeyBindingsKeyButton>().Text.text}' is for controllers only.", new string[] { "OK" },
          new System.Action[] {
          () => {
            EnablePanel();
          },
        });
        waitForControllerButtonUpA = true;
        canMod = false;
      }
    }

    return canMod;
  }
}
