/*
 * Keeps each registered GameObject sized to this canvas's RectTransform sizeDelta, on registration
 * and whenever the canvas dimensions change, and drops entries whose object has been destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainCanvas: MonoBehaviour {
  private List<GameObject> RealScreenSize = new List<GameObject>();

  public void AddGO(GameObject go) {
    RealScreenSize.Add(go);
    SetIt();
  }

  void OnRectTransformDimensionsChange() {
    SetIt();
  }

  void SetIt() {
    List<int> removeRealScreenSize = new List<int>();

    for (int i = 0; i < RealScreenSize.Count; i++) {
      if (RealScreenSize[i] != null) {
        RealScreenSize[i].GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta;
      } else {
        removeRealScreenSize.Add(i);
      }
    }

    // Removes from the highest index down so the stored indices stay valid; with nulls at 1 and 3,
    // removing 1 first would shift the second null from 3 to 2.
    for (int i = removeRealScreenSize.Count - 1; i >= 0; i--) {
      RealScreenSize.RemoveAt(removeRealScreenSize[i]);
    }
  }
}
