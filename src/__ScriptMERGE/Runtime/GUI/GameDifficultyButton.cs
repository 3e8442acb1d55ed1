/*
 * Drives one button of the difficulty panel on a shared GameDifficulty. Pointer hover and exit
 * swap sprites, materials and colours. Clicks and GameDifficulty's navigation call SelectButton,
 * which highlights and writes selectedButton, and SetButton, which chooses and writes
 * difficultLevel. Types 0 to 3 are difficulties, others hand off to ButtonAction, and type 6 uses
 * an image tint instead of outline states.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameDifficultyButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public GameDifficulty GameDifficulty;

	public Image Background;

	public Image Outline;

	public TextMeshProUGUI Text;

	/// <summary>
	/// Starts at -1 so the first click can never count as a double-click, since Time.time is never
	/// below 0.
	/// </summary>
	private float timeLastClicked = -1f;

	public Image GradientImage;

	public int ButtonType;

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The chosen difficulty gets no hover change, so it keeps its chosen look.
		if (ButtonType != GameDifficulty.difficultLevel)
		{
			if (ButtonType == 6)
			{
				base.GetComponent<Image>().color = Globals.GUIController.GreenColor;
				return;
			}
			Outline.sprite = Globals.GUIController.Outline5px;
			GradientImage.material = Globals.GUIController.MatGradientUILight;
			Text.color = Globals.GUIController.OrangeLightColor;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (ButtonType == GameDifficulty.difficultLevel)
		{
			Outline.sprite = Globals.GUIController.Outline2px;
			return;
		}
		if (ButtonType == 6)
		{
			base.GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
			return;
		}
		Outline.sprite = Globals.GUIController.Outline2px;
		Text.color = Globals.GUIController.OrangeMediumColor;
		// A highlighted button keeps its light gradient after the pointer leaves.
		if (ButtonType != GameDifficulty.selectedButton)
		{
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			ClickButton();
			// A second left click within 0.5 s of scaled time also presses start; clicks at 3.0
			// and 3.4 choose, then start.
			if (Time.time - timeLastClicked <= 0.5f)
			{
				GameDifficulty.GameDifficultyButtons[4].ClickButton();
			}
			timeLastClicked = Time.time;
		}
	}

	public void ClickButton()
	{
		SelectButton();
		if (ButtonType <= 3)
		{
			Globals.SoundController.PlaySound(9);
			SetButton();
		}
		else
		{
			GameDifficulty.ButtonAction();
		}
		if (ButtonType != 6)
		{
			Outline.color = Globals.GUIController.OrangeLightColor;
		}
	}

	public void UnSelectButton()
	{
		Outline.color = Globals.GUIController.GreenColor;
		// The chosen difficulty keeps the gradient SetButton gave it.
		if (ButtonType != GameDifficulty.difficultLevel)
		{
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}
	}

	public void SelectButton()
	{
		// Only one button stays highlighted, so the previous one is unselected first; type 6 is
		// skipped.
		if (GameDifficulty.selectedButton != -1 && GameDifficulty.selectedButton != 6)
		{
			GameDifficulty.GameDifficultyButtons[GameDifficulty.selectedButton].UnSelectButton();
		}
		GameDifficulty.selectedButton = ButtonType;
		if (ButtonType != 6)
		{
			// Runs before the colour lines because ChangeTabGroup unselects this same button, and
			// those lines restore its highlight.
			SetTabGRoup();
			Outline.color = Globals.GUIController.OrangeLightColor;
			if (ButtonType != GameDifficulty.difficultLevel)
			{
				GradientImage.material = Globals.GUIController.MatGradientUILight;
			}
		}
	}

	public void UnSetButton()
	{
		GradientImage.material = Globals.GUIController.MatGradientUI;
		base.GetComponent<ControllerButtonController>().SetSelected(false);
	}

	private void SetTabGRoup()
	{
		// Types 4 and 5 map to tab entries 5 and 6, past the toggle at 4; type 6 changes no group.
		switch (ButtonType)
		{
		case 0:
			GameDifficulty.ChangeTabGroup(0);
			break;
		case 1:
			GameDifficulty.ChangeTabGroup(1);
			break;
		case 2:
			GameDifficulty.ChangeTabGroup(2);
			break;
		case 3:
			GameDifficulty.ChangeTabGroup(3);
			break;
		case 4:
			GameDifficulty.ChangeTabGroup(5);
			break;
		case 5:
			GameDifficulty.ChangeTabGroup(6);
			break;
		}
	}

	public void SetButton()
	{
		// The previously chosen difficulty is unset first so only one carries the chosen look. The
		// special gradient applies only without a controller.
		GameDifficulty.GameDifficultyButtons[GameDifficulty.difficultLevel].UnSetButton();
		GameDifficulty.difficultLevel = ButtonType;
		if (!Globals.DataStoreGeneral.IsControllerActive())
		{
			GradientImage.material = Globals.GUIController.MatGradientUIGameDiff;
		}
		GameDifficulty.DiffText.text = Consts.UI_INFO.GAME_DIFFICULTY_TEXT[ButtonType];
		base.GetComponent<ControllerButtonController>().SetSelected(true);
	}
}
