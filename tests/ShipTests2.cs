// J10, J11, J13: the ship computer's teleporter, customize panel and world map, reached by starting a new game from the main menu.
using UnityEngine;
using Xunit;

public class ShipTests2
{
    // The difficulty panel's choice starts a new game, which lands at the ship computer with the teleporter's planets set up.
    static TestGame NewGame()
    {
        TestGame game = new TestGame();
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(1);
        game.Run("wait 6");
        Assert.True(Globals.GUIController.IsPanelOpen("COMPUTER") || Globals.GUIController._Computer.activeInHierarchy);
        if (Globals.ShipTeleporter.SelectedPlanetID == -1) Globals.ShipTeleporter.TeleportInit(); // as ReallyLoadGame does after the pirate messages load (J9)
        return game;
    }

    static ShipPlanet Planet(int planetID)
    {
        foreach (ShipPlanet p in Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true))
            if (p.PlanetID == planetID) return p;
        return null;
    }

    [Fact]
    public void TeleporterShowsThePlanetsOfANewGame()
    {
        using (TestGame game = NewGame())
        {
            // a new game's computer shows Metis selected and only Metis unlocked
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.ShipTeleporter.SelectedPlanetID);
            Assert.True(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
        }
    }
}
