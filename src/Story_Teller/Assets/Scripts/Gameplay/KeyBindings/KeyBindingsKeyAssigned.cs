/*
 * On a left click, unless the row is controller only, selects the row, pauses the panel and calls
 * GetBindKey with the row's sibling index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyBindingsKeyAssigned : MonoBehaviour, IPointerClickHandler {
  public KeyBindings ThePanel;
  public GameObject TheKey;

  public void OnPointerClick(PointerEventData eventData) {
    if (!TheKey.GetComponent<KeyBindingsKeyButton>().KeyDisabled) {
      if (eventData.button == PointerEventData.InputButton.Left) {
        TheKey.GetComponent<KeyBindingsKeyButton>().SelectButton();
        ThePanel.DisablePanel();
        ThePanel.GetBindKey(TheKey.transform.GetSiblingIndex());
      }
    }
  }
}
