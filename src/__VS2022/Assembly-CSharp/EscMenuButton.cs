/*
 * Drives one Esc-menu button's hover, click and selection visuals and passes clicks on to its
 * EscMenu. EscMenu.selectedButton holds the selected ButtonType, with -1 meaning none. It is also
 * used as an index into EscMenu.EscMenuButtons, so selecting one button first unselects the
 * previous one. ButtonType 3 only recolours its own Image, with no outline or gradient changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EscMenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public EscMenu EscMenu;
	public Image Background;
	public Image Outline;
	public TMPro.TextMeshProUGUI Text;
	public int ButtonType;
	public Image GradientImage;

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (ButtonType == 3)
		{
			base.GetComponent<Image>().color = Globals.GUIController.GreenColor;
		}
		else
		{
			Outline.sprite = Globals.GUIController.Outline5px;
			GradientImage.material = Globals.GUIController.MatGradientUILight;
			Text.color = Globals.GUIController.OrangeLightColor;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (ButtonType == 3)
		{
			base.GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
			return;
		}
		Outline.sprite = Globals.GUIController.Outline2px;
		Text.color = Globals.GUIController.OrangeMediumColor;
		// The selected button keeps its light gradient after the pointer leaves.
		if (EscMenu.selectedButton != ButtonType)
		{
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			ClickButton();
		}
	}

	public void ClickButton()
	{
		// Selecting first means selectedButton already holds this ButtonType when ButtonAction
		// runs.
		SelectButton();
        EscMenu.ButtonAction();
	}

	public void UnSelectButton()
	{
		Outline.color = Globals.GUIController.GreenColor;
		GradientImage.material = Globals.GUIController.MatGradientUI;
		base.GetComponent<ControllerButtonController>().SetSelected(false);
	}

	public void SelectButton()
	{
		if (EscMenu.selectedButton != -1)
		{
            // This also runs when the previous button is this one, which is then reselected below.
            EscMenu.EscMenuButtons[EscMenu.selectedButton].UnSelectButton();
		}
		EscMenu.selectedButton = ButtonType;
		if (ButtonType != 3)
		{
			Outline.color = Globals.GUIController.OrangeLightColor;
			GradientImage.material = Globals.GUIController.MatGradientUILight;
			base.GetComponent<ControllerButtonController>().SetSelected(true);
		}
	}
}
