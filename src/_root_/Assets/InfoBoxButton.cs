/*
 * Hover, click and selection visuals for one InfoBox button, which identifies itself to InfoBox by
 * its sibling index; only a left click calls ClickButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class InfoBoxButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public InfoBox InfoBox;
	public Image Background;
	public Image Outline;
	public TextMeshProUGUI Text;
	public Image GradientImage;
    public Image ControllerDownAnim;

    public void OnPointerEnter (PointerEventData eventData)
	{
		Outline.sprite = Globals.GUIController.Outline5px;
		GradientImage.material = Globals.GUIController.MatGradientUILight;
		Text.color = Globals.GUIController.OrangeLightColor;
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		Outline.sprite = Globals.GUIController.Outline2px;
		Text.color = Globals.GUIController.OrangeMediumColor;
		
		// The light gradient stays on the keyboard-selected button after the pointer leaves.
		if (InfoBox.selectedButton != transform.GetSiblingIndex ()) {
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		// only allow left click
		if (eventData.button == PointerEventData.InputButton.Left) {
			InfoBox.ClickButton (transform.GetSiblingIndex ());
		}
	}

	public void SelectButton ()
	{
		// The previous selection is restyled before the new index is stored, so only one button
		// looks selected.
		if (InfoBox.selectedButton != -1) {
			InfoBox.TheButtons [InfoBox.selectedButton].UnSelectButton ();
		}
		InfoBox.selectedButton = transform.GetSiblingIndex ();
		Outline.color = Globals.GUIController.OrangeLightColor;
		GradientImage.material = Globals.GUIController.MatGradientUILight;
	}

	public void UnSelectButton ()
	{
		Outline.color = Globals.GUIController.GreenColor;
		GradientImage.material = Globals.GUIController.MatGradientUI;
	}
}
