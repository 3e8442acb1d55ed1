/*
 * Runs the pause menu. OpenWindow sets Time.timeScale to 0, shows the modal and registers a
 * controller callback. CloseWindow undoes each of those steps. Update moves a highlight with keys
 * or controller, with selectedButton as an index into EscMenuButtons (-1 means none). It also
 * clicks the highlighted button or closes on Escape. Clicks go through ButtonAction, which blocks
 * input, plays sound 9 and waits its length in real time before opening settings, quitting or
 * closing. Quitting saves and leaves at once in the ship. On a world, it first asks for
 * confirmation and fades the music out.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class EscMenu : MonoBehaviour
{
    /// <summary>
    /// These values are the indices of the matching entries in EscMenuButtons.
    /// </summary>
    public static class BUTTONS
    {
        public const int SETTINGS = 0;
        public const int QUIT_GAME = 1;
        public const int CANCEL = 2;
        public const int CLOSE = 3;
    }

    #region ========== VARIABLES ==========

    public EscMenuButton[] EscMenuButtons;
    public int selectedButton = -1;
    public GameObject PanelDisable;
    public TextMeshProUGUI QuitGameButton;

    /// <summary>
    /// Real-time wait, because the menu sets Time.timeScale to 0 and a scaled wait would never
    /// finish.
    /// </summary>
    private WaitForSecondsRealtime WFSR;

    #endregion ========== VARIABLES ==========

    #region ========== OPEN/CLOSE WINDOW ==========

    private void Awake()
    {
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    /// <summary>
    /// Any return to the enabled state clears the input block that DisablePanel set.
    /// </summary>
    private void OnEnable()
    {
        EnablePanel();
    }

    #endregion ========== OPEN/CLOSE WINDOW ==========

    #region ========== UPDATE ==========

    void Update()
    {
        //KEYBOARD BUTTON MOVEMENT
        if (selectedButton == -1)
        {
            // With nothing highlighted, any up, down or Home input, or controller direction 8 or
            // 10, highlights the first button.
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home) || Globals.GUIController.InputNavUI_GetControllerDown(8) || Globals.GUIController.InputNavUI_GetControllerDown(10))
            {
                EscMenuButtons[0].SelectButton();
                Globals.SoundController.PlaySound(9);
            }

            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End))
            {
                EscMenuButtons[EscMenuButtons.Length - 1].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
        }
        else
        {
            //KEYBOARD BUTTON MOVEMENT
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetControllerDown(10))
            {
                // Movement stops at either end and does not wrap around.
                if (selectedButton != EscMenuButtons.Length - 1) {
                    EscMenuButtons[selectedButton + 1].SelectButton();
                    Globals.SoundController.PlaySound(9);
                }
            }
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetControllerDown(8))
            {
                if (selectedButton != 0)
                {
                    EscMenuButtons[selectedButton - 1].SelectButton();
                    Globals.SoundController.PlaySound(9);
                }
            }
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home))
            {
                EscMenuButtons[0].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End))
            {
                EscMenuButtons[EscMenuButtons.Length - 1].SelectButton();
                Globals.SoundController.PlaySound(9);
            }
            
            if (Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(0))
            {
                EscMenuButtons[selectedButton].ClickButton();
            }
        }

        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            CloseWindow();
        }
    }

    private void CloseWindow()
    {
        // -1 is treated as being in the ship, so only a world has a level to unpause.
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            Globals.LevelController.UnPauseGame();
        }

        Time.timeScale = 1f;
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            //IN SHIP
            Globals.SoundController.ChangeVol(30, 1f);
        }

        // false removes the callback that OpenWindow registered with true.
        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, false);
    }

    public void OpenWindow()
    {
        Time.timeScale = 0f;

        // The previous highlight is cleared, except for index 3, which is skipped.
        if (selectedButton != -1 && selectedButton != 3)
        {
            EscMenuButtons[selectedButton].UnSelectButton();
        }
        //AM I IN A WORLD?
        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            // In the ship, quitting saves first (see QuitGame), so the label says so.
            QuitGameButton.text = "Save & Exit";
        }
        else
        {
            QuitGameButton.text = "Quit Game";
        }
        selectedButton = -1;

        EnablePanel();

        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);

        // The background is recalculated after the object is active and the modal is shown.
        GetComponent<PanelBackground>().CalcBackground();

        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            EscMenuButtons[0].SelectButton();
        }

        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);
    }

    #endregion ========== OPEN/CLOSE WINDOW ==========

    #region ========== DISABLE/ENABLE PANEL ==========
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

    #endregion ========== DISABLE/ENABLE PANEL ==========

    #region ========== ACTIONS ==========

    public void ButtonAction()
    {
        DisablePanel();
        Globals.SoundController.PlaySound(9);
        StartCoroutine(ButtonActionInternal());
    }

    /// <summary>
    /// For settings, the settings window receives this menu, and input stays blocked until the
    /// component is enabled again.
    /// </summary>
    public IEnumerator ButtonActionInternal()
    {
        yield return WFSR;

        switch (selectedButton)
        {
            case BUTTONS.SETTINGS:
                Globals.GUIController._Settings.OpenWindow(this);
                break;
            case BUTTONS.QUIT_GAME:
                QuitGame();
                break;
            case BUTTONS.CANCEL:
            case BUTTONS.CLOSE:
                CloseWindow();
                break;
        }
    }

    private void QuitGame()
    {
        // Achievements are saved locally before either quit path.
        Globals.Achievements.AchievementsSaveLocal();

        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            Globals.ShipComputer.SaveGame();
            // The time scale is restored before leaving, because the menu set it to 0.
            Time.timeScale = 1f;
            QuitForReal();
        }
        else
        {
            string[] options = { "Quit", "Cancel" };
            // The first option, "Quit", runs QuitForReal. The second, "Cancel", closes the menu.
            System.Action[] actions = { () => { 
                QuitForReal();
            }, () =>
            {
                CloseWindow();
            } };

            Globals.GUIController.DisplayModalInfo("If you quit now, you will lose any progress since teleporting onto the planet!<br>Are you sure?", options, actions, 0, 1, 0);
        }
    }

    private void QuitForReal()
    {
        //AM I IN A WORLD?
        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            //NOT ON A WORLD
            QuitGameInternal();
        }
        else
        {
            //ON A WORLD
            Globals.SoundController.GameUnPause();
            // On a world, sounds are unpaused so that the current music can fade out over 0.25
            // seconds. QuitGameInternal then runs as the fade's callback.
            Globals.SoundController.FadeOut(Globals.SoundController.CurrMusic, 0.25f, QuitGameInternal);
        }
    }

    private void QuitGameInternal()
    {
        Globals.GUIController.QuitGame("MAIN_MENU", gameObject);
        Utils.Trace.InWorld = false;
    }
    #endregion ========== ACTIONS ==========

    #region ========== CONTROLLER SETUP ==========

    /// <summary>
    /// Registered by OpenWindow. It highlights the first button when a controller is active and
    /// nothing is highlighted yet.
    /// </summary>
    public void ControllerPluginSetup()
    {
        //*CONTROLLERS
        if (Globals.DataStoreGeneral.IsControllerActive() && selectedButton == -1)
        {
            EscMenuButtons[0].SelectButton();
        }
    }

    #endregion ========== CONTROLLER SETUP ==========
}
