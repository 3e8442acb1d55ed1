/*
 * Holds an item's name text, icon image and ID for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipPlanetEnemy : MonoBehaviour {
	public TMPro.TextMeshProUGUI ItemName;
	public Image ItemIcon;
	public int itemID;
}
