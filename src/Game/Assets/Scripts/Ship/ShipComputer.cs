/*
 * Runs the ship screen. Awake registers the instance globally and shows the ScreenDisable blocker.
 * Start applies UI scale, FPS display and energy text, registers a controller callback, and defers
 * StartLevel by three end-of-frame waits. StartLevel resets FPS stats and sets wheel locks. It
 * then runs either the new-game intro, with messages and a first save, or the tutorial dialog for
 * the saved stage, and fades in. Update opens the escape, stats and dev console panels only while
 * time runs and nothing blocks input. BeforeDestroy removes the callback that Start added.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class ShipComputer : MonoBehaviour {
    public ShipNetwork TheShipNetwork;
    public TextMeshProUGUI GUI_FPS_AI;
    public WheelController TheWheelController;
    public GameObject ScreenDisable;
    public ShipInvBackpack ShipInvBackpack;
    public DialogSlideShow DialogSlideShow;
    public GameObject TheSidePanel, ControllerHelpPanel;
    public bool messagesScreenSeen;

    /// <summary>
    /// Reads static dirty flags on the data store types, not the Globals instances, and is true if
    /// any of the four has unsaved changes.
    /// </summary>
    public bool IsDirty {
        get {
            return DataStoreInventory.IsDirty || DataStoreGeneral.IsDirty || DataStorePirateList.IsDirty || DataStorePirateMessages.IsDirty;
        }
    }

    void Awake() {
        Globals.ShipComputer = this;
        // The blocker makes Update return early until the fade callback in StartLevel hides it,
        // which happens only for saved games.
        Globals.ShipComputer.ScreenDisable.SetActive(true);
    }

    void Start() {
        Globals.ShipTeleporter.DEVCONSOLE_UnlockAllPlanets = false;
        // The coroutine yields before doing anything, so EnableShip and UpdateEnergy below run
        // before StartLevel.
        StartCoroutine(DelayStart());
        EnableShip();
        UpdateEnergy();
        // Passing true registers the callback; BeforeDestroy passes false with the same method to
        // remove it.
        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);
        messagesScreenSeen = false;
    }

    public void BeforeDestroy() {
        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, false);
    }

    public void ControllerPluginSetup() {
        // The help panel is shown only while a controller is active.
        ControllerHelpPanel.SetActive(Globals.DataStoreGeneral.IsControllerActive());

        // - Pirate messages guide lines need to be turned on and off on the messages screen
        Globals.DataStorePirateMessages.ReFormatMessages();
    }

    public void EnableShip() {
        Globals.ShipTeleporter.BackgroundImgContainer.transform.localScale = new Vector3(Globals.DataStoreGeneral.Settings.ScaleUI, Globals.DataStoreGeneral.Settings.ScaleUI, 1);
        DialogSlideShow.BackgroundImgContainer.transform.localScale = new Vector3(Globals.DataStoreGeneral.Settings.ScaleUI, Globals.DataStoreGeneral.Settings.ScaleUI, 1);
        GUI_FPS_AI.transform.parent.gameObject.SetActive(Globals.DataStoreGeneral.Settings.GraphicsFPS);
        // Stamps the time of entering the ship and clears the Terrator level flag on every entry.
        Globals.DataStoreGeneral.EnterShipTime = Time.time;
        Globals.DataStoreGeneral.IsTerratorLevel = false;
    }

    IEnumerator DelayStart() {
        yield return new WaitForEndOfFrame(); // - GeneratePlayerPlanetCaches 
        yield return new WaitForEndOfFrame(); // - GenerateTileCache -> SetPhysSmallVarCache
        yield return new WaitForEndOfFrame(); // - GenerateTileCache -> SetPhysSmallVarCache
        StartLevel();
    }

    /// <summary>
    /// Wheel child 1 follows the inventory lock and child 3 the customization lock. The tutorial
    /// checks come after and override them: stage 2 locks children 0, 1 and 2 and forces panel 3,
    /// and stage 3 unlocks all four.
    /// </summary>
    public void SetWheelAccess() {
        if(Globals.DataStoreGeneral.PanelInventoryLocked)
            TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().LockWheelButton();
        else
            TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().UnLockWheelButton();

        if(Globals.DataStoreGeneral.PanelCustomizationLocked)
            TheWheelController.transform.GetChild(3).GetComponent<WheelButton>().LockWheelButton();
        else 
            TheWheelController.transform.GetChild(3).GetComponent<WheelButton>().UnLockWheelButton();

        if(Globals.DataStoreGeneral.TutorialStage == 2) {
            TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().LockWheelButton();
            TheWheelController.transform.GetChild(0).GetComponent<WheelButton>().LockWheelButton();    
            TheWheelController.transform.GetChild(2).GetComponent<WheelButton>().LockWheelButton();
            // Reselecting is skipped when panel 3 is already current.
            if(TheWheelController.CurrSelected != 3)
                TheWheelController.SelectPanel(3, true);
        }

        if(Globals.DataStoreGeneral.TutorialStage == 3) {
            TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().UnLockWheelButton();
            TheWheelController.transform.GetChild(0).GetComponent<WheelButton>().UnLockWheelButton();
            TheWheelController.transform.GetChild(3).GetComponent<WheelButton>().UnLockWheelButton();
            TheWheelController.transform.GetChild(2).GetComponent<WheelButton>().UnLockWheelButton();
        }


    }

    void StartLevel() {
        // - Reset FPS counter
        Globals.DataStoreStats.fpsTotal   = 0;
        Globals.DataStoreStats.fpsMax     = 0;
        // Starts high so the first real sample becomes the minimum.
        Globals.DataStoreStats.fpsMin     = 9999;
        Globals.DataStoreStats.fpsSeconds = 0;

        SetWheelAccess();

        // - New game dialog
        if(Globals.DataStoreGeneral.NewGame) {
            DialogSlideShow.StartSlideShow(0);
            // A new game queues pirate messages 0 to 5, then saves.
            Globals.DataStorePirateMessages.IssueMsg(0, false, true);
            Globals.DataStorePirateMessages.IssueMsg(1, false, true);
            Globals.DataStorePirateMessages.IssueMsg(2, false, true);
            Globals.DataStorePirateMessages.IssueMsg(3, false, true);
            Globals.DataStorePirateMessages.IssueMsg(4, false, true);
            Globals.DataStorePirateMessages.IssueMsg(5, false, true);

            // - The initial save gets you a name on the load menu, rather than "starting from scratch"
            SaveGame();
        } else {
            DialogSlideShow.ReleaseIntroImages();

            // Stage 99 shows no tutorial dialog.
            if(Globals.DataStoreGeneral.TutorialStage != 99) {
                // Maps stage to dialog ID, skipping 23: stage 0 gives 21, 1 gives 22, 2 gives 24,
                // 4 gives 26, 5 gives 27.
                int arg1 = 21 + Globals.DataStoreGeneral.TutorialStage;
                if(arg1 > 22) arg1 += 1; // - hack for new message 
                // Dialog 26 (stage 4) also gets the current key description of the stats action as
                // an argument.
                if(arg1 == 26) {
                    string theKeyDesc = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(Consts.UI_INFO.KEYS.ACTIONS.STATS);
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", arg1, theKeyDesc);
                } else
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", arg1);
            }
        }

        // Update does nothing while timeScale is 0; the callback restores it to 1 and, for saved
        // games only, lifts the blocker.
        Globals.GUIController.Fade(-1, 0.5f, () => { 
            Time.timeScale = 1; 
            if(!Globals.DataStoreGeneral.NewGame)
                Globals.ShipComputer.ScreenDisable.SetActive(false);
        });
        if(Globals.DataStoreGeneral.NewGame)
            Globals.SoundController.PlaySoundFadeIn(Consts.SFX.IDX_GAME_START, 0.1f);
        else
            Globals.SoundController.PlaySoundFadeIn(Consts.SFX.IDX_THRUSTER, 0.1f);

        // - Check for first time upgrading
        if(Globals.DataStoreInventory.GetItem(Consts.INVENT.INVENT_CLASS_TYPES.CRAFTING_RESOURCES, Consts.INVENT.ITEM_KEYS.UPGRADE_TOKEN).ItemInvCount > 0) {
            TheWheelController.SelectPanel(Consts.UI_INFO.UI_PANELS.UPGRADE_OPTIONS, false);
            Globals.GUIController.ProcessWowium();
        }
    }

    void Update() {
        if(Time.timeScale == 0) return;

        if(Globals.GUIController.IsModalOpen() || ScreenDisable.activeInHierarchy)
            return;

        if(Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown()) {
            // Drops the thruster volume to 0.3 before the escape menu opens.
            Globals.SoundController.ChangeVol(Consts.SFX.IDX_THRUSTER, 0.3f);
            Globals.GUIController.DisplayPanel("ESC_MENU");
        }

        if(Globals.GUIController.InputCheckDown(Consts.UI_INFO.KEYS.ACTIONS.STATS)) {
            // - Player pressed stats key on Equip Customization screen and their buttons are R/RB this will conflict with 'switch gun' so that is when we don't want them used
            bool overrideKey = false;
            if(TheWheelController.CurrSelected == Consts.UI_INFO.UI_PANELS.GEAR_CUSTOMIZE) {
                if(Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButton == Consts.UI_INFO.CONTROLLER_BUTTONS.R || Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButton == Consts.UI_INFO.CONTROLLER_BUTTONS.RB_WIN || Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButton == Consts.UI_INFO.CONTROLLER_BUTTONS.RB_MAC
                    || Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButtonMod == Consts.UI_INFO.CONTROLLER_BUTTONS.R || Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButtonMod == Consts.UI_INFO.CONTROLLER_BUTTONS.RB_WIN || Globals.GUIController.SettingsKeyBindings[Consts.UI_INFO.KEYS.ACTIONS.STATS].ControllerButtonMod == Consts.UI_INFO.CONTROLLER_BUTTONS.RB_MAC)
                    overrideKey = true;
            }
            // The stats panel opens everywhere except the gear customize screen when stats is
            // bound, as the main or modifier button, to R or RB on Windows or Mac.
            if(TheWheelController.CurrSelected != Consts.UI_INFO.UI_PANELS.GEAR_CUSTOMIZE || !overrideKey)
                Globals.GUIController.DisplayPanel("STATS");
        }

        // The dev console is never reachable in demo builds.
        if(!Consts.ENV_DEMO && Globals.GUIController.DevConsoleKeyPress())
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
    }

    /// <summary>
    /// Saves each data store and local achievements. When the game is complete, it also writes the
    /// current time to Finished in this game's GameData row, so every save after completion
    /// overwrites that time.
    /// </summary>
    public void SaveGame() {
        // - Save all modified data
        Globals.DataStoreInventory.SaveData();
        Globals.DataStorePirateList.SaveData();
        Globals.DataStorePirateMessages.SaveData();
        Globals.DataStoreGeneral.SaveData();
        Globals.Achievements.AchievementsSaveLocal();
        if(Globals.DataStoreInventory.IsGameComplete())
            Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData() { Finished = Utils.Time.GetCurr() }, Globals.DataStoreGeneral.CurrGameID, -1);
    }

    public void UpdateEnergy() {
        // One formatted string goes to both the inventory and the customize energy labels.
        string energy = Utils.FormatNumber(Globals.DataStoreGeneral.CurrEnergy);
        Globals.ShipInventory.EnergyTotal.text = energy;
        Globals.ShipCustomize.EnergyTotal.text = energy;

        // Both labels pulse while there are new energy pack items, and the pulse is stopped
        // otherwise.
        if(Globals.DataStoreInventory.GetItem(Consts.INVENT.INVENT_CLASS_TYPES.CRAFTING_RESOURCES, Consts.INVENT.ITEM_KEYS.ENERGY_PACK_LIFE).NewItems > 0) {
            Globals.ShipInventory.EnergyTotal.GetComponent<TextPulse>().StartEffect();
            Globals.ShipCustomize.EnergyTotal.GetComponent<TextPulse>().StartEffect();
        } else {
            Globals.ShipInventory.EnergyTotal.GetComponent<TextPulse>().StopEffect(false);
            Globals.ShipCustomize.EnergyTotal.GetComponent<TextPulse>().StopEffect(false);
        }
    }
}
