using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; 

   
// This code goes on the Panel - MainMenuGameSelect prefab 

public class MainMenuGameSelect : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Keyboard focus groups of the window. Tab cycling in ChangeTabGroup wraps between 0 and 4, so
    /// the values must stay consecutive, with CANCEL the highest.
    /// </summary>
    public static class TAB_GROUPS
    {
        public const int GAMES = 0;
        public const int REMOVE = 1;
        public const int RENAME = 2;
        public const int LOAD = 3;
        public const int CANCEL = 4;
    }

    // --------------------

    public MainMenu MainMenu;
    public GameObject RemoveButton;
    public GameObject RenameButton;
    public GameObject LoadButton;
    public GameObject CancelButton;

    /// <summary>
    /// Holds the game rows first, then any filler rows. Each game row's sibling index matches its
    /// gameButtons index.
    /// </summary>
    public GameObject GameSelectList; // The prefab for the content in the scrollview, this list get populated and we add/delete our buttons from here.
    
    public TextMeshProUGUI GameCreated;
    public TextMeshProUGUI GameLastPlayed;
    public TextMeshProUGUI GamePlayTime;
    public TextMeshProUGUI GameDifficulty;

    public int CurrTabGroup; // TAB_GROUPS

    /// <summary>
    /// -1 means no game is selected. Any other value is an index into gameButtons.
    /// </summary>
    public int SelectedButton = -1; // The current clicked/last highlighted game
    public List<MainMenuGSItemButton> gameButtons = new List<MainMenuGSItemButton>();
    public GameObject PanelDisable; // Prevent click input when panel disabled
    public Scrollbar TheScrollbar;
    public GameObject SelectedItemOverlay;
    public GameObject GameButtonPrefab;
    public GameObject GameButtonFillerPrefab;
    /// <summary>
    /// Set by MainMenuGSItemButton.endEditDelegate. Update clears it and skips exactly one frame.
    /// </summary>
    public bool interceptKeypress; // Intercept if Enter or Escape pressed while in ItemButton name edit mode 


    /// <summary>
    /// Step size for Page Up/Down, and the minimum row count that filler rows make up.
    /// </summary>
    private const int NUM_ROWS_VISIBLE = 3; // Need to change this if more rows ever shown in the ScrollRect

    // -----------


    void Awake()
    {
        // A single instance is expected. The last one to wake holds the global.
        Globals.MainMenuGameSelect = this;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) // left-click 
        {
            // A left click on the panel's own area returns focus to the games list.
            ChangeTabGroup(TAB_GROUPS.GAMES, false);
        }
    }


    void Update()
    {
        if (interceptKeypress) // Don't run any code below if MainMenuGSItemButton.endEditDelegate() is doing some work 
        {
            interceptKeypress = false;
            return;
        }


        // To get the player out of game name edit mode with the keyboard or controller
        // Because unlike other controls, this one wants to give the user access to all keys,
        // including special keys like space, spacebar, joystick buttons etc as valid input.
        // Main problem is that pressing up and down (arrows or joystick) will be captured by the edit box
        // ---------
        
        if (SelectedButton != -1 && gameButtons[SelectedButton].TheGameName.isFocused)
        {
            // While the name is being edited, controller button 0 ends the edit. The return stops
            // the same press from reaching the Load shortcut at the end of Update.
            if (Globals.GUIController.InputNavUI_GetControllerDown(0))
            {
                gameButtons[SelectedButton].TheGameName.DeactivateInputField();
                return;
            }
            else if (Globals.GUIController.InputNavUI_GetControllerDown(1))
            {
                // Controller button 1 throws the edit away and saves the original name.
                gameButtons[SelectedButton].CancelInput();
                return;
            }
        }

        // All list navigation and shortcuts are suppressed while the field has focus, because it
        // takes arrows and other keys as text.
        if (SelectedButton != -1 && gameButtons[SelectedButton].TheGameName.isFocused)
        {
            return;
        }
        
        // To get the auto repeat delay when a key is held down for keyboard up/down (& joystick/mouse are managed in their own function)
        if (Globals.GUIController.InputNavUI_AnyKeyDown())
        {
            // A fresh press resets auto-repeat, so each new press steps at once.
            keyDownStartTime = Time.time;
            autoRepeatLastTime = Time.time;
            autoRepeatDoneOne = false;
        }

        // Detect how many things that can navigate up/down the game button list are "down" at the moment (keyboard, mouse, controller or touchscreen)
        // Since we need to know if more than one device is active (to prevent both actions being executed and the list skipping twice)
        int actionDown = 0;
        
        // Counts every held navigation input. A step is taken only when exactly one input is held,
        // so two devices pressed together do not move the selection twice. Holding W and Up
        // together also counts as two and moves nothing.
        if (Input.anyKey) // Handle the keyboard input 
        {
            actionDown += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.W) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.S) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.Home) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.End) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.PageDown) ? 1 : 0;
            actionDown += Input.GetKey(KeyCode.PageUp) ? 1 : 0;
        }
        actionDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true) ? 1 : 0; // controller & touchscreen 
        actionDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true) ? 1 : 0; // and mouse


        if ((Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape)) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            // Escape or controller cancel closes the window and re-enables the main menu.
            CloseWindow(true);
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // -1 means step to the next group, or to the previous one with Shift held.
            ChangeTabGroup(-1, false); // Toggle tab groups 
        }

        switch (CurrTabGroup)
        {
            case (int)TAB_GROUPS.GAMES:
                if (Globals.GUIController.KeyBoardMouseClick()) // Makes the Enter/Space/Double-click of mouse operate the highlighted button 
                {
                    // Enter, Space or a double-click on the list acts like the Load button.
                    LoadButton.GetComponent<MainMenuGSButton>().ClickButton();
                }

                // Arrow up/down to change list selection
                if (actionDown == 1)
                {
                    // The bounds checks stop at the first and last rows. ScrollItemIntoView gets 1
                    // when moving down and 0 when moving up.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow) && AutoRepeatDelay() && SelectedButton < gameButtons.Count - 1)
                    {
                        gameButtons[SelectedButton + 1].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) && AutoRepeatDelay() && SelectedButton != 0)
                    {
                        gameButtons[SelectedButton - 1].ClickButton();
                        ScrollItemIntoView(0);
                    }
                    // Home and End are not rate-limited. Holding them reselects the same row every
                    // frame.
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home))
                    {
                        gameButtons[0].ClickButton();
                        ScrollItemIntoView(0);
                    }
                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End))
                    {
                        gameButtons[gameButtons.Count - 1].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Input.GetKey(KeyCode.PageDown) && AutoRepeatDelay()) // Page down
                    {
                        // Clamped to the list, e.g. row 5 of 7 pages down to min(8, 6) = 6.
                        int newBut = Mathf.Clamp(SelectedButton + NUM_ROWS_VISIBLE, 0, gameButtons.Count - 1);
                        gameButtons[newBut].ClickButton();
                        ScrollItemIntoView(1);
                    }
                    if (Input.GetKey(KeyCode.PageUp) && AutoRepeatDelay()) // Page up
                    {
                        int newBut = Mathf.Clamp(SelectedButton - NUM_ROWS_VISIBLE, 0, gameButtons.Count - 1);
                        gameButtons[newBut].ClickButton();
                        ScrollItemIntoView(0);
                    }
                }

                
                break;

            case (int)TAB_GROUPS.REMOVE:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    RemoveButton.GetComponent<MainMenuGSButton>().ClickButton();
                }
                break;

            case (int)TAB_GROUPS.RENAME:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    RenameButton.GetComponent<MainMenuGSButton>().ClickButton();
                }
                break;

            case (int)TAB_GROUPS.LOAD:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    LoadButton.GetComponent<MainMenuGSButton>().ClickButton();
                }
                break;

            case (int)TAB_GROUPS.CANCEL:
                if (Globals.GUIController.KeyBoardMouseClick())
                {
                    CancelButton.GetComponent<MainMenuGSButton>().ClickButton();
                }
                break;
        }

        // Remap joystick controls for the shortcut buttons if any button selected 
        // -----------


        if (Globals.GUIController.InputNavUI_GetControllerDown(21))
        {
            // The controller shortcuts fire whichever tab group has focus.
            RemoveButton.GetComponent<MainMenuGSButton>().ClickButton();
        }
        if (Globals.GUIController.InputNavUI_GetControllerDown(22))
        {
            RenameButton.GetComponent<MainMenuGSButton>().ClickButton();
        }
        if (Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            LoadButton.GetComponent<MainMenuGSButton>().ClickButton();
        }
    }

    private float keyDownStartTime = -1f;
    private float autoRepeatLastTime = -1f;


    private bool AutoRepeatDelay()
    {
        // True on the first call after a press. After that, it is true only once the key has been
        // held for more than 0.5 s, and then at most once every 0.1 s.
        bool retVal = ((!autoRepeatDoneOne) || (autoRepeatDoneOne && Time.time - keyDownStartTime > 0.5f && Time.time - autoRepeatLastTime > 0.10f));
        if (retVal)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
        }

        return retVal;
    }

    private bool autoRepeatDoneOne;


    private void ScrollItemIntoView(int dir)
    {
        // Scrolls to the selected row, so SelectedButton must already point at the new row.
        // ClickButton sets it before each call.
        Globals.GUIController.GridScrollIntoView2(dir, gameButtons[SelectedButton].GetComponent<RectTransform>(), GameSelectList.GetComponent<RectTransform>());
    }


    public void ChangeTabGroup(int newGroup, bool dontSetVisual)
    {
        // Stop repeated inputs to the same tab group 
        if (newGroup != -1)
        {
            // Reselecting the current group does nothing. -1 always proceeds.
            if (newGroup == CurrTabGroup)
                return;
        }
      

        // "Reset" the visual state of last tab pressed
        switch (CurrTabGroup)
        {
            case (int)TAB_GROUPS.GAMES:
                // The previous group's highlight is cleared before the new group is highlighted.
                gameButtons[SelectedButton].Highlight(false);
                break;
            case (int)TAB_GROUPS.LOAD:
                LoadButton.GetComponent<MainMenuGSButton>().Highlight(false);
                break;
            case (int)TAB_GROUPS.REMOVE:
                RemoveButton.GetComponent<MainMenuGSButton>().Highlight(false);
                break;
            case (int)TAB_GROUPS.RENAME:
                RenameButton.GetComponent<MainMenuGSButton>().Highlight(false);
                break;
            case (int)TAB_GROUPS.CANCEL:
                CancelButton.GetComponent<MainMenuGSButton>().Highlight(false);
                break;

        }


        if (newGroup == -1)
        {
            // Called from Update(), we are stepping through the tab group list 
            if (LoadButton.GetComponent<MainMenuGSButton>().Background.raycastTarget)  // Only allow stepping through the Tab groups if LoadButton clickable, i.e. if game selected 
            {
                // Wraps between 0 and 4, e.g. Shift+Tab from GAMES goes to CANCEL. If stepping is
                // blocked, the group stays the same but is still re-highlighted below.
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    CurrTabGroup--;
                    if (CurrTabGroup < 0)
                    {
                        CurrTabGroup = 4;
                    }
                }
                else
                {
                    CurrTabGroup++;
                    if (CurrTabGroup > 4)
                    {
                        CurrTabGroup = 0;
                    }
                }
            }
        }
        else
        {
            CurrTabGroup = newGroup;
        }


        // With dontSetVisual true, the old highlight is cleared and nothing new is lit.
        if (!dontSetVisual)
        {
            switch (CurrTabGroup)
            {
                case (int)TAB_GROUPS.GAMES:
                    gameButtons[SelectedButton].Highlight(true);
                    break;
                case (int)TAB_GROUPS.LOAD:
                    LoadButton.GetComponent<MainMenuGSButton>().Highlight(true);
                    break;
                case (int)TAB_GROUPS.REMOVE:
                    RemoveButton.GetComponent<MainMenuGSButton>().Highlight(true);
                    break;
                case (int)TAB_GROUPS.RENAME:
                    RenameButton.GetComponent<MainMenuGSButton>().Highlight(true);
                    break;
                case (int)TAB_GROUPS.CANCEL:
                    CancelButton.GetComponent<MainMenuGSButton>().Highlight(true);
                    break;

            }
        }
    }


    public void CloseWindow(bool openMenu)
    {
        // Deactivating the object also stops its Update.
        this.gameObject.SetActive(false);
        Globals.GUIController.ModalHide();

        if (openMenu)
        {
            this.MainMenu.enabled = true;
        }
    }


    public void OpenWindow()
    {
        this.gameObject.SetActive(true);
        Globals.GUIController.ModalShow(this.gameObject);
        EnablePanel();
        ChangeTabGroup((int)TAB_GROUPS.GAMES, false);
        // Always starts on the first game, whatever was selected before. The row list must not be
        // empty here.
        gameButtons[0].SelectButton();
        gameButtons[0].Highlight(true);
        TheScrollbar.value = 1f;
        this.GetComponent<PanelBackground>().CalcBackground();
    }


    private bool RemoveGame() // returns true if game was removed AND NOT list is empty
    {
        // Only called of SelectedButton is valid and Tab group = REMOVE 
        bool retVal = false;

        // Precondition: SelectedButton is valid. The list is rebuilt right after the deletion, and
        // the selection is clamped to the new last row if needed.
        Globals.DataStoreDB.DeleteGame(gameButtons[SelectedButton].GetGameID());
        if (LoadGamesIn() != 0) // If not the last game removed, scroll and signal OK
        {
            ScrollItemIntoView(0);
            retVal = true;
        }

        return retVal;
    }



    public int LoadGamesIn() // returns the number of games found 
    {
        int gamesFound = 0;


        // Load in as many as fit in the ScrollRect, scrollrect will handle the rest 
        // ----------

        // First unparent the SelectedItemOverlay
        SelectedItemOverlay.transform.SetParent(GameSelectList.transform.parent, false);
        // Move the gradient back to the beginning to prevent ad-hoc sibling ordering problems when poo
        SelectedItemOverlay.transform.SetAsFirstSibling();
        // The overlay was moved out of the list above because it sits inside the selected row and
        // would otherwise be destroyed with it.
        SelectedItemOverlay.SetActive(false);

        // Then clear the game list 
        List<GameObject> toDestroyList = new List<GameObject>();
        // Children are collected first and destroyed afterwards, so the transform is not changed
        // while it is being enumerated.
        foreach (Transform child in GameSelectList.transform)
        {
            toDestroyList.Add(child.gameObject);
        }

        foreach (GameObject playerGO in toDestroyList)
        {
            // DestroyImmediate removes the old rows from the hierarchy now. Otherwise the new
            // rows' sibling indices would be offset and stop matching gameButtons.
            GameObject.DestroyImmediate(playerGO);
        }
        gameButtons.Clear();

        // Read all data from game save folders and make a button for each game
        // Add a short PContainer, with Ransome%, last played, game name and button type = load
        // Pressing load knows witch button was pressed
        // Only load games that have saves (at least one save) DataStoreDB.GameSaveRelPath 

        float rectSizeOfMenu = 0f;

        string[] dirs = System.IO.Directory.GetDirectories(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath, "GameSave_?????");
        // Sorted so rows keep a stable order between reloads, which the index-based reselection
        // below depends on.
        System.Array.Sort(dirs);
        foreach (string dir in dirs)
        {
            // The game ID is the last five characters of the folder name. Int32.Parse throws if
            // they are not digits.
            int gameID = System.Int32.Parse(dir.Substring(dir.Length - 5)); // Substring removes prefix (i.e. the folder path)  

            var dataList = Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, gameID, -1);
            foreach (DataStoreDB.DataFields.GameData dataRec in dataList)
            {
                gamesFound++;
                // Float division: 3 of 8 gives 37.5. A total of zero gives Infinity or NaN rather
                // than throwing.
                float gotPercent = (((float)dataRec.NumRansomItemsGot.Value / (float)dataRec.NumRansomItemsToGet.Value) * 100f);

                GameObject newBut = (GameObject)Instantiate(GameButtonPrefab, GameSelectList.transform);

                // Unnamed games are shown as "Game " plus the ID. That text also becomes
                // OrigGameName.
                if (dataRec.GameName == "")
                {
                    newBut.GetComponent<MainMenuGSItemButton>().TheGameName.text = string.Format("Game {0}", gameID.ToString());
                }
                else 
                { 
                    newBut.GetComponent<MainMenuGSItemButton>().TheGameName.text = dataRec.GameName;
                }


                string finishedStr = "";
                if (dataRec.Finished != 0)
                {
                    finishedStr = ", Game Completed";
                }
                newBut.GetComponent<MainMenuGSItemButton>().TheGameDesc.text = string.Format("(Ransom: {0}%{1})", gotPercent.ToString("F1"), finishedStr);

                // Give game name a lisner so we can see when it's edited 

                newBut.GetComponent<MainMenuGSItemButton>().TheGameName.onEndEdit.AddListener(delegate { newBut.GetComponent<MainMenuGSItemButton>().endEditDelegate(); } );


                // Height of a row. All rows are assumed to be the same size.
                rectSizeOfMenu = newBut.GetComponent<RectTransform>().sizeDelta.y; // Save this off, it will be the same for all items

                newBut.GetComponent<MainMenuGSItemButton>().ThePanel = this; // Need this so we can access Class-defined variables/code 

                // data for "running" program 
                MainMenuGSItemButton b = newBut.GetComponent<MainMenuGSItemButton>();

                // GameTime is play time plus ship time, each truncated to int before adding.
                MainMenuGSItemButton.GameInfo x = new MainMenuGSItemButton.GameInfo
                {
                    GameID = gameID,
                    Created = dataRec.Created.Value,
                    LastPlayed = dataRec.LastPlayed.Value,
                    GameTime = (int)dataRec.PlayTime.Value + (int)dataRec.StatsShipTime.Value,
                    GameDifficulty = dataRec.DifficultyLevel.Value,
                    OrigGameName = newBut.GetComponent<MainMenuGSItemButton>().TheGameName.text 
                };
                b.SetInfo(x);
                gameButtons.Add(newBut.GetComponent<MainMenuGSItemButton>());
            }
        }

        // Filler rows are added after all game rows, so they never shift the rows' indices.
        if (gamesFound < NUM_ROWS_VISIBLE) // Fake 'enough' items so that scrollbar doesn't start being "draggable" 
        {
            for (int i = 0; i < (NUM_ROWS_VISIBLE - gamesFound); i++)
            {
                Instantiate(GameButtonFillerPrefab, GameSelectList.transform);
            }
        }

        
        // Content height counts game rows only: n·(h + s) − s + top + bottom padding. E.g. 4 rows
        // of 100 with spacing 10 and padding 5 and 5 give 440.
        GameSelectList.GetComponent<RectTransform>().sizeDelta = new Vector2(0, gameButtons.Count * (rectSizeOfMenu + GameSelectList.GetComponent<VerticalLayoutGroup>().spacing) - GameSelectList.GetComponent<VerticalLayoutGroup>().spacing + GameSelectList.GetComponent<VerticalLayoutGroup>().padding.top + GameSelectList.GetComponent<VerticalLayoutGroup>().padding.bottom);

        // With nothing selected, the first row is selected if there is one.
        if (SelectedButton == -1)
        {
            if (gameButtons.Count > 0)
            {
                gameButtons[0].ClickButton(); // Select the first one of the above 
            }
        }
        else if (gameButtons.Count == 0)
        {
            SelectedButton = -1;
        }
        else 
        {
            // Keeps the same index where possible, e.g. deleting the last of 5 rows (index 4)
            // leaves index 3 selected.
            if (SelectedButton >= gameButtons.Count)
            {
                SelectedButton = gameButtons.Count - 1;
            }
            gameButtons[SelectedButton].ClickButton(); // Select the same number button (as possible)
        }


        // With no games and the window open, the main menu's second button is disabled and the
        // window closes.
        if (SelectedButton == -1 && this.gameObject.activeInHierarchy == true)
        {
            NoGames(); // Called from OpenWindow and if no games found (so waitscreen can't be shown)
        }

        return gamesFound;
    }


    public void ButtonAction()
    {
        // PanelDisable blocks pointer input until EnablePanel.
        DisablePanel();

        Globals.SoundController.PlaySound(9);
        // The action waits for the click sound's length. Invoke takes the method name as a string,
        // so renaming ButtonActionInternal breaks it without a compile error.
        Invoke("ButtonActionInternal", Globals.SoundController.GetLength(9));
    }


    public void ButtonActionInternal() // Called when a MainMenuGSButton is clicked 
    {
        switch (CurrTabGroup) 
        {
            case (int)TAB_GROUPS.LOAD:
                System.DateTime saveRelease = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                // Created is Unix seconds. Saves older than the cutoff get a warning: OK loads the
                // game, Cancel only re-enables the panel.
                saveRelease = saveRelease.AddSeconds((double)gameButtons[SelectedButton].GetGameCreated());
                System.DateTime changedFromAlpha = new System.DateTime(2019, 6, 18, 0, 0, 0, System.DateTimeKind.Utc);
                if (saveRelease < changedFromAlpha)
                {
                    Globals.GUIController.DisplayModalInfo("This game save was created from an old Alpha test version and may have problems in this version. You should create a new game.<br>Are you sure you want to play with this save?", new string[ ] { "OK", "Cancel" }, new System.Action[ ] { ( ( ) => { Globals.GUIController.LoadGameFromID(gameButtons[SelectedButton].GetGameID()); }), ( ( ) => { EnablePanel(); }) });
                }
                else
                {
                    Globals.GUIController.LoadGameFromID(gameButtons[SelectedButton].GetGameID());
                }
                break;

            case (int)TAB_GROUPS.REMOVE:
                // RemoveGame returns false when the list is now empty. In that case LoadGamesIn
                // has already called NoGames while the window was active, so only the non-empty
                // case re-enables the panel.
                Globals.GUIController.DisplayModalInfo("Are you sure?", new string[] { "Remove", "Cancel" }, new System.Action[] { (() => { if (RemoveGame()) { EnablePanel(); ChangeTabGroup((int)TAB_GROUPS.GAMES, false); } /* else no need to do anything as game list is empty */ }), (() => { EnablePanel(); }) });
                break;

            case (int)TAB_GROUPS.RENAME:
                EnablePanel(); // Any text input field panel shouldn't be disabled, rest are disabled for modal queries
                ChangeTabGroup((int)TAB_GROUPS.GAMES, false);
                ScrollItemIntoView(0); // Needed for instances when a sbove game (selectedButton - 1) has been deleted 

                // Reapplies the selected look and overlay before the field takes focus.
                gameButtons[SelectedButton].SelectButton(); // "Re highlight" this button, could be done better
                // Puts the row's name field into input mode. The onEndEdit listener set in
                // LoadGamesIn saves the name when editing ends.
                gameButtons[SelectedButton].TheGameName.ActivateInputField(); // This will select it to input mode
                break;

            case (int)TAB_GROUPS.CANCEL:
                CloseWindow(true);
                break;
        }
    }


    public void DisablePanel()
    {
        // Update does not run while this script is disabled.
        this.enabled = false;
        PanelDisable.SetActive(true);
    }
    public void EnablePanel()
    {
        this.enabled = true;
        PanelDisable.SetActive(false);
    }

    private void NoGames()
    {
        this.MainMenu.MainMenuButtons[1].DisableButton();
        this.CloseWindow(true);
    }
}
