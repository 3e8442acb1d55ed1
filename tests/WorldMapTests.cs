// J13: the world map, opened by the ship teleporter's button once the game has stored a planet's minimap on the Alien's return.
using System.Linq;
using Xunit;
using static TestGame;

public class WorldMapTests
{
    // A new game (tutorial skipped) sends the Alien to Tartarus, where it lands on the teleporter "Oris' Arena", inside its
    // trigger (or the dev console takes it to the place given); E asks to return with an empty backpack, and the game saves the world on the way up (and unloads it: no script logs an exception).
    static TestGame VisitTartarus(string goTo = null)
    {
        TestGame game = new TestGame().EnterWorld(Consts.INVENT.ITEM_PLANET_ID.BARON, true);
        if (goTo != null)
        {
            game.DevConsole("player position " + goTo);
            game.Run("key Escape", "wait 0.5");
        }
        game.Run("key E", "wait 1", ClickOk, "wait 6");
        Assert.Empty(game.Errors);
        return game;
    }

    // The map shows the planet, the teleporter used, the scanner locked until built, and its help; Teleport sends the Alien
    // down at the teleporter picked.
    [Fact]
    public void MapOfAVisitedPlanetListsItsTeleportersAndTeleportsThere()
    {
        using (TestGame game = VisitTartarus())
        {
            Assert.False(Globals.ShipComputer.ScreenDisable.activeInHierarchy);
            Assert.True(Globals.DataStoreDB.ExistsMiniMapPNG(1, 1, false));
            game.Run(ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.BARON), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTitle: Planet Map - Tartarus", screen);
            Assert.Contains("TheTeleporterListBoxItemText: Oris' Arena", screen);
            Assert.Equal(0, Globals.GUIController._WorldMap.selectedTeleporter);

            game.Run("click GUI/_WorldMap/ItemScannerDisable", "wait 1");
            Assert.Contains("The Item Scanner Upgrade needs to be built in the Customization panel before this can be used.", game.Screen());
            game.Run(ClickOk, "wait 1", "click GUI/_WorldMap/Help", "wait 1");
            Assert.True(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            game.Run("key Escape", "wait 1");
            Assert.False(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            Assert.True(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);

            game.Run("click GUI/_WorldMap/Teleport", "wait 1");
            Assert.False(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);
            Assert.True(Globals.DataStoreGeneral.LoadingWorld);
            Assert.Equal(1, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Equal(75f, Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, 1, 1).Cast<DataStoreDB.DataFields.GameWorldData>().Single().SpawnPosX);
        }
    }

    // Tartarus's second teleporter, "The Underbelly", left from: the map lists it beside the one landed on, and Teleport at the
    // first, picked in the list, lands the Alien there.
    [Fact]
    public void MapListsBothTeleportersUsedAndTeleportsToThePickedOne()
    {
        using (TestGame game = VisitTartarus("101,40"))
        {
            game.Run(ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.BARON), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTeleporterListBoxItemText: Oris' Arena", screen);
            Assert.Contains("TheTeleporterListBoxItemText: The Underbelly", screen);
            Assert.Equal(1, Globals.GUIController._WorldMap.selectedTeleporter);
            game.Run("click GUI/_WorldMap/theTeleportersListBox/content/Teleporter (0)", "wait 1", "click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(1, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Equal(76, (int)Globals.PlayerController.transform.position.x);
        }
    }

    // Aura's landing teleporter, "Winter Hide", stands over the Alien's start: a hop of the jetpack (W) into it and E take him up.
    // The map lists it, shows the one puzzle Aura's grid holds (none solved), and Teleport lands him there.
    [Fact]
    public void AurasLandingTeleporterTakesTheAlienUpAndIsOnTheMap()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA, true))
        {
            game.Run("hold W 0.2", "key E", "wait 1", ClickOk, "wait 6");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            game.Run(ClickPlanet(Consts.TELEPORTER.PLANETS.AURA), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTeleporterListBoxItemText: Winter Hide", screen);
            Assert.Contains("PuzzlesSolved: Puzzles Solved 0/1", screen);
            game.Run("click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Equal(76, (int)Globals.PlayerController.transform.position.x);
            Assert.Empty(game.Errors);
        }
    }
}
