/*
 * Runs a full-screen, step-by-step dialogue in which an AI or a pirate speaker delivers lines
 * grouped into panels, with tutorial highlights and a follow-up action for some message types.
 * OpenWindow loads the text, wheel-panel and speaker tables for a message type, resets all state
 * and shows the first line. Update turns clicks and keys into ButtonAction, which locks input,
 * plays a sound and runs ButtonActionInternal. That coroutine waits for the sound, then either
 * closes or advances with SetNext, swaps tutorial highlights, and cross-fades the old line into
 * the one SetText formats and voices. panelIdx, textIdx and the prev* pair are shared by every
 * step, and TutorialHighlights must hide the previous step before showing the next because each
 * call overwrites the prev* pair.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake already calls Globals.SoundController, so the global controllers this class uses must
/// exist before this component wakes.
/// </summary>
public class ShipDialogue : MonoBehaviour {
    /// <summary>
    /// Public so other code can choose the action; -1 means none chosen. Update always stores
    /// BUTTONS.NEXT before calling ButtonAction, so the CLOSE path runs only if something else
    /// stores 1 here first.
    /// </summary>
    public int selectedButton = -1;
    /// <summary>
    /// Current position: panelIdx picks the row of msgText and textIdx the line within it;
    /// OpenWindow resets both to 0.
    /// </summary>
    private int panelIdx;
    private int textIdx = -1;
    /// <summary>
    /// Step last passed to TutorialHighlights, kept so the next hide call can undo that step's
    /// highlights; -1 matches no tutorial case, so the first hide in OpenWindow changes nothing.
    /// </summary>
    private int prevTextIdx = -1;
    private int prevTextPanel = -1;
    /// <summary>
    /// msgText[p][i] is line i of panel p. msgPirate must have the same shape and msgPanels one
    /// entry per panel, because the step code indexes all three with the same indices and a shorter
    /// table throws IndexOutOfRangeException.
    /// </summary>
    private string[][] msgText;
    /// <summary>
    /// Values for the {0}-{2} placeholders; emptied on each open and filled only by the message
    /// types that need them.
    /// </summary>
    private string[] msgArgs = new string[] { };
    private bool[][] msgPirate;
    /// <summary>
    /// Wheel panel to select for each dialogue panel, or -1 to leave the wheel where it is.
    /// </summary>
    private int[] msgPanels;
    /// <summary>
    /// Type passed to OpenWindow; TutorialHighlights, SetNext and CloseWindowCB also branch on it.
    /// </summary>
    private int msgType;
    /// <summary>
    /// Overlay activated by DisablePanel while a step is in progress and hidden again by
    /// EnablePanel.
    /// </summary>
    public GameObject PanelDisable = null;
    public TextMeshProUGUI TheText = null;
    public Image EntityIcon = null;
    public Image BackGradient = null;
    /// <summary>
    /// Shown only when the tutorial stage is 99, which CloseWindowCB sets after message 27 closes.
    /// </summary>
    public GameObject TheCloseButton = null;
    /// <summary>
    /// Cached wait as long as sound 9, the click sound ButtonAction plays; being realtime, it is
    /// not affected by Time.timeScale.
    /// </summary>
    private WaitForSecondsRealtime WFSR;
    /// <summary>
    /// Speaker of the line now on screen, set by SetText; a change of speaker makes the icon fade
    /// along with the text.
    /// </summary>
    private bool lastEntityWasPirate = false;
    /// <summary>
    /// Window x read in Awake, restored by OpenWindow and by SetNext after message 22 moves the
    /// window.
    /// </summary>
    private float defaultXPos = 0;
    /// <summary>
    /// Compared with the window's current x in ButtonActionInternal; OpenWindow sets it to 0 and no
    /// other code here writes it.
    /// </summary>
    private float prevXPos = 0;
    /// <summary>
    /// Jitter state for Update: lerp runs from 0 to 1 while the icon moves from lerpFrom to lerpTo,
    /// and lerp 0 means a new target is due.
    /// </summary>
    private Vector2 lerpTo;
    private Vector2 lerpFrom;
    private float lerp = 0;
    /// <summary>
    /// Centre that random jitter targets are drawn around; OpenWindow sets it to the icon's default
    /// position.
    /// </summary>
    private Vector2 lerpCentral;
    /// <summary>
    /// Unscaled time at which the pause after a finished jitter move ends; 0 means no pause is
    /// scheduled yet.
    /// </summary>
    private float pauseLerpEnd = 0;
    private Vector2 entityDefaultPos;

    /// <summary>
    /// Reads the window x and icon position once at startup, so later restores return to these
    /// values, and builds the wait object once instead of per click.
    /// </summary>
    private void Awake() {
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
        defaultXPos = GetComponent<RectTransform>().anchoredPosition.x;
        entityDefaultPos = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
    }

    public void OpenWindow(int type, string arg1, string arg2, string arg3) {
        msgType = type;
        prevXPos = 0;
        // Cleared so a previous message's arguments never fill this one's placeholders.
        msgArgs = new string[] { };

        if (Globals.DataStoreGeneral.TutorialStage == 99) {
            TheCloseButton.SetActive(true);
        } else {
            TheCloseButton.SetActive(false);
        }

        // Each case points the three tables at one entry of
        // Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN; the case numbers are not in order, so search by
        // number before adding one.
        switch (msgType) {
            case 0:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.PIRATE;
                break;
            case 1:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET2.PIRATE;
                break;
            case 75:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.PIRATE;
                break;
            case 2:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST1.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST1.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST1.PIRATE;
                break;
            case 3:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.PIRATE;
                break;
            case 4:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_METIS_2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_METIS_2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_METIS_2.PIRATE;
                break;
            case 5:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_TARTARUS_2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_TARTARUS_2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_TARTARUS_2.PIRATE;
                break;
            case 6:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_LELANTOS_2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_LELANTOS_2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_LELANTOS_2.PIRATE;
                break;
            case 7:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_WOWIUM.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_WOWIUM.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_WOWIUM.PIRATE;
                break;
            case 8:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_WOWIUM.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_WOWIUM.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_WOWIUM.PIRATE;
                break;
            // TERRATOR
            case 11:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_AURA.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_AURA.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_AURA.PIRATE;
                break;
            case 12:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_TARTARUS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_TARTARUS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_TARTARUS.PIRATE;
                break;
            case 13:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_METIS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_METIS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_METIS.PIRATE;
                break;
            case 14:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_LELANTOS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_LELANTOS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_LELANTOS.PIRATE;
                break;
            // TERRATOR GIVE TOKEN
            case 28:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_AURA.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_AURA.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_AURA.PIRATE;
                break;
            case 29:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_TARTARUS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_TARTARUS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_TARTARUS.PIRATE;
                break;
            case 30:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_METIS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_METIS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_METIS.PIRATE;
                break;
            case 31:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_LELANTOS.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_LELANTOS.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_LELANTOS.PIRATE;
                break;
            // RANSOM COMPLETE
            case 15:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_1.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_1.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_1.PIRATE;
                break;
            case 16:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_2.PIRATE;
                break;
            case 17:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_GOOD.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_GOOD.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_GOOD.PIRATE;
                break;
            case 18:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GIVE_FOSSIL_ANIMAL.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GIVE_FOSSIL_ANIMAL.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GIVE_FOSSIL_ANIMAL.PIRATE;
                break;
            case 19:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST1.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST1.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST1.PIRATE;
                break;
            case 20:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST2.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST2.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST2.PIRATE;
                break;
            // TUTORIAL
            case 21:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_00.PIRATE;
                break;
            case 22:
                Globals.ShipInventory.SelectItemFromType(2, 5);
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.PIRATE;
                break;
            case 23:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.PIRATE;
                break;
            case 24:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.PIRATE;
                break;
            case 25:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_03.PIRATE;
                break;
            case 26:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.PIRATE;
                // Gives any {0} placeholder in these lines a value; ControllerPluginSetup later
                // replaces it with the stat key.
                msgArgs = new string[] { arg1 };
                // Registered here with true and removed with false in CloseWindowCB; while
                // registered, the GUI controller can call ControllerPluginSetup.
                Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);
                break;
            case 27:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_05.PIRATE;
                break;
            case 80:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_WORLD_MAP.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_WORLD_MAP.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_WORLD_MAP.PIRATE;
                break;
            // ENDGAME
            case 81:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GAME_COMPLETE_TELEPORT.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GAME_COMPLETE_TELEPORT.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GAME_COMPLETE_TELEPORT.PIRATE;
                break;
            // PIRATE NAGS
            case 32:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_00.PIRATE;
                break;
            case 33:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_01.PIRATE;
                break;
            case 34:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_02.PIRATE;
                break;
            case 35:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_03.PIRATE;
                break;
            case 36:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_04.PIRATE;
                break;
            case 37:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_05.PIRATE;
                break;
            case 38:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_00.PIRATE;
                break;
            case 39:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_01.PIRATE;
                break;
            case 40:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_02.PIRATE;
                break;
            case 41:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_03.PIRATE;
                break;
            case 42:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_METIS_04.PIRATE;
                break;
            case 43:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_00.PIRATE;
                break;
            case 44:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_01.PIRATE;
                break;
            case 45:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_02.PIRATE;
                break;
            case 46:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_03.PIRATE;
                break;
            case 47:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_04.PIRATE;
                break;
            case 48:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_05.PIRATE;
                break;
            case 49:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_06.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_06.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_06.PIRATE;
                break;
            case 76:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_07.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_07.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_07.PIRATE;
                break;
            case 77:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_08.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_08.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_08.PIRATE;
                break;
            case 78:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_09.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_09.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_TARTARUS_09.PIRATE;
                break;
            case 50:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_00.PIRATE;
                break;
            case 51:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_01.PIRATE;
                break;
            case 52:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_02.PIRATE;
                break;
            case 53:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_03.PIRATE;
                break;
            case 54:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_04.PIRATE;
                // Types 54, 55, 61 and 62 each supply arg1 for a {0} placeholder.
                msgArgs = new string[] { arg1 };
                break;
            case 55:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_05.PIRATE;
                msgArgs = new string[] { arg1 };
                break;
            case 56:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_06.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_06.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_06.PIRATE;
                // Two arguments, so lines of this type can use both {0} and {1}.
                msgArgs = new string[] { arg1, arg2 };
                break;
            case 79:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_07.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_07.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_LELANTOS_07.PIRATE;
                break;
            case 57:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_00.PIRATE;
                break;
            case 58:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_01.PIRATE;
                break;
            case 59:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_02.PIRATE;
                break;
            case 60:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_03.PIRATE;
                break;
            case 61:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_04.PIRATE;
                msgArgs = new string[] { arg1 };
                break;
            case 62:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.PIRATE_NAG_AURA_05.PIRATE;
                msgArgs = new string[] { arg1 };
                break;
            case 63:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_00.PIRATE;
                break;
            case 64:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_01.PIRATE;
                break;
            case 65:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_02.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_02.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_02.PIRATE;
                break;
            case 66:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_03.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_03.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_03.PIRATE;
                break;
            case 67:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_04.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_04.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_04.PIRATE;
                break;
            case 68:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_05.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_05.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_05.PIRATE;
                break;
            case 69:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_00.PIRATE;
                break;
            case 70:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_METIS_01.PIRATE;
                break;
            case 71:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_TARTARUS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_TARTARUS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_TARTARUS_00.PIRATE;
                break;
            case 72:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_00.PIRATE;
                break;
            case 73:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_01.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_01.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_LELANTOS_01.PIRATE;
                break;
            case 74:
                msgText = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_AURA_00.TEXT;
                msgPanels = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_AURA_00.PANELS;
                msgPirate = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.AI_NAG_AURA_00.PIRATE;
                break;
            default:
                // An unknown type only logs; the three tables keep what the previous OpenWindow
                // set, and the window still opens with them.
                Utils.Log.Write("Missing MSG in ShipDialogue: " + msgType);
                break;
        }

        // Re-enables Update input, since a close leaves the component disabled by the last
        // ButtonAction.
        EnablePanel();

        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);
        Globals.GUIController.ModalLess();

        // Returns the window to its startup x, undoing the shift SetNext applies for message 22.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(defaultXPos, GetComponent<RectTransform>().anchoredPosition.y);

        panelIdx = 0;
        textIdx = 0;
        prevTextIdx = -1;
        prevTextPanel = -1;
        // Sets text and icon alpha back to 1; SetText below replaces the text colour whole, while
        // the icon keeps this alpha.
        Color theCol = TheText.color;
        theCol.a = 1f;
        TheText.color = theCol;
        theCol = EntityIcon.color;
        theCol.a = 1f;
        EntityIcon.color = theCol;

        // Turns the ship computer wheel to the panel this dialogue panel belongs to, skipping -1
        // and a panel already selected.
        if (msgPanels[panelIdx] != -1 && msgPanels[panelIdx] != Globals.ShipComputer.TheWheelController.CurrSelected) {
            Globals.ShipComputer.TheWheelController.SelectPanel(msgPanels[panelIdx], true);
        }
        TutorialHighlights(1, prevTextPanel, prevTextIdx);
        TutorialHighlights(0, panelIdx, textIdx);

        SetText(panelIdx, textIdx);

        // Snaps the icon home and makes that the jitter centre; lerp 0 makes Update pick a fresh
        // target on its next run.
        EntityIcon.GetComponent<RectTransform>().anchoredPosition = entityDefaultPos;
        lerpCentral = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
        lerp = 0;
    }

    /// <summary>
    /// Called through the delegate registered for message 26: replaces the arguments with the stat
    /// key and redraws the current line, which also replays its chatter sound.
    /// </summary>
    public void ControllerPluginSetup() {
        msgArgs = new string[] { Globals.DataStoreStats.GetStatKey() };
        SetText(panelIdx, textIdx);
    }

    /// <summary>
    /// Type 1 undoes the highlights of step (panel, idx) and any other type applies them, for
    /// messages 21, 22 and 24 only; other messages only record the step. Hiding passes 150 to
    /// ModalFadeChange where showing passes 120, and each highlighter slot started on show is
    /// stopped on the matching hide.
    /// </summary>
    private void TutorialHighlights(int type, int panel, int idx) {
        if(type == 1) {
            // hide
            switch (msgType) {
                case 21:
                    switch (idx) {
                        case 0:
                            // Restores planet 0's selection, which showing step 0 hid, and stops
                            // all seven highlighters step 0 started.
                            Globals.ShipTeleporter.PlanetContainer.transform.GetChild(0).GetComponent<ShipPlanet>().ShowSelection();
                            Globals.GUIController.ModalFadeChange(150);
                            Globals.GUIController.UIHighlighters[0].StopHighlight();
                            Globals.GUIController.UIHighlighters[1].StopHighlight();
                            Globals.GUIController.UIHighlighters[2].StopHighlight();
                            Globals.GUIController.UIHighlighters[3].StopHighlight();
                            Globals.GUIController.UIHighlighters[4].StopHighlight();
                            Globals.GUIController.UIHighlighters[5].StopHighlight();
                            Globals.GUIController.UIHighlighters[6].StopHighlight();
                            break;
                        // Stops the two highlighters that step 1 started.
                        case 1:
                            Globals.GUIController.ModalFadeChange(150);
                            Globals.GUIController.UIHighlighters[0].StopHighlight();
                            Globals.GUIController.UIHighlighters[1].StopHighlight();
                            break;
                    }
                    break;
                case 22:
                    if (idx == 1) {
                        Globals.GUIController.ModalFadeChange(150);
                        Globals.GUIController.UIHighlighters[0].StopHighlight();
                    }
                    if (idx == 2) {
                        Globals.GUIController.ModalFadeChange(150);
                        Globals.GUIController.UIHighlighters[0].StopHighlight();
                    }
                    break;
                case 24:
                    if (panel == 1 && idx == 1) {
                        Globals.GUIController.ModalFadeChange(150);
                        Globals.GUIController.UIHighlighters[0].StopHighlight();
                    }
                    if (panel == 1 && idx == 2) {
                        Globals.GUIController.ModalFadeChange(150);
                        Globals.GUIController.UIHighlighters[0].StopHighlight();
                    }
                    break;
            }
        } else {
            // show
            switch (msgType) {
                case 21:
                    switch (idx) {
                        case 0:
                            // Hides planet 0's own selection while the seven
                            // TutorialInitHighlightItems are highlighted, item 1 with arrows below
                            // and the others with arrows above.
                            Globals.ShipTeleporter.PlanetContainer.transform.GetChild(0).GetComponent<ShipPlanet>().HideSelection();
                            Globals.GUIController.ModalFadeChange(120);
                            Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[0].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[1].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.BOTTOM, Globals.ShipTeleporter.TutorialInitHighlightItems[1].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[2].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[2].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[3].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[3].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[4].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[4].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[5].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[5].transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[6].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.TutorialInitHighlightItems[6].transform, Vector2.zero);
                            break;
                        case 1:
                            // Brings planet 0's selection back and highlights the teleport button
                            // and that planet.
                            Globals.ShipTeleporter.PlanetContainer.transform.GetChild(0).GetComponent<ShipPlanet>().ShowSelection();
                            Globals.GUIController.ModalFadeChange(120);
                            Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.ShipTeleporter.TeleportButton.transform, Vector2.zero);
                            Globals.GUIController.UIHighlighters[1].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.TOP, Globals.ShipTeleporter.PlanetContainer.transform.GetChild(0), Vector2.zero);
                            break;
                    }
                    break;
                case 22:
                    if (idx == 1) {
                        Globals.GUIController.ModalFadeChange(120);
                        // Highlights child 5 of the current inventory tab's content, with a -10
                        // inset on each side.
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.ShipInventory.TabScrollViewsContent[Globals.ShipInventory.CurrentTab].transform.GetChild(5).transform, Vector2.zero, new Vector4(-10f, -10f, -10f, -10f));
                    }
                    if (idx == 2) {
                        Globals.GUIController.ModalFadeChange(120);
                        // Highlights the energy container with ALL ORed with TOP as arrows and a
                        // -20 inset on each side.
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL | UIHighlighter.ArrowsType.TOP, Globals.ShipInventory.EnergyContainer.transform, Vector2.zero, new Vector4(-20f, -20f, -20f, -20f));
                    }
                    break;
                case 24:
                    if (panel == 1 && idx == 0) {
                        Globals.ShipCustomize.ChangeTabGroup(2);
                    }

                    if (panel == 1 && idx == 1) {
                        // Switches to tab group 4 and then highlights the first item of grid box
                        // 3.
                        Globals.ShipCustomize.ChangeTabGroup(4);
                        Globals.GUIController.ModalFadeChange(120);
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.ShipCustomize.GridBoxes[3].GridBoxContainer.transform.GetChild(0).transform, Vector2.zero);
                    }

                    if (panel == 1 && idx == 2) {
                        Globals.GUIController.ModalFadeChange(120);
                        // Hides that item's own selection while the build button is highlighted;
                        // CloseWindowCB shows it again when message 24 closes.
                        Globals.ShipCustomize.GridBoxes[3].GridBoxContainer.transform.GetChild(0).GetComponent<ShipCustGridBoxItem>().HideSelection();
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.ShipCustomize.InfoBuildButton.transform, Vector2.zero);
                    }
                    break;
            }
        }
        // Records the step for the next hide call; the panel stored is the field panelIdx, not the
        // panel argument.
        prevTextIdx = idx;
        prevTextPanel = panelIdx;
    }

    /// <summary>
    /// Stops the chatter sound before the teardown in CloseWindowCB.
    /// </summary>
    private void CloseWindow() {
        Globals.SoundController.StopChat();
        CloseWindowCB();
    }

    /// <summary>
    /// Undoes the current step's highlights, hides the window and the modal, then runs the
    /// follow-up for the message type; types without a case just close.
    /// </summary>
    private void CloseWindowCB() {
        TutorialHighlights(1, panelIdx, textIdx);
        gameObject.SetActive(false);
        // Sets the CanvasGroup alpha back to 1 so the next open starts visible.
        GetComponent<CanvasGroup>().alpha = 1f;
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();

        Globals.ShipComputer.ScreenDisable.SetActive(false);

        switch (msgType) {
            case 21:
                Globals.ShipTeleporter.PlanetContainer.transform.GetChild(0).GetComponent<ShipPlanet>().ShowSelection();
                Globals.ShipTeleporter.ChangeTabGroup(2);
                // After message 21, switches the teleporter to tab group 2 and starts a text pulse
                // with argument 5 on the teleport button.
                Globals.ShipTeleporter.TeleportButton.TheText.GetComponent<TextPulse>().StartEffect(5);
                break;
            case 22:
                // Sets NeedRightKeyUpFirst on the current inventory tab's scroll view; the right
                // arrow is also one of the keys that advances this dialogue.
                Globals.ShipInventory.TabScrollViews[Globals.ShipInventory.CurrentTab].NeedRightKeyUpFirst = true;
                break;
            case 24:
                Globals.ShipCustomize.GridBoxes[3].GridBoxContainer.transform.GetChild(0).GetComponent<ShipCustGridBoxItem>().ShowSelection();
                Globals.ShipComputer.SetWheelAccess();
                Globals.ShipCustomize.GridBoxes[3].NeedRightKeyUpFirst = true;
                break;
            case 26:
                // Removes the delegate added in OpenWindow for type 26, then opens the STATS
                // panel.
                Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, false);
                Globals.GUIController.DisplayPanel("STATS");
                break;
            case 27:
                // Finishing message 27 sets tutorial stage 99, which OpenWindow checks to show the
                // close button.
                Globals.DataStoreGeneral.TutorialStage = 99;
                break;
            case 8:
                // got wownium
                Globals.ShipNetwork.RansomWowium();
                break;
            case 23:
            // 23 and 25 are listed with no follow-up.
            case 25:
                break;
        }
    }

    /// <summary>
    /// Stops Update, and with it all input here, and shows the blocking overlay; this holds for the
    /// whole wait and fade of a step.
    /// </summary>
    private void DisablePanel() {
        enabled = false;
        PanelDisable.SetActive(true);
    }

    /// <summary>
    /// Undoes DisablePanel; called after a fade-in finishes and on each OpenWindow.
    /// </summary>
    private void EnablePanel() {
        enabled = true;
        PanelDisable.SetActive(false);
    }

    /// <summary>
    /// Runs only while enabled: moves the speaker icon while chatter plays, then reads advance and
    /// back input.
    /// </summary>
    private void Update() {
        if(Globals.SoundController.IsChatting() && !Globals.SoundController.IsChattingPause()) {
            // Example: lerp climbs by 3 per unscaled second, about 0.33 s per move; if it reaches
            // 1 at unscaled time 10.0 and the random pause is 0.3, the icon holds until 10.3, then
            // lerp returns to 0 and a new target within 30 units of lerpCentral is chosen from the
            // current spot.
            if (lerp == 0) {
                lerpTo = lerpCentral + UnityEngine.Random.insideUnitCircle * 30;
                lerpFrom = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
            }
            lerp += Time.unscaledDeltaTime * 3;
            // Clamped so the exact test against 1 below can succeed.
            if (lerp > 1) {
                lerp = 1;
            }
            EntityIcon.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, lerp);
            if (lerp == 1) {
                if(pauseLerpEnd == 0) {
                    pauseLerpEnd = Time.unscaledTime + UnityEngine.Random.Range(0.1f, 0.5f);
                }
                if(Time.unscaledTime > pauseLerpEnd) {
                    pauseLerpEnd = 0;
                    lerp = 0;
                }
            }
        }

        // Click, right arrow, controller cancel, controller button 0 and Escape all advance; none
        // closes directly, and the dialogue closes only when advanced past its last line.
        if (Globals.GUIController.KeyBoardMouseClick() || 
            Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow, false) ||
            Globals.GUIController.InputNavUI_GetControllerCancelUpDown() ||
            Globals.GUIController.InputNavUI_GetControllerDown(0) ||
            Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape)) {
            selectedButton = BUTTONS.NEXT;
            ButtonAction();
        }

        if(Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow, false)) {
            if(!(panelIdx == 0 && textIdx == 0)) {
                textIdx--;
                if(textIdx < 0) {
                    panelIdx--;
                    // textIdx can end at -1 after the second decrement; SetNext raises it back to
                    // 0.
                    textIdx = msgText[panelIdx].Length - 1;
                }
                textIdx--;
                selectedButton = BUTTONS.NEXT;
                ButtonAction();
            }
        }
    }

    /// <summary>
    /// Values for selectedButton as read by ButtonActionInternal.
    /// </summary>
    public static class BUTTONS {
        public const int NEXT = 0;
        public const int CLOSE = 1;
    }

    /// <summary>
    /// Locks input, plays sound 9 and starts the step coroutine, whose first wait lasts as long as
    /// that sound.
    /// </summary>
    public void ButtonAction() {
        DisablePanel();
        Globals.SoundController.PlaySound(9);
        StartCoroutine(ButtonActionInternal());
    }

    public IEnumerator ButtonActionInternal() {
        // Nothing changes until the click sound's length has passed in real time.
        yield return WFSR;

        switch(selectedButton) {
            case BUTTONS.NEXT:
                // Closes only when advancing from the last line of the last panel; going back
                // never reaches this case because of the extra decrement.
                if(panelIdx + 1 == msgText.Length && textIdx + 1 == msgText[panelIdx].Length) {
                    CloseWindow();
                } else {
                    SetNext();

                    // Same wheel sync as in OpenWindow, now for the new panel.
                    if (msgPanels[panelIdx] != -1 && msgPanels[panelIdx] != Globals.ShipComputer.TheWheelController.CurrSelected) {
                        Globals.ShipComputer.TheWheelController.SelectPanel(msgPanels[panelIdx], true);
                    }
                    // Hide must run first: it reads prev*, which the show call then overwrites.
                    TutorialHighlights(1, prevTextPanel, prevTextIdx);
                    TutorialHighlights(0, panelIdx, textIdx);

                    // speed 3 makes each fade take about a third of a second, timed with
                    // Time.deltaTime.
                    float speed = 3;
                    float t = 0;
                    Color theCol = TheText.color;
                    Color theEntityCol = EntityIcon.color;

                    bool swapEntity = false;
                    // msgPirate here is the new line's speaker and lastEntityWasPirate the speaker
                    // still shown; the icon fades only when they differ.
                    if(lastEntityWasPirate != msgPirate[panelIdx][textIdx]) {
                        swapEntity = true;
                    }

                    //manual check for no move (0 fade out in basic lerp)
                    if (prevXPos != GetComponent<RectTransform>().anchoredPosition.x) {
                        // When the window x differs from prevXPos, t starts at 0.999, so one frame
                        // pushes it past 1 and SmoothStep gives alpha 0: the old line disappears
                        // at once instead of fading.
                        t = 0.999f;
                    }

                    while (t < 1) {
                        t += Time.deltaTime * speed;
                        // SmoothStep clamps t, so an overshoot past 1 still ends at exactly 0.
                        theCol.a = Mathf.SmoothStep(1, 0, t);
                        TheText.color = theCol;
                        if (swapEntity) {
                            theEntityCol.a = theCol.a;
                            EntityIcon.color = theEntityCol;
                        }
                        yield return null;
                    }

                    // The new line is set while invisible; SetText also replaces the text colour
                    // with the new speaker's.
                    SetText(panelIdx, textIdx);

                    t = 0;
                    // Colours are read again after SetText so the fade-in keeps the new speaker
                    // colour and animates alpha only; the first pass sets alpha near 0 before a
                    // frame is drawn.
                    theCol = TheText.color;
                    theEntityCol = EntityIcon.color;
                    while (t < 1) {
                        t += Time.deltaTime * speed;
                        theCol.a = Mathf.SmoothStep(0, 1, t);
                        TheText.color = theCol;
                        if (swapEntity) {
                            theEntityCol.a = theCol.a;
                            EntityIcon.color = theEntityCol;
                        }
                        yield return null;
                    }

                    // Input comes back only on the advance path; a close leaves the component
                    // disabled until the next OpenWindow.
                    EnablePanel();
                }
                break;
            case BUTTONS.CLOSE:
                // Closes without any fade.
                CloseWindow();
                break;
        }
    }

        private void SetNext() {
        textIdx++;
        if(textIdx == msgText[panelIdx].Length) {
            panelIdx++;
            textIdx = 0;
        }

        if (msgType == 22) {
            if (textIdx == 2) {
                GetComponent<RectTransform>().anchoredPosition = new Vector2(-1300, GetComponent<RectTransform>().anchoredPosition.y);
                return;
            }
            GetComponent<RectTransform>().anchoredPosition = new Vector2(defaultXPos, GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    /// <summary>
    /// Formats line msg of the given panel, styles the window for its speaker and starts the
    /// chatter sound for it.
    /// </summary>
    private void SetText(int panel, int msg) {
        //string additions
        string theString = msgText[panel][msg];
        // The highest placeholder is tested first and that many arguments are passed, since
        // string.Format throws FormatException when a placeholder has no argument. Example: "{0}
        // and {1}" with msgArgs {"A","B"} gives "A and B"; msgArgs must hold that many entries or
        // indexing throws. Lines with none of {0}-{2} skip Format, so other braces stay literal.
        if(theString.IndexOf("{2}") >= 0) {
            theString = string.Format(theString, msgArgs[0], msgArgs[1], msgArgs[2]);
        } else if (theString.IndexOf("{1}") >= 0) {
            theString = string.Format(theString, msgArgs[0], msgArgs[1]);
        } else if (theString.IndexOf("{0}") >= 0) {
            theString = string.Format(theString, msgArgs[0]);
        }

        // FormatBold gets 2 for pirate lines and 1 for AI lines.
        TheText.text = Globals.GUIController.FormatBold(theString, msgPirate[panel][msg] ? 2 : 1);
        // Pirate lines get the dark pirate colour, the bad icon and the ransom gradient; the flag
        // set here decides whether the next step fades the icon.
        if (msgPirate[panel][msg]) {
            TheText.color = Globals.GUIController.PirateTextDarkColor;
            EntityIcon.sprite = Globals.GUIController.EntityIconBadLarge;
            BackGradient.material = Globals.GUIController.MatGradientUIRansom;
            lastEntityWasPirate = true;
        } else {
            TheText.color = Globals.GUIController.OrangeMediumColor;
            EntityIcon.sprite = Globals.GUIController.EntityIconGoodLarge;
            BackGradient.material = Globals.GUIController.MatGradientUI;
            lastEntityWasPirate = false;
        }

        // Chatter sound 153 for the pirate and 154 for the AI, given the displayed text; Update
        // moves the icon for as long as IsChatting reports true.
        int soundIdx = -1;
        if (msgPirate[panel][msg]) {
            soundIdx = 153;
        } else {
            soundIdx = 154;
        }
        Globals.SoundController.PlaySoundChatter(soundIdx, TheText.text);
    }
}
