/*
 * Handles a teleporter row in the world map list. Hover lightens its text, and a left click
 * selects the teleporter and moves focus to the row. A second click within half a second runs the
 * WorldMap action with its current tab group.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapTeleporterListBoxItem : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
{
	public void OnPointerEnter(PointerEventData eventData)
	{
		this.TheTeleporterListBoxItemText.color = Globals.GUIController.OrangeLightColor;
		// Entering clears the last click time, so a double click only counts if the pointer stays
		// on the row between the two clicks.
		this.timeLastClicked = -1f;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.TheTeleporterListBoxItemText.color = Globals.GUIController.OrangeMediumColor;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			this.TheWorldMap.SelectTeleporter(this.TeleporterID);
			Globals.SoundController.PlaySound(9, false);
			base.GetComponent<FocusControlWorldMap>().SetFocus(true);
			if (Time.time - this.timeLastClicked <= 0.5f)
			{
				this.TheWorldMap.ButtonAction();
			}
			this.timeLastClicked = Time.time;
		}
	}

	public WorldMap TheWorldMap;

	public TextMeshProUGUI TheTeleporterListBoxItemText;

	public int TeleporterID = -1;

	private float timeLastClicked = -1f;
}
