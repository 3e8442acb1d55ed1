// J1: the host starts the game's scene; StartUp makes the data folders, copies the game data, loads the settings and shows the main menu.
using System;
using System.IO;
using Xunit;

public class StartTest
{
    [Fact]
    public void StartShowsTheMainMenu()
    {
        string home = Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        try
        {
            GameHost.Build();
            GameHost.Boot();
            GameHost.Run("wait 3", TextWriter.Null);
            StringWriter screen = new StringWriter();
            GameHost.Show(screen);

            Assert.True(Globals.GUIController.IsPanelOpen("MAIN_MENU"));
            Assert.True(Globals.GUIController._MainMenu.GetComponent<MainMenu>().enabled);
            Assert.Contains("New Game", screen.ToString());
            Assert.Equal(1.001f, Globals.DataStoreGeneral.Settings.VersionNum);
            Assert.StartsWith(home, Globals.DataStoreDB.GameFullPath);
            Assert.True(File.Exists(Globals.DataStoreDB.GameFullPath + "GameData/GameGridData_0.dat"));
        }
        finally
        {
            if (Directory.Exists(home)) Directory.Delete(home, true);
        }
    }
}
