// Starts the game's scene through the host, as `dotnet run --project host -- -console` does, with HOME in a temporary folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Globals, the log event and the environment variables are shared by the whole process, so the
/// assembly runs one test at a time. Each instance gets its own HOME, and Dispose removes it.
/// </summary>
public sealed class TestGame : IDisposable
{
    public const string Computer = "GUI/ScreenScalerUI/Computer(Clone)/", Teleporter = Computer + "ShipTeleporter/", Ok = "GUI/_InfoBox/ButtonContainer/TheButtons (0)", ClickOk = "click " + Ok, Keys = "GUI/_KeyBindings/";
    public readonly string Home;
    public readonly StringWriter Output = new StringWriter();
    // The exceptions the game's scripts log.
    public readonly List<string> Errors = new List<string>();

    // The host's start, run until the main menu is ready (StartUp re-enables it after a second's calm); a home given is an earlier start's (the game started again).
    public TestGame(string home = null)
    {
        Home = home ?? Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", Home);
        // Cleared so the data folder follows HOME, which StartTest checks with its path prefix.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        GameHost.Build();
        // What the host sets for -console (the test runner's command line is not the game's).
        Globals.DataStoreGeneral.DevConsoleAvialable = true;
        // Subscribed before Boot so that exceptions thrown while starting are recorded too.
        Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) Errors.Add(condition + stackTrace); };
        // Seeded before Boot so that every run draws the same numbers.
        UnityEngine.Random.InitState(1);
        GameHost.Boot();
        Run("wait 3");
    }

    // New Game, a difficulty (Normal is the panel's own), the tutorial skipped by its toggle or not, Start: the new game lands at the ship computer.
    public TestGame NewGame(bool skipTutorial = false, string difficulty = "Normal")
    {
        Run("click GUI/_MainMenu/ButtonContainer/New Game", "wait 1", "click GUI/_GameDifficulty/" + difficulty, skipTutorial ? "click GUI/_GameDifficulty/SkipTutorial" : "", "wait 1", "click GUI/_GameDifficulty/Start", "wait 6");
        return this;
    }

    // A returning player's game: started with the tutorial skipped, `saved` writing into its save, then the game started again.
    public static TestGame Restarted(Action saved = null)
    {
        string home = new TestGame().NewGame(true).Home;
        saved?.Invoke();
        // Same HOME as the first start, so this instance's Dispose removes the folder both starts
        // used.
        return new TestGame(home);
    }

    // Load Game, Load: the game listed first opens at the ship computer with nothing in front of it.
    public TestGame LoadGame()
    {
        Run("click GUI/_MainMenu/ButtonContainer/Load Game", "wait 1", "click GUI/_MainMenu/PanelGameSelect/LoadButton", "wait 6");
        Assert.True(Globals.GUIController._Computer.activeInHierarchy);
        Assert.False(Globals.ShipComputer.ScreenDisable.activeInHierarchy);
        return this;
    }

    // The intro's seven slides pressed through, then the tutorial's two lines of the AI.
    public void PressThroughIntro(bool skipTutorial = false)
    {
        // Nine presses cover seven slides and two AI lines. With the tutorial skipped the count
        // starts at 2, which leaves the seven slides.
        for (int i = skipTutorial ? 2 : 0; i < 9; i++) Run("key Return", "wait 1");
    }

    // The dev console opened by its keys (Ctrl+D), a command typed and entered; it stays open.
    public void DevConsole(string command)
    {
        Run("down LeftControl", "key D", "up LeftControl", "type " + command, "key Return");
    }

    // The info boxes in front clicked OK, one after another, until none is left.
    public TestGame CloseInfoBoxes()
    {
        // At most ten clicks, so a box that never closes cannot keep the loop going.
        for (int i = 0; i < 10 && GameHost.FindPath(Ok) != null; i++) Run(ClickOk, "wait 1");
        return this;
    }

    // The settings as the game has saved them.
    public static DataStoreDB.DataFields.SettingsData StoredSettings()
    {
        return Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsData, null).Cast<DataStoreDB.DataFields.SettingsData>().Single();
    }

    public static ShipPlanet Planet(int planetID)
    {
        // Inactive planets are searched too; First throws when no planet has the ID.
        return Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true).First(p => p.PlanetID == planetID);
    }

    public static string ClickPlanet(int planetID) { return "click " + Teleporter + "PlanetContainer/" + Planet(planetID).name; }

    // A new game through its intro; the dev console unlocks every planet, the world's planet is clicked and the teleport
    // button pressed, which loads the world scene.
    public TestGame EnterWorld(int world, bool skipTutorial = false, Action atShip = null)
    {
        NewGame(skipTutorial).PressThroughIntro(skipTutorial);
        atShip?.Invoke();
        DevConsole("unlock planets; unlock teleporters");
        // Escape first closes the dev console, which DevConsole leaves open.
        Run("key Escape", ClickPlanet(world), "wait 1", "click " + Teleporter + "TeleportButton", "wait 8");
        return this;
    }

    public void Run(params string[] commands)
    {
        foreach (string command in commands) GameHost.Run(command, Output);
    }

    public string Screen()
    {
        StringWriter screen = new StringWriter();
        GameHost.Show(screen);
        return screen.ToString();
    }

    public void Dispose()
    {
        if (Directory.Exists(Home)) Directory.Delete(Home, true);
    }
}
