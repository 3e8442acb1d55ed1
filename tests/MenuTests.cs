// The main menu's new game, game select, settings and key bindings, driven as the player clicks them.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class MenuTests
{
    /// <summary>
    /// Path prefixes for the "click" commands; each ends in "/" so a child's name can be appended
    /// directly.
    /// </summary>
    const string Menu = "GUI/_MainMenu/ButtonContainer/";
    const string Select = "GUI/_MainMenu/PanelGameSelect/";

    /// <summary>
    /// Single() fails the test unless the game data file holds exactly one row for this game ID.
    /// </summary>
    static DataStoreDB.DataFields.GameData StoredGame(int gameID)
    {
        return Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, gameID, -1).Cast<DataStoreDB.DataFields.GameData>().Single();
    }

    static int StoredDifficulty(int gameID) { return StoredGame(gameID).DifficultyLevel.Value; }

    [Fact]
    public void NewGameStoresTheChosenDifficulty()
    {
        // The first game made in a fresh data folder is game 1, saved under GameSave_00001.
        using (TestGame game = new TestGame().NewGame(difficulty: "Hard"))
        {
            Assert.True(File.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001/GameData.dat"));
            Assert.Equal(GameDifficulty.BUTTONS.HARD, StoredDifficulty(1));
        }
    }

    [Fact]
    public void GameSelectListsLoadsAndRemovesSavedGames()
    {
        string home = new TestGame().NewGame(difficulty: "Insane").Home;
        // As an older version saved it: the game's line ends at its 150th field, after 25 hours of play.
        string saved = Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001/GameData.dat";
        // TrimEnd drops the trailing newline so the last field kept is clean; Take(150) cuts away
        // every later field.
        string[] fields = File.ReadAllText(saved).TrimEnd().Split('|').Take(150).ToArray();
        // 90000 s is 25 × 3600 s, which the list must show as "25h 00m 00s".
        fields[5] = "90000";
        fields[14] = "0";
        // Written back with "|" and a closing newline, as it was read.
        File.WriteAllText(saved, string.Join("|", fields) + "\n");
        using (TestGame game = new TestGame(home))
        {
            game.Run("click " + Menu + "Load Game", "wait 1");
            string screen = game.Screen();
            Assert.Contains("Game 1", screen);
            Assert.Contains("GameDifficulty: " + Consts.GAME_DIFFICULTY.TEXT[GameDifficulty.BUTTONS.INSANE], screen);
            Assert.Contains("GamePlayTime: 25h 00m 00s", screen);

            // A name typed over the selected one and ended by Return is saved; a blank one is refused with the game's message.
            game.Run("click " + Select + "RenameButton", "wait 0.5", "type Mars", "key Return", "wait 0.5");
            Assert.Equal("Mars", StoredGame(1).GameName);
            // The rename is typed with nothing after "type ", which leaves a blank name.
            game.Run("click " + Select + "RenameButton", "wait 0.5", "type ", "key Return", "wait 0.5");
            Assert.Contains("TheMsg: Game name cannot be blank.", game.Screen());
            game.Run(ClickOk, "wait 0.5");

            // The info box's second button declines the removal, so the save folder must still be
            // there.
            game.Run("click " + Select + "RemoveButton", "wait 1", "click GUI/_InfoBox/ButtonContainer/TheButtons (1)", "wait 1");
            Assert.True(Directory.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001"));

            // Confirmed with OK, the removal deletes the whole save folder.
            game.Run("click " + Select + "RemoveButton", "wait 1", ClickOk, "wait 1");
            Assert.False(Directory.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001"));
            // With its only game removed, the select panel is gone and Load Game no longer takes
            // clicks.
            Assert.Null(GameHost.FindPath(Select));
            Assert.False(Globals.GUIController._MainMenu.GetComponent<MainMenu>().MainMenuButtons[MainMenu.BUTTONS.LOAD_GAME].Background.raycastTarget);
        }
    }

    [Fact]
    public void SettingsAreSavedReadBackAndReset()
    {
        TestGame game = new TestGame();
        MainMenuSettings settings = Globals.GUIController._Settings;
        game.Run("click " + Menu + "Settings", "wait 1", "slide GUI/_Settings/AudioVolMusic 0.5", "slide GUI/_Settings/HudOpacity 0.3");
        // A slider changes the live setting at once, before OK; its label shows a percentage, so
        // 0.3 reads "(30)".
        Assert.Equal(0.3f, Globals.DataStoreGeneral.Settings.HUDAlpha);
        Assert.Equal("(30)", settings.HudOpacity.GetComponent<SliderSnap>().TheTextValue.text);
        // Turning fog off is explained first.
        game.Run("click GUI/_Settings/FogFlag", "wait 0.5");
        Assert.Contains("TheMsg: Turning off Fog will help", game.Screen());
        // One click on GraphicsFPS flips it, which is stored as 1 below. A list item's name holds
        // its index and its caption.
        game.Run(ClickOk, "wait 0.5", "click GUI/_Settings/GraphicsFPS", "click GUI/_Settings/GraphicsRes", "wait 0.5",
            "click GUI/_Settings/GraphicsRes/Dropdown List/Viewport/Content/Items/Item 0: 1280 x 720", "wait 0.5");
        Assert.Equal("1280 x 720", settings.GraphicsRes.captionText.text);
        Assert.Null(GameHost.FindPath("GUI/_Settings/GraphicsRes/Dropdown List"));
        game.Run("click GUI/_Settings/OK", "wait 1");
        Assert.False(settings.gameObject.activeSelf);
        // Flags are stored as 0 and 1: GraphicsFPS on is 1, fog off is 0.
        Assert.Equal(0.5f, StoredSettings().AudioVolMusic);
        Assert.Equal(1, StoredSettings().GraphicsFPS);
        Assert.Equal(0.3f, StoredSettings().HUDAlpha);
        Assert.Equal(1280, StoredSettings().GraphicsResWidth);
        Assert.Equal(0, StoredSettings().FogFlag);

        // Read back after a restart; Cancel puts the HUD back as it was; a reset brings back the shipped settings.
        using (game = new TestGame(game.Home))
        {
            // The restarted game has a new controller, so the panel is fetched again.
            settings = Globals.GUIController._Settings;
            game.Run("click " + Menu + "Settings", "wait 1");
            Assert.Equal(0.5f, settings.AudioVolMusic.value);
            Assert.Equal("1280 x 720", settings.GraphicsRes.captionText.text);
            game.Run("slide GUI/_Settings/HudOpacity 0.9");
            game.Run("click GUI/_Settings/Cancel", "wait 1");
            // Cancel undoes the 0.9 the slider had put live and returns to the 0.3 saved before.
            Assert.Equal(0.3f, Globals.DataStoreGeneral.Settings.HUDAlpha);
            // Reset asks first; once confirmed, it writes the shipped values to the file straight
            // away, with no settings OK needed.
            game.Run("click " + Menu + "Settings", "wait 1", "click GUI/_Settings/Reset", "wait 1", ClickOk, "wait 1");
            Assert.Equal(1f, settings.AudioVolMusic.value);
            Assert.Equal(1f, StoredSettings().AudioVolMusic);
            Assert.False(Globals.DataStoreGeneral.Settings.GraphicsFPS);
        }
    }

    [Fact]
    public void ResolutionListSplitsEachResolutionAndKeepsTheCurrentOneSelected()
    {
        using (TestGame game = new TestGame())
        {
            MainMenuSettings settings = Globals.GUIController._Settings;
            game.Run("click " + Menu + "Settings", "wait 1", "click GUI/_Settings/GraphicsRes", "wait 1");
            const string Items = "GUI/_Settings/GraphicsRes/Dropdown List/Viewport/Content/Items/";
            // Each item's label splits "1920 x 1080" into separate width and height texts.
            SettingsResLabel max = GameHost.FindPath(Items + "Item 2: 1920 x 1080/Item Label").GetComponent<SettingsResLabel>();
            Assert.Equal("1920", max.TheWidth.text);
            Assert.Equal("1080", max.TheHeight.text);
            Assert.Equal("720", GameHost.FindPath(Items + "Item 0: 1280 x 720/Item Label").GetComponent<SettingsResLabel>().TheHeight.text);
            GameObject current = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            Assert.NotNull(current.GetComponent<SettingsResolutionKeepInView>());
            // One child comes before Item 0 in the list's content, so the item for value n sits at
            // sibling index n + 1.
            Assert.Equal(settings.GraphicsRes.value + 1, current.transform.GetSiblingIndex());
            Assert.Equal(settings.DropDownRef0, GameHost.FindPath("GUI/_Settings/GraphicsRes/Dropdown List"));

            // Escape leaves the settings open while the list is shown; Return closes the list; closing the settings drops a list left open.
            game.Run("key Escape", "wait 1");
            Assert.True(settings.gameObject.activeSelf);
            game.Run("key Return", "wait 1");
            Assert.Null(GameHost.FindPath("GUI/_Settings/GraphicsRes/Dropdown List"));
            Assert.True(settings.gameObject.activeSelf);
            game.Run("click GUI/_Settings/GraphicsRes", "wait 1", "click GUI/_Settings/Cancel", "wait 1");
            Assert.False(settings.gameObject.activeSelf);
            // A destroyed Unity object converts to false, so a list left open is gone once the
            // settings close.
            Assert.False(settings.DropDownRef0);
            game.Run("click " + Menu + "Settings", "wait 1", "click GUI/_Settings/GraphicsRes", "wait 1");
            // Opened again, the list is built anew with all its items.
            Assert.NotNull(GameHost.FindPath(Items + "Item 1: 1600 x 900"));
        }
    }

    /// <summary>
    /// Reads every key binding row and picks one by KeyID; Single() fails on a missing or repeated
    /// ID.
    /// </summary>
    static DataStoreDB.DataFields.SettingsKeyBindData StoredKey(int keyID)
    {
        return Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsKeyBindData, null, -1, -1).Cast<DataStoreDB.DataFields.SettingsKeyBindData>().Single(k => k.KeyID == keyID);
    }

    // A key's (or controller button's) image clicked opens the bind window over the waiting panel; Escape closes the bind
    // window alone, the pending rebind kept. A key or a mouse button on two actions is refused and nothing saved; OK saves the
    // keys, mouse and controller buttons bound, Reset brings back the shipped keys; Controller enabled ticked off is kept.
    [Fact]
    public void KeysMouseAndControllerButtonsAreBoundConflictsShownSavedAndReset()
    {
        using (TestGame game = new TestGame())
        {
            const string Fire = "click " + Keys + "KeyItemsContainer/Fire Device/KeyAssignedImage", Pad = "click " + Keys + "KeyItemsContainer/Jetpack/KeyAssignedButtonImage";
            // A controller is plugged in (its button pressed) before the panel opens.
            game.Run("key Joystick1Button8", "wait 1.5", "click " + Menu + "Settings", "wait 1", "click GUI/_Settings/Key Bindings", "wait 1");
            game.Run("click " + Keys + "KeyItemsContainer/Jetpack/KeyAssignedImage", "wait 1");
            Assert.Contains("KeyAction: 'Jetpack'", game.Screen());
            // Space binds Jetpack; Fire's bind window is then opened and closed by Escape alone.
            game.Run("key Space", "wait 1", Fire, "wait 1", "key Escape", "wait 1");
            Assert.False(Globals.GUIController._KeyBindSet.activeSelf);
            Assert.True(Globals.GUIController._KeyBindings.activeSelf);
            game.Run(Pad, "wait 1", "key Escape", "wait 1");
            Assert.True(Globals.GUIController._KeyBindings.activeSelf);
            // Jetpack still reads Space, so the Escape that followed its binding kept it.
            Assert.Contains("KeyAssignedDesc: Space", game.Screen());

            // A mouse button on two actions (Fire Device moved onto the right button of Push / Pull Block) is refused, nothing saved.
            game.Run(Fire, "wait 1", "key Mouse1", "wait 1", "click " + Keys + "OK", "wait 1");
            Assert.Contains("Invalid. The Button 'Mouse Right' is assigned to 2 activities.", game.Screen());
            // The refusal saved nothing: Fire Device's mouse button is still 0 on file.
            Assert.Equal(0, StoredKey((int)KeyBindings.Control.PRI_PROJECTILE_FIRE).MouseButton);
            // Mouse2, the middle button, is free and is accepted.
            game.Run(ClickOk, "wait 1", Fire, "wait 1", "key Mouse2", "wait 1");
            // The left stick's button (joystick button 8) binds beside the key, which it leaves as it is.
            game.Run(Pad, "wait 1", "key Joystick1Button8", "wait 1");
            Assert.Contains("KeyAssignedDesc: Mouse Middle", game.Screen());

            // A key on two actions is refused and nothing is saved.
            game.Run("click " + Keys + "KeyItemsContainer/Move Right/KeyAssignedImage", "wait 1", "key A", "wait 1", "click " + Keys + "OK", "wait 1");
            Assert.Contains("Invalid. The key 'A' is assigned to 2 activities.", game.Screen());
            Assert.Equal((int)KeyCode.W, StoredKey((int)KeyBindings.Control.SECONDARY_CONFIRM).KeyCode);
            // (a click picks a row whose name holds "/")
            game.Run(ClickOk, "wait 1", "click " + Keys + "KeyItemsContainer/Push / Pull Block", "wait 1");
            Assert.Equal((int)KeyBindings.Control.PRI_MOVE_BLOCK, Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().SelectedKey);
            // D leaves no key on two actions, so OK saves and the panel closes.
            game.Run("click " + Keys + "KeyItemsContainer/Move Right/KeyAssignedImage", "wait 1", "key D", "wait 1", "click " + Keys + "OK", "wait 1");
            Assert.Null(GameHost.FindPath(Keys));
            Assert.Equal((int)KeyCode.Space, StoredKey((int)KeyBindings.Control.SECONDARY_CONFIRM).KeyCode);
            Assert.Equal(Consts.CONTROLLERS.BUTTON.STICK_L, StoredKey((int)KeyBindings.Control.SECONDARY_CONFIRM).ControllerButton);
            Assert.Equal(2, StoredKey((int)KeyBindings.Control.PRI_PROJECTILE_FIRE).MouseButton);
            // A binding never touched is saved with its own key.
            Assert.Equal((int)KeyCode.H, StoredKey((int)KeyBindings.Control.EXT_HUD_NO_CLEAN).KeyCode);
            // The bindings in memory follow the file as soon as OK saves.
            Assert.Equal(KeyCode.Space, Globals.GUIController.SettingsKeyBindings[(int)KeyBindings.Control.SECONDARY_CONFIRM].KeyCode);

            game.Run("click GUI/_Settings/Key Bindings", "wait 1", "click " + Keys + "Reset", "wait 1", ClickOk, "wait 1");
            Assert.Equal((int)KeyCode.W, StoredKey((int)KeyBindings.Control.SECONDARY_CONFIRM).KeyCode);
            Assert.Equal(KeyCode.W, Globals.GUIController.SettingsKeyBindings[(int)KeyBindings.Control.SECONDARY_CONFIRM].KeyCode);

            // Controller enabled ticked off covers the controller's settings at once; OK, then the settings' OK saves it.
            game.Run("click " + Keys + "ControllerEnabled");
            Assert.True(Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().ControllerDisablePanel.activeInHierarchy);
            game.Run("click " + Keys + "OK", "wait 1", "click GUI/_Settings/OK", "wait 1");
            Assert.Equal(0, StoredSettings().ControllerEnabled);
        }
    }

    // The Skip Tutorial box ticked at New Game is kept in the settings; after a restart the next New Game has it ticked and skips the tutorial.
    [Fact]
    public void SkipTutorialTickedAtNewGameIsKeptAfterARestart()
    {
        // Only the folder of the first game, made with the box ticked, is kept; the game here
        // starts on it.
        using (TestGame game = new TestGame(new TestGame().NewGame(true).Home))
        {
            game.Run("click " + Menu + "New Game", "wait 1");
            Assert.True(Globals.GUIController._GameDifficulty.GetComponent<GameDifficulty>().SkipTutorial.isOn);
            // The wait covers the load before the stage is read.
            game.Run("click GUI/_GameDifficulty/Start", "wait 6");
            Assert.Equal(99, Globals.DataStoreGeneral.TutorialStage);
        }
    }
}
