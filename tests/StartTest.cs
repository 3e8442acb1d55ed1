// The host starts the game's scene; StartUp makes the data folders, copies the game data, loads the settings and shows the main menu.
using System.IO;
using Xunit;

public class StartTest
{
    [Fact]
    public void StartShowsTheMainMenu()
    {
        using (TestGame game = new TestGame())
        {
            Assert.True(Globals.GUIController.IsPanelOpen("MAIN_MENU"));
            Assert.True(Globals.GUIController._MainMenu.GetComponent<MainMenu>().enabled);
            Assert.Contains("New Game", game.Screen());
            Assert.Equal(1.001f, Globals.DataStoreGeneral.Settings.VersionNum);
            // The copied files must land under the temporary HOME, and the grid file shows the
            // game data was copied before the menu opened.
            Assert.StartsWith(game.Home, Globals.DataStoreDB.GameFullPath);
            Assert.True(File.Exists(Globals.DataStoreDB.GameFullPath + "GameData/GameGridData_0.dat"));
        }
    }
}
