// J17, J18: the fixtures of a loaded world, and the packet panel that shows and gives out a chest's or grave's loot.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FixtureTests
{
    static void EnterWorld(TestGame game, int world)
    {
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(1);
        game.Run("wait 6");
        Globals.DataStoreGeneral.DevConsoleAvialable = true;
        Globals.GUIController.DisplayPanel("DEV_CONSOLE");
        game.Run("type unlock planets; unlock teleporters", "key Return", "key Escape");
        foreach (ShipPlanet planet in Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true))
            if (planet.PlanetID == world) UnityEngine.EventSystems.EventSystem.Click(planet.gameObject);
        UnityEngine.EventSystems.EventSystem.Click(Globals.ShipTeleporter.TeleportButton.gameObject);
        game.Run("wait 8");
    }

    [Fact]
    public void Scratch()
    {
        using (TestGame game = new TestGame())
        {
            EnterWorld(game, 0);
            System.Console.WriteLine(game.Output.ToString());
            System.Console.WriteLine("world " + Globals.DataStoreGeneral.CurrWorldID + " level " + (Globals.LevelController != null));
        }
    }
}
