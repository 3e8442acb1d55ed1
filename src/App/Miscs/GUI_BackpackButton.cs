/*
 * Gives the backpack button its hover and click behaviour through Unity's pointer events. Entering
 * swaps text, outline and background to the light orange highlight, and leaving restores the green
 * and dark look. A left click plays a sound and toggles the backpack panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class GUI_BackpackButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler
{
	public TextMeshProUGUI TheText;
	public Image Background;
	public Image Outline;

	public void OnPointerEnter(PointerEventData eventData)
	{
		TheText.color = Globals.GUIController.OrangeLightColor;
		Outline.color = Globals.GUIController.OrangeLightColor;
		Outline.sprite = Globals.GUIController.Outline5px;
		Background.color = Globals.GUIController.BackgroundLightColor;
	}
	public void OnPointerExit(PointerEventData evenData)
	{
		TheText.color = Globals.GUIController.GreenColor;
		Outline.color = Globals.GUIController.GreenHudOutlineColor;
		Outline.sprite = Globals.GUIController.Outline5px;
		Background.color = Globals.GUIController.BackgroundDarkColor;
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		// Only left clicks toggle the panel, and other buttons are ignored.
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Globals.SoundController.PlaySound(9);
			Globals.GUI_Backpack.TogglePanel();
		}
	}
}
