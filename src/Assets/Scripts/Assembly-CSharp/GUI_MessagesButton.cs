/*
 * Hover and click handling for the button that toggles the messages panel. Entering paints the
 * text, outline and background with light orange colours, and leaving restores green and dark. A
 * left click plays a sound and calls TogglePanel on the instance that Globals holds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUI_MessagesButton : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public void OnPointerEnter(PointerEventData eventData)
	{
		this.TheText.color = Globals.GUIController.OrangeLightColor;
		this.Outline.color = Globals.GUIController.OrangeLightColor;
		this.Outline.sprite = Globals.GUIController.Outline5px;
		this.Background.color = Globals.GUIController.BackgroundLightColor;
		this.mouseOver = true;
	}

	public void OnPointerExit(PointerEventData evenData)
	{
		this.TheText.color = Globals.GUIController.GreenColor;
		this.Outline.color = Globals.GUIController.GreenHudOutlineColor;
		this.Outline.sprite = Globals.GUIController.Outline5px;
		this.Background.color = Globals.GUIController.BackgroundDarkColor;
		this.mouseOver = false;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Only the left button toggles; other buttons are ignored.
		if (eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}
		Globals.SoundController.PlaySound(9);
		Globals.GUI_Messages.TogglePanel();
	}

	public TextMeshProUGUI TheText;

	public Image Background;

	public Image Outline;

	/// <summary>
	/// Set by the enter and exit handlers; not read in this class.
	/// </summary>
	public bool mouseOver;
}
