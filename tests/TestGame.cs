// Starts the game's scene through the host, as `dotnet run --project host` does, with HOME in a temporary folder.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
    public readonly string Home;
    public readonly StringWriter Output = new StringWriter();

    // The host's start, run until the main menu is ready (StartUp re-enables it after a second's calm); a home given is an earlier start's (the game started again).
    public TestGame(string home = null)
    {
        Home = home ?? Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", Home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        GameHost.Build();
        UnityEngine.Random.InitState(1);
        GameHost.Boot();
        Run("wait 3");
    }

    // A new game (the difficulty panel's choice) lands at the ship computer; the dev console unlocks every planet, the
    // teleporter's planet is clicked and its teleport button pressed, which loads the world scene.
    public void EnterWorld(int world, Action atShip = null)
    {
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(1);
        Run("wait 6");
        atShip?.Invoke();
        Globals.DataStoreGeneral.DevConsoleAvialable = true;
        Globals.GUIController.DisplayPanel("DEV_CONSOLE");
        Run("type unlock planets; unlock teleporters", "key Return", "key Escape");
        foreach (ShipPlanet planet in Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true))
            if (planet.PlanetID == world) UnityEngine.EventSystems.EventSystem.Click(planet.gameObject);
        UnityEngine.EventSystems.EventSystem.Click(Globals.ShipTeleporter.TeleportButton.gameObject);
        Run("wait 8");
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
