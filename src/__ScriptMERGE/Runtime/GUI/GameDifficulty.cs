/*
 * Runs the modal difficulty panel: four difficulty buttons, a skip-tutorial toggle, and start,
 * cancel and close buttons, with a focus order for keyboard, mouse and controller kept in
 * TabOrder. OpenWindow resets the choice to 1 and registers ControllerPluginSetup with the GUI
 * controller, which lays out focus for the active input device. CloseWindow unregisters it. Each
 * frame Update turns navigation keys into ChangeTabIndex moves and confirm inputs into
 * GameDifficultyButton clicks. Those buttons write back selectedButton (the highlighted one) and
 * difficultLevel (the chosen one). Start, cancel and close go through ButtonAction, which locks
 * the panel, plays sound 9 and acts only once that sound's length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class GameDifficulty : MonoBehaviour
{
	/// <summary>
	/// Matches the indices used for GameDifficultyButtons and ButtonType: 0 to 3 choose a
	/// difficulty, and 4 (start) is what confirm and double-click press.
	/// </summary>
	public static class BUTTONS
	{
		public const int EASY = 0;

		public const int NORMAL = 1;

		public const int HARD = 2;

		public const int INSANE = 3;

		public const int START = 4;

		public const int CANCEL = 5;

		public const int CLOSE = 6;
	}

	/// <summary>
	/// Indices into TabOrder. The skip-tutorial toggle sits at 4, between the difficulties and
	/// start, so button types 4 and 5 land on tab entries 5 and 6.
	/// </summary>
	public static class TAB_GROUPS
	{
		public const int EASY = 0;

		public const int NORMAL = 1;

		public const int HARD = 2;

		public const int INSANE = 3;

		public const int SKIP_TUTORIAL = 4;

		public const int START = 5;

		public const int CANCEL = 6;
	}

	/// <summary>
	/// ButtonType of the highlighted button, or -1 before any is highlighted. It differs from
	/// difficultLevel while focus rests on another button.
	/// </summary>
	public int selectedButton = -1;

	/// <summary>
	/// Chosen difficulty, 0 to 3. OpenWindow resets it to 1, and it indexes GameDifficultyButtons
	/// and TabOrder directly.
	/// </summary>
	public int difficultLevel = 1;

	public GameDifficultyButton[] GameDifficultyButtons;

	/// <summary>
	/// Overlay that DisablePanel shows to block the panel while a button's sound plays.
	/// </summary>
	public GameObject PanelDisable;

	/// <summary>
	/// TAB_GROUPS value of the last focused item; set to 4 whenever the toggle, the one non-button
	/// entry, takes focus.
	/// </summary>
	public int CurrTabGroup = 1;

	/// <summary>
	/// Position in TabOrder of the focused item; -1 until OpenWindow, ControllerPluginSetup or
	/// SetTabIdx sets it.
	/// </summary>
	private int TabOrderIdx = -1;

	public TextMeshProUGUI DiffText;

	public Toggle SkipTutorial;

	public GameObject[] TabOrder;

	private WaitForSecondsRealtime WFSR;

	private void Awake()
	{
		// Built once so every ButtonAction waits the length of sound 9 in real time, unaffected by
		// Time.timeScale.
		WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
	}

	private void OnEnable()
	{
		// Re-enables Update and hides the overlay, so a panel that closed while locked by
		// DisablePanel comes back usable.
		EnablePanel();
	}

	private void Update()
	{
		Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx]);
		// Tab, controller buttons 8 and 10 and the arrow keys move focus. Shift, Up and controller
		// 8 move it backwards.
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab) || Globals.GUIController.InputNavUI_GetControllerDown(8) || Globals.GUIController.InputNavUI_GetControllerDown(10) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow))
		{
			if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetControllerDown(8))
			{
				ChangeTabIndex(-1);
			}
			else
			{
				ChangeTabIndex(1);
			}
		}
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
		{
			CloseWindow(openMenu: true);
		}
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home))
		{
			GameDifficultyButtons[0].SelectButton();
		}
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End))
		{
			GameDifficultyButtons[GameDifficultyButtons.Length - 1].SelectButton();
		}
		// Confirm is ignored on the toggle (entry 4). Confirming the difficulty that is already
		// chosen presses start, so confirming twice on one difficulty starts the game; otherwise
		// the highlighted button is clicked.
		if (TabOrderIdx != 4 && Globals.GUIController.KeyBoardMouseClick())
		{
			if (selectedButton <= 3 && difficultLevel == selectedButton)
			{
				GameDifficultyButtons[4].ClickButton();
			}
			else
			{
				GameDifficultyButtons[selectedButton].ClickButton();
			}
		}
		// Controller button 0 presses start whatever has focus.
		if (Globals.GUIController.InputNavUI_GetControllerDown(0))
		{
			GameDifficultyButtons[4].ClickButton();
		}
	}

	/// <summary>
	/// Has two paths. Without a controller, focus steps through all of TabOrder with wrap-around.
	/// With one, Tab and buttons 8/10 jump between the difficulty group, the toggle and cancel, and
	/// Up/Down move within the difficulties, choosing as they go.
	/// </summary>
	private void ChangeTabIndex(int dir)
	{
		if (Input.anyKeyDown && !Globals.DataStoreGeneral.IsControllerActive())
		{
			// Clears the highlight or EventSystem focus of the entry being left before the index
			// moves.
			if ((bool)TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>())
			{
				TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
			}
			else
			{
				EventSystem.current.SetSelectedGameObject(null);
				Globals.GUIController.FocusRect.SetActive(value: false);
			}
			if (dir == -1)
			{
				TabOrderIdx--;
				if (TabOrderIdx < 0)
				{
					TabOrderIdx = TabOrder.Length - 1;
				}
				// Start (entry 5) is stepped over while inactive; going back from 6 then lands on
				// 4.
				if (TabOrderIdx == 5 && !TabOrder[TabOrderIdx].activeInHierarchy)
				{
					TabOrderIdx--;
				}
			}
			else
			{
				TabOrderIdx++;
				if (TabOrderIdx >= TabOrder.Length)
				{
					TabOrderIdx = 0;
				}
				if (TabOrderIdx == 5 && !TabOrder[TabOrderIdx].activeInHierarchy)
				{
					TabOrderIdx++;
				}
			}
			if ((bool)TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>())
			{
				EventSystem.current.SetSelectedGameObject(null);
				TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
			}
			else
			{
				// The toggle is focused through the EventSystem rather than a button highlight.
				CurrTabGroup = 4;
				FocusItem(TabOrderIdx);
			}
		}
		if (!Globals.DataStoreGeneral.IsControllerActive())
		{
			return;
		}
		// Tab cycles three stops: difficulty list, toggle (4), cancel (6), then back to the chosen
		// difficulty. Shift reverses the order.
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab, noController: true))
		{
			if (dir == 1)
			{
				if (TabOrderIdx <= 3)
				{
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
					TabOrderIdx = 4;
					FocusItem(TabOrderIdx);
				}
				else if (TabOrderIdx == 4)
				{
					EventSystem.current.SetSelectedGameObject(null);
					Globals.GUIController.FocusRect.SetActive(value: false);
					TabOrderIdx = 6;
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
				}
				else
				{
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
					TabOrderIdx = difficultLevel;
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
				}
			}
			else
			{
				if (TabOrderIdx <= 3)
				{
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
					TabOrderIdx = 6;
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
				}
				else if (TabOrderIdx == 4)
				{
					EventSystem.current.SetSelectedGameObject(null);
					Globals.GUIController.FocusRect.SetActive(value: false);
					TabOrderIdx = difficultLevel;
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
				}
				else
				{
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
					TabOrderIdx = 4;
					FocusItem(TabOrderIdx);
				}
			}
		}
		// Up/Down stay within 0 to 3 and clamp rather than wrap, and each move also calls
		// SetButton, so the difficulty changes with focus. For example, Down at 3 leaves the index
		// at 3 and changes nothing.
		if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow))
		{
			if (TabOrderIdx <= 3)
			{
				int prevTabOrderIdx = TabOrderIdx;
				TabOrderIdx += dir;
				if (TabOrderIdx < 0)
				{
					TabOrderIdx = 0;
				}
				else if (TabOrderIdx > 3)
				{
					TabOrderIdx = 3;
				}
				if (TabOrderIdx != prevTabOrderIdx)
				{
					TabOrder[prevTabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
					TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SetButton();
				}
			}
		}
		// Controller buttons 8 and 10 swap focus between the difficulty list and the skip-tutorial
		// toggle.
		if (Globals.GUIController.InputNavUI_GetControllerDown(8) || Globals.GUIController.InputNavUI_GetControllerDown(10))
		{
			if (TabOrderIdx <= 3)
			{
				TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
				TabOrderIdx = 4;
				FocusItem(TabOrderIdx);
			}
			else
			{
				EventSystem.current.SetSelectedGameObject(null);
				Globals.GUIController.FocusRect.SetActive(value: false);
				TabOrderIdx = difficultLevel;
				TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
			}
		}
	}

	/// <summary>
	/// Lays out focus for the active device. With a controller, start is hidden and focus starts on
	/// the difficulties; otherwise start is shown and focused at entry 5. Either way, the chosen
	/// difficulty is marked by SetButton.
	/// </summary>
	public void ControllerPluginSetup()
	{
		EventSystem.current.SetSelectedGameObject(null);
		Globals.GUIController.FocusRect.SetActive(value: false);
		if (Globals.DataStoreGeneral.IsControllerActive())
		{
			GameDifficultyButtons[difficultLevel].SelectButton();
			GameDifficultyButtons[4].gameObject.SetActive(value: false);
			TabOrderIdx = 1;
		}
		else
		{
			GameDifficultyButtons[4].gameObject.SetActive(value: true);
			GameDifficultyButtons[4].SelectButton();
			TabOrderIdx = 5;
		}
		GameDifficultyButtons[difficultLevel].SetButton();
	}

	/// <summary>
	/// Keeps TabOrderIdx in step with the EventSystem selection.
	/// </summary>
	private void FocusItem(int item)
	{
		EventSystem.current.SetSelectedGameObject(TabOrder[item]);
		TabOrderIdx = item;
	}

	/// <summary>
	/// Called from SelectButton. Because TabOrderIdx is already set to newGroup, SetTabIdx treats
	/// that entry as both previous and new and unselects it; SelectButton restores the highlight
	/// right after.
	/// </summary>
	public void ChangeTabGroup(int newGroup)
	{
		CurrTabGroup = newGroup;
		TabOrderIdx = newGroup;
		SetTabIdx(TabOrder[TabOrderIdx], selectButton: false);
	}

	/// <summary>
	/// openMenu re-enables the main menu script; start passes false. Removing ControllerPluginSetup
	/// pairs with the registration in OpenWindow.
	/// </summary>
	private void CloseWindow(bool openMenu)
	{
		base.gameObject.SetActive(value: false);
		Globals.GUIController.ModalHide();
		Globals.GUIController.PanelClosed();
		if (openMenu)
		{
			Globals.GUIController._MainMenu.GetComponent<MainMenu>().enabled = true;
		}
		Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, add: false);
	}

	/// <summary>
	/// Resets state on every open: clears all four difficulty marks, picks difficulty 1 and loads
	/// the toggle from saved settings, then shows the modal and registers ControllerPluginSetup.
	/// </summary>
	public void OpenWindow()
	{
		for (int i = 0; i <= 3; i++)
		{
			GameDifficultyButtons[i].UnSetButton();
		}
		EventSystem.current.SetSelectedGameObject(null);
		Globals.GUIController.FocusRect.SetActive(value: false);
		difficultLevel = 1;
		TabOrderIdx = difficultLevel;
		SkipTutorial.isOn = Globals.DataStoreGeneral.Settings.SkipTutorial;
		EnablePanel();
		base.gameObject.SetActive(value: true);
		Globals.GUIController.ModalShow(base.gameObject);
		GetComponent<PanelBackground>().CalcBackground();
		Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, add: true);
	}

	private void DisablePanel()
	{
		// Disabling this component stops Update, so no input is read while ButtonActionInternal
		// waits.
		base.enabled = false;
		PanelDisable.SetActive(value: true);
	}

	private void EnablePanel()
	{
		base.enabled = true;
		PanelDisable.SetActive(value: false);
	}

	public void ButtonAction()
	{
		DisablePanel();
		Globals.SoundController.PlaySound(9);
		StartCoroutine(ButtonActionInternal());
	}

	/// <summary>
	/// Runs after the click sound's length. Start saves the toggle to settings and the settings
	/// table (1 or 0), starts a new game at difficultLevel and closes without reopening the menu.
	/// Cancel and close reopen it, and difficulty types do nothing.
	/// </summary>
	public IEnumerator ButtonActionInternal()
	{
		yield return WFSR;
		switch (selectedButton)
		{
		case 4:
			Globals.DataStoreGeneral.Settings.SkipTutorial = SkipTutorial.isOn;
			Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.SettingsData, new DataStoreDB.DataFields.SettingsData
			{
				SkipTutorial = (SkipTutorial.isOn ? 1 : 0)
			}, -1, -1);
			Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(difficultLevel);
			CloseWindow(openMenu: false);
			break;
		case 5:
			CloseWindow(openMenu: true);
			break;
		case 6:
			CloseWindow(openMenu: true);
			break;
		case 0:
		case 1:
		case 2:
		case 3:
			break;
		}
	}

	/// <summary>
	/// Moves focus to go's TabOrder entry; if go is not in TabOrder, the index stays. The previous
	/// entry is unhighlighted and the focus rect hidden. A button entry is highlighted only when
	/// selectButton is true, while the toggle shows the focus rect instead.
	/// </summary>
	public void SetTabIdx(GameObject go, bool selectButton)
	{
		int prevTabOrderIdx = TabOrderIdx;
		for (int i = 0; i < TabOrder.Length; i++)
		{
			if (TabOrder[i] == go)
			{
				TabOrderIdx = i;
				break;
			}
		}
		if (prevTabOrderIdx != -1)
		{
			if ((bool)TabOrder[prevTabOrderIdx].GetComponent<GameDifficultyButton>())
			{
				TabOrder[prevTabOrderIdx].GetComponent<GameDifficultyButton>().UnSelectButton();
			}
			Globals.GUIController.FocusRect.SetActive(value: false);
		}
		if ((bool)TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>())
		{
			EventSystem.current.SetSelectedGameObject(null);
			if (selectButton)
			{
				TabOrder[TabOrderIdx].GetComponent<GameDifficultyButton>().SelectButton();
			}
		}
		else
		{
			CurrTabGroup = 4;
			Globals.GUIController.FocusRect.SetActive(value: true);
		}
	}
}
