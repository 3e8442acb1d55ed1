/*
 * Drives one button of the settings panel: pointer enter and exit swap its look, and a left click
 * either closes the panel or tells the panel which tab group and action to run. The close button
 * only recolours its own Image, while every other type changes outline sprite, gradient material
 * and text colour. The selected flag, set by Highlight, keeps the light gradient in place after
 * the pointer leaves.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuSettingsButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	/// <summary>
	/// ButtonType holds one of these values and picks both the hover styling and the click
	/// behaviour.
	/// </summary>
	private static class BUTTONS
	{
		public const int CLOSE		= 0;
		public const int KEY_BINDINGS= 1;
		public const int CANCEL		= 2;
		public const int OK			= 3;
		public const int CREDITS	= 4;
		public const int RESET		= 5;
	};
	public MainMenuSettings	ThePanel;

	public Image			Background;
	public Image			Outline;
	public TextMeshProUGUI	Text;
	public int				ButtonType;
	public Image			GradientImage;

	private bool		selected;


///// GAME FUNCTIONS ///////////////////////////////////////////////////////////
	public void			OnPointerEnter(PointerEventData eventData)
	{
		if (ButtonType == (int)BUTTONS.CLOSE)
		{
			GetComponent<Image>().color	= Globals.GUIController.GreenColor;
		}
		else
		{
			Outline.sprite				= Globals.GUIController.Outline5px;
			GradientImage.material		= Globals.GUIController.MatGradientUILight;
			Text.color					= Globals.GUIController.OrangeLightColor;
		}
	}
	private void		OnEnable()
	{
		ResetButton();
	}
	public void			OnPointerExit(PointerEventData eventData)
	{
		ResetButton();
	}
	private void		ResetButton()
	{
		if (ButtonType == (int)BUTTONS.CLOSE)
		{
			GetComponent<Image>().color	= Globals.GUIController.GreenDisabledColor;
		}
		else
		{
			Outline.sprite				= Globals.GUIController.Outline2px;
			Text.color					= Globals.GUIController.OrangeMediumColor;
			// A button marked by Highlight(true) keeps its light gradient, so leaving it with the
			// pointer does not undo the selection.
			if (selected == false)
			{
				GradientImage.material	= Globals.GUIController.MatGradientUI;
			}
		}
	}
	public void			OnPointerClick(PointerEventData eventData)
	{
		// Only left clicks act; other mouse buttons do nothing.
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			if (ButtonType == (int)BUTTONS.CLOSE)
			{
				Globals.SoundController.PlaySound(9);
				ThePanel.CloseWindow(true);
			}
			else
			{
				ClickButton();
			}
		}
	}
	public void			ClickButton()
	{
		ThePanel.SetTabIdx(this.gameObject);
		// The group numbers passed on differ from the button constants, e.g. OK (3) passes 2 and
		// CANCEL (2) passes 3; CLOSE or an unknown type changes no group but still reaches
		// ButtonAction.
		switch (ButtonType)
		{
		case (int)BUTTONS.KEY_BINDINGS:
			{
				ThePanel.ChangeTabGroup(1);
			}
			break;

		case (int)BUTTONS.CANCEL:
			{
				ThePanel.ChangeTabGroup(3);
			}
			break;

		case (int)BUTTONS.OK:
			{
				ThePanel.ChangeTabGroup(2);
			}
			break;

		case (int)BUTTONS.CREDITS:
			{
				ThePanel.ChangeTabGroup(4);
			}
			break;

		case (int)BUTTONS.RESET:
			{
				ThePanel.ChangeTabGroup(5);
			}
			break;
		}
		ThePanel.ButtonAction();
	}
	public void			Highlight(bool highlight)
	{
		// Highlight sets Outline.color while hover sets Outline.sprite, so the two states combine
		// rather than overwrite each other.
		if (highlight == true)
		{
			Outline.color				= Globals.GUIController.OrangeLightColor;
			GradientImage.material		= Globals.GUIController.MatGradientUILight;
			selected					= true;
		}
		else
		{
			Outline.color				= Globals.GUIController.GreenColor;
			GradientImage.material		= Globals.GUIController.MatGradientUI;
			selected					= false;
		}
	}
}
