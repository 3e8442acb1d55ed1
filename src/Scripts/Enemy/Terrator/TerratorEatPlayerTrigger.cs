/*
 * Relays each physics frame a collider stays in this trigger to the controller's eat-player
 * handler.
 */
using UnityEngine;

public class TerratorEatPlayerTrigger : MonoBehaviour {
    public TerratorController TheController;

    void OnTriggerStay2D(Collider2D collider) {
        TheController.TerratorEatPlayerOnTriggerStay2D(collider);
    }
}
