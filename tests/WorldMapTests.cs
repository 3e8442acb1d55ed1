// J13: the world map, opened by the ship teleporter's button once the game has stored a planet's minimap on the Alien's return.
using UnityEngine;
using Xunit;

public class WorldMapTests
{
    const string Teleporter = "GUI/ScreenScalerUI/Computer(Clone)/ShipTeleporter/";

    // A new game (tutorial skipped) sends the Alien to Tartarus, where it lands on the teleporter "Oris' Arena", inside its
    // trigger (or the dev console takes it to the place given); E asks to return with an empty backpack, and the game saves
    // the world on the way up (and unloads it: no script logs an exception).
    static TestGame VisitTartarus(string goTo = null)
    {
        TestGame game = new TestGame();
        System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(condition + stackTrace); };
        game.Run("click GUI/_MainMenu/ButtonContainer/New Game", "wait 1", "click GUI/_GameDifficulty/Normal", "click GUI/_GameDifficulty/SkipTutorial", "wait 1", "click GUI/_GameDifficulty/Start", "wait 6");
        Globals.DataStoreGeneral.DevConsoleAvialable = true;
        Globals.GUIController.DisplayPanel("DEV_CONSOLE");
        game.Run("type unlock planets", "key Return", "key Escape", "click " + Teleporter + "PlanetContainer/" + Tartarus().name, "wait 1", "click " + Teleporter + "TeleportButton", "wait 8");
        if (goTo != null)
        {
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run("type player position " + goTo, "key Return", "key Escape", "wait 0.5");
        }
        game.Run("key E", "wait 1", "click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 6");
        Assert.Empty(errors);
        return game;
    }

    static ShipPlanet Tartarus()
    {
        foreach (ShipPlanet p in Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true))
            if (p.PlanetID == Consts.INVENT.ITEM_PLANET_ID.BARON) return p;
        return null;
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
            game.Run("click " + Teleporter + "PlanetContainer/" + Tartarus().name, "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTitle: Planet Map - Tartarus", screen);
            Assert.Contains("TheTeleporterListBoxItemText: Oris' Arena", screen);
            Assert.Equal(0, Globals.GUIController._WorldMap.selectedTeleporter);

            game.Run("click GUI/_WorldMap/ItemScannerDisable", "wait 1");
            Assert.Contains("The Item Scanner Upgrade needs to be built in the Customization panel before this can be used.", game.Screen());
            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 1", "click GUI/_WorldMap/Help", "wait 1");
            Assert.True(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            game.Run("key Escape", "wait 1");
            Assert.False(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            Assert.True(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);

            game.Run("click GUI/_WorldMap/Teleport", "wait 1");
            Assert.False(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);
            Assert.True(Globals.DataStoreGeneral.LoadingWorld);
            Assert.Equal(1, Globals.DataStoreGeneral.CurrWorldID);
            foreach (DataStoreDB.DataFields.GameWorldData data in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, 1, 1))
                Assert.Equal(75f, data.SpawnPosX);
        }
    }

    // Tartarus's second teleporter, "The Underbelly", left from: the map lists it beside the one landed on, and Teleport at the
    // first, picked in the list, lands the Alien there.
    [Fact]
    public void MapListsBothTeleportersUsedAndTeleportsToThePickedOne()
    {
        using (TestGame game = VisitTartarus("101,40"))
        {
            game.Run("click " + Teleporter + "PlanetContainer/" + Tartarus().name, "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTeleporterListBoxItemText: Oris' Arena", screen);
            Assert.Contains("TheTeleporterListBoxItemText: The Underbelly", screen);
            Assert.Equal(1, Globals.GUIController._WorldMap.selectedTeleporter);
            game.Run("click GUI/_WorldMap/theTeleportersListBox/content/Teleporter (0)", "wait 1", "click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(1, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Equal(76, (int)Globals.PlayerController.transform.position.x);
        }
    }
}
