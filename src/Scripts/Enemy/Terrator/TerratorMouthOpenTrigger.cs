/*
 * Relays each collider entering this trigger to the controller's mouth-open handler.
 */
using UnityEngine;

public class TerratorMouthOpenTrigger : MonoBehaviour {
    public TerratorController TheController;

    void OnTriggerEnter2D(Collider2D collider) {
        TheController.TerratorMouthOpenOnTriggerEnter2D(collider);
    }
}
