/*
 * Keeps the current game's progress flags, counters and tutorial and message markers, plus the
 * player's settings, and moves them between memory and the database through Globals.DataStoreDB.
 * LoadData and SaveData copy the game fields from and to one GameData row. LoadSettings,
 * LoadSettingsJustKeyBind and SaveSettings handle the settings and key binding tables, then push
 * the results to the screen, HUD and input. A static dirty flag is raised by the energy and weapon
 * setters and cleared after each save or load. GetData flattens most of the state into one
 * pipe-separated string.
 */
using Cinemachine;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DataStoreGeneral : MonoBehaviour {
    /// <summary>
    /// Static debug switches shared by every instance. Input, Mass and Trace start off and
    /// WriteToDebug starts on, and nothing in this class reads them.
    /// </summary>
    public static class TraceInc {
        public static bool Input = false, Mass = false, Trace = false, WriteToDebug = true;
    }
    /// <summary>
    /// This nested Cursor class shadows UnityEngine.Cursor inside this type, which is why the
    /// LockMouse setter further down names UnityEngine.Cursor in full.
    /// </summary>
    public static class Cursor {
        /// <summary>
        /// Values are stored as ints in SettingsData.HudCursorSize; LoadSettings picks Large (2) or
        /// Small (0) when the saved size is -1.
        /// </summary>
        public enum Size { Small = 0, Large = 2 }
        public static class Type {
            /// <summary>
            /// Compile-time alias of GUIController.CRS.POINTER, passed to SetCursorTypeForce at the
            /// end of LoadSettings.
            /// </summary>
            public const int Normal = GUIController.CRS.POINTER;
        }
    }

    /// <summary>
    /// Stays -1 until LoadData assigns an id. GraphicsFPS treats -1 as no game loaded, and
    /// SaveData, LoadData and the settings reads key their table rows on this value.
    /// </summary>
    public int CurrGameID = -1;
    /// <summary>
    /// -1 means the player is on the ship: GetShipTime only adds live ship time then,
    /// ApplyScreenResChange skips level zoom and weapon work, and GraphicsFPS picks a ship counter.
    /// World 0 is the one IsAuraTerratorTeleporterActive and IsFinalTerratorActive test for.
    /// </summary>
    public int CurrWorldID = -1;
    /// <summary>
    /// Starts at -1 and is filled by LoadData from the GameData row; GetData emits it as a plain
    /// number.
    /// </summary>
    public int DifficultyLevel = -1;
    /// <summary>
    /// Defaults to 1 for a fresh instance and round-trips through SaveData, LoadData and GetData.
    /// </summary>
    public int AuraTeleportedFrom = 1;
    /// <summary>
    /// Only GetData emits it here; SaveData and LoadData leave it as it is.
    /// </summary>
    public int CurrentTeleporter = -1;    // integer for the teleporter sequence, increments each time, used to trick save into stopping player at the correct spot

    /// <summary>
    /// Both puzzle-order fields round-trip through SaveData, LoadData and GetData; LastPuzzleSolved
    /// starts at -1.
    /// </summary>
    public bool PuzzlesSolvedInOrder = true;
    public int LastPuzzleSolved = -1;

    /// <summary>
    /// Four world-map icon toggles, all on by default, saved and loaded with the game row and
    /// written to GetData as 1 or 0.
    /// </summary>
    public bool WorldMapPuzzleIcons = true;
    public bool WorldMapPortalIcons = true;
    public bool WorldMapItemIcons = true;
    public bool WorldMapMiscIcons = true;

    /// <summary>
    /// Defaults to -1 and appears in GetData as a plain number; it is not part of the GameData row
    /// written by SaveData.
    /// </summary>
    public int ControllerType = -1;     // useful for helping an auto setting for the controller types on the PC

    /// <summary>
    /// Appended to GetData as raw text between pipe separators, so its whole content becomes one
    /// positional field of that string.
    /// </summary>
    public string DEV_CONSOLE_LOG = "";

    /// <summary>
    /// Public debug toggle with no reader in this class.
    /// </summary>
    public bool DEBUG_PauseAninFrames;
    //  DIRTY FLAG

    private static bool isDirty = false;

    // general data (not sexy things like combat mods that are kept in hud, the stuff used by various systems, like progress, pirate messages etc. )

    public bool NewGame = false;
    /// <summary>
    /// Reset to false at the end of every LoadData. TerratorLevelIdentifier,
    /// IsAuraTerratorTeleporterActive and IsFinalTerratorActive all branch on it.
    /// </summary>
    public bool IsTerratorLevel = false;
    public bool LoadingWorld = false;     // flag that is set once some loading has begun, so multiple loaders don't happen and players can't hit the drop lift
    /// <summary>
    /// Ship time banked as of the last save or load. GetShipTime adds the running session on top
    /// when the player is on the ship, and SaveData stores that sum back here.
    /// </summary>
    float statsShipTime = 0;         // calculated and returned by the function at the end of the game, to be put in the stats
    /// <summary>
    /// Time.time value that GetShipTime treats as the start of the current ship session.
    /// </summary>
    public float EnterShipTime = 0;

    /// <summary>
    /// LoadSettings and LoadSettingsJustKeyBind overwrite its fields from the SettingsData table,
    /// and SaveSettings writes them back.
    /// </summary>
    public SettingsData Settings = new SettingsData();       // just a copy of what was loaded in here
    /// <summary>
    /// Loaded from the GameData row and emitted in GetData as a float.
    /// </summary>
    public float CreatedInVersion = 0;
    public bool TutorialCompletedStage = false;
    public bool VisitedBefore = false;
    public bool MsgFirstLiquid = false;
    public bool PanelInventoryLocked = false;
    public bool PanelCustomizationLocked = false;
    public int TerratorsKilled = 0;            // each time a Terrator is slain, this gets incremented
    /// <summary>
    /// Reset to false on every LoadData and not read from the saved row. IsFinalTerratorActive
    /// needs it true together with world 0 and a Terrator level.
    /// </summary>
    public bool TerratorFinalChestFrozen = false;

    /// <summary>
    /// Only emitted in GetData; the GameData row built by SaveData does not carry it.
    /// </summary>
    public int TerratorSpawns = 0;
    public bool KilledDuringBossFight = false;

    // modals and msgs used

    public bool MsgFirstBackpackFull = false;
    public bool MsgFirstLowHealth = false;
    public bool MsgFirstLowOxygen = false;
    public bool MsgFirstMiningMadness = false;
    public bool MsgFirstOutOfFuel = false;
    public bool MsgFirstStuckInWeb = false;
    public bool MsgFirstHitTerrator = false;
    public bool MsgFirstSeenTerrator = false;
    public bool MsgFirstInPuzzleRoom = false;
    public bool MsgFirstPuzzleComplete = false;
    public bool MsgFirstPuzzleCompleteTerrator = false;
    public bool MsgFirstGetWowium = false;
    public bool MsgFirstTerratorWarningAura = false;
    public bool MsgFirstTerratorWarningTartarus = false;
    public bool MsgFirstTerratorWarningMetis = false;
    public bool MsgFirstTerratorWarningLelantos = false;
    public bool MsgFirstSale = false;

    //Tutorial

    public int TutorialStage = 0;
    /// <summary>
    /// Tutorial message flags in two stages, ten and thirteen messages. Each is saved, loaded and
    /// written to GetData in this same order.
    /// </summary>
    public bool TutorialFirstStage00Message00 = false;
    public bool TutorialFirstStage00Message01 = false;
    public bool TutorialFirstStage00Message02 = false;
    public bool TutorialFirstStage00Message03 = false;
    public bool TutorialFirstStage00Message04 = false;
    public bool TutorialFirstStage00Message05 = false;
    public bool TutorialFirstStage00Message06 = false;
    public bool TutorialFirstStage00Message07 = false;
    public bool TutorialFirstStage00Message08 = false;
    public bool TutorialFirstStage00Message09 = false;
    public bool TutorialFirstStage01Message00 = false;
    public bool TutorialFirstStage01Message01 = false;
    public bool TutorialFirstStage01Message02 = false;
    public bool TutorialFirstStage01Message03 = false;
    public bool TutorialFirstStage01Message04 = false;
    public bool TutorialFirstStage01Message05 = false;
    public bool TutorialFirstStage01Message06 = false;
    public bool TutorialFirstStage01Message07 = false;
    public bool TutorialFirstStage01Message08 = false;
    public bool TutorialFirstStage01Message09 = false;
    public bool TutorialFirstStage01Message10 = false;
    public bool TutorialFirstStage01Message11 = false;
    public bool TutorialFirstStage01Message12 = false;
    public bool TutorialFirstMessageScreen = false;
    public bool TutorialWasShown = false;
    public bool MsgFirstCantMine = false;

    /// <summary>
    /// Pirate nag flags grouped by region. Each one is a separate column in the GameData row and a
    /// separate 1 or 0 field in GetData.
    /// </summary>
    public bool MsgPirateNag00 = false;
    public bool MsgPirateNag01 = false;
    public bool MsgPirateNag02 = false;
    public bool MsgPirateNag03 = false;
    public bool MsgPirateNag04 = false;
    public bool MsgPirateNag05 = false;
    public bool MsgPirateNagMetis00 = false;
    public bool MsgPirateNagMetis01 = false;
    public bool MsgPirateNagMetis02 = false;
    public bool MsgPirateNagMetis03 = false;
    public bool MsgPirateNagMetis04 = false;
    public bool MsgPirateNagTartarus00 = false;
    public bool MsgPirateNagTartarus01 = false;
    public bool MsgPirateNagTartarus02 = false;
    public bool MsgPirateNagTartarus03 = false;
    public bool MsgPirateNagTartarus04 = false;
    public bool MsgPirateNagTartarus05 = false;
    public bool MsgPirateNagTartarus06 = false;
    public bool MsgPirateNagLelantos00 = false;
    public bool MsgPirateNagLelantos01 = false;
    public bool MsgPirateNagLelantos02 = false;
    public bool MsgPirateNagLelantos03 = false;
    public bool MsgPirateNagLelantos04 = false;
    public bool MsgPirateNagLelantos05 = false;
    public bool MsgPirateNagLelantos06 = false;
    public bool MsgPirateNagAura00 = false;
    public bool MsgPirateNagAura01 = false;
    public bool MsgPirateNagAura02 = false;
    public bool MsgPirateNagAura03 = false;
    public bool MsgPirateNagAura04 = false;
    public bool MsgPirateNagAura05 = false;
    public bool MsgPirateNagPassedTutorialDoor = false;       // has the player passed the door at the end of the first tutorial level
    public bool MsgPirateNagMistyLastTeleportNon = false;      // has the player reached 25% on a region level, and been sent the last message
    /// <summary>
    /// AI nag flags follow the same save, load and GetData path as the pirate nags above them.
    /// </summary>
    public bool MsgAiNag00 = false;
    public bool MsgAiNag01 = false;
    public bool MsgAiNag02 = false;
    public bool MsgAiNag03 = false;
    public bool MsgAiNag04 = false;
    public bool MsgAiNag05 = false;
    public bool MsgAiNagMetis00 = false;
    public bool MsgAiNagMetis01 = false;
    public bool MsgAiNagTartarus00 = false;
    public bool MsgAiNagLelantos00 = false;
    public bool MsgAiNagLelantos01 = false;
    public bool MsgAiNagAura00 = false;
    public bool TutorialFirstStageExtraMessage00 = false;
    /// <summary>
    /// These five are int counters rather than flags, saved, loaded and emitted in GetData as plain
    /// numbers.
    /// </summary>
    public int MsgStuckInCreebleWebTimes = 0;
    public int MsgBeenInLavaTimes = 0;
    public int MsgBeenInFrozenWaterTimes = 0;
    public int MsgPoisenedByToxicWaterTimes = 0;
    public int MsgLelantosPortalActivationTimes = 0;

    // set only if player has ever entered the Aura Terrator cave
    public bool BeenToAuraTerratorCave = false;

    // when this is set, the player has a chest that only they will see that contains the most awesome item in the game
    public bool FinalChestAvailable = false;
    public bool MsgFirstPuzzleCrush = false;
    public bool MsgPirateNagTartarus07 = false;
    public bool MsgPirateNagTartarus08 = false;               //  "              "       for visiting a couple of secret rooms ( but not all of them )
    public bool MsgPirateNagTartarus09 = false;               //  "              "       for getting the magma dna reward item
    public bool MsgPirateNagLelantos07 = false;

    // saved vars for the boss1 Twin Striker fight
    public int HelliumInBackpack = 0;
    /// <summary>
    /// Loaded and saved alongside HelliumInBackpack as plain ints in the GameData row.
    /// </summary>
    public int KatorRollAttacksHits = 0;

    /// <summary>
    /// Decides how SaveSettings stores the resolution. When false and the game is fullscreen, 0x0
    /// is written so the next LoadSettings falls back to the monitor's largest resolution.
    /// </summary>
    public bool ResoltionChangedByUser = false;
    public bool AuraSeenSecretTeleporter = false;
    public bool TutorialWorldMapMessage = false;
    public bool GameCompleteTeleportMsg = false;
    /// <summary>
    /// Int counter, unlike the flags around it; saved, loaded and emitted in GetData as a number.
    /// </summary>
    public int DemoGotAllItems = 0;
    public bool TutorialControllerPressedLB = false;
    /// <summary>
    /// Combined with Settings.ControllerEnabled in IsControllerActive; both must be true for a
    /// controller to count as active.
    /// </summary>
    public bool ControllerPluggedIn = false;
    public bool ControllerPS4ForceTriggerAxis = false;
    public bool DevConsoleAvialable = false;
    public int TutorialControllerFirePressed = 0;
    /// <summary>
    /// Only used by GetData, where Vector2.ToString formats it. That field therefore holds
    /// parentheses and a comma rather than two separate numbers.
    /// </summary>
    public Vector2 SpawnInPos;

    /// <summary>
    /// Backing field serialized for the Inspector. CurrEnergy wraps it with dirty tracking and a
    /// ship-computer refresh, while AddEnergyNoUpdate changes it directly.
    /// </summary>
    [SerializeField] int currEnergy;

    /// <summary>
    /// Runs when the Inspector edits the component. Assigning currEnergy back through CurrEnergy
    /// compares equal values, so the dirty flag is not raised, but the ship computer display is
    /// still refreshed if it exists.
    /// </summary>
    void OnValidate() {
        CurrEnergy = currEnergy;
    }

    /// <summary>
    /// Adds amt straight to the backing field, skipping both the dirty flag and
    /// ShipComputer.UpdateEnergy; a negative amt subtracts. Example: currEnergy 40 and amt 15 give
    /// 55 with IsDirty unchanged.
    /// </summary>
    public void AddEnergyNoUpdate( int amt ) {
        currEnergy += amt;
    }

    /// <summary>
    /// The setter raises the shared dirty flag only when the value differs, always stores it, then
    /// asks the ship computer to redraw if one exists. The UnityEngine.Object truth test treats a
    /// destroyed ShipComputer as absent. Example: 50 to 50 leaves IsDirty as it was, while 50 to 60
    /// sets it.
    /// </summary>
    public int CurrEnergy {
        get { return currEnergy; }
        set {
            if( CurrEnergy != value ) { isDirty = true; }
            currEnergy = value;
            if( Globals.ShipComputer ) {
                Globals.ShipComputer.UpdateEnergy();
            }
        }
    }

    // awake functions

    void Awake() {
        // Registers this component as the global instance that other systems and the SettingsData
        // setters reach through Globals; if several instances wake, the last one wins.
        Globals.DataStoreGeneral = this;

        // Fills KeyCodeTranslate, which maps KeyCode enum names to display labels. Dictionary.Add
        // throws on a repeated key, so each key may appear once. Because the table is built here,
        // it is empty for anything that reads it before this component wakes.
        KeyCodeTranslate.Add("Keypad0", "Keypad 0");
        KeyCodeTranslate.Add("Keypad1", "Keypad 1");
        KeyCodeTranslate.Add("Keypad2", "Keypad 2");
        KeyCodeTranslate.Add("Keypad3", "Keypad 3");
        KeyCodeTranslate.Add("Keypad4", "Keypad 4");
        KeyCodeTranslate.Add("Keypad5", "Keypad 5");
        KeyCodeTranslate.Add("Keypad6", "Keypad 6");
        KeyCodeTranslate.Add("Keypad7", "Keypad 7");
        KeyCodeTranslate.Add("Keypad8", "Keypad 8");
        KeyCodeTranslate.Add("Keypad9", "Keypad 9");
        KeyCodeTranslate.Add("KeypadPeriod", "Keypad '.'");
        KeyCodeTranslate.Add("KeypadDivide", "Keypad '/'");
        KeyCodeTranslate.Add("KeypadMultiply", "Keypad '*'");
        KeyCodeTranslate.Add("KeypadMinus", "Keypad '-'");
        KeyCodeTranslate.Add("KeypadPlus", "Keypad '+'");
        KeyCodeTranslate.Add("KeypadEnter", "Keypad Enter");
        KeyCodeTranslate.Add("KeypadEquals", "Keypad '='");
        KeyCodeTranslate.Add("UpArrow", "Up Arrow");
        KeyCodeTranslate.Add("DownArrow", "Down Arrow");
        KeyCodeTranslate.Add("LeftArrow", "Left Arrow");
        KeyCodeTranslate.Add("RightArrow", "Right Arrow");
        KeyCodeTranslate.Add("PageUp", "Page Up");
        KeyCodeTranslate.Add("PageDown", "Page Down");
        KeyCodeTranslate.Add("Alpha0", "0");
        KeyCodeTranslate.Add("Alpha1", "1");
        KeyCodeTranslate.Add("Alpha2", "2");
        KeyCodeTranslate.Add("Alpha3", "3");
        KeyCodeTranslate.Add("Alpha4", "4");
        KeyCodeTranslate.Add("Alpha5", "5");
        KeyCodeTranslate.Add("Alpha6", "6");
        KeyCodeTranslate.Add("Alpha7", "7");
        KeyCodeTranslate.Add("Alpha8", "8");
        KeyCodeTranslate.Add("Alpha9", "9");
        KeyCodeTranslate.Add("Exlaim", "!");
        KeyCodeTranslate.Add("DoubleQuote", "\"");
        KeyCodeTranslate.Add("Hash", "#");
        KeyCodeTranslate.Add("Dollar", "$");
        KeyCodeTranslate.Add("Ampersand", "&");
        KeyCodeTranslate.Add("Quote", "'");
        KeyCodeTranslate.Add("LeftParen", "(");
        KeyCodeTranslate.Add("RightParen", ")");
        KeyCodeTranslate.Add("Asterisk", "*");
        KeyCodeTranslate.Add("Plus", "+");
        KeyCodeTranslate.Add("Minus", "-");
        KeyCodeTranslate.Add("Comma", ",");
        KeyCodeTranslate.Add("Period", ".");
        KeyCodeTranslate.Add("Slash", "/");
        KeyCodeTranslate.Add("Colon", ":");
        KeyCodeTranslate.Add("Semicolon", ";");
        KeyCodeTranslate.Add("Less", "<");
        KeyCodeTranslate.Add("Equals", "=");
        KeyCodeTranslate.Add("Greater", ">");
        KeyCodeTranslate.Add("Question", "?");
        KeyCodeTranslate.Add("At", "@");
        KeyCodeTranslate.Add("LeftBracket", "[");
        KeyCodeTranslate.Add("Backslash", "\\");
        KeyCodeTranslate.Add("RightBracket", "]");
        KeyCodeTranslate.Add("Caret", "^");
        KeyCodeTranslate.Add("Underscore", "_");
        KeyCodeTranslate.Add("BackQuote", "`");
        KeyCodeTranslate.Add("Numlock", "Num Lock");
        KeyCodeTranslate.Add("CapsLock", "Caps Lock");
        KeyCodeTranslate.Add("ScrollLock", "Scroll Lock");
        KeyCodeTranslate.Add("RightShift", "Right Shift");
        KeyCodeTranslate.Add("LeftShift", "Left Shift");
        KeyCodeTranslate.Add("RightControl", "Right Ctrl");
        KeyCodeTranslate.Add("LeftControl", "Left Ctrl");
        KeyCodeTranslate.Add("RightAlt", "Right Alt");
        KeyCodeTranslate.Add("LeftAlt", "Left Alt");
        KeyCodeTranslate.Add("RightCommand", "Right Command");
        KeyCodeTranslate.Add("LeftCommand", "Left Command");
        KeyCodeTranslate.Add("RightWindows", "Right Windows");
        KeyCodeTranslate.Add("LeftWindows", "Left Windows");
        KeyCodeTranslate.Add("AltGr", "Alt Gr");
    }

    // io of the data for save and load, note that load needs anything that the save function references, as otherwise the object wont exsist yet

    public string GetData() {      // this is accessed by the button bar

        // Builds one pipe-separated string in a fixed order. Flags appear as 1 or 0 and counters
        // and ids as numbers, while ControllerEnabled, IsTerratorLevel and
        // AuraSeenSecretTeleporter go through ToString and appear as True or False. Runs of bare
        // pipes keep empty positions in place, so any reader that splits on '|' depends on each
        // field's index, and adding or removing a field shifts every later one. The unread pirate
        // message count comes from Globals.DataStorePirateMessages, which must exist when this
        // runs.
        return
        CurrGameID + "|" +
        CurrWorldID + "|" +
        CurrEnergy + "|" +
        DifficultyLevel + "|" +
        Customize.CurrPrimaryGun + "|" +
        Customize.CurrSecondaryGun + "|" +
        statsShipTime + "|" +
        SpawnInPos + "|" +
        (VisitedBefore ? 1 : 0) + "|" +
        (MsgFirstLiquid ? 1 : 0) + "|" +
        (TerratorsKilled) + "|" +
        (MsgFirstBackpackFull ? 1 : 0) + "|" +
        (MsgFirstLowHealth ? 1 : 0) + "|" +
        (MsgFirstLowOxygen ? 1 : 0) + "|" +
        (MsgFirstMiningMadness ? 1 : 0) + "|" +
        (MsgFirstOutOfFuel ? 1 : 0) + "|" +
        (MsgFirstStuckInWeb ? 1 : 0) + "|" +
        (MsgFirstHitTerrator ? 1 : 0) + "|" +
        (MsgFirstSeenTerrator ? 1 : 0) + "|" +
        (MsgFirstPuzzleCrush ? 1 : 0) + "|" +
        CreatedInVersion + "|" +
        "|" +
        (MsgFirstInPuzzleRoom ? 1 : 0) + "|" +
        (MsgFirstPuzzleComplete ? 1 : 0) + "|" +
        "|||||||||||" +
        (Globals.DataStorePirateMessages.UnreadCount) + "|" +
        (MsgFirstPuzzleCompleteTerrator ? 1 : 0) + "|" +
        (MsgFirstGetWowium ? 1 : 0) + "|" +
        (MsgFirstTerratorWarningAura ? 1 : 0) + "|" +
        (MsgFirstTerratorWarningTartarus ? 1 : 0) + "|" +
        (MsgFirstTerratorWarningMetis ? 1 : 0) + "|" +
        (MsgFirstTerratorWarningLelantos ? 1 : 0) + "|" +
        (MsgFirstSale ? 1 : 0) + "|" +
        "|||" +
        (TerratorFinalChestFrozen ? 1 : 0) + "|" +
        (PanelInventoryLocked ? 1 : 0) + "|" +
        (PanelCustomizationLocked ? 1 : 0) + "|" +
        TutorialStage + "|" +
        TerratorSpawns + "|" +
        AuraTeleportedFrom + "|" +
        (TutorialFirstStage00Message00 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message01 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message02 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message03 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message04 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message05 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message06 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message07 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message08 ? 1 : 0) + "|" +
        (TutorialFirstStage00Message09 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message00 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message01 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message02 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message03 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message04 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message05 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message06 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message07 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message08 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message09 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message10 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message11 ? 1 : 0) + "|" +
        (TutorialFirstStage01Message12 ? 1 : 0) + "|" +
        (TutorialFirstMessageScreen ? 1 : 0) + "|" +
        (TutorialWasShown ? 1 : 0) + "|" +
        (MsgFirstCantMine ? 1 : 0) + "|" +
        (MsgPirateNag00 ? 1 : 0) + "|" +
        (MsgPirateNag01 ? 1 : 0) + "|" +
        (MsgPirateNag02 ? 1 : 0) + "|" +
        (MsgPirateNag03 ? 1 : 0) + "|" +
        (MsgPirateNag04 ? 1 : 0) + "|" +
        (MsgPirateNag05 ? 1 : 0) + "|" +
        (MsgPirateNagMetis00 ? 1 : 0) + "|" +
        (MsgPirateNagMetis01 ? 1 : 0) + "|" +
        (MsgPirateNagMetis02 ? 1 : 0) + "|" +
        (MsgPirateNagMetis03 ? 1 : 0) + "|" +
        (MsgPirateNagMetis04 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus00 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus01 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus02 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus03 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus04 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus05 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus06 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos00 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos01 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos02 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos03 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos04 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos05 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos06 ? 1 : 0) + "|" +
        (MsgPirateNagAura00 ? 1 : 0) + "|" +
        (MsgPirateNagAura01 ? 1 : 0) + "|" +
        (MsgPirateNagAura02 ? 1 : 0) + "|" +
        (MsgPirateNagAura03 ? 1 : 0) + "|" +
        (MsgPirateNagAura04 ? 1 : 0) + "|" +
        (MsgPirateNagAura05 ? 1 : 0) + "|" +
        (MsgPirateNagPassedTutorialDoor ? 1 : 0) + "|" +
        (MsgPirateNagMistyLastTeleportNon ? 1 : 0) + "|" +
        (MsgAiNag00 ? 1 : 0) + "|" +
        (MsgAiNag01 ? 1 : 0) + "|" +
        (MsgAiNag02 ? 1 : 0) + "|" +
        (MsgAiNag03 ? 1 : 0) + "|" +
        (MsgAiNag04 ? 1 : 0) + "|" +
        (MsgAiNag05 ? 1 : 0) + "|" +
        (MsgAiNagMetis00 ? 1 : 0) + "|" +
        (MsgAiNagMetis01 ? 1 : 0) + "|" +
        (MsgAiNagTartarus00 ? 1 : 0) + "|" +
        (MsgAiNagLelantos00 ? 1 : 0) + "|" +
        (MsgAiNagLelantos01 ? 1 : 0) + "|" +
        (MsgAiNagAura00 ? 1 : 0) + "|" +
        (TutorialFirstStageExtraMessage00 ? 1 : 0) + "|" +
        (MsgStuckInCreebleWebTimes) + "|" +
        (MsgBeenInLavaTimes) + "|" +
        (MsgBeenInFrozenWaterTimes) + "|" +
        (MsgPoisenedByToxicWaterTimes) + "|" +
        (MsgLelantosPortalActivationTimes) + "|" +
        (BeenToAuraTerratorCave ? 1 : 0) + "|" +
        (FinalChestAvailable ? 1 : 0) + "|" +
        (KilledDuringBossFight ? 1 : 0) + "|" +
        (PuzzlesSolvedInOrder ? 1 : 0) + "|" +
        (LastPuzzleSolved) + "|" +
        (ResoltionChangedByUser ? 1 : 0) + "|" +
        (ControllerPluggedIn ? 1 : 0) + "|" +
        (Settings.ControllerEnabled.ToString()) + "|" +
        (ControllerType) + "|" +
        (IsTerratorLevel.ToString()) + "|" +
        (DEV_CONSOLE_LOG) + "|" +
        (MsgPirateNagTartarus07 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus08 ? 1 : 0) + "|" +
        (MsgPirateNagTartarus09 ? 1 : 0) + "|" +
        (MsgPirateNagLelantos07 ? 1 : 0) + "|" +
        (HelliumInBackpack) + "|" +
        (KatorRollAttacksHits) + "|" +
        (AuraSeenSecretTeleporter.ToString()) + "|" +
        (CurrentTeleporter) + "|" +
        (WorldMapPuzzleIcons ? 1 : 0) + "|" +
        (WorldMapPortalIcons ? 1 : 0) + "|" +
        (WorldMapItemIcons ? 1 : 0) + "|" +
        (WorldMapMiscIcons ? 1 : 0) + "|" +
        (TutorialWorldMapMessage ? 1 : 0) + "|" +
        (GameCompleteTeleportMsg ? 1 : 0) + "|" +
        (DemoGotAllItems) + "|" +
        (TutorialControllerPressedLB ? 1 : 0);
    }

    /// <summary>
    /// True only in world 0, outside a Terrator level, with every token held and the pirate list
    /// complete. The &amp;&amp; chain short-circuits left to right, so the inventory and pirate
    /// list stores are only queried once the world and level checks pass.
    /// </summary>
    public bool IsAuraTerratorTeleporterActive() {
        return CurrWorldID == 0
            && IsTerratorLevel == false
            && Globals.DataStoreInventory.GotAllTokensForFinalTeleporter()
            && Globals.DataStorePirateList.IsListComplete();
    }

    /// <summary>
    /// Needs world 0, a Terrator level and a frozen final chest. LoadData resets both of the last
    /// two to false, so this is false straight after a load until gameplay sets them again.
    /// </summary>
    public bool IsFinalTerratorActive() {
        return CurrWorldID == 0
            && IsTerratorLevel
            && TerratorFinalChestFrozen;
    }

    /// <summary>
    /// Refreshes statsShipTime first so the stored value includes the current ship session. It then
    /// writes one GameData row for CurrGameID with energy, weapons, message and tutorial flags,
    /// counters and the planet selected in Globals.ShipTeleporter, which must exist here. Finally
    /// it clears the dirty flag.
    /// </summary>
    public void SaveData() {       // this gets called from teleporter

        // Without this refresh, the saved value would miss the time spent on the ship since the
        // last save or load.
        statsShipTime = GetShipTime();             // grab the current value if the player is on the ship ( most saves are when on the ship )

        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData {
            CurrEnergy = CurrEnergy,
            CurrPrimaryGun = Customize.CurrPrimaryGun,
            CurrSecondaryGun = Customize.CurrSecondaryGun,
            StatsShipTime = statsShipTime,
            MsgFirstBackpackFull = MsgFirstBackpackFull,
            MsgFirstLowHealth = MsgFirstLowHealth,
            MsgFirstLowOxygen = MsgFirstLowOxygen,
            MsgFirstMiningMadness = MsgFirstMiningMadness,
            MsgFirstOutOfFuel = MsgFirstOutOfFuel,
            MsgFirstStuckInWeb = MsgFirstStuckInWeb,
            MsgFirstHitTerrator = MsgFirstHitTerrator,
            MsgFirstSeenTerrator = MsgFirstSeenTerrator,
            MsgFirstInPuzzleRoom = MsgFirstInPuzzleRoom,
            MsgFirstPuzzleComplete = MsgFirstPuzzleComplete,
            MsgFirstPuzzleCompleteTerrator = MsgFirstPuzzleCompleteTerrator,
            MsgFirstGetWowium = MsgFirstGetWowium,
            MsgFirstTerratorWarningAura = MsgFirstTerratorWarningAura,
            MsgFirstTerratorWarningTartarus = MsgFirstTerratorWarningTartarus,
            MsgFirstTerratorWarningMetis = MsgFirstTerratorWarningMetis,
            MsgFirstTerratorWarningLelantos = MsgFirstTerratorWarningLelantos,
            MsgFirstSale = MsgFirstSale,
            AuraTeleportedFrom = AuraTeleportedFrom,
            PanelInventoryLocked = PanelInventoryLocked,
            PanelCustomizationLocked = PanelCustomizationLocked,
            TutorialStage = TutorialStage,
            TutorialFirstStage00Message00 = TutorialFirstStage00Message00,
            TutorialFirstStage00Message01 = TutorialFirstStage00Message01,
            TutorialFirstStage00Message02 = TutorialFirstStage00Message02,
            TutorialFirstStage00Message03 = TutorialFirstStage00Message03,
            TutorialFirstStage00Message04 = TutorialFirstStage00Message04,
            TutorialFirstStage00Message05 = TutorialFirstStage00Message05,
            TutorialFirstStage00Message06 = TutorialFirstStage00Message06,
            TutorialFirstStage00Message07 = TutorialFirstStage00Message07,
            TutorialFirstStage00Message08 = TutorialFirstStage00Message08,
            TutorialFirstStage00Message09 = TutorialFirstStage00Message09,
            TutorialFirstStage01Message00 = TutorialFirstStage01Message00,
            TutorialFirstStage01Message01 = TutorialFirstStage01Message01,
            TutorialFirstStage01Message02 = TutorialFirstStage01Message02,
            TutorialFirstStage01Message03 = TutorialFirstStage01Message03,
            TutorialFirstStage01Message04 = TutorialFirstStage01Message04,
            TutorialFirstStage01Message05 = TutorialFirstStage01Message05,
            TutorialFirstStage01Message06 = TutorialFirstStage01Message06,
            TutorialFirstStage01Message07 = TutorialFirstStage01Message07,
            TutorialFirstStage01Message08 = TutorialFirstStage01Message08,
            TutorialFirstStage01Message09 = TutorialFirstStage01Message09,
            TutorialFirstStage01Message10 = TutorialFirstStage01Message10,
            TutorialFirstStage01Message11 = TutorialFirstStage01Message11,
            TutorialFirstStage01Message12 = TutorialFirstStage01Message12,
            TutorialFirstMessageScreen = TutorialFirstMessageScreen,
            TutorialWasShown = TutorialWasShown,
            MsgFirstCantMine = MsgFirstCantMine,
            MsgPirateNag00 = MsgPirateNag00,
            MsgPirateNag01 = MsgPirateNag01,
            MsgPirateNag02 = MsgPirateNag02,
            MsgPirateNag03 = MsgPirateNag03,
            MsgPirateNag04 = MsgPirateNag04,
            MsgPirateNag05 = MsgPirateNag05,
            MsgPirateNagMetis00 = MsgPirateNagMetis00,
            MsgPirateNagMetis01 = MsgPirateNagMetis01,
            MsgPirateNagMetis02 = MsgPirateNagMetis02,
            MsgPirateNagMetis03 = MsgPirateNagMetis03,
            MsgPirateNagMetis04 = MsgPirateNagMetis04,
            MsgPirateNagTartarus00 = MsgPirateNagTartarus00,
            MsgPirateNagTartarus01 = MsgPirateNagTartarus01,
            MsgPirateNagTartarus02 = MsgPirateNagTartarus02,
            MsgPirateNagTartarus03 = MsgPirateNagTartarus03,
            MsgPirateNagTartarus04 = MsgPirateNagTartarus04,
            MsgPirateNagTartarus05 = MsgPirateNagTartarus05,
            MsgPirateNagTartarus06 = MsgPirateNagTartarus06,
            MsgPirateNagLelantos00 = MsgPirateNagLelantos00,
            MsgPirateNagLelantos01 = MsgPirateNagLelantos01,
            MsgPirateNagLelantos02 = MsgPirateNagLelantos02,
            MsgPirateNagLelantos03 = MsgPirateNagLelantos03,
            MsgPirateNagLelantos04 = MsgPirateNagLelantos04,
            MsgPirateNagLelantos05 = MsgPirateNagLelantos05,
            MsgPirateNagLelantos06 = MsgPirateNagLelantos06,
            MsgPirateNagAura00 = MsgPirateNagAura00,
            MsgPirateNagAura01 = MsgPirateNagAura01,
            MsgPirateNagAura02 = MsgPirateNagAura02,
            MsgPirateNagAura03 = MsgPirateNagAura03,
            MsgPirateNagAura04 = MsgPirateNagAura04,
            MsgPirateNagAura05 = MsgPirateNagAura05,
            MsgPirateNagPassedTutorialDoor = MsgPirateNagPassedTutorialDoor,
            MsgPirateNagMistyLastTeleportNon = MsgPirateNagMistyLastTeleportNon,
            MsgAiNag00 = MsgAiNag00,
            MsgAiNag01 = MsgAiNag01,
            MsgAiNag02 = MsgAiNag02,
            MsgAiNag03 = MsgAiNag03,
            MsgAiNag04 = MsgAiNag04,
            MsgAiNag05 = MsgAiNag05,
            MsgAiNagMetis00 = MsgAiNagMetis00,
            MsgAiNagMetis01 = MsgAiNagMetis01,
            MsgAiNagTartarus00 = MsgAiNagTartarus00,
            MsgAiNagLelantos00 = MsgAiNagLelantos00,
            MsgAiNagLelantos01 = MsgAiNagLelantos01,
            MsgAiNagAura00 = MsgAiNagAura00,
            TutorialFirstStageExtraMessage00 = TutorialFirstStageExtraMessage00,
            ShipSelectedPlanet = Globals.ShipTeleporter.SelectedPlanetID,
            MsgStuckInCreebleWebTimes = MsgStuckInCreebleWebTimes,
            MsgBeenInLavaTimes = MsgBeenInLavaTimes,
            MsgBeenInFrozenWaterTimes = MsgBeenInFrozenWaterTimes,
            MsgPoisenedByToxicWaterTimes = MsgPoisenedByToxicWaterTimes,
            MsgLelantosPortalActivationTimes = MsgLelantosPortalActivationTimes,
            BeenToAuraTerratorCave = BeenToAuraTerratorCave,
            FinalChestAvailable = FinalChestAvailable,
            PuzzlesSolvedInOrder = PuzzlesSolvedInOrder,
            LastPuzzleSolved = LastPuzzleSolved,
            MsgFirstPuzzleCrush = MsgFirstPuzzleCrush,
            MsgPirateNagTartarus07 = MsgPirateNagTartarus07,
            MsgPirateNagTartarus08 = MsgPirateNagTartarus08,
            MsgPirateNagTartarus09 = MsgPirateNagTartarus09,
            MsgPirateNagLelantos07 = MsgPirateNagLelantos07,
            HelliumInBackpack = HelliumInBackpack,
            KatorRollAttacksHits = KatorRollAttacksHits,
            AuraSeenSecretTeleporter = AuraSeenSecretTeleporter,
            WorldMapPuzzleIcons = WorldMapPuzzleIcons,
            WorldMapPortalIcons = WorldMapPortalIcons,
            WorldMapItemIcons = WorldMapItemIcons,
            WorldMapMiscIcons = WorldMapMiscIcons,
            TutorialWorldMapMessage = TutorialWorldMapMessage,
            GameCompleteTeleportMsg = GameCompleteTeleportMsg,
            DemoGotAllItems = DemoGotAllItems,
            TutorialControllerPressedLB = TutorialControllerPressedLB,
        }, CurrGameID, -1);
        // Cleared only after the row update call returns, so IsDirty stays true if that call
        // throws.
        isDirty = false;
    }

    /// <summary>
    /// Sets CurrGameID, then copies each matching GameData row into the fields. If several rows
    /// come back, the last one wins; if none do, every field except CurrGameID and the two reset
    /// below keeps its previous value.
    /// </summary>
    public void LoadData( int gameID ) {

        // first, the vars that get included if loaded as an empty string ( the global stuff we dont want default to the first command )

        CurrGameID = gameID;

        // ReadDataFile is filtered by CurrGameID, so the id has to be assigned before this loop.
        foreach( DataStoreDB.DataFields.GameData dataFields in Globals.DataStoreDB.ReadDataFile( Consts.DB_INFO.Tables.GameData, null, CurrGameID, -1 )) {
            // Goes through the CurrEnergy property, which may raise the dirty flag and refresh the
            // ship computer. The weapon setters on the next lines can raise the flag too, which is
            // why it is cleared after the loop.
            CurrEnergy = (int)dataFields.CurrEnergy;
            Customize.CurrPrimaryGun = (int)dataFields.CurrPrimaryGun;
            Customize.CurrSecondaryGun = (int)dataFields.CurrSecondaryGun;
            // Restores the banked ship time that GetShipTime adds onto.
            statsShipTime = (float)dataFields.StatsShipTime;
            MsgFirstBackpackFull = (bool)dataFields.MsgFirstBackpackFull;
            MsgFirstLowHealth = (bool)dataFields.MsgFirstLowHealth;
            MsgFirstLowOxygen = (bool)dataFields.MsgFirstLowOxygen;
            MsgFirstMiningMadness = (bool)dataFields.MsgFirstMiningMadness;
            MsgFirstOutOfFuel = (bool)dataFields.MsgFirstOutOfFuel;
            MsgFirstStuckInWeb = (bool)dataFields.MsgFirstStuckInWeb;
            MsgFirstHitTerrator = (bool)dataFields.MsgFirstHitTerrator;
            MsgFirstSeenTerrator = (bool)dataFields.MsgFirstSeenTerrator;
            MsgFirstInPuzzleRoom = (bool)dataFields.MsgFirstInPuzzleRoom;
            MsgFirstPuzzleComplete = (bool)dataFields.MsgFirstPuzzleComplete;
            DifficultyLevel = (int)dataFields.DifficultyLevel;
            MsgFirstPuzzleCompleteTerrator = (bool)dataFields.MsgFirstPuzzleCompleteTerrator;
            MsgFirstGetWowium = (bool)dataFields.MsgFirstGetWowium;
            MsgFirstTerratorWarningAura = (bool)dataFields.MsgFirstTerratorWarningAura;
            MsgFirstTerratorWarningTartarus = (bool)dataFields.MsgFirstTerratorWarningTartarus;
            MsgFirstTerratorWarningMetis = (bool)dataFields.MsgFirstTerratorWarningMetis;
            MsgFirstTerratorWarningLelantos = (bool)dataFields.MsgFirstTerratorWarningLelantos;
            MsgFirstSale = (bool)dataFields.MsgFirstSale;
            AuraTeleportedFrom = (int)dataFields.AuraTeleportedFrom;
            PanelInventoryLocked = (bool)dataFields.PanelInventoryLocked;
            PanelCustomizationLocked = (bool)dataFields.PanelCustomizationLocked;
            TutorialStage = (int)dataFields.TutorialStage;
            TutorialFirstStage00Message00 = (bool)dataFields.TutorialFirstStage00Message00;
            TutorialFirstStage00Message01 = (bool)dataFields.TutorialFirstStage00Message01;
            TutorialFirstStage00Message02 = (bool)dataFields.TutorialFirstStage00Message02;
            TutorialFirstStage00Message03 = (bool)dataFields.TutorialFirstStage00Message03;
            TutorialFirstStage00Message04 = (bool)dataFields.TutorialFirstStage00Message04;
            TutorialFirstStage00Message05 = (bool)dataFields.TutorialFirstStage00Message05;
            TutorialFirstStage00Message06 = (bool)dataFields.TutorialFirstStage00Message06;
            TutorialFirstStage00Message07 = (bool)dataFields.TutorialFirstStage00Message07;
            TutorialFirstStage00Message08 = (bool)dataFields.TutorialFirstStage00Message08;
            TutorialFirstStage00Message09 = (bool)dataFields.TutorialFirstStage00Message09;
            TutorialFirstStage01Message00 = (bool)dataFields.TutorialFirstStage01Message00;
            TutorialFirstStage01Message01 = (bool)dataFields.TutorialFirstStage01Message01;
            TutorialFirstStage01Message02 = (bool)dataFields.TutorialFirstStage01Message02;
            TutorialFirstStage01Message03 = (bool)dataFields.TutorialFirstStage01Message03;
            TutorialFirstStage01Message04 = (bool)dataFields.TutorialFirstStage01Message04;
            TutorialFirstStage01Message05 = (bool)dataFields.TutorialFirstStage01Message05;
            TutorialFirstStage01Message06 = (bool)dataFields.TutorialFirstStage01Message06;
            TutorialFirstStage01Message07 = (bool)dataFields.TutorialFirstStage01Message07;
            TutorialFirstStage01Message08 = (bool)dataFields.TutorialFirstStage01Message08;
            TutorialFirstStage01Message09 = (bool)dataFields.TutorialFirstStage01Message09;
            TutorialFirstStage01Message10 = (bool)dataFields.TutorialFirstStage01Message10;
            TutorialFirstStage01Message11 = (bool)dataFields.TutorialFirstStage01Message11;
            TutorialFirstStage01Message12 = (bool)dataFields.TutorialFirstStage01Message12;
            TutorialFirstMessageScreen = (bool)dataFields.TutorialFirstMessageScreen;
            TutorialWasShown = (bool)dataFields.TutorialWasShown;
            MsgFirstCantMine = (bool)dataFields.MsgFirstCantMine;
            MsgPirateNag00 = (bool)dataFields.MsgPirateNag00;
            MsgPirateNag01 = (bool)dataFields.MsgPirateNag01;
            MsgPirateNag02 = (bool)dataFields.MsgPirateNag02;
            MsgPirateNag03 = (bool)dataFields.MsgPirateNag03;
            MsgPirateNag04 = (bool)dataFields.MsgPirateNag04;
            MsgPirateNag05 = (bool)dataFields.MsgPirateNag05;
            MsgPirateNagMetis00 = (bool)dataFields.MsgPirateNagMetis00;
            MsgPirateNagMetis01 = (bool)dataFields.MsgPirateNagMetis01;
            MsgPirateNagMetis02 = (bool)dataFields.MsgPirateNagMetis02;
            MsgPirateNagMetis03 = (bool)dataFields.MsgPirateNagMetis03;
            MsgPirateNagMetis04 = (bool)dataFields.MsgPirateNagMetis04;
            MsgPirateNagTartarus00 = (bool)dataFields.MsgPirateNagTartarus00;
            MsgPirateNagTartarus01 = (bool)dataFields.MsgPirateNagTartarus01;
            MsgPirateNagTartarus02 = (bool)dataFields.MsgPirateNagTartarus02;
            MsgPirateNagTartarus03 = (bool)dataFields.MsgPirateNagTartarus03;
            MsgPirateNagTartarus04 = (bool)dataFields.MsgPirateNagTartarus04;
            MsgPirateNagTartarus05 = (bool)dataFields.MsgPirateNagTartarus05;
            MsgPirateNagTartarus06 = (bool)dataFields.MsgPirateNagTartarus06;
            MsgPirateNagLelantos00 = (bool)dataFields.MsgPirateNagLelantos00;
            MsgPirateNagLelantos01 = (bool)dataFields.MsgPirateNagLelantos01;
            MsgPirateNagLelantos02 = (bool)dataFields.MsgPirateNagLelantos02;
            MsgPirateNagLelantos03 = (bool)dataFields.MsgPirateNagLelantos03;
            MsgPirateNagLelantos04 = (bool)dataFields.MsgPirateNagLelantos04;
            MsgPirateNagLelantos05 = (bool)dataFields.MsgPirateNagLelantos05;
            MsgPirateNagLelantos06 = (bool)dataFields.MsgPirateNagLelantos06;
            MsgPirateNagAura00 = (bool)dataFields.MsgPirateNagAura00;
            MsgPirateNagAura01 = (bool)dataFields.MsgPirateNagAura01;
            MsgPirateNagAura02 = (bool)dataFields.MsgPirateNagAura02;
            MsgPirateNagAura03 = (bool)dataFields.MsgPirateNagAura03;
            MsgPirateNagAura04 = (bool)dataFields.MsgPirateNagAura04;
            MsgPirateNagAura05 = (bool)dataFields.MsgPirateNagAura05;
            MsgPirateNagPassedTutorialDoor = (bool)dataFields.MsgPirateNagPassedTutorialDoor;
            MsgPirateNagMistyLastTeleportNon = (bool)dataFields.MsgPirateNagMistyLastTeleportNon;
            MsgAiNag00 = (bool)dataFields.MsgAiNag00;
            MsgAiNag01 = (bool)dataFields.MsgAiNag01;
            MsgAiNag02 = (bool)dataFields.MsgAiNag02;
            MsgAiNag03 = (bool)dataFields.MsgAiNag03;
            MsgAiNag04 = (bool)dataFields.MsgAiNag04;
            MsgAiNag05 = (bool)dataFields.MsgAiNag05;
            MsgAiNagMetis00 = (bool)dataFields.MsgAiNagMetis00;
            MsgAiNagMetis01 = (bool)dataFields.MsgAiNagMetis01;
            MsgAiNagTartarus00 = (bool)dataFields.MsgAiNagTartarus00;
            MsgAiNagLelantos00 = (bool)dataFields.MsgAiNagLelantos00;
            MsgAiNagLelantos01 = (bool)dataFields.MsgAiNagLelantos01;
            MsgAiNagAura00 = (bool)dataFields.MsgAiNagAura00;
            TutorialFirstStageExtraMessage00 = (bool)dataFields.TutorialFirstStageExtraMessage00;
            MsgStuckInCreebleWebTimes = (int)dataFields.MsgStuckInCreebleWebTimes;
            MsgBeenInLavaTimes = (int)dataFields.MsgBeenInLavaTimes;
            MsgBeenInFrozenWaterTimes = (int)dataFields.MsgBeenInFrozenWaterTimes;
            MsgPoisenedByToxicWaterTimes = (int)dataFields.MsgPoisenedByToxicWaterTimes;
            MsgLelantosPortalActivationTimes = (int)dataFields.MsgLelantosPortalActivationTimes;
            BeenToAuraTerratorCave = (bool)dataFields.BeenToAuraTerratorCave;
            FinalChestAvailable = (bool)dataFields.FinalChestAvailable;
            PuzzlesSolvedInOrder = (bool)dataFields.PuzzlesSolvedInOrder;
            LastPuzzleSolved = (int)dataFields.LastPuzzleSolved;
            MsgFirstPuzzleCrush = (bool)dataFields.MsgFirstPuzzleCrush;
            CreatedInVersion = (float)dataFields.CreatedInVersion;
            MsgPirateNagTartarus07 = (bool)dataFields.MsgPirateNagTartarus07;
            MsgPirateNagTartarus08 = (bool)dataFields.MsgPirateNagTartarus08;
            MsgPirateNagTartarus09 = (bool)dataFields.MsgPirateNagTartarus09;
            MsgPirateNagLelantos07 = (bool)dataFields.MsgPirateNagLelantos07;
            HelliumInBackpack = (int)dataFields.HelliumInBackpack;
            KatorRollAttacksHits = (int)dataFields.KatorRollAttacksHits;
            AuraSeenSecretTeleporter = (bool)dataFields.AuraSeenSecretTeleporter;
            WorldMapPuzzleIcons = (bool)dataFields.WorldMapPuzzleIcons;
            WorldMapPortalIcons = (bool)dataFields.WorldMapPortalIcons;
            WorldMapItemIcons = (bool)dataFields.WorldMapItemIcons;
            WorldMapMiscIcons = (bool)dataFields.WorldMapMiscIcons;
            TutorialWorldMapMessage = (bool)dataFields.TutorialWorldMapMessage;
            GameCompleteTeleportMsg = (bool)dataFields.GameCompleteTeleportMsg;
            DemoGotAllItems = (int)dataFields.DemoGotAllItems;
            TutorialControllerPressedLB = (bool)dataFields.TutorialControllerPressedLB;
        }

        // These two are reset rather than read, so every load starts outside a Terrator level with
        // the final chest not frozen.
        IsTerratorLevel = false;
        TerratorFinalChestFrozen = false;

        // Undoes the dirty flag raised by the property setters during the copy, so a freshly
        // loaded game reports no unsaved changes.
        isDirty = false;        // something we dont want to do on a game save
    }

    /// <summary>
    /// Copies only the controller fields from the SettingsData rows for CurrGameID, leaving
    /// graphics, audio and HUD settings untouched, then rebuilds the key binding array.
    /// </summary>
    public void LoadSettingsJustKeyBind() {             // reloads json settings to keybinds, for use by modal in last screen ( and local scan function )

        foreach( DataStoreDB.DataFields.SettingsData dataFields in Globals.DataStoreDB.ReadDataFile( Consts.DB_INFO.Tables.SettingsData, null, CurrGameID, -1 )) {
            Settings.ControllerEnabled = dataFields.ControllerEnabled == 1 ? true : false;
            Settings.ControllerDeadZoneLSH = (float)dataFields.ControllerDeadZoneLSH;
            Settings.ControllerDeadZoneLSV = (float)dataFields.ControllerDeadZoneLSV;
            Settings.ControllerDeadZoneRSH = (float)dataFields.ControllerDeadZoneRSH;
            Settings.ControllerDeadZoneRSV = (float)dataFields.ControllerDeadZoneRSV;
            Settings.ControllerDeadZoneLT = (float)dataFields.ControllerDeadZoneLT;
            Settings.ControllerDeadZoneRT = (float)dataFields.ControllerDeadZoneRT;
            Settings.ControllerHideCursor = dataFields.ControllerHideCursor == 1 ? true : false;
            Settings.ControllerAutoAimEnemies = dataFields.ControllerAutoAimEnemies == 1 ? true : false;
            Settings.ControllerAutoAimSomethings = dataFields.ControllerAutoAimSomethings == 1 ? true : false;
        }
        // Runs even when no settings row was read, because the bindings come from their own table.
        SetKeyBindData();
    }

    /// <summary>
    /// Loads every setting, then applies them in a fixed order. It fills the fields with
    /// InternalSet on, picks a resolution and turns InternalSet off. It then applies the screen
    /// mode once, rescales the UI, rebuilds key bindings, chooses a cursor size if unset, and
    /// refreshes cursor and controller buttons. Several setters used here, such as the HUD scale
    /// ones, call Globals.GUI_Hud without a null check, so the HUD must exist before this is
    /// called.
    /// </summary>
    public void LoadSettings() {

        // -1 acts as a sentinel: if no row is read, resX stays at -1 and the fallback below picks
        // the monitor's largest resolution.
        float resX = -1, resY = -1;
        // Stops the WindowMode and Resolution setters from calling SetScreenSizeMode during the
        // copy, so the window mode is never applied with a stale resolution.
        Settings.InternalSet = true;

        // The Vsync, RunInBackground, LockMouse, GraphicsFPS and HUDAlpha setters still act
        // immediately inside this loop; only window mode and resolution are deferred.
        foreach (DataStoreDB.DataFields.SettingsData dataFields in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsData, null, CurrGameID, -1)) {
            Settings.VersionNum = (float)dataFields.VersionNum;
            Settings.HUDAlpha = (float)dataFields.HUDAlpha;
            Settings.Vsync = (int)dataFields.GraphicsVSync == 1 ? true : false;
            Settings.GraphicsFPS = (int)dataFields.GraphicsFPS == 1 ? true : false;
            Settings.GraphicsBrightness = (float)dataFields.GraphicsBrightness;
            Settings.AudioVolMaster = (float)dataFields.AudioVolMaster;
            Settings.AudioVolMusic = (float)dataFields.AudioVolMusic;
            Settings.AudioVolEffects = (float)dataFields.AudioVolEffects;
            Settings.AudioVolButtonClick = (float)dataFields.AudioVolButtonClick;
            Settings.HUDscale = (float)dataFields.HUDscale;
            Settings.HUDscaleInfo = (float)dataFields.HUDScaleInfo;
            Settings.HUDscaleMiniMap = (float)dataFields.HUDScaleMiniMap;
            Settings.HUDscaleInventory = (float)dataFields.HUDScaleInventory;
            Settings.HUDscaleScannerIcons = (float)dataFields.HUDScaleScannerIcons;
            Settings.HUDscalePopups = (float)dataFields.HUDScalePopups;
            Settings.HudCursorSize = (int)dataFields.HUDCursorSize;
            Settings.WindowMode = (int)dataFields.GraphicsWindowMode;
            // Width and height go into locals instead of Settings so they can be checked before
            // anything is applied.
            resX = (float)dataFields.GraphicsResWidth;
            resY = (float)dataFields.GraphicsResHeight;
            Settings.SerialKey = (string)dataFields.SerialKey;
            Settings.ColorBlindFlag = (int)dataFields.ColorBlindFlag == 1 ? true : false;
            Settings.RunInBackground = (int)dataFields.RunInBackground == 1 ? true : false;
            Settings.SkipTutorial = (int)dataFields.SkipTutorial == 1 ? true : false;
            Settings.ShakeEffectMul = (float)dataFields.ShakeEffectMul;
            Settings.FogFlag = (int)dataFields.FogFlag == 1 ? true : false;
            Settings.TextureLevel = (int)dataFields.TextureLevel;
            Settings.AudioVolMining = (float)dataFields.AudioVolMining;
            Settings.AudioVolVoices = (float)dataFields.AudioVolVoices;
            Settings.DontSendTestInfo = dataFields.DontSendTestInfo == 1 ? true : false;
            Settings.LockMouse = dataFields.LockMouse == 1 ? true : false;
            Settings.ControllerEnabled = dataFields.ControllerEnabled == 1 ? true : false;
            Settings.ControllerDeadZoneLSH = (float)dataFields.ControllerDeadZoneLSH;
            Settings.ControllerDeadZoneLSV = (float)dataFields.ControllerDeadZoneLSV;
            Settings.ControllerDeadZoneRSH = (float)dataFields.ControllerDeadZoneRSH;
            Settings.ControllerDeadZoneRSV = (float)dataFields.ControllerDeadZoneRSV;
            Settings.ControllerDeadZoneLT = (float)dataFields.ControllerDeadZoneLT;
            Settings.ControllerDeadZoneRT = (float)dataFields.ControllerDeadZoneRT;
            Settings.ControllerHideCursor = dataFields.ControllerHideCursor == 1 ? true : false;
            Settings.ControllerAutoAimEnemies = dataFields.ControllerAutoAimEnemies == 1 ? true : false;
            Settings.ControllerAutoAimSomethings = dataFields.ControllerAutoAimSomethings == 1 ? true : false;
        }

        // Falls back to the largest resolution in two cases: when the saved width is 0 or below
        // (SaveSettings writes 0 for a fullscreen size the user never chose), or when a fullscreen
        // size exceeds the monitor. Windowed sizes above the monitor are kept. Example: fullscreen
        // saved 2560x1440 with a largest of 1920x1080 gives 1920x1080 and HUD scale 1.0, and a
        // saved 0x0 also gives 1920x1080.
        if( resX <= 0 ||
            ( Settings.AreWeWindowed() == false && ( resX > MaxResolutionForScreen().x || resY > MaxResolutionForScreen().y ))) {
            resX = MaxResolutionForScreen().x;
            resY = MaxResolutionForScreen().y;
            // Resetting the HUD scale here also triggers GUI_Hud.ReScaleHud through the setter.
            Settings.HUDscale = 1.0f;
        }

        // InternalSet is still on, so this only stores the value without touching the screen.
        Settings.Resolution = new Vector2( resX, resY );

        Settings.InternalSet = false;
        // Called explicitly because the deferred setters skipped it; it changes the screen only
        // when mode or size differ from the current ones.
        Settings.SetScreenSizeMode();
        // Rescales the fades, backgrounds and HUD for the resolution just applied, and in a world
        // also recalibrates zoom and weapon position.
        ApplyScreenResChange();

        SetKeyBindData();       // could be loaded from 2 tables

        // -1 means no size was saved. A width of 3840 or more gets Large (2) and anything narrower
        // gets Small (0). Example: 3840x2160 gives 2, while 2560x1440 gives 0.
        if ( Settings.HudCursorSize == -1) {
            if (Settings.Resolution.x >= 3840.0f) {
                Settings.HudCursorSize = (int)Cursor.Size.Large;
            } else { 
                Settings.HudCursorSize = (int)Cursor.Size.Small;
            }
        }

        // Forces the normal pointer and rescans the controller modifier buttons so both reflect
        // the settings just loaded.
        Globals.GUIController.SetCursorTypeForce( Cursor.Type.Normal);
        Globals.GUIController.FindAllControllerModButtons();
    }
    /// <summary>
    /// Replaces Globals.GUIController.SettingsKeyBindings with a fresh 24-slot array and fills it
    /// from the SettingsKeyBindData table. That table is read with game id -1, so bindings are
    /// shared by all saves. Each row lands at its KeyID, so a KeyID outside 0 to 23 throws
    /// IndexOutOfRangeException.
    /// </summary>
    void SetKeyBindData() {
        Globals.GUIController.SettingsKeyBindings = new GUIController.KeyBindingData[ 24 ];
        int idx = 0;

        foreach( DataStoreDB.DataFields.SettingsKeyBindData dataFields in Globals.DataStoreDB.ReadDataFile( Consts.DB_INFO.Tables.SettingsKeyBindData, null, -1, -1 )) {
            Globals.GUIController.SettingsKeyBindings[ (int)dataFields.KeyID ] = new GUIController.KeyBindingData {
                KeyCode = (KeyCode)dataFields.KeyCode,
                MouseButton = (int)dataFields.MouseButton,
                ControllerButton = (int)dataFields.ControllerButton,
                ControllerButtonMod = (int)dataFields.ControllerButtonMod
            };
            // idx counts rows read, not the highest KeyID, and the loop below starts from it.
            idx++;
        }

        // Slots from the row count up to 23 get a default KeyBindingData. Example: 20 rows with
        // KeyIDs 0 to 19 leave slots 20 to 23 filled with defaults, so no slot is null when
        // SetStandardKeyFlags runs.
        for ( int i = idx; i < Globals.GUIController.SettingsKeyBindings.Length; i++) {      //  if we have extra keys since last save, create junk
            Globals.GUIController.SettingsKeyBindings[i] = new GUIController.KeyBindingData();
        }

        // Runs last so it sees the completed array.
        Globals.GUIController.SetStandardKeyFlags();
    }

    /// <summary>
    /// Starts from Screen.currentResolution. When Screen.resolutions has entries, it takes the last
    /// entry's width and height instead, treating that entry as the largest. LoadSettings calls
    /// this up to four times per load, and each call reads the screen afresh.
    /// </summary>
    public Vector2 MaxResolutionForScreen() {
        Vector2 maxRes = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
        if (Screen.resolutions.Length > 0) {         // in development, this returns 0, so we use the current one instead ( current is not the max, but its not going to be anyway )
            maxRes = new Vector2( Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height );
        }
        return maxRes;
    }

    /// <summary>
    /// Writes a single SettingsData row through the Init, Data and Close calls, which run in that
    /// order for the one table.
    /// </summary>
    public void SaveSettings() { 

        Globals.DataStoreDB.TableWriteInit( Consts.DB_INFO.Tables.SettingsData, -1, -1 );         // make it append , we are only dealing with a subset

        // Truncates the float resolution to ints before storing.
        int tmpResX = (int)Settings.Resolution.x;
        int tmpResY = (int)Settings.Resolution.y;
        // Stores 0x0 when the game is fullscreen and the user never picked a resolution, so the
        // next LoadSettings hits its fallback and uses whatever monitor is attached then. Windowed
        // or user-chosen sizes are stored as they are. Example: fullscreen 1920x1080 not user-set
        // stores 0 and 0, while windowed 1280x720 stores 1280 and 720.
        if( Settings.AreWeWindowed() == false && !ResoltionChangedByUser) {         // fullscreen and not user who set it means max res
            tmpResX = 0;
            tmpResY = 0;
        }

        // ZoomLevel is read from the HUD's zoom control and cast to int, dropping any fraction, so
        // Globals.GUI_Hud must exist when settings are saved.
        Globals.DataStoreDB.TableWriteData( Consts.DB_INFO.Tables.SettingsData, new DataStoreDB.DataFields.SettingsData {
            VersionNum = Settings.VersionNum,
            HUDAlpha = Settings.HUDAlpha,
            GraphicsResWidth = (int)tmpResX,
            GraphicsResHeight = (int)tmpResY,
            GraphicsWindowMode = Settings.WindowMode,
            GraphicsVSync = Settings.Vsync == true ? 1 : 0,
            GraphicsFPS = Settings.GraphicsFPS == true ? 1 : 0,
            GraphicsBrightness = Settings.GraphicsBrightness,
            AudioVolMaster = Settings.AudioVolMaster,
            AudioVolMusic = Settings.AudioVolMusic,
            AudioVolEffects = Settings.AudioVolEffects,
            AudioVolButtonClick = Settings.AudioVolButtonClick,
            HUDscale = Settings.HUDscale,
            SerialKey = Settings.SerialKey,
            HUDScaleInfo = Settings.HUDscaleInfo,
            HUDScaleMiniMap = Settings.HUDscaleMiniMap,
            HUDScaleInventory = Settings.HUDscaleInventory,
            HUDScaleScannerIcons = Settings.HUDscaleScannerIcons,
            HUDScalePopups = Settings.HUDscalePopups,
            ColorBlindFlag = Settings.ColorBlindFlag == true ? 1 : 0,
            ZoomLevel = (int)Globals.GUI_Hud.TheZoomLevel.value,
            RunInBackground = Settings.RunInBackground == true ? 1 : 0,
            HUDCursorSize = Settings.HudCursorSize,
            ShakeEffectMul = Settings.ShakeEffectMul,
            SkipTutorial = Settings.SkipTutorial == true ? 1 : 0,
            FogFlag = Settings.FogFlag == true ? 1 : 0,
            TextureLevel = Settings.TextureLevel,
            AudioVolMining = Settings.AudioVolMining,
            LockMouse = Settings.LockMouse == true ? 1 : 0,
            ControllerEnabled = Settings.ControllerEnabled == true ? 1 : 0,
            ControllerDeadZoneLSH = Settings.ControllerDeadZoneLSH,
            ControllerDeadZoneLSV = Settings.ControllerDeadZoneLSV,
            ControllerDeadZoneRSH = Settings.ControllerDeadZoneRSH,
            ControllerDeadZoneRSV = Settings.ControllerDeadZoneRSV,
            ControllerDeadZoneLT = Settings.ControllerDeadZoneLT,
            ControllerDeadZoneRT = Settings.ControllerDeadZoneRT,
            ControllerHideCursor = Settings.ControllerHideCursor == true ? 1 : 0,
            AudioVolVoices = Settings.AudioVolVoices,
            DontSendTestInfo = Settings.DontSendTestInfo == true ? 1 : 0,
            ControllerAutoAimEnemies = Settings.ControllerAutoAimEnemies == true ? 1 : 0,
            ControllerAutoAimSomethings = Settings.ControllerAutoAimSomethings == true ? 1 : 0,
        } );

        Globals.DataStoreDB.TableWriteClose( Consts.DB_INFO.Tables.SettingsData );
    }

    /// <summary>
    /// Returns banked ship time plus, when on the ship (CurrWorldID -1), the seconds since
    /// EnterShipTime; it only reads and changes nothing. Example: banked 100, entered at 50 and
    /// Time.time 80 give 130 on the ship and 100 in a world.
    /// </summary>
    public float GetShipTime() {
        float calcedShipTime = statsShipTime;
        if( CurrWorldID == -1) {           // if we are on the ship
            calcedShipTime += ( Time.time - EnterShipTime );
        }
        return calcedShipTime;
    }

    // dirty flag and property

    public static bool IsDirty {
        // Read-only view of the static dirty flag shared by all instances. CurrEnergy and the
        // CustomizeData weapon setters raise it on a real change, and SaveData and LoadData clear
        // it.
        get { return isDirty; }
    }

    /// <summary>
    /// Example: appending this to a level name yields the name followed by t on a Terrator level
    /// and the unchanged name otherwise.
    /// </summary>
    public string TerratorLevelIdentifier() {        // to be added to all the levelname references
        return IsTerratorLevel == true ? "t" : "";
    }

    // customization

    [System.Serializable]
    public class CustomizeData {
        /// <summary>
        /// CustomizeData is serialized by Unity, so the weapon choice can be set in the Inspector;
        /// primary starts at 1 and secondary at 0.
        /// </summary>
        [SerializeField] int currPrimaryGun = 1;
        [SerializeField] int currSecondaryGun = 0;
        /// <summary>
        /// Both setters raise the outer class's static dirty flag only when the value actually
        /// changes; assigning the same weapon id leaves it as it was.
        /// </summary>
        public int CurrPrimaryGun { get { return currPrimaryGun; } set { if( currPrimaryGun != value ) { isDirty = true; } currPrimaryGun = value; } }
        public int CurrSecondaryGun { get { return currSecondaryGun; } set { if( currSecondaryGun != value ) { isDirty = true; } currSecondaryGun = value; } }
    }

    /// <summary>
    /// Public and serializable, so Unity creates the instance for the component; GetData, SaveData
    /// and LoadData read and write the weapons through it.
    /// </summary>
    public CustomizeData Customize;

    // SettingsData
    public Dictionary<string, string> KeyCodeTranslate = new Dictionary<string, string>();

    /// <summary>
    /// Plain class holding the player settings. Many setters apply their value to the engine, HUD
    /// or GUI as soon as they are assigned, so setting a property here can have visible effects and
    /// needs those globals to exist.
    /// </summary>
    public class SettingsData {
        float versionNum;
        string serialKey;
        bool internalSet;
        float hudAlpha;
        bool graphicsFPS;
        float graphicsBrightness;
        float hudscale, hudscaleInfo, hudscaleMiniMap, shakeEffectMul, hudscaleInventory, hudscaleScannerIcons, hudscalePopups;
        int hudCursorSize;
        float scaleUI;
        float audioVolMaster;
        float audioVolMusic;
        float audioVolVoices;
        float audioVolEffects;
        float audioVolButtonClick;
        float audioVolMining;
        int windowMode;
        Vector2 resolution;
        bool vsync;
        bool colorblindflag;
        bool skipTutorial;
        bool runinbackground;
        bool lockMouse;
        bool fogflag;
        int texturelevel;
        bool controllerenabled;
        bool controllerhidecursor;
        bool controllerautoaimenemies;
        bool controllerautoaimsomethings;
        float controllerdeadzonelsh;
        float controllerdeadzonelsv;
        float controllerdeadzonersh;
        float controllerdeadzonersv;
        float controllerdeadzonelt;
        float controllerdeadzonert;
        bool dontsendtestinfo;

        public float VersionNum { get { return versionNum; } set { versionNum = value; } }

        /// <summary>
        /// The setter hands the new key to Application.SetBuildTags as a one-element array before
        /// storing it, so each assignment replaces the tags with this value.
        /// </summary>
        public string SerialKey { 
            get { return serialKey; } 
            set { 
                Application.SetBuildTags(new string[] { value });
                serialKey = value; 
            } 
        }

        /// <summary>
        /// Write-only switch. While it is true, the WindowMode and Resolution setters store without
        /// calling SetScreenSizeMode; LoadSettings turns it on for the copy and off before
        /// applying.
        /// </summary>
        public bool InternalSet { set { internalSet = value; } }

        /// <summary>
        /// Applies alpha to the HUD renderer's white colour when a HUD exists and always stores the
        /// value, so on the ship the value is only recorded.
        /// </summary>
        public float HUDAlpha {
            get { return hudAlpha; }
            set {
                if( Globals.GUI_Hud) {          // for the ship which has no hud, but still needs this function
                    Globals.GUI_Hud.HUD_Renderer.color = new Color( 1.0f, 1.0f, 1.0f, value );

                    // Example: 0.05 hides MainPanel entirely, while 0.5 tints the renderer to half
                    // alpha and reactivates MainPanel if an earlier low value had hidden it.
                    if( value < 0.1f) {          // optimize out if its basically off
                        Globals.GUI_Hud.MainPanel.SetActive( false );
                    } else {

                        if( Globals.GUI_Hud.MainPanel.activeSelf == false) {        // set it back if turned off as they just adjust the alpha ( had to do this for ship and hud stuff )
                            Globals.GUI_Hud.MainPanel.SetActive( true );
                        }
                    }
                }
                hudAlpha = value;
            }
        }

        /// <summary>
        /// Shows or hides the parent of one of three FPS counters: the GUIController one on the
        /// ship without a loaded game, the ship computer one on the ship with a game, and the HUD
        /// one in a world. World and game id are read through Globals.DataStoreGeneral, so the
        /// global instance must be set and the chosen counter's owner must exist.
        /// </summary>
        public bool GraphicsFPS {
            get { return graphicsFPS; }
            set {
                if (Globals.DataStoreGeneral.CurrWorldID == -1) {
                    if (Globals.DataStoreGeneral.CurrGameID == -1) {
                        Globals.GUIController.GUI_FPS.transform.parent.gameObject.SetActive(value);
                    } else {

                        Globals.ShipComputer.GUI_FPS_AI.transform.parent.gameObject.SetActive(value);
                    }
                } else {
                    Globals.GUI_Hud.FpsCounterText.transform.parent.gameObject.SetActive(value);
                }
                graphicsFPS = value;
            }
        }

        public float GraphicsBrightness { get { return graphicsBrightness; } set { graphicsBrightness = value; } }

        /// <summary>
        /// This and the other HUD scale setters store the value, then call
        /// Globals.GUI_Hud.ReScaleHud with no null check, so GUI_Hud must exist whenever they are
        /// assigned.
        /// </summary>
        public float HUDscale {
            get { return hudscale; }
            set { hudscale = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public float HUDscaleInfo {
            get { return hudscaleInfo; }
            set { hudscaleInfo = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public float HUDscaleMiniMap {
            get { return hudscaleMiniMap; }
            set { hudscaleMiniMap = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public float ShakeEffectMul {
            get { return shakeEffectMul; }
            set { shakeEffectMul = value; }
        }

        public float HUDscaleInventory {
            get { return hudscaleInventory; }
            set { hudscaleInventory = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public float HUDscaleScannerIcons {
            get { return hudscaleScannerIcons; }
            set { hudscaleScannerIcons = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public float HUDscalePopups {
            get { return hudscalePopups; }
            set { hudscalePopups = value; Globals.GUI_Hud.ReScaleHud(); }
        }

        public int HudCursorSize {
            get { return hudCursorSize; }
            set { hudCursorSize = value; }
        }

        /// <summary>
        /// Read-only, set only by RecalcUIbackgroundScale, and 0 until that method first runs.
        /// </summary>
        public float ScaleUI { get { return scaleUI; } }

        /// <summary>
        /// Scales the fade overlays and background images against a 3840x2160 reference. The
        /// computed scale equals the larger axis ratio divided by the smaller, so it is 1 at 16:9
        /// and above 1 for any other shape.
        /// </summary>
        public void RecalcUIbackgroundScale() {
            // 1440 = 2160/3840  # V=0.375      # if x >= y, use x
            // 810 = 1080/1920   # H=0.42
            // hence 3/8 is > 0.42 and 3/8 or 0.42 is not > 0.375
            // 2160*3/8 = 810 == vertical is then > 1080, and gets larger scale modifier of 1080/810
            // or  UI scale needs a slight boost to account for the border area.
            // or 3840*0.42*2160/1080 = 3415 == scaled horizontal is less than 3840, and gets larger scale modifier 3840/3415
            // or          UI scale needs a large boost to account for the border area

            float calcedScale;
            // Examples: 1920x1080 gives ratios 0.5 and 0.5 and a scale of 1. 1920x1200 gives 0.5
            // and 0.556, so 1200/(2160*0.5) = 1.11. 2560x1080 gives 0.667 and 0.5, so
            // 2560/(3840*0.5) = 1.33. A zero resolution makes the division yield infinity or NaN.
            float scaleAspectX = resolution.x / 3840.0f;      // what happens is when the ui is stretched, it loses up/down boundry as the ui area stretches
            float scaleAspectY = resolution.y / 2160.0f;
            if( scaleAspectY > scaleAspectX) {
                calcedScale = resolution.y / ( 2160.0f * scaleAspectX );
            } else {
                calcedScale = resolution.x / ( 3840.0f * scaleAspectY );
            }

            // Windowed mode fixes scaleUI at 1, while the fades below still get calcedScale.
            if( windowMode == 1) {         // when we are in windowed mode, this causes our main background image and ui panels to be double the correct size ( actually they seem too big in fullscreen too )
                scaleUI = 1.0f;
            } else {
                scaleUI = calcedScale;
            }

            // The two fades always use calcedScale; the main menu background and, when a computer
            // exists, the ship teleporter background use ScaleUI.
            Globals.GUIController._ScreenFade.transform.localScale = new Vector3( calcedScale, calcedScale, 1.0f );
            Globals.GUIController._ModalFade.transform.localScale = new Vector3( calcedScale, calcedScale, 1.0f );
            Globals.GUIController._MainMenu.GetComponent<MainMenu>().BackgroundImgContainer.transform.localScale = new Vector3( ScaleUI, ScaleUI, 1.0f );
            // Globals.ShipTeleporter is touched only when GUIController._Computer exists.
            if( Globals.GUIController._Computer ) {
                Globals.ShipTeleporter.BackgroundImgContainer.transform.localScale = new Vector3( ScaleUI, ScaleUI, 1.0f );
            }
        }

        public float AudioVolMaster { get { return audioVolMaster; } set { audioVolMaster = value; } }
        public float AudioVolMusic { get { return audioVolMusic; } set { audioVolMusic = value; } }
        public float AudioVolVoices { get { return audioVolVoices; } set { audioVolVoices = value; } }
        public float AudioVolEffects { get { return audioVolEffects; } set { audioVolEffects = value; } }
        public float AudioVolButtonClick { get { return audioVolButtonClick; } set { audioVolButtonClick = value; } }
        public float AudioVolMining { get { return audioVolMining; } set { audioVolMining = value; } }

        /// <summary>
        /// Maps windowMode 1 to Windowed, 2 to FullScreenWindow, and any other value, including 0,
        /// to ExclusiveFullScreen. It then calls Screen.SetResolution only when the mode or the
        /// size differs from the screen's current state.
        /// </summary>
        public  void SetScreenSizeMode() {
            FullScreenMode screenMode = FullScreenMode.ExclusiveFullScreen;
            switch( windowMode ) {
                case 1: screenMode = FullScreenMode.Windowed; break;
                case 2: screenMode = FullScreenMode.FullScreenWindow; break;
            }

            if ( Screen.fullScreenMode != screenMode || ( Screen.currentResolution.width != (int)resolution.x || Screen.currentResolution.height != (int)resolution.y)) {       // cant swicth between exclusive fullscreen and windowed without a resolution change
                Screen.SetResolution( (int)resolution.x, (int)resolution.y, screenMode );
            }
        }

        /// <summary>
        /// Only mode 1 counts as windowed; mode 2 is treated as fullscreen by the resolution checks
        /// in LoadSettings and SaveSettings.
        /// </summary>
        public bool AreWeWindowed() {
            return ( windowMode == 1 );
        }

        /// <summary>
        /// Both setters apply the screen mode at once unless InternalSet is on.
        /// </summary>
        public int WindowMode { get { return windowMode; } set { windowMode = value; if( !internalSet) { SetScreenSizeMode(); } } }
        public Vector2 Resolution { get { return resolution; } set { resolution = value; if( !internalSet) { SetScreenSizeMode(); } } }         // can change in the init if its blank
        /// <summary>
        /// Stores a new resolution without applying it or calling SetScreenSizeMode, even when
        /// InternalSet is off.
        /// </summary>
        public void ResChanged( Vector2 newRes ) {
            resolution = newRes;
        }
        /// <summary>
        /// Sets QualitySettings.vSyncCount to 1 or 0 immediately, then stores the flag.
        /// </summary>
        public bool Vsync { get { return vsync; } set { QualitySettings.vSyncCount = ( value ? 1 : 0 ); vsync = value; } }

        public bool ColorBlindFlag { get { return colorblindflag; } set { colorblindflag = value; } }

        public bool SkipTutorial { get { return skipTutorial; } set { skipTutorial = value; } }  // we need to toggle this so people cant cheat to get back to the tute, and keeping it public and accessable for the hud in case we need to hide toggle access to it ( template image :-)

        /// <summary>
        /// Sets Application.runInBackground immediately, then stores the flag.
        /// </summary>
        public bool RunInBackground { get { return runinbackground; } set { Application.runInBackground = value; runinbackground = value; } }

        /// <summary>
        /// Confines the cursor to the window when true and frees it when false.
        /// </summary>
        public bool LockMouse {
            get { return lockMouse; }
            set {
                if( value) {
                    UnityEngine.Cursor.lockState = CursorLockMode.Confined;         // moved this to do with the dev menu, to restrict the mouse
                } else {
                    UnityEngine.Cursor.lockState = CursorLockMode.None;
                }
                lockMouse = value;
            }
        }

        public bool FogFlag { get { return fogflag; } set { fogflag = value; } }
        public int TextureLevel { get { return texturelevel; } set { texturelevel = value; } }

        /// <summary>
        /// The controller properties are plain storage with no side effects, which is why
        /// LoadSettingsJustKeyBind can assign them without InternalSet.
        /// </summary>
        public bool ControllerEnabled { get { return controllerenabled; } set { controllerenabled = value; } }
        public bool ControllerHideCursor { get { return controllerhidecursor; } set { controllerhidecursor = value; } }
        public bool ControllerAutoAimEnemies { get { return controllerautoaimenemies; } set { controllerautoaimenemies = value; } }
        public bool ControllerAutoAimSomethings { get { return controllerautoaimsomethings; } set { controllerautoaimsomethings = value; } }
        public float ControllerDeadZoneLSH { get { return controllerdeadzonelsh; } set { controllerdeadzonelsh = value; } }
        public float ControllerDeadZoneLSV { get { return controllerdeadzonelsv; } set { controllerdeadzonelsv = value; } }
        public float ControllerDeadZoneRSH { get { return controllerdeadzonersh; } set { controllerdeadzonersh = value; } }
        public float ControllerDeadZoneRSV { get { return controllerdeadzonersv; } set { controllerdeadzonersv = value; } }
        public float ControllerDeadZoneLT { get { return controllerdeadzonelt; } set { controllerdeadzonelt = value; } }
        public float ControllerDeadZoneRT { get { return controllerdeadzonert; } set { controllerdeadzonert = value; } }
        public bool DontSendTestInfo { get { return dontsendtestinfo; } set { dontsendtestinfo = value; } }
    }

    // dev console
    public void ApplyScreenResChange() {
        // Recomputes UI scale from the stored resolution and resets the HUD size. Level zoom and
        // the weapon position flag are only touched in a world; on the ship (CurrWorldID -1) they
        // are skipped.
        Settings.RecalcUIbackgroundScale();
        Globals.GUI_Hud.ResetSize();
        if ( CurrWorldID != -1) {
            Globals.LevelController.ZoomLevelChange();
            Globals.PlayerController.reCalibWeaponPos = true;
        }
    }

    /// <summary>
    /// True only when a controller is reported plugged in and the user has controllers enabled;
    /// either one false gives false.
    /// </summary>
    public bool IsControllerActive() {
        return ControllerPluggedIn && Settings.ControllerEnabled;
    }
}
