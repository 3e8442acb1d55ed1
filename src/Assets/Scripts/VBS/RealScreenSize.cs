/*
 * On Awake, registers its own GameObject with the MainCanvas component on the GUI controller's
 * main canvas.
 */
using UnityEngine;

public class RealScreenSize : MonoBehaviour {
    void Awake() {
        Globals.GUIController.mainCanvas.GetComponent<MainCanvas>().AddGO(gameObject);
    }
}
