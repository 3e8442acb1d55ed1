/*
 * Runs an in-game developer console panel. On Enter, Update lowercases and trims the input text,
 * splits it on ';' into commands and splits each command on spaces. It then tests the token list
 * against a long chain of independent if-blocks that set debug flags or call into the Globals
 * controllers and data stores. CurrWorldID picks the set of commands: -1 selects the menu set and
 * any other value the in-world set, and a shared group after both is tested either way. Accepted
 * input is echoed with a timestamp into CommandHistory and kept in a 20-entry recall list for the
 * arrow keys. OpenWindow freezes Time.timeScale and shows the panel as a modal, and CloseWindow
 * undoes that when reached through Escape, controller cancel or a delayed button action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Owns both the command parser and the panel's open/close state; the command handlers reach the
/// game only through the static Globals references, so a handler works only when the object it
/// touches exists in the current scene.
/// </summary>
public class DevConsole : MonoBehaviour
{
	/// <summary>
	/// Buttons indexed by selectedButton; OpenWindow calls UnSelectButton on the entry at that
	/// index unless the index is -1 or BUTTONS.CLOSE.
	/// </summary>
	public DevConsoleButton[] DevConsoleButtons;

	/// <summary>
	/// Overlay shown by DisablePanel while a button action waits out its delay, and hidden again by
	/// EnablePanel.
	/// </summary>
	public GameObject PanelDisable;

    /// <summary>
    /// Text entry for commands; Update reads its whole text on Enter, and the text colour doubles
    /// as the error signal (red for an unknown single command).
    /// </summary>
    public TMP_InputField Command;
    /// <summary>
    /// Log text that only grows: each DevConsoleAddHistory call appends a newline, a UTC timestamp
    /// and the message.
    /// </summary>
    public TextMeshProUGUI CommandHistory;

    /// <summary>
    /// Scrolled one frame after each history append so the newest lines come into view.
    /// </summary>
    public ScrollRect theScrollRect;

    /// <summary>
    /// -1 means no button selected; ButtonActionInternal compares it against the BUTTONS constants
    /// after the delay.
    /// </summary>
    public int selectedButton = -1;
    /// <summary>
    /// Recall list of accepted inputs, oldest first; Update drops index 0 once the count passes 20.
    /// </summary>
    private List<string> cmdHist = new List<string>();
    /// <summary>
    /// Position inside cmdHist for arrow-key recall; it equals cmdHist.Count when it points past
    /// the newest entry, so the first Up press lands on the newest command.
    /// </summary>
    private int cmdHistCurrIdx = -1;
    /// <summary>
    /// Built once in Awake and reused for every button press; a realtime wait is needed because
    /// OpenWindow sets Time.timeScale to 0, which would stall a scaled wait.
    /// </summary>
    private WaitForSecondsRealtime WFSR;


    /// <summary>
    /// Values compared against selectedButton; both lead to CloseWindow in ButtonActionInternal.
    /// </summary>
    public static class BUTTONS
	{
		public const int CANCEL = 0;
		public const int CLOSE = 1;

    }

    /// <summary>
    /// Holds one constant equal to Consts.INVENT.ITEM_TYPES.FOSSIL_ANIMALS under the name given
    /// here.
    /// </summary>
    public static class VALID_ITEM_TYPES
	{
		public const int _UNIQUEITEM_DINOS = Consts.INVENT.ITEM_TYPES.FOSSIL_ANIMALS;
    }

    /// <summary>
    /// Sets the button delay to whatever Globals.SoundController.GetLength(9) returns, once, when
    /// the component first loads.
    /// </summary>
    void Awake()
	{
		WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    /// <summary>
    /// Hides the disabled overlay whenever this behaviour becomes enabled and active; OpenWindow
    /// also calls EnablePanel before SetActive, because a behaviour left with enabled false would
    /// not get OnEnable.
    /// </summary>
    void OnEnable()
	{
		EnablePanel();
    }

    /// <summary>
    /// Runs each frame while the component is enabled, so DisablePanel stops all key handling
    /// during a button action's delay.
    /// </summary>
    void Update()
	{
        // Closing here deactivates the panel, but the rest of this Update still runs for the
        // current frame, including the Enter handling below.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            CloseWindow();
        }

        // Up and Down walk cmdHist and place the caret after the recalled text; any other key
        // leaves recall mode.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // The > 0 guard stops at the oldest entry. With 3 stored commands the index starts at
            // 3, and Up presses give entries 2, 1, 0 and then nothing more.
            if (cmdHistCurrIdx > 0)
            {
                cmdHistCurrIdx--;
                Command.text = cmdHist[cmdHistCurrIdx];
                Command.MoveToEndOfLine(false, false);
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Down stops at the newest entry (Count - 1) and does not return to the empty slot
            // past it; only another key does that.
            if (cmdHistCurrIdx < cmdHist.Count - 1)
            {
                cmdHistCurrIdx++;
                Command.text = cmdHist[cmdHistCurrIdx];
                Command.MoveToEndOfLine(false, false);
            }
        }
        else if (Input.anyKeyDown)
        {
            // Any other key, Return included, moves the index back past the newest entry, so the
            // next Up press recalls the newest command again.
            cmdHistCurrIdx = cmdHist.Count;
        }

        // ENTER
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // Example: "Kill Enemies; Player Fill Both" becomes ["kill enemies", " player fill
            // both"], and the loop trims each piece again before splitting it into words.
            string[] mulCmds = Command.text.ToLower().Trim().Split(';');

            // Each piece is parsed against the same chain of tests; a piece can match more than
            // one block, and each matching block runs in turn.
            for (int k = 0; k < mulCmds.Length; k++)
            {
                // See if we get help
                string[] cmds = mulCmds[k].Trim().Split(' ');
                // Set by any block that recognises the tokens. Split(' ') keeps empty words, so
                // "set  zoom 3" with two spaces gives four tokens and matches no three-token
                // command.
                bool cmdProcessed = false;
                // "help" prints the list and then returns from Update, so commands after it in a
                // ';' chain are not run and no recall entry is added.
                if (cmds.Length == 1 && cmds[0] == "help")
                {
                    // The entries under the first heading are the commands the main-menu branch
                    // tests, and the entries under the second heading are the in-world ones.
                    DevConsoleAddHistory("Help -");
                    DevConsoleAddHistory("AI:");
                    DevConsoleAddHistory("  unlock planets"); // 1
                    DevConsoleAddHistory("  add energy <amt>");
                    DevConsoleAddHistory("  build all customize items");
                    DevConsoleAddHistory("  get all tokens");
                    DevConsoleAddHistory("  get 99% tokens");
                    DevConsoleAddHistory("  complete pirate list");
                    DevConsoleAddHistory("  50% pirate list");
                    DevConsoleAddHistory("  75% pirate list");
                    DevConsoleAddHistory("  99% pirate list");
                    DevConsoleAddHistory("  reset all achievements");
                    DevConsoleAddHistory("  build item <t>,<i>"); // 2
                    DevConsoleAddHistory("  enemy spawn areas {on|off}"); // 3
                    DevConsoleAddHistory("  enemy spawn jails {on|off}"); // 4
                    DevConsoleAddHistory("  unlock teleporters"); // 5
                    DevConsoleAddHistory("  create exception");
                    DevConsoleAddHistory("  show id");
                    DevConsoleAddHistory("  set difficulty {0|1|2|3}");	// 6
                    DevConsoleAddHistory("Planets:");
                    DevConsoleAddHistory("  set zoom <n>"); // 7
                    DevConsoleAddHistory("  show msg <n>"); // 8
                    DevConsoleAddHistory("  player fill health"); // 9
                    DevConsoleAddHistory("  player fill oxygen");
                    DevConsoleAddHistory("  player fill both"); // 10
                    DevConsoleAddHistory("  player oxygen <n>"); // 11
                    DevConsoleAddHistory("  player health <n>"); // 12
                    DevConsoleAddHistory("  player damage {on|off}"); // 13
                    DevConsoleAddHistory("  player position <x>,<y>"); // 14
                    DevConsoleAddHistory("  player knockback {on|off}"); // 15
                    DevConsoleAddHistory("  blocks seen all"); // 16
                    DevConsoleAddHistory("  backpack fill");
                    DevConsoleAddHistory("  backpack get wowium");
                    DevConsoleAddHistory("  backpack fill singles");
                    DevConsoleAddHistory("  backpack add <t>,<i> <n>"); // 17
                    DevConsoleAddHistory("  something {on|off}"); // 18
                    DevConsoleAddHistory("  something eat {on|off}"); // 19
                    DevConsoleAddHistory("  something flames constant");
                    DevConsoleAddHistory("  something freeze {on|off}");
                    DevConsoleAddHistory("  something speed <n>"); // 20
                    DevConsoleAddHistory("  kill something {one}"); // 21
                    DevConsoleAddHistory("  kill something segs {one}"); // 22
                    DevConsoleAddHistory("  kill something segs-1 {one}"); // 23
                    DevConsoleAddHistory("  kill enemies"); // 24
                    DevConsoleAddHistory("  kill player"); // 25
                    DevConsoleAddHistory("  spawn something fore"); // 26
                    DevConsoleAddHistory("  spawn something back"); // 27
                    DevConsoleAddHistory("  spawn boss");
                    DevConsoleAddHistory("  jump to final"); // 28
                    DevConsoleAddHistory("  oxygen loss {on|off}"); // 29
                    DevConsoleAddHistory("  enemies {on|off}"); // 30
                    DevConsoleAddHistory("  enemies freeze {on|off}");
                    DevConsoleAddHistory("  enemies numbers {on|off}"); // 31
                    DevConsoleAddHistory("  enemy fire <slot> <pause delay>"); // 32
                    DevConsoleAddHistory("  spawn puzzle chest"); // 33
                    DevConsoleAddHistory("  spawn enemy <e> <slot> <x>,<y>");
                    DevConsoleAddHistory("  camera follow {on|off}"); // 34
                    DevConsoleAddHistory("  start planet effect"); // 35
                    DevConsoleAddHistory("  spawn physobject {oxygen|health|eff|energy} <x>,<y>"); // 36
                    DevConsoleAddHistory("  backpack get all tokens");
                    DevConsoleAddHistory("  backpack get 10 tokens");
                    DevConsoleAddHistory("  show unity time"); // 38
                    DevConsoleAddHistory("  physblock locks {on|off}"); // 39
                    DevConsoleAddHistory("  something path {on|off}"); // 40
                    DevConsoleAddHistory("  something move {on|off}"); // 41
                    DevConsoleAddHistory("  aura freezer"); // 42
                    DevConsoleAddHistory("  reset dead something");
                    DevConsoleAddHistory("  start boost {mining|explosive|invincibility}");
                    DevConsoleAddHistory("  camera shake <secs> <amt>");
                    DevConsoleAddHistory("  target framerate <frames>");
                    DevConsoleAddHistory("  enable all teleporters"); // 52
                    DevConsoleAddHistory("  start glitch");
                    // Help text only; the parsing at the top of the Enter handler is what gives
                    // ';' its effect.
                    DevConsoleAddHistory("  ( Multiple commands, separate with a ; )");
                    DevConsoleAddHistory("----------------");
                    // Clears the input and gives it focus back, so the next command can be typed
                    // at once.
                    Command.text = "";
                    Command.ActivateInputField();

                    // Each DEV_CONSOLE_LOG entry starts with a code: 0 for help, 1 for the menu
                    // branch and 2 for the in-world branch.
                    Globals.DataStoreGeneral.DEV_CONSOLE_LOG += "0:" + Command.text + "::";

                    // Leaves Update entirely, not only this loop pass.
                    return;
                }

                // Only the menu-side commands are tested here; in-world commands typed at the menu
                // fall through to the shared checks and, if nothing matches, turn the text red.
                if (Globals.DataStoreGeneral.CurrWorldID == -1) // Main Menu
                {
                    // The log takes the whole input line, not just this piece, so a chain of three
                    // commands writes the full line three times.
                    Globals.DataStoreGeneral.DEV_CONSOLE_LOG += "1:" + Command.text + "::";

                    // Any fourth word other than "on", such as "maybe", turns the debug flag off
                    // and still counts as processed.
                    if (cmds.Length == 4 && cmds[0] == "enemy" && cmds[1] == "spawn" && cmds[2] == "areas")
                    {
                        if (cmds[3] == "on")
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_AREAS = true;
                        }
                        else
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_AREAS = false;
                        }

                        cmdProcessed = true;
                    }
                    // Same pattern for the jails flag: "on" sets it and any other word clears it.
                    if (cmds.Length == 4 && cmds[0] == "enemy" && cmds[1] == "spawn" && cmds[2] == "jails")
                    {
                        if (cmds[3] == "on")
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_JAILS = true;
                        }
                        else
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_JAILS = false;
                        }

                        cmdProcessed = true;
                    }
                    if (cmds.Length == 4 && cmds[0] == "enemy" && cmds[1] == "spawn" && cmds[2] == "areas")
                    {
                        if (cmds[3] == "on")
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_AREAS = true;
                        }
                        else
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_AREAS = false;
                        }

                        cmdProcessed = true;
                    }
                    if (cmds.Length == 4 && cmds[0] == "enemy" && cmds[1] == "spawn" && cmds[2] == "jails")
                    {
                        if (cmds[3] == "on")
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_JAILS = true;
                        }
                        else
                        {
                            Globals.DataStoreDB.DEVCONSOLE_DEBUG_ENEMY_JAILS = false;
                        }
                        cmdProcessed = true;
                    }

                    // The flag is set before SetPlanetLocks, so the lock state is recomputed with
                    // the unlock already in effect.
                    if (cmds.Length == 2 && cmds[0] == "unlock" && cmds[1] == "planets")
                    {
                        Globals.ShipTeleporter.DEVCONSOLE_UnlockAllPlanets = true;
                        Globals.ShipTeleporter.SetPlanetLocks();
                        cmdProcessed = true;
                    }

                    // Same order as the planets unlock: flag first, then SetPlanetLocks.
                    if (cmds.Length == 2 && cmds[0] == "unlock" && cmds[1] == "teleporters")
                    {
                        Globals.ShipTeleporter.DEVCONSOLE_UnlockTeleporters = true;
                        Globals.ShipTeleporter.SetPlanetLocks();
                        cmdProcessed = true;
                    }

                    // int.Parse throws FormatException on a non-number, which leaves Update and
                    // drops the rest of the chain; a negative amount such as "add energy -50"
                    // lowers CurrEnergy by 50.
                    if (cmds.Length == 3 && cmds[0] == "add" && cmds[1] == "energy")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.DataStoreGeneral.CurrEnergy = Globals.DataStoreGeneral.CurrEnergy + i;

                        cmdProcessed = true;
                    }

                    // Hands the whole job to ShipCustomize.DEVCONSOLE_BuildAll.
                    if (cmds.Length == 4 && cmds[0] == "build" && cmds[1] == "all" && cmds[2] == "customize" && cmds[3] == "items")
                    {
                        Globals.ShipCustomize.DEVCONSOLE_BuildAll();

                        cmdProcessed = true;
                    }

                    // The third token must hold two comma-separated numbers, as in "build item
                    // 3,7"; without a comma dd has one element and reading dd[1] throws
                    // IndexOutOfRangeException.
                    if (cmds.Length == 3 && cmds[0] == "build" && cmds[1] == "item")
                    {
                        var dd = cmds[2].Split(',');
                        Globals.ShipCustomize.DEVCONSOLE_BuildItem(Globals.DataStoreDB.ConvertInt(dd[0]), Globals.DataStoreDB.ConvertInt(dd[1]));

                        cmdProcessed = true;
                    }

                    // Every teleporter token index except TEST_WORLD gets a count of 1 and is
                    // marked seen; counts already above 1 are set back to 1.
                    if (cmds.Length == 3 && cmds[0] == "get" && cmds[1] == "all" && cmds[2] == "tokens")
                    {
                        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN); i++)
                        {
                            if (i != Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.TEST_WORLD)
                            {
                                Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN, i).ItemInvCount = 1;
                                Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN, i).PlayerSeen = true;
                            }
                        }
                        cmdProcessed = true;
                    }

                    // Same as "get all tokens" but also skips TREEPEDIA, so two indices stay
                    // untouched instead of one.
                    if (cmds.Length == 3 && cmds[0] == "get" && cmds[1] == "99%" && cmds[2] == "tokens")
                    {
                        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN); i++)
                        {
                            if (i != Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.TEST_WORLD && i != Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.TREEPEDIA)
                            {
                                Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN, i).ItemInvCount = 1;
                                Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPES.TELEPORTER_TOKEN, i).PlayerSeen = true;
                            }
                        }
                        cmdProcessed = true;
                    }

                    // For each ransom group, only the first item ID is credited: GivenQty and the
                    // item's ItemInvRansom both become NeededQty, and a negative inventory count
                    // is clamped to 0 through Mathf.Max.
                    if (cmds.Length == 3 && cmds[0] == "complete" && cmds[1] == "pirate" && cmds[2] == "list")
                    {
                        for (int i = 0; i < Globals.DataStorePirateList.GetGroupsCount(); i++)
                        {
                            Globals.DataStorePirateList.GetGroup(i).GivenQty = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvRansom = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount = Mathf.Max(0, Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount);
                        }

                        cmdProcessed = true;
                    }

                    // Groups are filled in order while a running GivenQty total is kept, and the
                    // loop stops once that total is strictly above half of GetRansomTotalItems;
                    // the group that crosses the line is still filled.
                    if (cmds.Length == 3 && cmds[0] == "50%" && cmds[1] == "pirate" && cmds[2] == "list")
                    {
                        int itemsGiven = 0;

                        for (int i = 0; i < Globals.DataStorePirateList.GetGroupsCount(); i++)
                        {
                            Globals.DataStorePirateList.GetGroup(i).GivenQty = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvRansom = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount = Mathf.Max(0, Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount);

                            itemsGiven = itemsGiven + Globals.DataStorePirateList.GetGroup(i).GivenQty;
                            // Worked example: with a total of 40 and groups needing 10, 8 and 5,
                            // the sums 10 and 18 stay at or below 20, and 23 breaks the loop, so
                            // three groups end up filled.
                            if (itemsGiven > (float)Globals.DataStorePirateList.GetRansomTotalItems() * 0.5f)
                            {
                                break;
                            }
                        }

                        cmdProcessed = true;
                    }

                    // Same walk as the 50% command with a 0.75 factor; with a total of 40 it stops
                    // at the first running sum above 30.
                    if (cmds.Length == 3 && cmds[0] == "75%" && cmds[1] == "pirate" && cmds[2] == "list")
                    {
                        int itemsGiven = 0;

                        for (int i = 0; i < Globals.DataStorePirateList.GetGroupsCount(); i++)
                        {
                            Globals.DataStorePirateList.GetGroup(i).GivenQty = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvRansom = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                            Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount = Mathf.Max(0, Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount);

                            itemsGiven = itemsGiven + Globals.DataStorePirateList.GetGroup(i).GivenQty;
                            // Compared as a float, so an odd total like 41 gives a threshold of
                            // 30.75 and a running sum of 31 is enough to stop.
                            if (itemsGiven > (float)Globals.DataStorePirateList.GetRansomTotalItems() * 0.75f)
                            {
                                break;
                            }
                        }

                        cmdProcessed = true;
                    }

                    // Fills every group except one: the group whose type is PIRATE_MESSAGES and
                    // whose first item ID is 9 is left as it was.
                    if (cmds.Length == 3 && cmds[0] == "99%" && cmds[1] == "pirate" && cmds[2] == "list")
                    {
                        for (int i = 0; i < Globals.DataStorePirateList.GetGroupsCount(); i++)
                        {
                            if (Globals.DataStorePirateList.GetGroup(i).ItemType != Consts.INVENT.ITEM_TYPES.PIRATE_MESSAGES || Globals.DataStorePirateList.GetGroup(i).ItemIDs[0] != 9)
                            {
                                Globals.DataStorePirateList.GetGroup(i).GivenQty = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                                Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvRansom = Globals.DataStorePirateList.GetGroup(i).NeededQty;
                                Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount = Mathf.Max(0, Globals.DataStoreInventory.GetItem(Globals.DataStorePirateList.GetGroup(i).ItemType, Globals.DataStorePirateList.GetGroup(i).ItemIDs[0]).ItemInvCount);
                            }
                        }
                        cmdProcessed = true;
                    }
                    // The level is stored in memory and then written to the GameData table row for
                    // CurrGameID; no range check happens here, so any integer is saved.
                    if (cmds.Length == 3 && cmds[0] == "set" && cmds[1] == "difficulty")
                    {
                        // A non-numeric value throws here, before either store is changed.
                        var level = int.Parse(cmds[2]);
                        Globals.DataStoreGeneral.DifficultyLevel = level;
                        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData,
                            new DataStoreDB.DataFields.GameData { DifficultyLevel = Globals.DataStoreGeneral.DifficultyLevel },
                            Globals.DataStoreGeneral.CurrGameID);
                        cmdProcessed = true;
                    }
                }
                else // In world
                {
                    // The in-world log entry adds the player's current block X and Y, giving the
                    // form 2:<line>:<x>,<y>: for each piece of the chain.
                    Globals.DataStoreGeneral.DEV_CONSOLE_LOG += "2:" + Command.text + ":" + Globals.PlayerController.PlayerInfo.CurrBlockX + "," + Globals.PlayerController.PlayerInfo.CurrBlockY + ":";

                    // Sets the HUD zoom control first and then calls ZoomLevelChange, which
                    // applies the new value in the level controller.
                    if (cmds.Length == 3 && cmds[0] == "set" && cmds[1] == "zoom")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.GUI_Hud.TheZoomLevel.value = i;
                        Globals.LevelController.ZoomLevelChange();

                        cmdProcessed = true;
                    }

                    // Stores the parsed integer on the spawner; nothing else is called, so the
                    // spawner itself decides when the value takes effect.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "speed")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.LevelController.TerratorSpawner.DEVCONSOLE_TerratorSpeed = i;

                        cmdProcessed = true;
                    }

                    // Passes the message number straight to DEBUG_Showmsg, with no range check
                    // here.
                    if (cmds.Length == 3 && cmds[0] == "show" && cmds[1] == "msg")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.DataStorePirateMessages.DEBUG_Showmsg(i);

                        cmdProcessed = true;
                    }

                    // The coordinates are parsed as floats and truncated to a cell for the
                    // IsVisible test. The move happens only when that cell is not visible;
                    // otherwise cmdProcessed stays false and the text turns red.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "position")
                    {
                        var dd = cmds[2].Split(',');
                        if (!Globals.Blocks.IsVisible((int)Globals.DataStoreDB.ConvertFloat(dd[0]), (int)Globals.DataStoreDB.ConvertFloat(dd[1])))
                        {
                            // Adding 0.5 on each axis centres the player in the cell: "player
                            // position 12,30" checks cell (12,30) and places the player at (12.5,
                            // 30.5).
                            Globals.PlayerController.SetPlayerPosition(new Vector2(Globals.DataStoreDB.ConvertFloat(dd[0]), Globals.DataStoreDB.ConvertFloat(dd[1])) + new Vector2(0.5f, 0.5f));
							// Called right after the position change, on the same player
							// controller.
							Globals.PlayerController.SetWaitOneFramePos();
							cmdProcessed = true;
                        }
                    }

                    // Only exactly "on" or "off" changes suppressKnockback, but any third word
                    // still counts as processed.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "knockback")
                    {
                        if (cmds[2] == "off")
                        {
                            Globals.PlayerController.PlayerInfo.suppressKnockback = true;
                        }
                        if (cmds[2] == "on")
                        {
                            Globals.PlayerController.PlayerInfo.suppressKnockback = false;
                        }
                        cmdProcessed = true;
                    }


                    // A single call into the spawner, with no arguments.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "flames" && cmds[2] == "constant")
                    {
                        Globals.LevelController.TerratorSpawner.TestConstantFlames();

                        cmdProcessed = true;
                    }

                    // Oxygen is assigned directly, while health below goes through SetHealth.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "oxygen")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.PlayerController.PlayerInfo.Oxygen = i;

                        cmdProcessed = true;
                    }

                    // Health goes through PlayerInfo.SetHealth rather than a field write, unlike
                    // oxygen above.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "health")
                    {
                        int i = int.Parse(cmds[2]);
                        Globals.PlayerController.PlayerInfo.SetHealth(i);

                        cmdProcessed = true;
                    }

                    // Marks every cell of the level as seen and then applies the batch once; a 200
                    // by 100 level makes 20000 UpdateSeen calls and one UpdateSeenApply.
                    if ((cmds.Length == 3) && (cmds[0] == "blocks") && (cmds[1] == "seen") && (cmds[2] == "all"))
                    {
                        for (int x = 0; x < Globals.LevelController.CurrInfo.levelSizeWidth; x++)
                        {
                            for (int y = 0; y < Globals.LevelController.CurrInfo.levelSizeHeight; y++)
                            {
                                Globals.Blocks.UpdateSeen(x, y);
                            }
                        }
                        Globals.Blocks.UpdateSeenApply();

                        // The per-world stat becomes width times height, the full cell count,
                        // whatever the seen count was before.
                        Globals.DataStoreStats.NumBlocksSeen[Globals.DataStoreGeneral.CurrWorldID] = Globals.LevelController.CurrInfo.levelSizeWidth * Globals.LevelController.CurrInfo.levelSizeHeight;

                        cmdProcessed = true;
                    }

                    // Adds 15 fixed type/id pairs; UnityEngine.Random.Range with int arguments
                    // excludes the upper bound, so each count is 1 to 5.
                    if (cmds.Length == 2 && cmds[0] == "backpack" && cmds[1] == "fill")
                    {
                        Globals.GUI_Backpack.AddToBackpack(2, 1, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(3, 2, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(2, 24, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(4, 9, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(8, 0, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(9, 0, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(2, 16, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(9, 4, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(4, 7, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(3, 4, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(4, 10, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(8, 3, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(3, 1, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(2, 13, UnityEngine.Random.Range(1, 6));
                        Globals.GUI_Backpack.AddToBackpack(3, 3, UnityEngine.Random.Range(1, 6));

                        cmdProcessed = true;
                    }
                    // The loop bound is inclusive, so ids 0 through 25 give 26 calls, each adding
                    // one item of type 2.
                    if (cmds.Length == 3 && cmds[0] == "backpack" && cmds[1] == "fill" && cmds[2] == "singles")
                    {
                        for (int j = 0; j <= 25; j++)
                        {
                            Globals.GUI_Backpack.AddToBackpack(2, j, 1);
                        }

                        cmdProcessed = true;
                    }
					// One item, type 17 id 4, count 1.
					if (cmds.Length == 3 && cmds[0] == "backpack" && cmds[1] == "get" && cmds[2] == "wowium")
					{
						Globals.GUI_Backpack.AddToBackpack(17, 4, 1);

						cmdProcessed = true;
					}
					// Token ids run from FIRST_TOKEN to LAST_TOKEN for the current world, both
					// inclusive; in world 0 the last id is dropped. With first 3 and last 7, that
					// gives ids 3 to 7, or 3 to 6 in world 0.
					if (cmds.Length == 4 && cmds[0] == "backpack" && cmds[1] == "get" && cmds[2] == "all" && cmds[3] == "tokens")
					{
						// CurrWorldID indexes both token tables directly, so those tables need an
						// entry for every world this can run in.
						int firstToken = Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.FIRST_TOKEN[Globals.DataStoreGeneral.CurrWorldID];
						int lastToken = Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.DataStoreGeneral.CurrWorldID];
						if (Globals.DataStoreGeneral.CurrWorldID == 0)
						{
							lastToken--;
						}

						for (int i = firstToken; i <= lastToken; i++)
						{
							Globals.GUI_Backpack.AddToBackpack(29, i, 1);
						}

						cmdProcessed = true;
					}
					// Same range as the previous command, except the last token is dropped in
					// every world, not just world 0.
					if (cmds.Length == 4 && cmds[0] == "backpack" && cmds[1] == "get" && cmds[2] == "10" && cmds[3] == "tokens")
					{
						int firstToken = Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.FIRST_TOKEN[Globals.DataStoreGeneral.CurrWorldID];
						int lastToken = Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.DataStoreGeneral.CurrWorldID];

                        lastToken--;

						for (int i = firstToken; i <= lastToken; i++)
						{
							Globals.GUI_Backpack.AddToBackpack(29, i, 1);
						}

						cmdProcessed = true;
					}

					// "backpack add 2,5 3" calls AddToBackpack(2, 5, 3); a bad number or a missing
					// comma throws before anything is added.
					if (cmds.Length == 4 && cmds[0] == "backpack" && cmds[1] == "add")
                    {
                        var dd = cmds[2].Split(',');
                        Globals.GUI_Backpack.AddToBackpack(int.Parse(dd[0]), int.Parse(dd[1]), int.Parse(cmds[3]));

                        cmdProcessed = true;
                    }

                    // Runs only outside world 0 or on a terrator level; in any other place
                    // cmdProcessed stays false and the text turns red.
                    if (cmds.Length == 2 && cmds[0] == "spawn" && cmds[1] == "boss")
                    {
                        if (Globals.DataStoreGeneral.CurrWorldID != 0 || Globals.DataStoreGeneral.IsTerratorLevel)
                        {
                            // The console is closed first, which restores Time.timeScale before
                            // the spawner is changed.
                            CloseWindow();

                            // Any current spawn is removed before the chest or the summon, so only
                            // one exists afterwards.
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_RemoveHim();
                            if (Globals.DataStoreGeneral.IsTerratorLevel)
                            {
                                Globals.PhysBlockController.SpawnFinalChest(6);
                            }
                            else
                            {
                                Globals.LevelController.TerratorSpawner.Summon(Globals.TERROR_STATES.KILLED, Globals.EXPLOSIONS.NONE);
                            }

                            // The player's current body position is stored as SpawnInPos.
                            Globals.DataStoreGeneral.SpawnInPos = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
                            cmdProcessed = true;
                        }
                    }

                    // Removes any current spawn and then summons in the FORE state, passing 0 for
                    // the second argument.
                    if (cmds.Length == 3 && cmds[0] == "spawn" && cmds[1] == "something" && cmds[2] == "fore")
                    {
                        Globals.LevelController.TerratorSpawner.DEVCONSOLE_RemoveHim();
                        Globals.LevelController.TerratorSpawner.Summon(Globals.TERROR_STATES.FORE, 0);
                        cmdProcessed = true;
                    }

                    // Same as the fore variant, but with the BACK state and EXPLOSIONS.NONE.
                    if (cmds.Length == 3 && cmds[0] == "spawn" && cmds[1] == "something" && cmds[2] == "back")
                    {
                        Globals.LevelController.TerratorSpawner.DEVCONSOLE_RemoveHim();
                        Globals.LevelController.TerratorSpawner.Summon(Globals.TERROR_STATES.BACK, Globals.EXPLOSIONS.NONE);
                        cmdProcessed = true;
                    }

                    // Five tokens: enemy, slot and an x,y pair, as in "spawn enemy 2 0 10,20";
                    // every part goes through int.Parse.
                    if (cmds.Length == 5 && cmds[0] == "spawn" && cmds[1] == "enemy")
                    {
                        var dd = cmds[4].Split(',');
                        Globals.EnemyController.DEBUG_Spawn(int.Parse(cmds[2]), int.Parse(cmds[3]), int.Parse(dd[0]), int.Parse(dd[1]));
                        cmdProcessed = true;
                    }

                    // Runs only in world 0 when it is not a terrator level, mirroring the guard on
                    // "spawn boss".
                    if (cmds.Length == 3 && cmds[0] == "jump" && cmds[1] == "to" && cmds[2] == "final")
                    {
                        if (Globals.DataStoreGeneral.CurrWorldID == 0 && !Globals.DataStoreGeneral.IsTerratorLevel)
                        {
                            CloseWindow();
                            // Scans every child of fixturesGroup; a match needs a
                            // FixtureTeleporter component and a FixtureController of type
                            // TELEPORTER_FINAL, and each match is activated and switched on.
                            for (int i = 0; i < Globals.LevelController.fixturesGroup.transform.childCount; i++)
                            {
                                if (Globals.LevelController.fixturesGroup.transform.GetChild(i).GetComponent<FixtureTeleporter>() &&
                                Globals.LevelController.fixturesGroup.transform.GetChild(i).GetComponent<FixtureController>().FixtureType == Globals.FIXTURE_TYPE.TELEPORTER_FINAL)
                                {
                                    Globals.LevelController.fixturesGroup.transform.GetChild(i).gameObject.SetActive(true);
                                    Globals.LevelController.fixturesGroup.transform.GetChild(i).GetComponent<FixtureTeleporter>().ActivateObject();
                                }
                            }
                            cmdProcessed = true;
                        }
                    }

                    // The flag is inverted: "on" clears DEVCONSOLE_StopOxygenLoss and any other
                    // word sets it.
                    if (cmds.Length == 3 && cmds[0] == "oxygen" && cmds[1] == "loss")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.PlayerController.PlayerInfo.DEVCONSOLE_StopOxygenLoss = false;
                        }
                        else
                        {
                            Globals.PlayerController.PlayerInfo.DEVCONSOLE_StopOxygenLoss = true;
                        }
                        cmdProcessed = true;
                    }

                    // "on" turns camera following back on, reparents the lights to the camera at
                    // its origin and asks the player to recalibrate the weapon position; any other
                    // word stops following and ties the lights to the player body.
                    if (cmds.Length == 3 && cmds[0] == "camera" && cmds[1] == "follow")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.LevelController._playerCameraFollow.enabled = true;
                            Globals.LevelController._playerCameraLights.transform.parent = Globals.LevelController._playerCamera.transform;
                            Globals.LevelController._playerCameraLights.transform.localPosition = Vector3.zero;
                            Globals.PlayerController.reCalibWeaponPos = true;
                        }
                        else
                        {
                            Globals.LevelController._playerCameraFollow.enabled = false;
                            Globals.LevelController._playerCameraLights.transform.parent = Globals.PlayerController.PlayerInfo.TheBody.transform;
                        }
                        cmdProcessed = true;
                    }

                    // "on" lets enemies spawn again; any other word stops spawning and also kills
                    // every enemy already present.
                    if (cmds.Length == 2 && cmds[0] == "enemies")
                    {
                        if (cmds[1] == "on")
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemiesStopSpawning = false;
                        }
                        else
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemiesStopSpawning = true;
                            Globals.EnemyController.KillAll();
                        }
                        cmdProcessed = true;
                    }
                    // Passes true for "on" and false for any other word.
                    if (cmds.Length == 3 && cmds[0] == "enemies" && cmds[1] == "numbers")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemyNumbers(true);
                        }
                        else
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemyNumbers(false);
                        }
                        cmdProcessed = true;
                    }

                    // "on" sets the freeze flag and any other word clears it.
                    if (cmds.Length == 3 && cmds[0] == "enemies" && cmds[1] == "freeze")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemiesFreeze = true;
                        }
                        else
                        {
                            Globals.EnemyController.DEVCONSOLE_EnemiesFreeze = false;
                        }
                        cmdProcessed = true;
                    }
                    // Sets TerratorsKilled back to 0.
                    if (cmds.Length == 3 && cmds[0] == "reset" && cmds[1] == "dead" && cmds[2] == "something")
                    {
                        Globals.DataStoreGeneral.TerratorsKilled = 0;
                        cmdProcessed = true;
                    }

                    // The slot is an int and the pause delay a float; both are parsed from the raw
                    // tokens.
                    if (cmds.Length == 4 && cmds[0] == "enemy" && cmds[1] == "fire")
                    {
                        Globals.EnemyController.DEVCONSOLE_EnemyFire(int.Parse(cmds[2]), float.Parse(cmds[3]));
                        cmdProcessed = true;
                    }

                    // Matches only the two-word form, so "something speed 5" does not reach here.
                    // The flag is inverted: "on" allows spawning.
                    if (cmds.Length == 2 && cmds[0] == "something")
                    {
                        if (cmds[1] == "on")
                        {
                            Globals.EnemyController.DEVCONSOLE_TerratorNoSpawn = false;
                        }
                        else
                        {
                            Globals.EnemyController.DEVCONSOLE_TerratorNoSpawn = true;
                        }
                        cmdProcessed = true;
                    }

                    // Also inverted: "on" clears DEVCONSOLE_TerratorNoEat.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "eat")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_TerratorNoEat = false;
                        }
                        else
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_TerratorNoEat = true;
                        }
                        cmdProcessed = true;
                    }
                    // "off" first tops up oxygen by 999 and health by 999 and then sets
                    // invincibility; "on" only clears the flag and leaves the stats as they are.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "damage")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.PlayerController.PlayerInfo.DEVCONSOLE_Invincible = false;
                        }
                        else
                        {
                            Globals.PlayerController.PlayerInfo.Oxygen = Globals.PlayerController.PlayerInfo.Oxygen + 999;
                            Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(999);

							Globals.PlayerController.PlayerInfo.DEVCONSOLE_Invincible = true;
                        }
                        cmdProcessed = true;
                    }

                    // Health goes up by 999 through PlayerIncreaseHealth; any cap is left to that
                    // method.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "fill" && cmds[2] == "health")
                    {
                        Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(999);
                        cmdProcessed = true;
                    }
                    // Adds 999 to the oxygen value as it is now, instead of setting a fixed
                    // amount.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "fill" && cmds[2] == "oxygen")
                    {
                        Globals.PlayerController.PlayerInfo.Oxygen = Globals.PlayerController.PlayerInfo.Oxygen + 999;
                        cmdProcessed = true;
                    }
                    // Combines the two fill commands above.
                    if (cmds.Length == 3 && cmds[0] == "player" && cmds[1] == "fill" && cmds[2] == "both")
                    {
                        Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(999);
                        Globals.PlayerController.PlayerInfo.Oxygen = Globals.PlayerController.PlayerInfo.Oxygen + 999;
                        cmdProcessed = true;
                    }

                    // Matches only while the player's current block lies in a puzzle area whose
                    // group is not complete yet; elsewhere the text turns red.
                    if (cmds.Length == 3 && cmds[0] == "spawn" && cmds[1] == "puzzle" && cmds[2] == "chest" && Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY) && !Globals.PhysBlockController.IsPuzzleComplete(Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY)))
                    {
                        Globals.PhysBlockController.CompletePuzzle(Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY));
                        cmdProcessed = true;
                    }

                    // Kills the front segment with a false flag; the "one" forms below pass true
                    // instead.
                    if (cmds.Length == 2 && cmds[0] == "kill" && cmds[1] == "something")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_FRONT, false);
                        cmdProcessed = true;
                    }
                    // Uses SEG_ALL with the false flag.
                    if (cmds.Length == 3 && cmds[0] == "kill" && cmds[1] == "something" && cmds[2] == "segs")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_ALL, false);
                        cmdProcessed = true;
                    }
                    // Uses SEG_MINUS_ONE with the false flag.
                    if (cmds.Length == 3 && cmds[0] == "kill" && cmds[1] == "something" && cmds[2] == "segs-1")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_MINUS_ONE, false);
                        cmdProcessed = true;
                    }

                    // Same segment choice as "kill something", but with the flag set to true.
                    if (cmds.Length == 3 && cmds[0] == "kill" && cmds[1] == "something" && cmds[2] == "one")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_FRONT, true);
                        cmdProcessed = true;
                    }
                    if (cmds.Length == 5 && cmds[0] == "kill" && cmds[1] == "something" && cmds[2] == "segs" && cmds[3] == "one")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_ALL, true);
                        cmdProcessed = true;
                    }
                    if (cmds.Length == 5 && cmds[0] == "kill" && cmds[1] == "something" && cmds[2] == "segs-1" && cmds[3] == "one")
                    {
                        Globals.LevelController.TerratorSpawner.DEBUG_Kill(Globals.TerrorDCommon.SEG_MINUS_ONE, true);
                        cmdProcessed = true;
                    }

                    // Kills all enemies but leaves the spawning flag unchanged, unlike "enemies
                    // off".
                    if (cmds.Length == 2 && cmds[0] == "kill" && cmds[1] == "enemies")
                    {
                        Globals.EnemyController.KillAll();
                        cmdProcessed = true;
                    }

                    // Kills the player instantly with the melee death type.
                    if (cmds.Length == 2 && cmds[0] == "kill" && cmds[1] == "player")
                    {
                        Globals.PlayerController.InstaKill(Globals.DeathType.DT_MELEE);
                        cmdProcessed = true;
                    }

                    // Only the exact words "on" and "off" count as processed; any other word turns
                    // the text red.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "freeze")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.LevelController.TerratorSpawner.DEBUG_Freeze(true);
                            cmdProcessed = true;
                        }
                        if (cmds[2] == "off")
                        {
                            Globals.LevelController.TerratorSpawner.DEBUG_Freeze(false);
                            cmdProcessed = true;
                        }
                    }

                    // Activates the FixtureFreezer on every fixture of type STATUE_C.
                    if (cmds.Length == 2 && cmds[0] == "aura" && cmds[1] == "freezer")
                    {
                        foreach (Transform fix in Globals.LevelController.fixturesGroup.transform)
                        {
                            if (fix.GetComponent<FixtureController>().FixtureType == Globals.FIXTURE_TYPE.STATUE_C)
                            {
                                fix.GetComponent<FixtureFreezer>().ActivateObject();
                            }
                        }

                        cmdProcessed = true;
                    }

                    // The third token is parsed as an int and passed first to StartShake, and the
                    // fourth is parsed as a float and passed second.
                    if (cmds.Length == 4 && cmds[0] == "camera" && cmds[1] == "shake")
                    {
                        int amt = int.Parse(cmds[2]);
                        float secs = float.Parse(cmds[3]);
                        Globals.LevelController._playerCameraFollow.StartShake(amt, secs);
                        cmdProcessed = true;
                    }

                    // Passed straight to Application.targetFrameRate, with no bounds check here.
                    if (cmds.Length == 3 && cmds[0] == "target" && cmds[1] == "framerate")
                    {
                        int newD = int.Parse(cmds[2]);
                        Application.targetFrameRate = newD;
                        cmdProcessed = true;
                    }

                    // Sets DEVCONSOLE_CPU_EATS on the player controller from the parsed integer.
                    if (cmds.Length == 3 && cmds[0] == "update" && cmds[1] == "loops")
                    {
                        int newD = int.Parse(cmds[2]);
                        Globals.PlayerController.DEVCONSOLE_CPU_EATS = newD;
                        cmdProcessed = true;
                    }

                    // Writes the raw number straight into QualitySettings.vSyncCount.
                    if (cmds.Length == 3 && cmds[0] == "vsync" && cmds[1] == "raw")
                    {
                        int newD = int.Parse(cmds[2]);
                        QualitySettings.vSyncCount = newD;
                        cmdProcessed = true;
                    }

                    // Four tokens; the number is the fourth and goes straight into
                    // QualitySettings.maxQueuedFrames.
                    if (cmds.Length == 4 && cmds[0] == "queued" && cmds[1] == "frames" && cmds[2] == "raw")
                    {
                        int newD = int.Parse(cmds[3]);
                        QualitySettings.maxQueuedFrames = newD;
                        cmdProcessed = true;
                    }

                    // Only raises a flag; EnemyController decides when to act on it.
                    if (cmds.Length == 3 && cmds[0] == "start" && cmds[1] == "planet" && cmds[2] == "effect")
                    {
                        Globals.EnemyController.DEBUG_StartPlanetEffect = true;
                        cmdProcessed = true;
                    }

                    // Maps the name to a phys-object type; an unknown name leaves type at 0. The
                    // coordinates must be whole numbers for int.Parse.
                    if (cmds.Length == 4 && cmds[0] == "spawn" && cmds[1] == "physobject")
                    {
                        var dd = cmds[3].Split(',');
                        int type = 0;
                        switch (cmds[2])
                        {
                            case "oxygen":
                                {
                                    type = Consts.INVENT.ITEM_NAMES.PHYS_OBJECT_TYPES.OXYGEN;
                                    break;
                                }
                            case "health":
                                {
                                    type = Consts.INVENT.ITEM_NAMES.PHYS_OBJECT_TYPES.HEALTH;
                                    break;
                                }
                            case "eff":
                                {
                                    type = Consts.INVENT.ITEM_NAMES.PHYS_OBJECT_TYPES.EFFICIENCY;
                                    break;
                                }
                            case "energy":
                                {
                                    type = Consts.INVENT.ITEM_NAMES.PHYS_OBJECT_TYPES.ENERGY;
                                    break;
                                }
                        }
                        // The lifetime comes from the inventory entry for the chosen type, so each
                        // kind despawns on its own schedule.
                        Globals.PhysObjectController.SpawnObject(new Vector2(int.Parse(dd[0]), int.Parse(dd[1])), type, null, Globals.DataStoreInventory.GetItem(Globals.INVENT.ITEM_TYPES.PHYSOBJECT, type).DroppedLifeTime, false);

                        cmdProcessed = true;
                    }

                    // An unknown boost name starts nothing but still counts as processed, so the
                    // text does not turn red.
                    if (cmds.Length == 3 && cmds[0] == "start" && cmds[1] == "boost")
                    {
                        switch (cmds[2])
                        {
                            case "mining":
                                {
                                    Globals.PlayerController.PlayerInfo.StartBoost(Globals.BOOSTER_TYPE.MINING);
                                    break;
                                }
                            case "explosive":
                                {
                                    Globals.PlayerController.PlayerInfo.StartBoost(Globals.BOOSTER_TYPE.EXPLOSIVE);
                                    break;
                                }
                            case "invincibility":
                                {
                                    Globals.PlayerController.PlayerInfo.StartBoost(Globals.BOOSTER_TYPE.INVINCIBILITY);
                                    break;
                                }
                        }

                        cmdProcessed = true;
                    }

                    // "on" sets the phys-block debug flag on Blocks and any other word clears it.
                    if (cmds.Length == 3 && cmds[0] == "physblock" && cmds[1] == "locks")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.Blocks.DEVCONSOLE_DEBUG_PHYS_BLOCKS = true;
                        }
                        else
                        {
                            Globals.Blocks.DEVCONSOLE_DEBUG_PHYS_BLOCKS = false;
                        }

                        cmdProcessed = true;
                    }
                    // Passes true for "on" and false for any other word.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "path")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_SetLogPath(true);
                        }
                        else
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_SetLogPath(false);
                        }

                        cmdProcessed = true;
                    }
                    // Same on/off pattern as the path logging, for movement logging.
                    if (cmds.Length == 3 && cmds[0] == "something" && cmds[1] == "move")
                    {
                        if (cmds[2] == "on")
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_SetLogMovement(true);
                        }
                        else
                        {
                            Globals.LevelController.TerratorSpawner.DEVCONSOLE_SetLogMovement(false);
                        }

                        cmdProcessed = true;
                    }
                }

                // Takes the whole input line; the shared commands below may append output to it
                // before it is echoed into the history.
                string userText = Command.text;

                // These shared checks run in both menu and world. This one throws before the
                // history step below, so the line is not echoed and later commands in the chain do
                // not run.
                if (cmds.Length == 2 && cmds[0] == "create" && cmds[1] == "exception")
				{
					cmdProcessed = true;
					throw new System.ArgumentException("Devconsole test exception");
				}

                // Appends the serial key and the environment labels to the echoed text and copies
                // the key to the clipboard.
                if (cmds.Length == 2 && cmds[0] == "show" && cmds[1] == "id")
				{
					userText += System.Environment.NewLine + "Your ID: " + Globals.DataStoreGeneral.Settings.SerialKey + " " + (Consts.ENV_ALPHA ? "BETA" : "") + " " + (Consts.ENV_DEMO ? "DEMO" : "");
					Utils.CopyTextToClipBoard(Globals.DataStoreGeneral.Settings.SerialKey);
                    cmdProcessed = true;
                }

                // Time.time follows the time scale, so it does not advance while the console holds
                // Time.timeScale at 0.
                if (cmds.Length == 3 && cmds[0] == "show" && cmds[1] == "unity" && cmds[2] == "time")
				{
					userText += System.Environment.NewLine + "Unity Time: " + Time.time;
                    cmdProcessed = true;
                }

                // Raises a glitch flag on the camera follow component.
                if (cmds.Length == 2 && cmds[0] == "start" && cmds[1] == "glitch")
				{
					Globals.LevelController._playerCameraFollow.DEBUG_START_GLITCH = true;
                    cmdProcessed = true;
                }

                // Switches on every fixture whose name contains "Fixture_1_"; the trailing
                // underscore keeps names like "Fixture_11_" from matching.
                if (cmds.Length == 3 && cmds[0] == "enable" && cmds[1] == "all" && cmds[2] == "teleporters")
				{
					foreach (Transform fix in Globals.LevelController.fixturesGroup.transform)
					{
						if (fix.name.IndexOf("Fixture_1_") != -1)
						{
							fix.GetComponent<FixtureTeleporter>().TeleporterStatus = Globals.TELEPORTER_STATUS.ON;
						}
					}
                    cmdProcessed = true;
                }

                // Relocks all achievements through the achievements controller.
                if (cmds.Length == 3 && cmds[0] == "reset" && cmds[1] == "all" && cmds[2] == "achievements")
				{
                    Globals.Achievements.DEBUG_Relock_All_Achievements();
                    cmdProcessed = true;
                }

                // Only the first piece of a chain records: it echoes the line, stores it for
                // recall and clears the input. Later pieces still run, because mulCmds was split
                // beforehand.
                if (cmdProcessed)
				{
					// Example: for "kill enemies;kill player" both kills run, but there is one
					// history entry and one recall entry. If the first piece fails and the second
					// succeeds, the input is not cleared.
					if (k == 0)
					{
						// Echoes the full line plus any text the shared commands appended to it.
						DevConsoleAddHistory(userText);

						cmdHist.Add(Command.text);
                        // Keeps at most 20 entries by dropping the oldest one, and then points
                        // recall past the newest.
                        if (cmdHist.Count > 20)
                        {
                            cmdHist.RemoveAt(0);
                        }
                        cmdHistCurrIdx = cmdHist.Count;

                        Command.text = "";
						Command.ActivateInputField();
					}
				}
				else
				{
					// Only a line without ';' signals failure by turning red; in a chain, failing
					// pieces are skipped silently.
					if (mulCmds.Length == 1)
					{
						// KeyPressed sets the colour back to the normal orange.
						Command.textComponent.color = Color.red;
						Command.ActivateInputField();
					}
				}
			}
		}
	}

	/// <summary>
	/// Appends a line stamped with UTC time in year/month/day hour:minute:second form.
	/// </summary>
	public void DevConsoleAddHistory(string text)
	{
        CommandHistory.text += "\n";
        CommandHistory.text += System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss: ");
        CommandHistory.text += text;

        // Unity cannot start coroutines on an inactive object, so the scroll is skipped when the
        // console is hidden.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(AddHistoryScroll());
        }
    }

    /// <summary>
    /// Waits one frame so the layout can resize the content, then scrolls to the bottom.
    /// </summary>
    private IEnumerator AddHistoryScroll()
    {
        yield return null;
        // The content is placed at its height minus 460; for example, a content height of 1000
        // gives an anchored Y of 540.
        theScrollRect.content.anchoredPosition = new Vector2(0f, theScrollRect.content.sizeDelta.y - 460);
    }

    /// <summary>
    /// Undoes OpenWindow. The game is unpaused only in a world, the time scale is reset to 1 in
    /// either case, and the panel and modal are hidden.
    /// </summary>
    void CloseWindow()
	{
		if (Globals.DataStoreGeneral.CurrWorldID != -1)
		{
			Globals.LevelController.UnPauseGame();
		}
		Time.timeScale = 1.0f;
		gameObject.SetActive(false);
		Globals.GUIController.ModalHide();
		Globals.GUIController.PanelClosed();
		// TURN VOL UP
		if (Globals.DataStoreGeneral.CurrWorldID == -1)
		{
			// At the main menu, the DOWN sound group is set back to full volume.
			Globals.SoundController.ChangeVol(Consts.SOUND.GROUPS.DOWN, 1.0f);
		}
	}

	/// <summary>
	/// Resets the text to the normal colour after an unknown single command turned it red.
	/// </summary>
	public void KeyPressed()
	{
		Command.textComponent.color = Globals.GUIController.OrangeLightColor;
	}

	/// <summary>
	/// Freezes scaled time, clears any previous button selection and shows the panel as a modal
	/// with focus in the input.
	/// </summary>
	public void OpenWindow()
	{
		Time.timeScale = 0.0f;

        // CLOSE is left out of the UnSelectButton call, so only a selection at CANCEL, or at any
        // index other than CLOSE, is cleared here.
        if (selectedButton != -1 && selectedButton != BUTTONS.CLOSE)
        {
            DevConsoleButtons[selectedButton].UnSelectButton();
        }
        selectedButton = -1;

        // EnablePanel comes before SetActive so that enabled is already true when the object
        // activates.
        EnablePanel();

        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);
        GetComponent<PanelBackground>().CalcBackground();
        Command.ActivateInputField();
    }

    /// <summary>
    /// Turns off Update, which stops keys from being read, and shows the overlay while a button
    /// action waits.
    /// </summary>
    void DisablePanel()
    {
        enabled = false;
        PanelDisable.SetActive(true);
    }
    void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive(false);
    }

    /// <summary>
    /// Blocks input, plays the select sound and then runs the delayed action, in that order.
    /// </summary>
    public void ButtonAction()
	{
		DisablePanel();
        Globals.SoundController.PlaySound(Consts.SOUND.GROUPS.SELECT);
        StartCoroutine(ButtonActionInternal());
    }
    /// <summary>
    /// Waits the realtime delay, which still elapses while Time.timeScale is 0. CANCEL and CLOSE
    /// both close the window; any other value, including -1, does nothing and leaves the panel
    /// disabled.
    /// </summary>
    public IEnumerator ButtonActionInternal()
    {
        yield return WFSR;

		switch (selectedButton)
		{
            case BUTTONS.CANCEL:
            case BUTTONS.CLOSE:
                {
                    CloseWindow();
                    break;
                }
        }
    }
}
