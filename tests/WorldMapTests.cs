// The world map, opened by the ship teleporter's button once the game has stored a planet's minimap on the Alien's return.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class WorldMapTests
{
    // A new game (tutorial skipped) sends the Alien to Tartarus, where it lands on the teleporter "Oris' Arena"; the dev console
    // takes it to the second, "The Underbelly", inside its trigger, where E asks to return with an empty backpack, and the game
    // saves the world on the way up (and unloads it: no script logs an exception). The map shows the planet, both teleporters
    // used (the one left from selected), the scanner locked until built (then ticking three items, the first seen by the Alien
    // placing its icons with no exception, and refusing a fourth), and
    // its help; Teleport at the first, picked in the list, sends the Alien down there.
    [Fact]
    public void MapOfAVisitedPlanetListsItsTeleportersAndTeleportsToThePickedOne()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.INVENT.ITEM_PLANET_ID.BARON, true))
        {
            // This position is inside The Underbelly's trigger, so E there offers the return.
            game.DevConsole("player position 101,40");
            // Escape closes the dev console, and OK confirms the return. The wait covers saving
            // and unloading the world.
            game.Run("key Escape", "wait 0.5", "key E", "wait 1", ClickOk, "wait 6");
            Assert.Empty(game.Errors);
            Assert.False(Globals.ShipComputer.ScreenDisable.activeInHierarchy);
            // The map needs the minimap that was stored on the return in order to open.
            Assert.True(Globals.DataStoreDB.ExistsMiniMapPNG(1, 1, false));
            game.Run("key T", "wait 2", ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.BARON), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTitle: Planet Map - Tartarus", screen);
            Assert.Contains("TheTeleporterListBoxItemText: Oris' Arena", screen);
            Assert.Contains("TheTeleporterListBoxItemText: The Underbelly", screen);
            // Index 1 is The Underbelly, the teleporter the Alien left from.
            Assert.Equal(1, Globals.GUIController._WorldMap.selectedTeleporter);

            game.Run("click GUI/_WorldMap/ItemScannerDisable", "wait 1");
            Assert.Contains("The Item Scanner Upgrade needs to be built in the Customization panel before this can be used.", game.Screen());
            game.Run(ClickOk, "wait 1", "click GUI/_WorldMap/Help", "wait 1");
            Assert.True(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            game.Run("key Escape", "wait 1");
            Assert.False(Globals.GUIController._WorldMapHelp.gameObject.activeInHierarchy);
            Assert.True(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);

            // (the scanner built at the ship by the dev console: three items ticked show their numbers)
            game.Run("click GUI/_WorldMap/Cancel", "wait 1");
            game.DevConsole("build item 26,9");
            // Escape closes the dev console; the teleport button then reopens the map with the
            // scanner built.
            game.Run("key Escape", "click " + Teleporter + "TeleportButton", "wait 1");
            // Only rows holding a WorldMapIconsItem count. The index goes into the path because
            // the rows share a name.
            List<Transform> rows = Globals.GUIController._WorldMap.theItemScannerListBox.content.Cast<Transform>().Where(t => t.GetComponent<WorldMapIconsItem>()).ToList();
            // Four active rows taken from the end: three get ticked and the fourth is refused.
            foreach (Transform row in rows.Where(r => r.gameObject.activeSelf).Reverse().Take(4))
                game.Run("click GUI/_WorldMap/theItemScannerListBox/content/" + row.name + "[" + rows.IndexOf(row) + "]/TheChkBox", "wait 0.5");
            // Each of the three ticked items shows its number.
            Assert.True(Globals.GUIController._WorldMap.ItemScannerNums.All(n => n.activeSelf));
            Assert.Contains(Globals.GUI_Hud.MiniMap.ItemIcons, icon => icon.activeSelf);
            Assert.Empty(game.Errors);
            Assert.Contains("The scanner can only handle a maximum of 3 items at a time.", game.Screen());

            // OK closes the refusal; row 0 is Oris' Arena.
            game.Run(ClickOk, "wait 1", "click GUI/_WorldMap/theTeleportersListBox/content/Teleporter (0)", "wait 1");
            Assert.Equal(0, Globals.GUIController._WorldMap.selectedTeleporter);
            game.Run("click GUI/_WorldMap/Teleport", "wait 1");
            Assert.False(Globals.GUIController._WorldMap.gameObject.activeInHierarchy);
            Assert.True(Globals.DataStoreGeneral.LoadingWorld);
            Assert.Equal(1, Globals.DataStoreGeneral.CurrWorldID);
            // The spawn is stored before the world loads. It is 75, while the x of the Alien who
            // lands truncates to 76.
            Assert.Equal(75f, Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, 1, 1).Cast<DataStoreDB.DataFields.GameWorldData>().Single().SpawnPosX);
            game.Run("wait 10");
            Assert.Equal(76, (int)Globals.PlayerController.transform.position.x);
        }
    }

    // Aura's landing teleporter, "Winter Hide", stands where the Alien lands: E there takes him up.
    // The map lists it, shows the one puzzle Aura's grid holds (none solved), and Teleport lands him there.
    [Fact]
    public void AurasLandingTeleporterTakesTheAlienUpAndIsOnTheMap()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA, true))
        {
            // Winter Hide is where he lands, so E works without moving first.
            game.Run("key E", "wait 1", ClickOk, "wait 6");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            game.Run("key T", "wait 2", ClickPlanet(Consts.TELEPORTER.PLANETS.AURA), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            string screen = game.Screen();
            Assert.Contains("TheTeleporterListBoxItemText: Winter Hide", screen);
            Assert.Contains("PuzzlesSolved: Puzzles Solved 0/1", screen);
            game.Run("click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Equal(76, (int)Globals.PlayerController.transform.position.x);
            Assert.Empty(game.Errors);
        }
    }

    // After a death on the final level (the console's "jump to final", "kill player"; back on the ship the AI's
    // line about the Aura cave pressed through), Aura's map shows the lair: it lists its landing teleporter, "Frozen Lair", and
    // Teleport lands the Alien at it (46,30; he lands in its right column) on the lair, with no exception.
    [Fact]
    public void AfterADeathOnTheFinalLevelTheMapTeleportsBackToTheLair()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA, true))
        {
            game.DevConsole("jump to final");
            game.Run("wait 10");
            game.DevConsole("kill player");
            // Escape closes the dev console. After the death, OK and the arrival at the ship,
            // Return presses through the AI's line.
            game.Run("key Escape", "wait 5", ClickOk, "wait 8", "key Return", "wait 3");
            game.Run(ClickPlanet(Consts.TELEPORTER.PLANETS.AURA), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            Assert.Contains("TheTeleporterListBoxItemText: Frozen Lair", game.Screen());
            game.Run("click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            Assert.True(Globals.DataStoreGeneral.IsTerratorLevel);
            // The teleporter stands at 46,30 and he lands in its right column, so x truncates to
            // 47.
            Assert.Equal(47, (int)Globals.PlayerController.transform.position.x);
            Assert.Equal(30, (int)Globals.PlayerController.transform.position.y);
            Assert.Empty(game.Errors);
        }
    }
}
