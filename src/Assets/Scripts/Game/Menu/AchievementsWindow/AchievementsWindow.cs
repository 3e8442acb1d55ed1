/*
 * Runs the modal achievements panel. Opening the panel fills the rows from the achievement flags,
 * selects the first row and takes modal input. Each frame, Update watches for achievement data
 * arriving, reads keys and controller input, and then moves the selection or closes the panel.
 * Input is split into two tab groups, the achievement list and the close button; Tab cycles
 * between them through ChangeTabGroup, which moves the highlight. The selected row index is shared
 * with AchievementItem, which writes it on selection, and held navigation keys repeat through the
 * AutoRepeatDelay timers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AchievementsWindow : MonoBehaviour
{
    /// <summary>
    /// Index of the selected row in AchievementItemButtons, written by
    /// AchievementItem.SelectButton; it stays -1 until a row has been selected.
    /// </summary>
    public int SelectedAchievement = -1;
    public List<AchievementItem> AchievementItemButtons = new List<AchievementItem>();
    public MainMenu MainMenu;
    public Scrollbar TheScrollbar;
    public GameObject CloseButton;

    public GameObject AchievementListContainer;
    public TextMeshProUGUI TheAchievementTots;
    public GameObject SteamClientWarning;
    public GameObject SelectedAchievementOverlay;

    /// <summary>
    /// Holds one of the TAB_GROUPS values.
    /// </summary>
    public int CurrTabGroup;
    /// <summary>
    /// Number of rows that PageUp and PageDown jump by.
    /// </summary>
    private const int NUM_ROWS_VISIBLE = 3;
    // Controller vars
    bool autoRepeatDoneOne = false;
    /// <summary>
    /// Timers read by AutoRepeatDelay, restarted on each fresh navigation key press.
    /// </summary>
    float keyDownStartTime = -1f;
    float autoRepeatLastTime = -1f;

    /// <summary>
    /// Last seen data-availability flag; Update compares against it so the refresh runs only when
    /// availability changes, not every frame.
    /// </summary>
    private bool steamDataLoaded = false;

    void Update()
    {
        // Achievement data availability changed?
        if (steamDataLoaded != Globals.Achievements.GotAchievementDataFromSteam())
        {
            steamDataLoaded = Globals.Achievements.GotAchievementDataFromSteam();
            SteamClientWarning.SetActive(!steamDataLoaded);
            // When data goes away only the warning is shown; the rows are refreshed only when data
            // becomes available.
            if (steamDataLoaded)
            {
                RefreshAchievements();
            }
        }
        //
        // Controller Input    
        //
        if (Globals.GUIController.InputNavUI_AnyKeyDown() == true)
        {
            // Restarting the timers on a new press lets the first step fire at once and measures
            // the repeat delay from this moment.
            keyDownStartTime = Time.time;
            autoRepeatLastTime = Time.time;
            autoRepeatDoneOne = false;
        }

        // Key down
        //
        int cntKeyNavDown = 0;
        if (Input.anyKey == true)
        {
            cntKeyNavDown += Input.GetKey(KeyCode.UpArrow) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.W) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.DownArrow) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.S) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.Home) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.End) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.PageUp) == true ? 1 : 0;
            cntKeyNavDown += Input.GetKey(KeyCode.PageDown) == true ? 1 : 0;
        }
        cntKeyNavDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true) == true ? 1 : 0;
        cntKeyNavDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true) == true ? 1 : 0;

        // CLOSE!
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) == true ||
            Globals.GUIController.InputNavUI_GetControllerCancelUpDown() == true)
        {
            CloseWindow(true);
        }

        // Handle tabbing through a tab order manually
        if (Input.GetKeyDown(KeyCode.Tab) == true)
        {
            // -1 asks ChangeTabGroup to step to the next group; it checks Shift itself to step
            // backwards.
            ChangeTabGroup(-1);
        }

        switch (CurrTabGroup)
        {
            case TAB_GROUPS.ACHIEVEMENTS:

                // Navigation acts only when exactly one counted nav input is held, so a
                // combination such as Up with Down does nothing.
                if (cntKeyNavDown == 1)
                {
                    // AutoRepeatDelay comes after the key test, so the && chain uses up a repeat
                    // only while that key is held; the bound check stops the selection at the last
                    // row.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow) == true && AutoRepeatDelay() == true &&
                        SelectedAchievement < AchievementItemButtons.Count - 1)
                    {
                        AchievementItemButtons[SelectedAchievement + 1].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) == true && AutoRepeatDelay() == true &&
                        SelectedAchievement != 0)
                    {
                        AchievementItemButtons[SelectedAchievement - 1].ClickButton();
                        ScrollItemIntoView(0);
                    }
                    // Home and End are not gated by AutoRepeatDelay, so they reselect their row
                    // every frame while held.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home) == true)
                    {
                        AchievementItemButtons[0].ClickButton();
                        ScrollItemIntoView(0);
                    }
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End) == true)
                    {
                        AchievementItemButtons[AchievementItemButtons.Count - 1].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Input.GetKey(KeyCode.PageDown) == true && AutoRepeatDelay() == true)
                    {
                        // The jump is clamped: e.g. with 20 rows, row 5 goes to 8 and row 18 goes
                        // to 19; PageUp from row 1 goes to 0.
                        int i = Mathf.Clamp(SelectedAchievement + NUM_ROWS_VISIBLE, 0, AchievementItemButtons.Count - 1);
                        AchievementItemButtons[i].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Input.GetKey(KeyCode.PageUp) == true && AutoRepeatDelay() == true)
                    {
                        int i = Mathf.Clamp(SelectedAchievement - NUM_ROWS_VISIBLE, 0, AchievementItemButtons.Count - 1);
                        AchievementItemButtons[i].ClickButton();
                        ScrollItemIntoView(0);
                    }
                }
                break;
            case TAB_GROUPS.CLOSE:
                if (Globals.GUIController.KeyBoardMouseClick() == true)
                {
                    CloseButton.GetComponent<AchievementsWindowGSButton>().ClickButton();
                }
                break;
        }

        // Controller confirm activates the close button
        if (Globals.GUIController.InputNavUI_GetControllerDown(0) == true)
        {
            // This check runs in every tab group, so controller confirm closes the window even
            // while the list has focus.
            CloseButton.GetComponent<AchievementsWindowGSButton>().ClickButton();
        }
    }

    /* Calculates if a key is held down long enough, with correct repeat intervals */
    bool AutoRepeatDelay()
    {
        // Example: for a key pressed at t = 0, the call returns true at once, then false until
        // more than 0.5 s have passed; after that it returns true at most once per 0.1 s, on the
        // first frame past each gap.
        bool doIt = false;

        // Easy case. Process if new
        if (autoRepeatDoneOne == false)
        {
            doIt = true;
        }
        else
        {
            if (autoRepeatDoneOne == true && (Time.time - keyDownStartTime) > 0.5f &&
                (Time.time - autoRepeatLastTime) > 0.1f)
            {
                doIt = true;
            }
        }

        // Record it
        if (doIt == true)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
        }

        return doIt;
    }

    /* Automatically scroll and keep scrolling if up or down pressed */
    private void ScrollItemIntoView(int dir)
    {
        // Scrolls the newly selected row within the list container; callers pass 1 after moving to
        // a later row and 0 after moving to an earlier one.
        Globals.GUIController.GridScrollIntoView2(dir, AchievementItemButtons[SelectedAchievement].GetComponent<RectTransform>(),
            AchievementListContainer.GetComponent<RectTransform>(), false, false);
    }

    public void OpenWindow()
    {
        gameObject.SetActive(true);

        // Ready to accept input
        Globals.GUIController.ModalShow(gameObject);

        // ChangeTabGroup returns early when the list already has focus, so the first row is also
        // highlighted explicitly below.
        ChangeTabGroup(TAB_GROUPS.ACHIEVEMENTS);

        // Select the first achievement and highlight
        AchievementItemButtons[0].SelectButton();
        AchievementItemButtons[0].Highlight(true);
        TheScrollbar.value = 1;
        GetComponent<PanelBackground>().CalcBackground();

        // Get stats if needed - externally set by Steam system (to avoid timing issues with open windows and cancel)
        steamDataLoaded = Globals.Achievements.GotAchievementDataFromSteam();
        // Syncing steamDataLoaded here keeps Update from refreshing again on the next frame; the
        // rows are refreshed on every open, whether or not data has arrived.
        SteamClientWarning.SetActive(!steamDataLoaded);
        RefreshAchievements();
    }

    public void CloseWindow(bool openMenu)
    {
        // openMenu true re-enables the MainMenu component; Escape, controller cancel and both
        // button paths pass true.
        gameObject.SetActive(false);

        // De-active modal
        Globals.GUIController.ModalHide();

        // Starting menu prior to normal Title Menu?
        if (openMenu == true)
        {
            MainMenu.enabled = true;
        }
    }

    /// <summary>
    /// newGroup is a TAB_GROUPS value, or -1 to step forward (backward while Shift is held); -1
    /// always steps, while an explicit group equal to the current one does nothing.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        // No change
        if (newGroup != -1 && newGroup == CurrTabGroup)
        {
            return;
        }

        // Turn off prior tab group highlighting
        switch (CurrTabGroup)
        {
            case TAB_GROUPS.ACHIEVEMENTS:
                // The highlight is cleared on the old group before the index changes, so only one
                // group shows focus.
                AchievementItemButtons[SelectedAchievement].Highlight(false);
                break;
            case TAB_GROUPS.CLOSE:
                CloseButton.GetComponent<AchievementsWindowGSButton>().Highlight(false);
                break;
        }

        // Cycle to next group forward or back
        if (newGroup == -1)
        {
            // Forward
            if (Input.GetKey(KeyCode.LeftShift) == false && Input.GetKey(KeyCode.RightShift) == false)
            {
                // With two groups, stepping forward from CLOSE wraps to ACHIEVEMENTS, and stepping
                // backward from ACHIEVEMENTS wraps to CLOSE.
                CurrTabGroup++;
                if (CurrTabGroup > TAB_GROUPS.CLOSE)
                {
                    CurrTabGroup = TAB_GROUPS.ACHIEVEMENTS;
                }
            }
            else // Backwards
            {
                CurrTabGroup--;
                if (CurrTabGroup < TAB_GROUPS.ACHIEVEMENTS)
                {
                    CurrTabGroup = TAB_GROUPS.CLOSE;
                }
            }
        }
        else
        {
            CurrTabGroup = newGroup;
        }

        switch (CurrTabGroup)
        {
            case TAB_GROUPS.ACHIEVEMENTS:
                AchievementItemButtons[SelectedAchievement].Highlight(true);
                break;
            case TAB_GROUPS.CLOSE:
                CloseButton.GetComponent<AchievementsWindowGSButton>().Highlight(true);
                break;
        }
    }

    // Updated from button presses
    public void ButtonAction()
    {
        // Shared close path, reached from AchievementsWindowGSButton.ClickButton, including
        // Update's keyboard and controller triggers.
        Globals.SoundController.PlaySound(9);
        this.CloseWindow(true);
    }

    /* Loads in the data from the cache of achievement data gotten at startup when logged in */
    private void RefreshAchievements()
    {
        int got = 0;
        int tot = 0;
        // AchievementItemButtons, ACHIEVE_ENABLED and both icon arrays are all indexed by the same
        // achievement index, so each needs at least ACHIEVE_API_NAME.Length entries in the same
        // order.
        for (int i = 0; i < Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length; i++)
        {
            // Include only enabled achievements
            if (Consts.ACHIEVEMENTS.ACHIEVE_ENABLED[i])
            {
                AchievementItemButtons[i].gameObject.SetActive(true);

                // Only enabled achievements count toward the total, e.g. 5 names with 3 enabled
                // and 2 earned shows 2/3.
                tot++;
                if (Globals.Achievements.IsAchievementGot(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[i]))
                {
                    got++;
                    AchievementItemButtons[i].TheAchievementIcon.sprite = Globals.GUIController.AchievementIcons[i];
                    // These match the colours GetAchieveColor(false) gives rows that are neither
                    // hovered nor selected.
                    AchievementItemButtons[i].TheAchievementName.color = Globals.GUIController.OrangeMediumColor;
                    AchievementItemButtons[i].TheAchievementDesc.color = Globals.GUIController.OrangeMediumColor;
                }
                else
                {
                    AchievementItemButtons[i].TheAchievementIcon.sprite = Globals.GUIController.AchievementIconsGray[i];
                    AchievementItemButtons[i].TheAchievementName.color = Globals.GUIController.AchievementTextGrey;
                    AchievementItemButtons[i].TheAchievementDesc.color = Globals.GUIController.AchievementTextGrey;
                }
            }
            else // Hide this Achievement!
            {
                AchievementItemButtons[i].gameObject.SetActive(false);
            }
        }

        TheAchievementTots.text = got + "/" + tot;
    }

    /// <summary>
    /// Plain int constants let ChangeTabGroup step and wrap by arithmetic, which relies on
    /// ACHIEVEMENTS being the lowest value and CLOSE the highest.
    /// </summary>
    public static class TAB_GROUPS
    {
        public const int ACHIEVEMENTS = 0;
        public const int CLOSE = 1;
    }
}
