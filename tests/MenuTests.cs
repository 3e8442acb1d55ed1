// J2-J4: the main menu's new game, game select, settings and key bindings, driven as the player clicks them.
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    const string Menu = "GUI/_MainMenu/ButtonContainer/";
    const string Select = "GUI/_MainMenu/PanelGameSelect/";

    static string NewGame(TestGame game, string difficulty)
    {
        game.Run("click " + Menu + "New Game", "wait 1", "click GUI/_GameDifficulty/" + difficulty, "wait 1", "click GUI/_GameDifficulty/Start", "wait 1");
        return game.Home;
    }

    static int StoredDifficulty(int gameID)
    {
        return Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, gameID, -1).Cast<DataStoreDB.DataFields.GameData>().Single().DifficultyLevel.Value;
    }

    [Fact]
    public void NewGameStoresTheChosenDifficulty()
    {
        using (TestGame game = new TestGame())
        {
            NewGame(game, "Hard");
            Assert.True(File.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001/GameData.dat"));
            Assert.Equal(GameDifficulty.BUTTONS.HARD, StoredDifficulty(1));
        }
    }

    [Fact]
    public void GameSelectListsLoadsAndRemovesSavedGames()
    {
        string home = NewGame(new TestGame(), "Insane");
        using (TestGame game = new TestGame(home))
        {
            game.Run("click " + Menu + "Load Game", "wait 1");
            string screen = game.Screen();
            Assert.Contains("Game 1", screen);
            Assert.Contains("GameDifficulty: " + Consts.GAME_DIFFICULTY.TEXT[GameDifficulty.BUTTONS.INSANE], screen);

            game.Run("click " + Select + "RemoveButton", "wait 1", "click GUI/_InfoBox/Buttons/TheButtons (1)", "wait 1");
            Assert.True(Directory.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001"));

            game.Run("click " + Select + "RemoveButton", "wait 1", "click GUI/_InfoBox/Buttons/TheButtons (0)", "wait 1");
            Assert.False(Directory.Exists(Globals.DataStoreDB.GameFullPath + Globals.DataStoreDB.GameSaveRelPath + "GameSave_00001"));
            Assert.Null(GameHost.FindPath(Select));
            Assert.False(Globals.GUIController._MainMenu.GetComponent<MainMenu>().MainMenuButtons[MainMenu.BUTTONS.LOAD_GAME].Background.raycastTarget);
        }
    }
}
