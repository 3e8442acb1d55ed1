/*
 * Runs the key-binding settings panel: a scrolling list of rows under KeyItemsContainer, one per
 * activity, showing its keyboard or mouse binding and its controller binding, plus Bind, Reset, OK
 * and Cancel buttons and controller options. OpenWindow fills the rows, toggles and sliders from
 * Globals.GUIController.SettingsKeyBindings and DataStoreGeneral.Settings, then keeps a snapshot
 * of the four controller toggles. CloseWindow(true) puts that snapshot back, because the toggle
 * handlers write into Settings as soon as a toggle changes. Update moves focus along TabOrder and
 * between rows and starts actions; ButtonAction runs the chosen button's action after a realtime
 * wait. SaveKeys2 rejects duplicate keys, mouse buttons and controller combinations, and only then
 * copies the rows back into memory and into the SettingsKeyBindData table. DisablePanel is called
 * before each dialog so Update ignores input, and the dialog's callbacks call EnablePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using System.Collections;

public class KeyBindings : MonoBehaviour
{
    /// <summary>
    /// Values of CurrTabGroup, which tell what part of the panel has focus; Update switches on
    /// them. ITEMS stands for any TabOrder entry that is neither a KeyBindingsButton nor the
    /// ScrollRect list.
    /// </summary>
    public static class TAB_GROUPS
    {
        public const int KEYS = 0;
        public const int ITEMS = 1;
        public const int BIND = 2;
        public const int RESET = 3;
        public const int OK = 4;
        public const int CANCEL = 5;
    }
    /// <summary>
    /// Indexes into KeyBindingsButtons and values of selectedButton, which ButtonActionInternal
    /// dispatches on. CLOSE is excluded when OpenWindow clears the current selection.
    /// </summary>
    public static class BUTTONS
    {
        public const int BIND = 0;
        public const int RESET = 1;
        public const int OK = 2;
        public const int CANCEL = 3;
        public const int CLOSE = 4;
    } 

    // Index of a key bind (SettingsKeyBindings, KeyID of SettingsKeyBindData, child of KeyItemsContainer).
    public enum Control
    {
        LEFT = 0,
        RIGHT = 1,
        SECONDARY_CONFIRM = 2,
        RIGHT_STICK_DIRECTION = 3,
        PRI_PROJECTILE_FIRE = 4,
        PRI_OBJECT_INTERACT = 5,
        PRI_MOVE_BLOCK = 6,
        EXT_PHYSBLOCK_RESET = 7,
        EXT_DEVICE_NON_AIM_SELECT = 8,
        SECONDARY_DEVICE_CYCLE = 9,
        EXT_DEVICE_GUN_SELECT = 10,
        EXT_DEVICE_GUN_ALT_SELECT = 11,
        STATISTICS = 12,
        EXT_BACKPACK_TOGGLE = 13,
        EXT_MESSAGES_TOGGLE = 14,
        EXT_PLAYER_INFO_TOGGLE = 15,
        MAP_SCALE_IN = 16,
        MAP_SCALE_OUT = 17,
        EXT_MAP_SIZE_IN = 18,
        EXT_MAP_SIZE_OUT = 19,
        PRI_WEAPON_AIM_LOOK = 20,
        EXT_HUD_NO_CLEAN = 21,
        /// <summary>
        /// This member takes a controller button constant rather than a row index, so it does not
        /// follow the row numbering of the members above.
        /// </summary>
        CONFIRM = Consts.CONTROLLERS.BUTTON.A
    }

    /// <summary>
    /// Alias names for the Control values, so both enums give the same SettingsKeyBindings index;
    /// for example, JETPACK and SECONDARY_CONFIRM are both 2. FOCUS_HUD (22) has no Control member
    /// of its own.
    /// </summary>
    public enum GameActivity
    {
        MOVE_LEFT = (int)Control.LEFT,
        MOVE_RIGHT = (int)Control.RIGHT,
        JETPACK = (int)Control.SECONDARY_CONFIRM,
        ZOOM = (int)Control.RIGHT_STICK_DIRECTION,
        FIRE_DEVICE = (int)Control.PRI_PROJECTILE_FIRE,
        USEACTION = (int)Control.PRI_OBJECT_INTERACT,
        PUSH_PULL_BLOCK = (int)Control.PRI_MOVE_BLOCK,
        RESET_HAZARD = (int)Control.EXT_PHYSBLOCK_RESET,
        WEAPON_CYCLE_DOWN = (int)Control.EXT_DEVICE_NON_AIM_SELECT,
        ACTIVE_DEVICE = (int)Control.SECONDARY_DEVICE_CYCLE,
        WEAPON_CYCLE_UP = (int)Control.EXT_DEVICE_GUN_SELECT,
        PAUSE_GAME = (int)Control.STATISTICS,
        FIRE_DEVICE_STICK = (int)Control.PRI_WEAPON_AIM_LOOK,
        FOCUS_HUD = 22
    }

    /// <summary>
    /// Another name for the STATISTICS row index (12).
    /// </summary>
    public enum Activities
    {
        TutorialGoingHome = (int)Control.STATISTICS
    }

    /// <summary>
    /// Gives the STATISTICS row index as an int constant, so callers can use it without a cast.
    /// </summary>
    public static class Activity
    {
        public const int STATS = (int)Control.STATISTICS;
    }

    // Controller buttons (Consts.CONTROLLERS.BUTTON) named in the HUD help text.
    public enum ControllerActivity
    {
        HUD_SELECT = Consts.CONTROLLERS.BUTTON.A,
        HUD_LEFT = Consts.CONTROLLERS.BUTTON.LT,
        HUD_RIGHT = Consts.CONTROLLERS.BUTTON.RT
    }
    
    /// <summary>
    /// Number of list rows shown at once. It is the step size for PageUp and PageDown, and it is
    /// passed to GridScrollIntoView. Example: with SelectedKey at 3, PageDown clicks row 9.
    /// </summary>
    const int NUM_ROWS_VISIBLE = 6;
    /// <summary>
    /// Indexed by the BUTTONS constants.
    /// </summary>
    public KeyBindingsButton[] KeyBindingsButtons;
    public GameObject PanelDisable;
    public GameObject KeyItemsContainer;
    public GameObject SelectedKeyOverlay;
    public Scrollbar TheScrollbar;
    /// <summary>
    /// ControllerPluginSetup turns this on whenever the controller part is unavailable, either
    /// because no controller is plugged in or because the controller is disabled.
    /// </summary>
    public GameObject ControllerDisablePanel;
    /// <summary>
    /// Active only when no controller is plugged in. While it is active, ChangeTabIndex skips every
    /// plain field except TabOrder[0].
    /// </summary>
    public GameObject ControllerDisablePanel2;
    /// <summary>
    /// Active only when a controller is plugged in but disabled. While it is active, ChangeTabIndex
    /// allows TabOrder[1] as the only plain field.
    /// </summary>
    public GameObject ControllerDisablePanel3;
    public TextMeshProUGUI TheTitleController;
    public Toggle ControllerEnabled;
    public Toggle ControllerHideCursor;
    public Toggle ControllerAutoAimEnemies;
    public Toggle ControllerAutoAimSomethings;
    public Slider ControllerDeadZoneLSH;
    public Slider ControllerDeadZoneLSV;
    public Slider ControllerDeadZoneRSH;
    public Slider ControllerDeadZoneRSV;
    public Slider ControllerDeadZoneLT;
    public Slider ControllerDeadZoneRT;    

    /// <summary>
    /// Focus cycle for Tab and controller navigation. Each entry is handled as one of three kinds:
    /// a KeyBindingsButton, the ScrollRect that holds the key list, or another selectable field.
    /// </summary>
    public GameObject[] TabOrder;
    public ControllerButtonImg[] ControllerButtonImgs;
    /// <summary>
    /// Set by ChangeTabIndex, SetTabIdx and ChangeTabGroup. OpenWindow resets it to KEYS.
    /// </summary>
    public int CurrTabGroup = 0;
    /// <summary>
    /// GetBindKey sets this to -1 just before it opens the bind-set panel.
    /// </summary>
    public int WaitForButtonUp = 0;

    /// <summary>
    /// Stays -1 until FocusItem or SetTabIdx sets it. Update indexes TabOrder with it every frame,
    /// so OpenWindow must have run first.
    /// </summary>
    private int TabOrderIdx = -1;
    /// <summary>
    /// Current row. It is both a child index of KeyItemsContainer and an index into
    /// SettingsKeyBindings. This class only reads it; navigation clicks a row, then scrolls using
    /// this value.
    /// </summary>
    public int SelectedKey = -1;
    /// <summary>
    /// The BUTTONS value that ButtonActionInternal acts on. This class only ever assigns -1 to it.
    /// </summary>
    public int selectedButton = -1;
    /// <summary>
    /// The three auto-repeat fields are reset on every new key press and used by AutoRepeatDelay.
    /// Times come from Time.unscaledTime, so repeat still works while the game's time scale is
    /// zero.
    /// </summary>
    private bool autoRepeatDoneOne = false;
    private float keyDownStartTime = -1;
    private float autoRepeatLastTime = -1;

    /// <summary>
    /// A single wait object, built in Awake and reused for every button action.
    /// </summary>
    private WaitForSecondsRealtime WFSR;
    /// <summary>
    /// Snapshot taken at the end of OpenWindow. CloseWindow(true) writes it back. Dead zones need
    /// no snapshot because they reach Settings only when the user saves.
    /// </summary>
    private bool origControllerEnabled;
    private bool origControllerHideCursor;
    private bool origControllerAutoAimEnemies;
    private bool origControllerAutoAimSomethings;

    /// <summary>
    /// Serializable so the Inspector can fill each entry's sprite array.
    /// </summary>
    [System.Serializable]
    public class ControllerButtonImg
    {
        public Sprite[] TheImage;

    }

    /// <summary>
    /// The wait lasts the length SoundController reports for sound 9, the same sound ButtonAction
    /// plays, so the chosen action starts after that sound has run.
    /// </summary>
    private void Awake()
    {
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    /// <summary>
    /// Text for one binding. With a controller active it returns sprite tags for the controller
    /// button and modifier. Otherwise it names the mouse button when the row has no key code, or
    /// the key. The result is wrapped in TextMeshPro &lt;nobr&gt; tags so it stays on one line.
    /// Example: KeyCode.None with MouseButton 1 gives "&lt;nobr&gt;right mouse
    /// button&lt;/nobr&gt;".
    /// </summary>
    public string GetActivityDesc(int key)
    {
        string val = "";
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            val = GetDescController(Globals.GUIController.SettingsKeyBindings[key].ControllerButton, Globals.GUIController.SettingsKeyBindings[key].ControllerButtonMod);
        }
        else
        {
            if (Globals.GUIController.SettingsKeyBindings[key].KeyCode == KeyCode.None)
            {
                val = GetDescMouse(Globals.GUIController.SettingsKeyBindings[key].MouseButton, true);
            }
            else
            {
                val = GetDescKey(Globals.GUIController.SettingsKeyBindings[key].KeyCode, true);
            }
        }
        val = "<nobr>" + val + "</nobr>";
        return val;
    }

    /// <summary>
    /// Builds TextMeshPro sprite tags for a controller binding. A buttonMod of -1 means no
    /// modifier. ControllerType 1 adds 24 to each sprite index, so its button images come from a
    /// second block of the sprite asset. Example: button 3, modifier 5, type 1 gives
    /// "&lt;sprite=29&gt; + &lt;sprite=27&gt;".
    /// </summary>
    public string GetDescController(int button, int buttonMod)
    {
        string ModText = "";
        int idxOffset = 0;

        if (Globals.DataStoreGeneral.ControllerType == 1)
        {
            idxOffset = 24;
        }

        if (buttonMod != -1)
        {
            ModText = string.Format("<sprite={0}> + ", buttonMod + idxOffset);
        }

        ModText += string.Format("<sprite={0}>", button + idxOffset);

        return ModText;

    }

    /// <summary>
    /// Mouse codes: -2 is the wheel, -1 is the mouse in general, 0 to 2 are the left, right and
    /// middle buttons, and any other value is shown by its number. extend=true gives lower-case
    /// phrases used inside sentences; false gives short capitalised labels, which is what
    /// SaveKeys2's error text uses.
    /// </summary>
    public string GetDescMouse(int m, bool extend)
    {
        string desc;

        if (extend)
        {
            switch (m)
            {
                case -2:
                    desc = "mouse wheel";
                    break;
                case -1:
                    desc = "mouse";
                    break;
                case 0:
                    desc = "left mouse button";
                    break;
                case 1:
                    desc = "right mouse button";
                    break;
                case 2:
                    desc = "middle mouse button";
                    break;
                default:
                    // Example: m = 4 gives "mouse button 4".
                    desc = string.Format("mouse button {0}", m);
                    break;
            }

        }
        else
        {
            switch (m)
            {
                case -2:
                    desc = "Mouse Wheel";
                    break;
                case -1:
                    desc = "Mouse";
                    break;
                case 0:
                    desc = "Mouse Left";
                    break;
                case 1:
                    desc = "Mouse Right";
                    break;
                case 2:
                    desc = "Mouse Middle";
                    break;
                default:
                    desc = string.Format("Mouse Button {0}", m);
                    break;
            }

        }



        return desc;
    }

    /// <summary>
    /// Looks up the KeyCode's enum name in KeyCodeTranslate and falls back to the enum name itself.
    /// extend=true wraps the result as a quoted key name. Example: KeyCode.Space with no entry in
    /// the table gives "'Space' key".
    /// </summary>
    public string GetDescKey(KeyCode k, bool extend)
    {
        string desc1 = k.ToString();
        string desc2;

        if (Globals.DataStoreGeneral.KeyCodeTranslate.ContainsKey(desc1))
        {
            desc2 = Globals.DataStoreGeneral.KeyCodeTranslate[desc1];
        }
        else
        {
            desc2 = desc1;
        }

        if (extend)
        {
            desc2 = "'" + desc2 + "' key";
        }

        return desc2;
    }

    /// <summary>
    /// Reactivating the object always clears any earlier DisablePanel, so input handling resumes.
    /// </summary>
    private void OnEnable()
    {
        EnablePanel();
    }

    /// <summary>
    /// Runs once per frame while the component is enabled, in this order: cancel, checkbox check,
    /// tab movement, auto-repeat reset, held-key count, the action for the current tab group, then
    /// the controller shortcuts.
    /// </summary>
    public void Update()
    {
        // Escape or controller cancel closes and restores the original toggles. The rest of this
        // frame's checks still run after the close.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) ||
            Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            CloseWindow(true);
        }

        Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx]);

        // Tab and controller buttons 8 and 10 always move focus. Up and Down move focus only
        // outside the KEYS group, because inside the list they move between rows instead.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab) ||
            Globals.GUIController.InputNavUI_GetControllerDown(8) ||
            Globals.GUIController.InputNavUI_GetControllerDown(10) ||
            (CurrTabGroup != TAB_GROUPS.KEYS && (
            Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || 
            Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow))
            )
            )
        {
            // Shift, Up, or controller button 8 moves focus backward; anything else moves it
            // forward.
            if (Input.GetKey(KeyCode.LeftShift) || 
                Input.GetKey(KeyCode.RightShift) ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) ||
                Globals.GUIController.InputNavUI_GetControllerDown(8))
            {
                ChangeTabIndex(-1);
            }
            else
            {
                ChangeTabIndex(1);
            }
        }

        // A fresh press restarts the auto-repeat timing, so the first AutoRepeatDelay check after
        // it passes at once.
        if (Globals.GUIController.InputNavUI_AnyKeyDown())
        {
            keyDownStartTime = Time.unscaledTime;
            autoRepeatLastTime = Time.unscaledTime;
            autoRepeatDoneOne = false;
        }

        // Counts navigation keys held. The list moves below act only when the count is exactly 1,
        // so combined presses are ignored.
        int keysDown = 0;

        if (Input.anyKey)
        {
            keysDown += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.S) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.W) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.Home) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.End) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.PageDown) ? 1 : 0;
            keysDown += Input.GetKey(KeyCode.PageUp) ? 1 : 0;
        }

        keysDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true) ? 1 : 0;
        keysDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true) ? 1 : 0;
        keysDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true) ? 1 : 0;
        keysDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true) ? 1 : 0;


        switch (CurrTabGroup)
        {
            case TAB_GROUPS.KEYS:
                // A click or confirm in the list opens binding for the selected row. The panel is
                // disabled first, so input stops until that flow re-enables it.
                if (Globals.GUIController.KeyBoardMouseClick(true))
                {
                    DisablePanel();
                    GetBindKey(SelectedKey);
                }

                if (keysDown == 1)
                {
                    // The last selectable row is childCount - 2, so the container's final child is
                    // never treated as a row. Example: with 25 children, Down stops at row 23.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow) && AutoRepeatDelay() &&
                        SelectedKey < KeyItemsContainer.transform.childCount - 2)
                    {
                        KeyItemsContainer.transform.GetChild(SelectedKey + 1).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        // The argument to ScrollItemIntoView tells it the direction: 1 when moving
                        // down the list, 0 when moving up.
                        ScrollItemIntoView(1);
                    }

                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) && AutoRepeatDelay() &&
                        SelectedKey != 0)
                    {
                        KeyItemsContainer.transform.GetChild(SelectedKey - 1).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        ScrollItemIntoView(0);
                    }

                    // Home and End skip AutoRepeatDelay; clicking the same end row again each
                    // frame changes nothing.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home))
                    {
                        KeyItemsContainer.transform.GetChild(0).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        ScrollItemIntoView(0);
                    }

                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End))
                    {
                        KeyItemsContainer.transform.GetChild(KeyItemsContainer.transform.childCount - 2).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        ScrollItemIntoView(1);
                    }

                    if (Input.GetKey(KeyCode.PageDown) && AutoRepeatDelay())
                    {
                        // Clamped to the valid rows. Example: SelectedKey 20 with 25 children
                        // gives 26, which is clamped to 23.
                        int newItem = Mathf.Clamp(SelectedKey + NUM_ROWS_VISIBLE, 0, KeyItemsContainer.transform.childCount - 2);
                        KeyItemsContainer.transform.GetChild(newItem).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        ScrollItemIntoView(1);
                    }

                    if (Input.GetKey(KeyCode.PageUp) && AutoRepeatDelay())
                    {
                        int newItem = Mathf.Clamp(SelectedKey - NUM_ROWS_VISIBLE, 0, KeyItemsContainer.transform.childCount - 2);
                        KeyItemsContainer.transform.GetChild(newItem).GetComponent<KeyBindingsKeyButton>().ClickButton();
                        ScrollItemIntoView(0);
                    }
                }

                break;

            // In a button's tab group, a click or confirm presses that button, just as a pointer
            // click would.
            case TAB_GROUPS.BIND:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    KeyBindingsButtons[BUTTONS.BIND].ClickButton();
                }
                break;
            case TAB_GROUPS.RESET:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    KeyBindingsButtons[BUTTONS.RESET].ClickButton();
                }
                break;
            case TAB_GROUPS.OK:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    KeyBindingsButtons[BUTTONS.OK].ClickButton();
                }
                break;
            case TAB_GROUPS.CANCEL:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    KeyBindingsButtons[BUTTONS.CANCEL].ClickButton();
                }
                break;
        }

        // Controller buttons 21, 9 and 0 act as shortcuts for Bind, Reset and Save in every tab
        // group. Each one disables the panel first, like the button path does.
        if (Globals.GUIController.InputNavUI_GetControllerDown(21))
        {
            DisablePanel();
            GetBindKey(SelectedKey);
        }

        if (Globals.GUIController.InputNavUI_GetControllerDown(9))
        {
            DisablePanel();
            ResetKeys();
        }

        if (Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            DisablePanel();
            SaveKeys();
        }

    }

    /// <summary>
    /// Moves focus one step through TabOrder in direction dir, wrapping at both ends. It first
    /// unfocuses the current entry according to its kind, then steps until ControllerSkipThisObject
    /// no longer asks to skip, then focuses the new entry according to its kind.
    /// </summary>
    private void ChangeTabIndex(int dir)
    {
        // unfocus the correct object type
        if (TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>())
        {
            TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>().UnSelectButton();
        }
        else if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>())
        {
            KeyItemsContainer.transform.GetChild(SelectedKey).GetComponent<KeyBindingsKeyButton>().Highlight(false);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(null);
            Globals.GUIController.FocusRect.SetActive(false);
        }

        // Going backward, a plain field reached while a controller panel is shown is replaced
        // outright by its one reachable field: TabOrder[0] when no controller is plugged in,
        // TabOrder[1] when the controller is disabled.
        if (dir == -1)
        {
            bool ContinueLoop = true;

            while (ContinueLoop)
            {
                TabOrderIdx--;

                if (TabOrderIdx < 0)
                {
                    TabOrderIdx = TabOrder.Length - 1;
                }

                ContinueLoop = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());

                if (!ContinueLoop && !TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>() && !TabOrder[TabOrderIdx].GetComponent<ScrollRect>())
                {
                    // if not button and not scrollrect skip through any controller locked fields
                    if (ControllerDisablePanel2.activeInHierarchy)
                    {
                        TabOrderIdx = 0;
                        ContinueLoop = false;
                    }
                    else if (ControllerDisablePanel3.activeInHierarchy)
                    {
                        TabOrderIdx = 1;
                        ContinueLoop = false;
                    }
                }
            }
        }
        else
        {
            bool ContinueLoop = true;

            while (ContinueLoop)
            {
                TabOrderIdx++;

                if (TabOrderIdx >= TabOrder.Length)
                {
                    TabOrderIdx = 0;
                }

                ContinueLoop = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());

                // Going forward, plain fields behind a shown panel are passed over by advancing to
                // the next KeyBindingsButton, and that button is checked again with
                // ControllerSkipThisObject. With the controller disabled, TabOrder[1] is kept.
                // Example: from index 0, the next stop is 1; from 1, any plain field at 2 is
                // passed over to the next button.
                if (!ContinueLoop && !TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>() && !TabOrder[TabOrderIdx].GetComponent<ScrollRect>())
                {
                    // if not button and not scrollrect skip through any controller locked fields
                    if (ControllerDisablePanel2.activeInHierarchy)
                    {
                        do
                        {
                            TabOrderIdx++;
                        } while (!TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());

                        ContinueLoop = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());
                    }
                    else if (ControllerDisablePanel3.activeInHierarchy)
                    {
                        if (TabOrderIdx != 1)
                        {
                            do
                            {
                                TabOrderIdx++;
                            } while (!TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());

                            ContinueLoop = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>());
                        }
                    }
                }
            }
        }

        // check setup of new object to focus
        if (TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>())
        {
            EventSystem.current.SetSelectedGameObject(null);
            TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>().SelectButton();
        }
        else if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>())
        {
            CurrTabGroup = TAB_GROUPS.KEYS;
            KeyItemsContainer.transform.GetChild(SelectedKey).GetComponent<KeyBindingsKeyButton>().Highlight(true);
        }
        else
        {
            CurrTabGroup = TAB_GROUPS.ITEMS;
            FocusItem(TabOrderIdx);
        }
    }

    /// <summary>
    /// Asks GUIController to move the list so the selected row is in view, using the list's
    /// spacing, top padding and visible row count. SelectedKey must already name the newly clicked
    /// row.
    /// </summary>
    private void ScrollItemIntoView(int dir)
    {
        Globals.GUIController.GridScrollIntoView(
            dir,
            KeyItemsContainer.transform.GetChild(SelectedKey).GetComponent<RectTransform>(),
            KeyItemsContainer.GetComponent<RectTransform>(),
            KeyItemsContainer.GetComponent<VerticalLayoutGroup>().spacing,
            KeyItemsContainer.GetComponent<VerticalLayoutGroup>().padding.top,
            NUM_ROWS_VISIBLE);
    }

    /// <summary>
    /// Returns true on the first check after a key press. After that it returns true only when the
    /// key has been held more than 0.5 s and more than 0.1 s has passed since the last repeat.
    /// Example: press at t=0 passes at once; the next pass is at about 0.51 s, then about 0.62 s. A
    /// true result records its time, so a second check in the same frame fails.
    /// </summary>
    private bool AutoRepeatDelay()
    {
        bool status = !autoRepeatDoneOne ||
            (autoRepeatDoneOne && Time.unscaledTime - keyDownStartTime > 0.5f && Time.unscaledTime - autoRepeatLastTime > 0.1f);

        if (status)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.unscaledTime;
        }

        return status;
    }

    private void CloseWindow(bool reset)
    {
        // Shows the Settings panel again, hides this one and its modal, and removes the plug-in
        // callback that OpenWindow registered.
        Globals.GUIController._Settings.EnablePanel();
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();

        Globals.GUIController.PanelClosed();

        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, false);

        // Cancel paths pass true so the toggle values written live by the OnChange handlers go
        // back to the snapshot. Saving passes false because SaveKeys2 has already stored the final
        // values.
        if (reset)
        {
            Globals.DataStoreGeneral.Settings.ControllerEnabled = origControllerEnabled;
            Globals.DataStoreGeneral.Settings.ControllerHideCursor = origControllerHideCursor;
            Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies = origControllerAutoAimEnemies;
            Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings = origControllerAutoAimSomethings;

            Globals.GUIController.SetCursorVisible(true);
        }


        Globals.GUIController.SetCursorVisible(true);
    }

    /// <summary>
    /// reopen=true refreshes the rows and fields in place, as ResetKeys does after restoring
    /// defaults. In that case the window is not shown again and the plug-in callback is not
    /// registered a second time.
    /// </summary>
    public void OpenWindow(bool reopen)
    {
        // unfocus if currently selected
        if (selectedButton != -1 && selectedButton != BUTTONS.CLOSE)
        {
            KeyBindingsButtons[selectedButton].UnSelectButton();
        }
        selectedButton = -1;

        // Focus starts in the key list on row 0, while FocusItem(0) below places the EventSystem
        // selection on TabOrder[0].
        CurrTabGroup = TAB_GROUPS.KEYS;

        EnablePanel();

        if (!reopen)
        {
            gameObject.SetActive(true);
            Globals.GUIController.ModalShow(gameObject);

            GetComponent<PanelBackground>().CalcBackground();

            Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);

        }

        // focus to first item
        KeyItemsContainer.transform.GetChild(0).GetComponent<KeyBindingsKeyButton>().SelectButton();

        // load fields
        for (int i = 0; i < Globals.GUIController.SettingsKeyBindings.Length; i++)
        {
            // Rows 20, 21 and 22 skip loading a key or mouse value. Row 23 always shows no
            // controller binding (-1, -1) instead of its stored one.
            if (i != 20 && i != 21 && i != 22)
            {
                if (Globals.GUIController.SettingsKeyBindings[i].KeyCode != KeyCode.None)
                {
                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().SetKeyVal(Globals.GUIController.SettingsKeyBindings[i].KeyCode);
                }
                else
                {
                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().SetMouseVal(Globals.GUIController.SettingsKeyBindings[i].MouseButton);
                }
            }

            if (i == 23)
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().SetControllerButtonVal(-1, -1);
            }
            else
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().SetControllerButtonVal(
                            Globals.GUIController.SettingsKeyBindings[i].ControllerButtonMod, Globals.GUIController.SettingsKeyBindings[i].ControllerButton);

            }

            // disables in keyboard if needed
            if (KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyDisabled)
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyAssignedImage.color = Globals.GUIController.KeyBindingControllerPanelDisabledColor;
            }
            else
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyAssignedImage.color =
                    Consts.UI_INFO.BACKGROUND_IMG_COLORS.WORLDS_INPUTS[GetComponent<PanelBackground>().GetWorldBackgroundColorIdx()];
            }
            // disables in controller if needed
            if (KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyDisabledController)
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyAssignedButtonImage.color = Globals.GUIController.KeyBindingControllerPanelDisabledColor;
            }
            else
            {
                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyAssignedButtonImage.color =
                    Consts.UI_INFO.BACKGROUND_IMG_COLORS.WORLDS_INPUTS[GetComponent<PanelBackground>().GetWorldBackgroundColorIdx()];
            }

        }

        // scroll list to top
        KeyItemsContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // other controller settings
        ControllerEnabled.isOn = Globals.DataStoreGeneral.Settings.ControllerEnabled;
        ControllerHideCursor.isOn = Globals.DataStoreGeneral.Settings.ControllerHideCursor;
        ControllerAutoAimEnemies.isOn = Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies;
        ControllerAutoAimSomethings.isOn = Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings;

        // Settings keep dead zones as fractions, while the sliders show percentages. Example: 0.15
        // shows as 15. SaveKeys2 divides by 100 on the way back.
        ControllerDeadZoneLSH.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSH * 100);
        ControllerDeadZoneLSV.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSV * 100);
        ControllerDeadZoneRSH.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSH * 100);
        ControllerDeadZoneRSV.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSV * 100);
        ControllerDeadZoneLT.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneLT * 100);
        ControllerDeadZoneRT.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ControllerDeadZoneRT * 100);

        // Writes the controller settings currently held in DataStoreGeneral to the SettingsData
        // table, storing booleans as 1 or 0.
        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.SettingsData,
            new DataStoreDB.DataFields.SettingsData { ControllerEnabled = Globals.DataStoreGeneral.Settings.ControllerEnabled ? 1 : 0,
                ControllerHideCursor = Globals.DataStoreGeneral.Settings.ControllerHideCursor ? 1 : 0,
                ControllerDeadZoneLSH = Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSH,
                ControllerDeadZoneLSV = Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSV,
                ControllerDeadZoneRSH = Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSH,
                ControllerDeadZoneRSV = Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSV,
                ControllerDeadZoneLT = Globals.DataStoreGeneral.Settings.ControllerDeadZoneLT,
                ControllerDeadZoneRT = Globals.DataStoreGeneral.Settings.ControllerDeadZoneRT,
                ControllerAutoAimEnemies = Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies ? 1 : 0,
                ControllerAutoAimSomethings = Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings ? 1 : 0
            }, -1, -1);

        FocusItem(0);

        Globals.GUIController.FocusRect.SetActive(false);

        // The snapshot is taken after the fields are loaded, so CloseWindow(true) returns to the
        // values this window opened with.
        origControllerEnabled = Globals.DataStoreGeneral.Settings.ControllerEnabled;
        origControllerHideCursor = Globals.DataStoreGeneral.Settings.ControllerHideCursor;
        origControllerAutoAimEnemies = Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies;
        origControllerAutoAimSomethings = Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings;

        Globals.GUIController.SetCursorVisible(true);
    }

    /// <summary>
    /// Registered with ControllerPluginDelegate while the window is open. It sets the three disable
    /// panels: plugged in and enabled hides all three; plugged in but disabled shows panels 1 and
    /// 3; unplugged shows panels 1 and 2. In both disabled cases it also closes an open bind-set
    /// panel.
    /// </summary>
    public void ControllerPluginSetup()
    {
        if (Globals.DataStoreGeneral.ControllerPluggedIn)
        {
            if (ControllerEnabled.isOn)
            {
                ControllerDisablePanel.SetActive(false);
                ControllerDisablePanel2.SetActive(false);
                ControllerDisablePanel3.SetActive(false);
            }
            else
            {
                ControllerDisablePanel.SetActive(true);
                ControllerDisablePanel2.SetActive(false);
                ControllerDisablePanel3.SetActive(true);

                if (Globals.GUIController.IsPanelOpen("KEY_BIND_SET"))
                {
                    Globals.GUIController._KeyBindSet.GetComponent<KeyBindSet>().CloseWindow();
                }
            }

            // Refreshes the controller column of every row except 23, which stays blank.
            for (int i = 0; i < Globals.GUIController.SettingsKeyBindings.Length; i++)
            {
                if (i != 23)
                {
                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().SetControllerButtonVal(
                        Globals.GUIController.SettingsKeyBindings[i].ControllerButtonMod, Globals.GUIController.SettingsKeyBindings[i].ControllerButton);
                }
            }

            TheTitleController.text = string.Format("Controller ({0})", Consts.CONTROLLERS.TYPE_NAMES[Globals.DataStoreGeneral.ControllerType]);
        }
        else
        {
            ControllerDisablePanel.SetActive(true);
            ControllerDisablePanel2.SetActive(true);
            ControllerDisablePanel3.SetActive(false);

            if (Globals.GUIController.IsPanelOpen("KEY_BIND_SET"))
            {
                Globals.GUIController._KeyBindSet.GetComponent<KeyBindSet>().CloseWindow();
            }
        }

        // If focus sits on a plain field that a newly shown panel now covers, stepping back once
        // moves it to that state's reachable field, using ChangeTabIndex's panel rules.
        if (ControllerDisablePanel2.activeInHierarchy)
        {
            if (CurrTabGroup == TAB_GROUPS.ITEMS)
            {
                ChangeTabIndex(-1);
            }
        }
        else if (ControllerDisablePanel3.activeInHierarchy)
        {
            if (CurrTabGroup == TAB_GROUPS.ITEMS && TabOrderIdx != 1)
            {
                ChangeTabIndex(-1);
            }
        }
    }

    /// <summary>
    /// With enabled false, Unity stops calling Update, so no input is handled. Coroutines already
    /// started, such as ButtonActionInternal, keep running.
    /// </summary>
    public void DisablePanel()
    {
        enabled = false;
        PanelDisable.SetActive(true);
    }

    public void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive(false);
    }

    /// <summary>
    /// Disables input first so a second press cannot start during the wait, plays sound 9, and then
    /// lets the coroutine run the action.
    /// </summary>
    public void ButtonAction()
    {
        DisablePanel();

        Globals.SoundController.PlaySound(9);

        StartCoroutine(ButtonActionInternal());

    }

    public IEnumerator ButtonActionInternal()
    {
        // WaitForSecondsRealtime ignores time scale, so the action still runs while the game is
        // paused.
        yield return WFSR;

        switch (selectedButton)
        {
            // Bind, Reset and OK leave the panel disabled. Their dialogs or windows call
            // EnablePanel or close the panel. Cancel and Close both close with the snapshot
            // restored.
            case BUTTONS.BIND:
                GetBindKey(SelectedKey);
                break;
            case BUTTONS.RESET:
                ResetKeys();
                break;
            case BUTTONS.OK:
                SaveKeys();
                break;
            case BUTTONS.CANCEL:
                CloseWindow(true);
                break;
            case BUTTONS.CLOSE:
                CloseWindow(true);
                break;
        }
    }

    /// <summary>
    /// Asks for confirmation. Reset restores the default bindings in the database, reloads them
    /// into memory, and reopens the window in place to show them. Cancel only re-enables input. The
    /// caller must already have disabled the panel.
    /// </summary>
    private void ResetKeys()
    {
        Globals.GUIController.DisplayModalInfo("This will reset all key bind settings to default.<br>Are You Sure?",
            new string[] { "Reset", "Cancel" },
            new System.Action[] {
                new System.Action(() => {
                    Globals.DataStoreDB.ResetSettingsKeyBind();
                    Globals.DataStoreGeneral.LoadSettingsJustKeyBind();

                    OpenWindow(true);
                }),
                new System.Action(() => { EnablePanel(); })
            }, 0, (int)InfoBox.MODAL_ALIGNMENT.CENTER, 0);

    }

    // called from binding and from navigation directly
    public void GetBindKey(int key)
    {
        if (!Globals.DataStoreGeneral.IsControllerActive() &&
            KeyItemsContainer.transform.GetChild(key).GetComponent<KeyBindingsKeyButton>().KeyDisabled)
        {
            Globals.GUIController.DisplayModalInfo(
                string.Format("'{0}' is for controllers only.", Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().KeyItemsContainer.transform.GetChild(key).GetComponent<KeyBindingsKeyButton>().Text.text),
                new string[] { "OK" },
                new System.Action[] { new System.Action(() => { EnablePanel(); }) }, 0, (int)InfoBox.MODAL_ALIGNMENT.LEFT, 0);
        }
        else
        {
            WaitForButtonUp = -1;  // kill button actioning
            Globals.GUIController.DisplayPanel("KEY_BIND_SET");
        }
    }

    /// <summary>
    /// The window closes only when validation passes. On a clash the error dialog's OK re-enables
    /// the panel and the edits stay on screen.
    /// </summary>
    private void SaveKeys()
    {
        if (SaveKeys2())
        {
            CloseWindow(false);
        }
    }

    /// <summary>
    /// Validates every pair of rows 0 to childCount - 2, checking keyboard or mouse first and then
    /// controller. The first clash shows an error and returns false before anything is written.
    /// Only then does it copy each row into SettingsKeyBindings, write one SettingsKeyBindData
    /// record per entry, and store the controller toggles and dead zones.
    /// </summary>
    private bool SaveKeys2()
    {
        // checks
        // no duplicate keyboard entries or mouse
        for (int i = 0; i < KeyItemsContainer.transform.childCount - 1; i++)
        {
            if (!KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyDisabled)
            {
                for (int j = 0; j < KeyItemsContainer.transform.childCount - 1; j++)
                {
                    if (i != j)
                    {
                        if (!KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().KeyDisabled)
                        {
                            // A row with no key code is bound to a mouse button. Two rows clash
                            // when both use the mouse with the same button, or both use the same
                            // key code. Example: two enabled rows with KeyCode.None and
                            // MouseButton 0 give "The Button 'Mouse Left' is assigned to 2
                            // activities."
                            if (KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyCodeVal == KeyCode.None)
                            {
                                if (KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().KeyCodeVal == KeyCode.None &&
                                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().MouseButton ==
                                    KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().MouseButton)
                                {
                                    DisablePanel();
                                    Globals.GUIController.DisplayModalInfo(
                                        string.Format("Invalid. The Button '{0}' is assigned to 2 activities.<br>('{1}' , '{2}')",
                                                        GetDescMouse(KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().MouseButton, false),
                                                        KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().Text.text,
                                                        KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().Text.text),
                                            new string[] { "OK" },
                                            new System.Action[] { new System.Action(() => { EnablePanel(); }) }
                                            , 0, (int)InfoBox.MODAL_ALIGNMENT.LEFT, 0);

                                    return false;
                                }
                            }
                            else
                            {
                                if (KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().KeyCodeVal != KeyCode.None &&
                                        KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyCodeVal ==
                                        KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().KeyCodeVal)
                                {
                                    DisablePanel();
                                    Globals.GUIController.DisplayModalInfo(
                                        string.Format("Invalid. The key '{0}' is assigned to 2 activities.<br>('{1}' , '{2}')",
                                                        GetDescKey(KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyCodeVal, false),
                                                        KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().Text.text,
                                                        KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().Text.text),
                                            new string[] { "OK" },
                                            new System.Action[] { new System.Action(() => { EnablePanel(); }) }
                                            , 0, (int)InfoBox.MODAL_ALIGNMENT.LEFT, 0);

                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // no duplicate controller entries or mouse
            if (!KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyDisabledController)
            {
                for (int j = 0; j < KeyItemsContainer.transform.childCount - 1; j++)
                {
                    if (i != j)
                    {
                        if (!KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().KeyDisabledController)
                        {
                            // Two rows clash when their modifier and button are both equal. A
                            // row's modifier also cannot be another row's button, whatever
                            // modifier that row has. Example: row i with modifier 4 and button 0,
                            // and row j with button 4, is rejected.
                            if (KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod ==
                                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod &&
                            KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().ControllerButton ==
                                KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButton)
                            {
                                DisablePanel();
                                Globals.GUIController.DisplayModalInfo(
                                    string.Format("Invalid. Controller {0} is assigned to 2 activities.<br>({1} , {2})",
                                                    GetDescController(KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButton,
                                                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod),
                                                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().Text.text,
                                                    KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().Text.text),
                                        new string[] { "OK" },
                                        new System.Action[] { new System.Action(() => { EnablePanel(); }) }
                                        , 0, (int)InfoBox.MODAL_ALIGNMENT.LEFT, 0);

                                return false;
                            }
                            else if (KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod != -1 &&
                                KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().ControllerButton ==
                                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod)
                            {
                                DisablePanel();
                                Globals.GUIController.DisplayModalInfo(
                                    string.Format("Invalid. Controller {0} is assigned as a Modifier button and a single button.<br>({1} , {2})",
                                                    GetDescController(KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod, -1),
                                                    KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().Text.text,
                                                    KeyItemsContainer.transform.GetChild(j).GetComponent<KeyBindingsKeyButton>().Text.text),
                                        new string[] { "OK" },
                                        new System.Action[] { new System.Action(() => { EnablePanel(); }) }
                                        , 0, (int)InfoBox.MODAL_ALIGNMENT.LEFT, 0);

                                return false;
                            }

                        }
                    }
                }
            }
        }

        // The write phase runs between TableWriteInit and TableWriteClose. Each record's KeyID is
        // the row index, and memory is updated from the row before the record is built, so both
        // hold the same values.
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.SettingsKeyBindData, -1, -1);

        for (int i = 0; i < Globals.GUIController.SettingsKeyBindings.Length; i++)
        {
            Globals.GUIController.SettingsKeyBindings[i].KeyCode = KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().KeyCodeVal;
            Globals.GUIController.SettingsKeyBindings[i].MouseButton = KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().MouseButton;
            Globals.GUIController.SettingsKeyBindings[i].ControllerButton = KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButton;
            Globals.GUIController.SettingsKeyBindings[i].ControllerButtonMod = KeyItemsContainer.transform.GetChild(i).GetComponent<KeyBindingsKeyButton>().ControllerButtonMod;

            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.SettingsKeyBindData,
                new DataStoreDB.DataFields.SettingsKeyBindData
                {
                    KeyID = i,
                    KeyCode = (int)Globals.GUIController.SettingsKeyBindings[i].KeyCode,
                    MouseButton = Globals.GUIController.SettingsKeyBindings[i].MouseButton,
                    ControllerButton = Globals.GUIController.SettingsKeyBindings[i].ControllerButton,
                    ControllerButtonMod = Globals.GUIController.SettingsKeyBindings[i].ControllerButtonMod
                }
                );
        }

        Globals.GUIController.SetStandardKeyFlags();

        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.SettingsKeyBindData);

        // These values go only into DataStoreGeneral.Settings here; this class writes the
        // SettingsData table in OpenWindow.
        Globals.DataStoreGeneral.Settings.ControllerEnabled = ControllerEnabled.isOn;
        Globals.DataStoreGeneral.Settings.ControllerHideCursor = ControllerHideCursor.isOn;
        Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies = ControllerAutoAimEnemies.isOn;
        Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings = ControllerAutoAimSomethings.isOn;

        // Converts slider percentages back to fractions. Example: a slider at 25 stores 0.25.
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSH = ControllerDeadZoneLSH.value / 100;
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSV = ControllerDeadZoneLSV.value / 100;
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSH = ControllerDeadZoneRSH.value / 100;
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSV = ControllerDeadZoneRSV.value / 100;
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneLT = ControllerDeadZoneLT.value / 100;
        Globals.DataStoreGeneral.Settings.ControllerDeadZoneRT = ControllerDeadZoneRT.value / 100;

        // Runs after SettingsKeyBindings holds the new controller bindings.
        Globals.GUIController.FindAllControllerModButtons();

        return true;
    }

    /// <summary>
    /// Lets other objects set which group has focus without moving the tab index.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        CurrTabGroup = newGroup;
    }

    /// <summary>
    /// Moves only the EventSystem selection and the index; the caller sets CurrTabGroup and
    /// FocusRect.
    /// </summary>
    private void FocusItem(int item)
    {
        EventSystem.current.SetSelectedGameObject(TabOrder[item]);
        TabOrderIdx = item;
    }

    /// <summary>
    /// Moves focus to a given TabOrder object, as when the user picks it directly. If go is not in
    /// TabOrder, the index stays as it was and the same entry is unfocused and focused again. An
    /// old index of -1 means there is nothing to unfocus.
    /// </summary>
    public void SetTabIdx(GameObject go)
    {
        int oldTabOrderIdx = TabOrderIdx;

        for (int i = 0; i < TabOrder.Length; i++)
        {
            if (TabOrder[i] == go)
            {
                TabOrderIdx = i;
                break;
            }
        }

        if (oldTabOrderIdx != -1)
        {
            // unfocus the correct object type
            if (TabOrder[oldTabOrderIdx].GetComponent<KeyBindingsButton>())
            {
                TabOrder[oldTabOrderIdx].GetComponent<KeyBindingsButton>().UnSelectButton();
            }
            else if (TabOrder[oldTabOrderIdx].GetComponent<ScrollRect>())
            {
                KeyItemsContainer.transform.GetChild(SelectedKey).GetComponent<KeyBindingsKeyButton>().Highlight(false);
            }
            else
            {
                Globals.GUIController.FocusRect.SetActive(false);
            }
        }

        // check setup of new object to focus
        if (TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>())
        {
            EventSystem.current.SetSelectedGameObject(null);
            TabOrder[TabOrderIdx].GetComponent<KeyBindingsButton>().SelectButton();
        }
        else if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>())
        {
            CurrTabGroup = TAB_GROUPS.KEYS;
            KeyItemsContainer.transform.GetChild(SelectedKey).GetComponent<KeyBindingsKeyButton>().Highlight(true);
        }
        else
        {
            CurrTabGroup = TAB_GROUPS.ITEMS;
            Globals.GUIController.FocusRect.SetActive(true);
        }
    }

    /// <summary>
    /// Shows or hides panels 1 and 3 to match the toggle and writes the setting at once, which is
    /// why CloseWindow(true) must restore it. Panel 2 is left as it is.
    /// </summary>
    public void OnChangeControllerEnabled()
    {
        ControllerDisablePanel.SetActive(!ControllerEnabled.isOn);
        ControllerDisablePanel3.SetActive(!ControllerEnabled.isOn);

        Globals.DataStoreGeneral.Settings.ControllerEnabled = ControllerEnabled.isOn;

        Globals.GUIController.SetCursorVisible(true);
    }

    /// <summary>
    /// Written at once, and restored by CloseWindow(true) on cancel.
    /// </summary>
    public void OnChangeHideCursor()
    {
        Globals.DataStoreGeneral.Settings.ControllerHideCursor = ControllerHideCursor.isOn;

        Globals.GUIController.SetCursorVisible(true);
    }

    /// <summary>
    /// Written at once, and restored by CloseWindow(true) on cancel.
    /// </summary>
    public void OnChangeAutoAimEnemies()
    {
        Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies = ControllerAutoAimEnemies.isOn;
    }
    /// <summary>
    /// Written at once, and restored by CloseWindow(true) on cancel.
    /// </summary>
    public void OnChangeAutoAimSomethings()
    {
        Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings = ControllerAutoAimSomethings.isOn;
    }
}
