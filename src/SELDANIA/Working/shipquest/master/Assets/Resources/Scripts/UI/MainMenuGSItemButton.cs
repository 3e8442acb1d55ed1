using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Globalization; // cultureinfo 

/// <summary>
/// One row in the saved game list. Its sibling index under GameSelectList is also its index in
/// ThePanel.gameButtons and the value stored in ThePanel.SelectedButton. Game rows must therefore
/// stay first among the list's children.
/// </summary>
public class MainMenuGSItemButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public MainMenuGameSelect ThePanel;
    public Image Background;
    public Image Outline;
    public TMP_InputField TheGameName;
    public TextMeshProUGUI TheGameDesc;
    public Image GradientImage;
    private GameInfo gameInfo;

    private float timeLastClicked = -1f; 

    public int GetGameID()
    {
        // Valid only after SetInfo. Until LoadGamesIn calls it, gameInfo is null.
        return gameInfo.GameID;
    }

    public int GetGameCreated()
    {
        return gameInfo.Created;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The selected row keeps its selected look. Hover styling applies only to the other rows.
        if (ThePanel.SelectedButton != this.transform.GetSiblingIndex())
        {
            Outline.color = Globals.GUIController.GreenColor;
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;

            TheGameName.textComponent.color = Globals.GUIController.OrangeLightColor;
            TheGameDesc.color = Globals.GUIController.OrangeLightColor;
        }
    }
    
    public void OnPointerExit(PointerEventData eventData)
    {
        if (ThePanel.SelectedButton != this.transform.GetSiblingIndex())
        {
            NormalItem();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) // left-click
        {
            // Clicking a row moves keyboard focus back to the games list before acting.
            ThePanel.ChangeTabGroup((int)MainMenuGameSelect.TAB_GROUPS.GAMES, false);
            // The double-click window is 0.5 s. It counts from the last single click, because
            // timeLastClicked is not updated on the second click.
            if (Time.time - timeLastClicked <= 0.5f)
            {
                DoubleClick();
            }
            else
            {
                timeLastClicked = Time.time;
                Globals.SoundController.PlaySound(9);
                ClickButton();
            }
        }
    }

    public void NormalItem()
    {
        Outline.color = Globals.GUIController.GreenColor;
        Outline.sprite = Globals.GUIController.Outline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        TheGameName.textComponent.color = Globals.GUIController.OrangeMediumColor;
        TheGameDesc.color = Globals.GUIController.OrangeMediumColor;
    }


    private void DoubleClick()
    {
        // Set directly so the Games highlight stays on the row. ButtonAction then loads the
        // selected game.
        ThePanel.CurrTabGroup = (int)MainMenuGameSelect.TAB_GROUPS.LOAD; // Avoid calling ChangeTabGroup() 
        ThePanel.ButtonAction(); // Load game
    }

    public void ClickButton()
    {
        if (ThePanel.CurrTabGroup == (int)MainMenuGameSelect.TAB_GROUPS.GAMES)      
        {
            Outline.color = Globals.GUIController.OrangeLightColor;
        }
        SelectButton();
    }

    
    public void SetInfo(GameInfo newInfo)
    {
        gameInfo = newInfo;
    }


    public void SelectButton()  // Move this button to the SelectedItemOverlay 
    {
        // Created is Unix seconds in UTC. InvariantCulture keeps the month names the same whatever
        // the system locale, e.g. 0 shows "01-Jan-1970".
        System.DateTime caldate = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        caldate = caldate.AddSeconds((double)gameInfo.Created);
        CultureInfo myFormatter = CultureInfo.InvariantCulture;
        ThePanel.GameCreated.text = caldate.ToString("dd-MMM-yyyy", myFormatter);

        // Zero means never played, and the field is left blank.
        if (gameInfo.LastPlayed == 0)
        {
            ThePanel.GameLastPlayed.text = "";
        }
        else
        {
            caldate = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            caldate = caldate.AddSeconds((double)gameInfo.LastPlayed);
            ThePanel.GameLastPlayed.text = caldate.ToString("dd-MMM-yyyy", myFormatter);
        }

        if (gameInfo.GameTime == 0)
        {
            ThePanel.GamePlayTime.text = "";
        }
        else
        {
            caldate = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            caldate = caldate.AddSeconds((double)gameInfo.GameTime);
            // Hours come from integer division, so they never wrap at 24. Minutes and seconds come
            // from the DateTime. E.g. 90125 s shows "25h 02m 05s".
            ThePanel.GamePlayTime.text = (gameInfo.GameTime / 3600).ToString() + "h " + string.Format("{0:D2}", caldate.Minute).ToString() + "m " + string.Format("{0:D2}", caldate.Second).ToString() + "s";
        }
        
        // GameDifficulty is used as an index, so it must be within Consts.GAME_DIFFICULTY.TEXT.
        ThePanel.GameDifficulty.text = Consts.GAME_DIFFICULTY.TEXT[gameInfo.GameDifficulty];


        if (ThePanel.SelectedButton != -1)
        {
            if (ThePanel.SelectedButton != this.transform.GetSiblingIndex())
            {
                // Clears the previous row's selected colours before this row takes over the
                // selection.
                ThePanel.gameButtons[ThePanel.SelectedButton].NormalItem(); // Remove colour from currently selected game button 
            }
        }

        ThePanel.SelectedButton = this.transform.GetSiblingIndex(); // The var is defined by the the ThePanel object grouping i.e. ThePanel.SelectedButton = ThePanel.gameButtons[ThePanel.SelectedButton]

        Outline.sprite = Globals.GUIController.Outline5px;
        Outline.color = Globals.GUIController.OrangeLightColor;
        TheGameName.textComponent.color = Globals.GUIController.OrangeLightColor;
        TheGameDesc.color = Globals.GUIController.OrangeLightColor;

        GradientImage.material = Globals.GUIController.MatGradientUILight;

        ThePanel.SelectedItemOverlay.SetActive(true);
        // With worldPositionStays false, the overlay keeps its local layout values when it moves
        // between rows.
        ThePanel.SelectedItemOverlay.transform.SetParent(this.transform, false);
        // Move the gradient back to the beginning to prevent ad-hoc sibling ordering problems when you have the game item button AFTER this item (happens )
        ThePanel.SelectedItemOverlay.transform.SetAsFirstSibling();
        // The overlay is 35 units larger than the row on each axis, e.g. a 400x80 row gives
        // 435x115.
        ThePanel.SelectedItemOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(this.GetComponent<RectTransform>().sizeDelta.x + 35f, this.GetComponent<RectTransform>().sizeDelta.y + 35f);
    }


    public void Highlight(bool highlight)
    {
        if (highlight)
        {
            ThePanel.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
            Outline.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            ThePanel.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            Outline.color = Globals.GUIController.GreenColor;
        }
    }


    /// <summary>
    /// Snapshot of one save's GameData row, taken by LoadGamesIn. OrigGameName is the name shown at
    /// load time and is not updated when the game is renamed.
    /// </summary>
    public class GameInfo // can't be static - non static member referenced problems
    {
        public int GameID;
        public int Created;
        public int LastPlayed;
        public int GameTime;
        public int GameDifficulty;
        public string OrigGameName;
    }



    public void CancelInput()
    {
        // Discards the edit. It puts back the name from the last list load and writes that name to
        // the database.
        string origName = gameInfo.OrigGameName;
        TheGameName.DeactivateInputField();
        TheGameName.text = origName;

        // Then save this name 
        SaveName();
    }

    /// <summary>
    /// Runs from onEndEdit. It always ends by saving whatever the field holds at that point. It
    /// also sets interceptKeypress, so the panel's next Update returns at once and the key that
    /// ended the edit does not also act on the list.
    /// </summary>
    public void endEditDelegate()  // Save the game name once user is done.  (On Return key, or onDisable) 
    {
        // Whitespace-only names are rejected. The row reverts to its original name, and a modal
        // blocks the panel until OK. SaveName still runs afterwards, so the reverted name is
        // written back.
        if (TheGameName.text.Trim() == "")
        {
            TheGameName.text = gameInfo.OrigGameName;
            ThePanel.DisablePanel();
            Globals.GUIController.DisplayModalInfo("Game name cannot be blank.", new string[] { "OK" }, new System.Action[] { (() => { ThePanel.EnablePanel(); }) });
        }

        for (int i = 0; i < this.transform.parent.childCount; i++)
        {
            // Skips filler rows, which have no MainMenuGSItemButton.
            if (this.transform.parent.GetChild(i).GetComponent<MainMenuGSItemButton>())
            {
                // All racing co-routines mean it's possible to start this up when it's already running (after this one) and as it gets cancelled, start this one again . . . . 
                // Ignore check for this button's name, no point - can be changed to self 
                if (this.transform.GetSiblingIndex() != i)
                {
                    // Exact, case-sensitive match against every other row's current text. A clash
                    // reverts this row to its original name.
                    if (TheGameName.text == this.transform.parent.GetChild(i).GetComponent<MainMenuGSItemButton>().TheGameName.text)
                    {
                        TheGameName.text = gameInfo.OrigGameName;
                        ThePanel.DisablePanel();
                        Globals.GUIController.DisplayModalInfo("That name is used for another game, please enter a different one.", new string[] { "OK" }, new System.Action[] { (() => { ThePanel.EnablePanel(); }) });
                    }
                }
            }
        }

        // Then save this name 
        SaveName();

        // Since we already don't want a return key to register (this is the normal way on Windows of accepting modal info) 
        ThePanel.interceptKeypress = true; // To make Update() local code not run if still in game name edit mode
    }

    private void SaveName()
    {
        // Then save this name 
        DataStoreDB.DataFields.GameData record = new DataStoreDB.DataFields.GameData
        {
            GameName = TheGameName.text
        };
        // Only GameName is set in the record written for this GameID.
        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, record, gameInfo.GameID);
    }
}
