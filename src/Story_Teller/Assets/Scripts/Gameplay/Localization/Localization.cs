/*
 * In Awake, sets this object's TextMeshProUGUI text by TextID; only ID 0 has a text, and other IDs
 * leave it as it is.
 */
using UnityEngine;
using TMPro;

public class Localization: MonoBehaviour {
  public int TextID;

  void Awake() {
    TextMeshProUGUI theTMP = GetComponent<TextMeshProUGUI>();

    switch (TextID) {
      case 0:
        theTMP.text = "dfasdfasdfasdfas";
        break;
    }


  }
}
