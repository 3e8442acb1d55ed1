/*
 * Runs the title screen: it shows a column of MainMenuButton entries, moves a selection through
 * them from keyboard, mouse or controller, and on a click runs new game, load, achievements,
 * settings or exit. The selection is shared state: selectedButton holds the sibling index of the
 * highlighted button, and MainMenuButton reads and writes it directly. A click first locks the
 * menu, then runs the chosen action once the click sound has played. Alongside this, a coroutine
 * that restarts itself crossfades two background images between randomly chosen world pictures
 * until stopCR tells it to stop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
/*======================================================================*/
    public static class BUTTONS { 
        public const int NEW_GAME	= 0;
        public const int LOAD_GAME	= 1;
        public const int ACHIEVEMENTS = 2;
        public const int SETTINGS	= 3;
        public const int EXIT_GAME  = 4;
    }
    /// <summary>
    /// Index of the background world shown first; ShowMenu resets BackgroundWorldID to the literal
    /// 2, which is the same value.
    /// </summary>
    public const int START_WORLD_IMG = 2;

    /// <summary>
    /// -1 means no button is highlighted; otherwise it is an index into MainMenuButtons. Update
    /// only steps through buttons and confirms while this is not -1.
    /// </summary>
    public int selectedButton = -1;
    public int BackgroundWorldID = START_WORLD_IMG;
    public MainMenuGameSelect PanelGameSelect;
    /*======================================================================*/
    // Main Menu Button
    public MainMenuButton[] MainMenuButtons;
    /// <summary>
    /// Used as two alternating slots, 0 and 1: one holds the opaque current picture and the other
    /// fades the next one in.
    /// </summary>
    public UnityEngine.UI.Image[] MainBackgroundImg;
    public GameObject BackgroundImgContainer;
    public GameObject ButtonContainer;
    /// <summary>
    /// Delay in seconds before a background change, drawn between 2 and 3 each cycle.
    /// </summary>
    private float mainBackgroundNextRefresh;
    private int currMainBackgroundImg = 0;
    private int nextMainBackgroundImg = 1;	
    private bool stopCR = false;						// To signal to stop the CR
    /// <summary>
    /// Stays true across the chain of restarted coroutines, so OnEnable does not start a second one
    /// while a wait or fade is still pending.
    /// </summary>
    private bool isRunningCR = false;					// To detect if CR is running
    /*======================================================================*/
    bool toldThemAboutStats;
    /// <summary>
    /// Same index as BUTTONS.EXIT_GAME.
    /// </summary>
    private const int EXIT_BUTTON = 4;
	/// <summary>
	/// One instance is reused for every frame step of the fade.
	/// </summary>
	private WaitForEndOfFrame wfeof = new WaitForEndOfFrame();
    /// <summary>
    /// When true, the coroutine waits 2 to 3 seconds and then crossfades; when false, it swaps the
    /// picture at once. OnEnable and ReEnableMenu set it to true before the coroutine runs.
    /// </summary>
    private bool DealyBackgroundChange = false;
	/// <summary>
	/// Puts the menu into its start state and shows it. Order matters: the save list is loaded
	/// before EnableMenu, so the Load button is enabled or greyed out according to the current
	/// gameButtons count.
	/// </summary>
	public void ShowMenu() {
        ButtonContainer.SetActive(true);
		// Unity stops a GameObject's coroutines when it is deactivated, which can leave
		// isRunningCR stuck at true. Clearing both flags and resetting the slots (slot 0 opaque,
		// slot 1 clear) lets OnEnable start a fresh background cycle.
		if (!gameObject.activeSelf) {
            // Change Main Menu Image
            // because it could have been deactivated from the ModalInfo window of Exid
            // so it's a new state for a new image
            isRunningCR = false;
            stopCR = false;
            currMainBackgroundImg = 0;
            nextMainBackgroundImg = 1;
            MainBackgroundImg[currMainBackgroundImg].color = new Color(1,1,1,1);
            MainBackgroundImg[nextMainBackgroundImg].color = new Color(1,1,1,0);
            BackgroundWorldID = 2;
            MainBackgroundImg[currMainBackgroundImg].sprite = Globals.GUIController.MainBackgrounds[BackgroundWorldID];
		}
        // No Selected Buttons
        selectedButton = -1;
        // With a controller, the menu starts on the first button so that stepping works at once.
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            selectedButton = 0;
        }
        PanelGameSelect.gameObject.SetActive(false);
        PanelGameSelect.LoadGamesIn();
		// Activating the object calls OnEnable if it was inactive, which starts the coroutine and
		// runs EnableMenu; the explicit EnableMenu call below then restyles the buttons again with
		// the final selection.
		gameObject.SetActive(true);
		enabled = true;
        EnableMenu();
        // If the plugin has install, let's run THEIR commands instead
        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);
	}
	/// <summary>
	/// Passed as a callback to ControllerPluginDelegate; it highlights the first button only when a
	/// controller is active and nothing is selected yet.
	/// </summary>
	public void ControllerPluginSetup() {
        if (Globals.DataStoreGeneral.IsControllerActive() && selectedButton == -1)
        {
            MainMenuButtons[0].SelectButton();
        }
	}
	/// <summary>
	/// Clears the stop signal before checking the running flag. If an older coroutine is still
	/// waiting or fading, it simply carries on instead of a second one being started.
	/// </summary>
	private void OnEnable() {
        stopCR = false;
        if (!isRunningCR) 
        {
            DealyBackgroundChange = true;
            StartCoroutine(PickNewBackground());
        }
        EnableMenu();
    }
    /// <summary>
    /// Runs only while the component is enabled, so DisableMenu silences all of it. The letter
    /// shortcuts read raw keyboard input and go through ClickButton, which ignores any button whose
    /// raycast target is off.
    /// </summary>
    void Update()
	{
        if (Input.GetKeyDown(KeyCode.N)) {
            MainMenuButtons[0].ClickButton();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            MainMenuButtons[1].ClickButton();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            MainMenuButtons[2].ClickButton();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            MainMenuButtons[3].ClickButton();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            MainMenuButtons[EXIT_BUTTON].ClickButton();
        }
        // With nothing selected, the first navigation input only creates a selection and does not
        // move it.
        if (selectedButton == -1)
        {
            // Move down, up, home or a controller direction will select the first button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home) || Globals.GUIController.InputNavUI_GetControllerDown(ControllerButtonOptions.ButtonBackOptions.LEFT) || Globals.GUIController.InputNavUI_GetControllerDown(ControllerButtonOptions.ButtonBackOptions.RIGHT))
            {
                MainMenuButtons[0].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
            // End will select the last button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End))
            {
                MainMenuButtons[MainMenuButtons.Length - 1].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
        }
        else
        {
            // Move down to the next selectable button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow, false, true) || Globals.GUIController.InputNavUI_GetControllerDown(ControllerButtonOptions.ButtonBackOptions.RIGHT))
            {
                // Stepping stops at the ends without wrapping and skips buttons whose raycast
                // target is off. Example: with 0 selected and no saves, Load (1) is off, so Down
                // selects Achievements (2), or Settings (3) if achievements are also disabled.
                if (selectedButton != MainMenuButtons.Length - 1)
                {
                    for (int i = selectedButton + 1; i < MainMenuButtons.Length; i++)
                    {
                        // If the option is disabled, it's not hoverable, and thus not selectable
                        if (MainMenuButtons[i].Background.raycastTarget)
                        {
                            MainMenuButtons[i].SelectButton();
                            Globals.SoundController.PlaySound(9);
                            break;
                        }
                    }
                }
            }
            // Move up to the previous selectable button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow, false, true) || Globals.GUIController.InputNavUI_GetControllerDown(ControllerButtonOptions.ButtonBackOptions.LEFT))
            {
                // Same search going upward; if no enabled button lies above, the selection stays
                // where it is.
                if (selectedButton != 0)
                {
                    for (int i = selectedButton - 1; i >= 0; i--)
                    {
                        if (MainMenuButtons[i].Background.raycastTarget)
                        {
                            MainMenuButtons[i].SelectButton();
                            Globals.SoundController.PlaySound(9);
                            break;
                        }
                    }
                }
            }
            // Home/End to first/last
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home))
            {
                MainMenuButtons[0].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End))
            {
                MainMenuButtons[MainMenuButtons.Length-1].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
            // Confirm clicks whichever button is selected, through the same raycast check that a
            // mouse click uses.
            if (Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(ControllerButtonOptions.ButtonBackOptions.BACK_A)){
                MainMenuButtons[selectedButton].ClickButton();
            }
        }
        // Escape or the controller cancel input acts as the Exit button, whether or not a button
        // is selected.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            MainMenuButtons[EXIT_BUTTON].ClickButton();
        }
    }
    /// <summary>
    /// Shared click handler. It locks the menu first so that no second click gets through, plays
    /// sound 9, and runs ButtonActionInternal once that sound's length has passed. Invoke finds the
    /// method by its string name, so renaming the method breaks the call; selectedButton is read
    /// only when the delayed call runs.
    /// </summary>
    public void ButtonAction() {
        DisableMenu();
        Globals.SoundController.PlaySound(9);
        Invoke("ButtonActionInternal", Globals.SoundController.GetLength(9));
    }
    /// <summary>
    /// Gate in front of New and Load. In alpha demo builds, the first click shows the GDPR_DEMO
    /// panel with "NG" or "LG" passed on, and the next click goes ahead. In other alpha builds, the
    /// action proceeds only while a serial key is stored; otherwise GDPR_TESTING is shown on every
    /// click. Non-alpha builds go straight through.
    /// </summary>
    private void AlphaChk(bool newGame) {
        bool goAhead = false;
        if (Consts.ENV_ALPHA) {
            if (Consts.ENV_DEMO) {
                if (toldThemAboutStats) {
                    goAhead = true;
                } else {
                	// Display GDPR
                    Globals.GUIController.DisplayPanelArgs("GDPR_DEMO", -1, newGame ? "NG" : "LG");
                    toldThemAboutStats = true;
                }
            } else {
                if (Globals.DataStoreGeneral.Settings.SerialKey == "") {
                    // Display GDPR
                    Globals.GUIController.DisplayPanelArgs("GDPR_TESTING", -1, newGame ? "NG" : "LG");
                } else {
                    goAhead = true;
                }
            }
        } else {
            goAhead = true;
        }
        if (goAhead) {
            if (newGame) {
                NewGame();
            } else {
                LoadGame();
            }
        }
    }
	/// <summary>
	/// Dispatches on selectedButton. It clears the NewGame flag first, and NewGameReally sets it
	/// back to true. The menu stays disabled afterwards; within this method, only the Cancel choice
	/// of the exit modal re-enables it.
	/// </summary>
	private void ButtonActionInternal() {
		Globals.DataStoreGeneral.NewGame = false;
        switch (selectedButton) {
			case BUTTONS.NEW_GAME:
				AlphaChk(true);
				break;
			case BUTTONS.LOAD_GAME:
				AlphaChk(false);
				break;
			case BUTTONS.ACHIEVEMENTS:
					Globals.GUIController.DisplayPanel(Consts.GUI.PANELS.ACHIEVEMENTS);
				break;
			case BUTTONS.SETTINGS:
                Globals.GUIController._Settings.OpenWindow(this, false);
                break;
			case BUTTONS.EXIT_GAME:
                // "Exit" fades music 11 out over 0.25 s and calls ExitGame when the fade ends,
                // while the screen fades to full over 0.5 s. "Cancel" calls ReEnableMenu.
                Globals.GUIController.DisplayModalInfo("Are you sure you want to EXIT the game?", new string[] { "Exit", "Cancel" },
                    new Action[] {
                    delegate {
                        // Fade out the music
                        Globals.SoundController.FadeOut(11, 0.25f, ExitGame, false);
                        Globals.GUIController.Fade(1, 0.5f, null);
                    },
                    delegate{
                        ReEnableMenu();
                    }

                }, 0, 1, 0);
				break;
		}
	}
	/// <summary>
	/// Opens only the difficulty panel; the save itself is created by NewGameReally.
	/// </summary>
	public void NewGame() {
        // Game Difficulty
        Globals.GUIController.DisplayPanel(Consts.GUI.PANELS.GAME_DIFFICULTY);
    }
	public void LoadGame() {
        PanelGameSelect.OpenWindow();
	}
	/// <summary>
	/// Creates a save under the next ID, writes one row of default game data, and then loads that
	/// ID. The tutorial fields depend on the SkipTutorial setting: skipping sets the stage to 99
	/// and unlocks the inventory and customization panels.
	/// </summary>
	public void NewGameReally(int diffLvl) {
        // Start a fresh game session and [HARD_RESET]
        Globals.DataStoreGeneral.NewGame = true;
        System.Int32 GameSaveID = (System.Int32)0;
        string[] folders = System.IO.Directory.GetDirectories(
            Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath, 
            "GameSave_?????");
        // After sorting, the loop leaves GameSaveID as the number in the last folder's final five
        // characters; with zero-padded suffixes, that is the highest ID. Example: GameSave_00001
        // and GameSave_00003 give 3, so the new ID is 4; no folders gives 0, so the new ID is 1.
        // Int32.Parse throws if those characters are not digits.
        Array.Sort(folders);
        foreach (string filePath in folders) {
            GameSaveID = System.Int32.Parse(filePath.Substring((filePath.Length - 5)));
        }
        GameSaveID++;
        // The write is opened here, filled, and closed before LoadGameFromID reads the same ID.
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameData, GameSaveID);
        Globals.DataStoreDB.TableWriteData(
            Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData() {

				Created					= Utils.Time.GetCurr(),
                // [GAME RELATED CONSTANT]
				CurrEnergy				= 0, 
                CurrPrimaryGun			= 1, 
                CurrSecondaryGun		= 0, 
                BackPackOpen			= 1, 
                MessagesOpen			= 1, 
                LastPlayed				= Utils.Time.GetCurr(), 
                PlayTime				= 0f, 
				CurrBlockAccessLevel	= 8, 
				NumRansomItemsToGet		= 0, 
				NumRansomItemsGot		= 0, 
				MiniMapScale			= 18f, 
				MiniMapX				= 500f, 
				MiniMapY				= 500f,
                HUDTabGroup				= 2,

				StatsShipTime			= 0, 
				MsgFirstBackpackFull	= false, 
				MsgFirstLowHealth		= false, 
				MsgFirstLowOxygen		= false, 
				MsgFirstMiningMadness	= false, 
				MsgFirstOutOfFuel		= false, 
				MsgFirstStuckInWeb		= false, 
				MsgFirstHitTerrator		= false, 
				MsgFirstSeenTerrator	= false, 
				TotalValueItemFound		= 0, 
				MsgFirstInPuzzleRoom	= false, 
				MsgFirstPuzzleComplete	= false, 
				InfoBoxTeleporterIssued	= false,
				InfoBoxItemDoorButtonIssued	= false,		// item_door_button
				InfoBoxItemOxygenStationIssued	= false,	// item_oxygen_station
				InfoBoxItemTeleporterIssued		= false,
				InfoBoxItemGraveIssued			= false,	// [map_item_grave]
				InfoBoxItemPuzzleChestIssued	= false,	// map_item_puzzle_chest
				InfoBoxPhysBlockIssued	= false,
				InfoBoxPuzzleResetIssued = false, 
				InfoBoxItemPortalIssued	= false,			// map_item_portal
				DifficultyLevel			= diffLvl, 
                InfoBoxDoorZapIssued    = false,
				MsgFirstPuzzleCompleteTerrator = false, 
				MsgFirstGetWowium		= false, 
				MsgFirstTerratorWarningAura		= false, 
				MsgFirstTerratorWarningTartarus		= false, 
				MsgFirstTerratorWarningMetis		= false, 
				MsgFirstTerratorWarningLelantos		= false, 
				MsgFirstSale		= false, 
				Finished				= 0, 
				AuraTeleportedFrom		= 1,
                DevInfoOpen             = 1,
                PanelInventoryLocked    = !Globals.DataStoreGeneral.Settings.SkipTutorial,
                PanelCustomizationLocked = !Globals.DataStoreGeneral.Settings.SkipTutorial,
                TutorialStage = Globals.DataStoreGeneral.Settings.SkipTutorial ? 99 : 0,
                TutorialFirstStage00Message00 = false,
                TutorialFirstStage00Message01 = false,
                TutorialFirstStage00Message02 = false,
                TutorialFirstStage00Message03 = false,
                TutorialFirstStage00Message04 = false,
                TutorialFirstStage00Message05 = false,
                TutorialFirstStage00Message06 = false,
                TutorialFirstStage00Message07 = false,
                TutorialFirstStage00Message08 = false,
                TutorialFirstStage00Message09 = false,
                TutorialFirstStage01Message00 = false,
                TutorialFirstStage01Message01 = false,
                TutorialFirstStage01Message02 = false,
                TutorialFirstStage01Message03 = false,
                TutorialFirstStage01Message04 = false,
                TutorialFirstStage01Message05 = false,
                TutorialFirstStage01Message06 = false,
                TutorialFirstStage01Message07 = false,
                TutorialFirstStage01Message08 = false,
                TutorialFirstStage01Message09 = false,
                TutorialFirstStage01Message10 = false,
                TutorialFirstStage01Message11 = false,
                TutorialFirstStage01Message12 = false,
                TutorialFirstMessageScreen = false,
				TutorialWasShown = !Globals.DataStoreGeneral.Settings.SkipTutorial,
				MsgFirstCantMine = false,
				MiniMapFollow = true,
				MiniMapStaticPosX = 0f,
				MiniMapStaticPosY = 0f,
				MiniMapIconsPuzzles				= true,
				MiniMapIconsPortals				= true,
				MiniMapIconsItems				= true,
				MiniMapMetisIconsItems1ID		= -1,
				MiniMapMetisIconsItems1Type		= -1,
				MiniMapMetisIconsItems2Type		= -1,
				MiniMapMetisIconsItems2ID		= -1,
				MiniMapMetisIconsItems3Type		= -1,
				MiniMapMetisIconsItems3ID		= -1,
				MiniMapTartarusIconsItems1ID	= -1,
				MiniMapTartarusIconsItems1Type	= -1,
				MiniMapTartarusIconsItems2Type	= -1,
				MiniMapTartarusIconsItems2ID	= -1,
				MiniMapTartarusIconsItems3Type	= -1,
				MiniMapTartarusIconsItems3ID	= -1,
				MiniMapLelantosIconsItems1ID	= -1,
				MiniMapLelantosIconsItems1Type	= -1,
				MiniMapLelantosIconsItems2Type	= -1,
				MiniMapLelantosIconsItems2ID	= -1,
				MiniMapLelantosIconsItems3Type	= -1,
				MiniMapLelantosIconsItems3ID	= -1,
				MiniMapAuraIconsItems1ID		= -1,
				MiniMapAuraIconsItems1Type		= -1,
				MiniMapAuraIconsItems2Type		= -1,
				MiniMapAuraIconsItems2ID		= -1,
				MiniMapAuraIconsItems3Type		= -1,
				MiniMapAuraIconsItems3ID		= -1,
				MsgPirateNag00					= false,
				MsgPirateNag01					= false,
				MsgPirateNag02					= false,
				MsgPirateNag03					= false,
				MsgPirateNag04					= false,
				MsgPirateNag05					= false,
				MsgPirateNagMetis00				= false,
				MsgPirateNagMetis01				= false,
				MsgPirateNagMetis02				= false,
				MsgPirateNagMetis03				= false,
				MsgPirateNagMetis04				= false,
				MsgPirateNagTartarus00			= false,
				MsgPirateNagTartarus01			= false,
				MsgPirateNagTartarus02			= false,
				MsgPirateNagTartarus03			= false,
				MsgPirateNagTartarus04			= false,
				MsgPirateNagTartarus05			= false,
				MsgPirateNagTartarus06			= false,
				MsgPirateNagLelantos00			= false,
				MsgPirateNagLelantos01			= false,
				MsgPirateNagLelantos02			= false,
				MsgPirateNagLelantos03			= false,
				MsgPirateNagLelantos04			= false,
				MsgPirateNagLelantos05			= false,
				MsgPirateNagLelantos06			= false,
				MsgPirateNagAura00				= false,
				MsgPirateNagAura01				= false,
				MsgPirateNagAura02				= false,
				MsgPirateNagAura03				= false,
				MsgPirateNagAura04				= false,
				MsgPirateNagAura05				= false,
				MsgPirateNagPassedTutorialDoor	= false,
				MsgPirateNagMistyLastTeleportNon = false,
				MsgAiNag00						= false,
				MsgAiNag01						= false,
				MsgAiNag02						= false,
				MsgAiNag03						= false,
				MsgAiNag04						= false,
				MsgAiNag05						= false,
				MsgAiNagMetis00					= false,
				MsgAiNagMetis01					= false,
				MsgAiNagTartarus00				= false,
				MsgAiNagLelantos00				= false,
				MsgAiNagLelantos01				= false,
				MsgAiNagAura00					= false,
				TutorialFirstStageExtraMessage00= false,
				ShipSelectedPlanet				= 2, //Aura
				MsgStuckInCreebleWebTimes		= 0,
				MsgBeenInLavaTimes				= 0,
				MsgBeenInFrozenWaterTimes		= 0,
				MsgPoisenedByToxicWaterTimes	= 0,
				MsgLelantosPortalActivationTimes= 0,
				BeenToAuraTerratorCave			= false,
				FinalChestAvailable				= false,
				PuzzlesSolvedInOrder			= true,
				LastPuzzleSolved				= -1,
				MsgFirstPuzzleCrush				= false,
				CreatedInVersion				= 1.001f,
				MsgPirateNagTartarus07			= false,
				MsgPirateNagTartarus08			= false,
				MsgPirateNagTartarus09			= false,
				MsgPirateNagLelantos07			= false,
				HelliumInBackpack				= 0,
				KatorRollAttacksHits			= 0,
                AuraSeenSecretTeleporter = false,
                WorldMapPuzzleIcons = true,
                WorldMapPortalIcons = true,
                WorldMapItemIcons = true,
                WorldMapMiscIcons = true,
                MiniMapIconsMisc = true,
                TutorialWorldMapMessage = false,
                GameCompleteTeleportMsg = false,
                DemoGotAllItems = 0,
                TutorialControllerPressedLB = false
        });
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameData);
        // Load
        Globals.GUIController.LoadGameFromID((int)GameSaveID);
	}
	/// <summary>
	/// Completion callback of the music fade-out in the exit modal.
	/// </summary>
	private void ExitGame() {
        Globals.Startup.ExitGame();
	}
	// Disable All GUI related items
	public void DisableMenu() {
		enabled = false; // stops Update, stopCR ends the background coroutine
        stopCR = true;
        for (int i = 0; i < MainMenuButtons.Length; i++) {
            // Instead of disabling the complete object (thus the buttons), just disable raycast target
            // and the left clicks etc
            MainMenuButtons[i].Background.raycastTarget = false;
        }
	}
	// Enable All GUI related items for the Main Menu
	public void ReEnableMenu() {
        // Background Refreshing again
        enabled = true;
        // Setting enabled to true above makes Unity call OnEnable when the object is active, which
        // restarts the background and restyles through EnableMenu. This loop then restores the
        // raycast targets, keeping Load off when there are no saves and Achievements off when
        // disabled.
        DealyBackgroundChange = true;
        for (int i = 0; i < MainMenuButtons.Length; i++) {
            // Disabled Buttons still stop the left mouse clicks, so don't allow
            // Disabled if no games
            MainMenuButtons[i].Background.raycastTarget = true;
            if (i == BUTTONS.LOAD_GAME && PanelGameSelect.gameButtons.Count == 0)
            {
                MainMenuButtons[i].Background.raycastTarget = false;
            }
            // Disabled if Achievements are Disabled (not yet ready)
            if (i == BUTTONS.ACHIEVEMENTS && !Consts.ENV_ACHIEVEMENTS_ENABLED)
            {
                MainMenuButtons[i].Background.raycastTarget = false;
            }
        }
	}
	/// <summary>
	/// Restores the raycast target on every button, then applies the two exceptions, moving the
	/// selection to the first button if it sat on a button being disabled. Every other button is
	/// restyled as selected or unselected to match selectedButton.
	/// </summary>
	private void EnableMenu() {
        for (int i = 0; i < MainMenuButtons.Length; i++)
        {
            // Disabled Buttons still stop the left mouse clicks, so don't allow
            MainMenuButtons[i].Background.raycastTarget = true;
            // If no games available, DO NOT allow to continue and set to selected to first one
            if (i == BUTTONS.LOAD_GAME) {
                if (PanelGameSelect.gameButtons.Count == 0)
                {
                    // If it was selected, select the First Menu Option
                    if (selectedButton == i)
                    {
                        MainMenuButtons[0].SelectButton();
                    }
                    MainMenuButtons[BUTTONS.LOAD_GAME].DisableButton();
                } else {
                    MainMenuButtons[i].EnableButton();
                    if (i == selectedButton) {
                        MainMenuButtons[i].SelectButton();
                    }
                }
            // If NOT enable, DO NOT allow and select the first [if present] Achievement.cs option
            } else if (i == BUTTONS.ACHIEVEMENTS && !Consts.ENV_ACHIEVEMENTS_ENABLED) {
                // If it was selected, select the First Menu Option
                if (selectedButton == i)
                {
                    MainMenuButtons[0].SelectButton();
                }
                MainMenuButtons[BUTTONS.ACHIEVEMENTS].DisableButton();
            } else {
                if (i == selectedButton) {
                    MainMenuButtons[i].SelectButton();
                } else {
                    MainMenuButtons[i].UnSelectButton();
                }
            }
        }
	}
    /// <summary>
    /// Runs one background cycle and then restarts itself: it waits if flagged, leaves on stopCR,
    /// picks a new world, swaps the two slots and fades between them.
    /// </summary>
    public IEnumerator PickNewBackground(){
		// Main Screen Background
        bool firsTime = true;
        isRunningCR = true;
		// coming back to the page should not have new background added before first change
		if (DealyBackgroundChange){
            firsTime = false;
			mainBackgroundNextRefresh = UnityEngine.Random.Range(2f, 3f);
			yield return new WaitForSeconds(mainBackgroundNextRefresh);						
		}
		// If the stop co-routine, stop it and lets leave
		if (stopCR) {
			isRunningCR = false;
			yield break;
		}
		// Get a new Background
		int newBackgroundWorld = -1; 
		// Rerolls until the world differs from the current one; the integer Random.Range excludes
		// its upper bound, giving 0 to 3. Example: with the current world at 2, a draw of 2 is
		// rerolled and a draw of 0 is accepted.
		while (BackgroundWorldID == newBackgroundWorld || newBackgroundWorld == -1) {
            // Randomize World ID - 4 total images [0,3]
            newBackgroundWorld = UnityEngine.Random.Range(0, 4);
		}
		// Set the BG
		BackgroundWorldID = newBackgroundWorld;
		// Next up img
        nextMainBackgroundImg = (currMainBackgroundImg == 1) ? 0 : 1; // Switch
        // The incoming slot is made transparent before its sprite changes so the new picture does
        // not pop in, and the outgoing slot is forced opaque.
        MainBackgroundImg[nextMainBackgroundImg].color = new Color(1, 1, 1, 0);
		// Set Image
        MainBackgroundImg[nextMainBackgroundImg].sprite = Globals.GUIController.MainBackgrounds[BackgroundWorldID];
		// Get Prev BG
        MainBackgroundImg[currMainBackgroundImg].color = new Color(1, 1, 1, 1);
        int prevImg = currMainBackgroundImg;
		// switch curr to next
        currMainBackgroundImg = nextMainBackgroundImg;
		// Cross Dissolve over an amount of time
        if (firsTime) {
            MainBackgroundImg[nextMainBackgroundImg].color = new Color(1, 1, 1, 1);
            MainBackgroundImg[prevImg].color = new Color(1, 1, 1, 0);
        } else {
			// Each frame moves alpha by deltaTime × 0.5, so a full crossfade takes about 2 s; at
			// 60 fps that is about 0.0083 per frame over roughly 120 frames. The fade finishes
			// even if stopCR is set meanwhile.
			while (MainBackgroundImg[prevImg].color.a > 0) {
			float tmpAmt = Time.deltaTime * 0.5f;
			Color tmpColor = MainBackgroundImg[prevImg].color;
			// Visible Item
			tmpColor.a = tmpColor.a - tmpAmt;
			MainBackgroundImg[prevImg].color = tmpColor;
			// Next Item Fades In
			tmpColor = MainBackgroundImg[nextMainBackgroundImg].color;
			tmpColor.a = tmpColor.a + tmpAmt;
			MainBackgroundImg[nextMainBackgroundImg].color = tmpColor;
			yield return wfeof;								
			}
			// No flicker
			Color tHColor = MainBackgroundImg[prevImg].color; 
			// The last step usually overshoots below 0 and above 1, so both alphas are snapped to
			// exact values.
			tHColor.a = 0;
			MainBackgroundImg[prevImg].color = tHColor;
			tHColor = MainBackgroundImg[nextMainBackgroundImg].color; 
			tHColor.a = 1;
			MainBackgroundImg[nextMainBackgroundImg].color = tHColor;
		}
		// Each cycle starts a new coroutine rather than looping; isRunningCR stays true across the
		// hand-off and is cleared only when a cycle sees stopCR.
		if (stopCR) {
			isRunningCR = false;
		} else {
			StartCoroutine(PickNewBackground ());
		}
    }
}
