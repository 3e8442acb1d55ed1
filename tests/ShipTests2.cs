// J10, J11, J13: the ship computer's teleporter, customize panel and world map, reached by starting a new game from the main menu.
using UnityEngine;
using Xunit;

public class ShipTests2
{
    const string Teleporter = "GUI/ScreenScalerUI/Computer(Clone)/ShipTeleporter/";

    // New Game, a difficulty (and the tutorial skipped or not), Start: the new game lands at the ship computer.
    static TestGame NewGame(bool skipTutorial = false)
    {
        TestGame game = new TestGame();
        game.Run("click GUI/_MainMenu/ButtonContainer/New Game", "wait 1", "click GUI/_GameDifficulty/Normal", skipTutorial ? "click GUI/_GameDifficulty/SkipTutorial" : "", "wait 1", "click GUI/_GameDifficulty/Start", "wait 6");
        Assert.True(Globals.GUIController._Computer.activeInHierarchy);
        return game;
    }

    // A game started without the tutorial, continued after the game starts again: the computer opens ready for the player.
    static TestGame SavedGame()
    {
        TestGame game = new TestGame(NewGame(true).Home);
        game.Run("click GUI/_MainMenu/ButtonContainer/Load Game", "wait 1", "click GUI/_MainMenu/PanelGameSelect/GameSelectList/GameButtonPrefab(Clone)", "wait 1", "click GUI/_MainMenu/PanelGameSelect/LoadButton", "wait 6");
        Assert.False(Globals.ShipComputer.ScreenDisable.activeInHierarchy);
        return game;
    }

    static ShipPlanet Planet(int planetID)
    {
        foreach (ShipPlanet p in Globals.ShipTeleporter.PlanetContainer.GetComponentsInChildren<ShipPlanet>(true))
            if (p.PlanetID == planetID) return p;
        return null;
    }

    [Fact]
    public void TeleporterShowsThePlanetsOfANewGameAndTheTutorialTripReturnsWithItsLoot()
    {
        using (TestGame game = NewGame())
        {
            // a new game's computer shows Metis selected and only Metis unlocked
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.ShipTeleporter.SelectedPlanetID);
            Assert.True(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);

            // the tutorial's trip: Metis's teleporter refuses the Alien until he has mined the seven items beside his start, then takes him up
            const string Ok = "click GUI/_InfoBox/ButtonContainer/TheButtons (0)";
            for (int i = 0; i < 9; i++) game.Run("key Return", "wait 3");
            game.Run("click " + Teleporter + "TeleportButton", "wait 10", Ok, "wait 1", Ok, "wait 1", "key E", "wait 1");
            Assert.Contains("No point in returning to the ship yet", game.Screen());
            game.Run(Ok, "wait 1", "point 76.5 39.5", "hold Mouse0 3", "wait 1", Ok, "wait 1");
            for (int x = 77; x <= 82; x++) game.Run("point " + x + ".5 39.5", "hold Mouse0 3", "wait 1", "hold D 0.5", "wait 1");
            game.Run("hold A 3", "wait 1", "down A", "hold W 0.6", "up A", "wait 2", "key E", "wait 1");
            Assert.Contains("Teleporting Alien to the ship.", game.Screen());
            // at the ship, the tutorial's dialogue takes up the loot brought (the ship inventory shows what it builds)
            game.Run("wait 8");
            Assert.Contains("Good, your Alien has found some of the items I need.", game.Screen());
        }
    }

    [Fact]
    public void TeleporterRefusesALockedPlanetAndTeleportsToMetisAndBack()
    {
        using (TestGame game = SavedGame())
        {
            // a token clicked shows what it unlocks
            game.Run("click " + Teleporter + "PlanetTokens/ShipPlanetTokenItem (0)", "wait 1");
            Assert.Contains("InfoBoxDesc: Teleporter Token<br>Contains part of the code to unlock the teleporter to Tartarus", game.Screen());
            game.Run("click " + Teleporter + "PlanetContainer/" + Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).name, "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            Assert.Contains("We need to collect all the Teleporter tokens on Metis before this planet is unlocked.", game.Screen());
            Assert.False(Globals.DataStoreGeneral.LoadingWorld);

            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 1", "click " + Teleporter + "PlanetContainer/" + Planet(Consts.INVENT.ITEM_PLANET_ID.GAZA).name, "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            Assert.True(Globals.DataStoreGeneral.LoadingWorld);
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.DataStoreGeneral.CurrWorldID);
            Assert.True(Globals.DataStoreDB.GameGridDataExists(1, Consts.INVENT.ITEM_PLANET_ID.GAZA));
            Assert.Contains("Teleporting Alien to Metis.", game.Screen());

            // the Alien lands on Metis's teleporter: E (its trigger reached through the engine) and Teleport take it back up
            game.Run("wait 8", "key E", "wait 1", "click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 6");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.Contains("So, your Alien came back to the ship without any ransom?", game.Screen());
        }
    }

    [Fact]
    public void CustomizeShowsWhatAnUpgradeNeedsAndSetsBuiltWeaponsOnly()
    {
        const string Customize = "GUI/ScreenScalerUI/Computer(Clone)/ShipCustomize/";
        using (TestGame game = SavedGame())
        {
            game.Run("click GUI/ScreenScalerUI/Computer(Clone)/TheWheelController/BUILD", "wait 2", "click " + Customize + "RADAR/GridBoxContainer/ShipCustGridBoxItem (0)", "wait 1");
            Assert.Contains("InfoTitle: Backpack Storage +10", game.Screen());
            Assert.False(Globals.ShipCustomize.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().Background.raycastTarget); // no materials yet

            // the weapon right of the Magnacer is not built: it cannot be set
            game.Run("click " + Customize + "WeaponsSelect/RightArrow", "wait 1", "click " + Customize + "WeaponsSelect/WeaponSetButton2", "wait 1");
            Assert.Contains("You need to build the weapon before you can use it.", game.Screen());
            Assert.Equal(Consts.WEAPONS.SAY_NO_GUN_INDEX, Globals.DataStoreGeneral.Customize.CurrSecondaryGun);

            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 1", "click " + Customize + "WeaponsSelect/LeftArrow", "wait 1", "click " + Customize + "WeaponsSelect/WeaponSetButton2", "wait 1");
            Assert.Equal(Consts.WEAPONS.DEFAULT_INDEX, Globals.DataStoreGeneral.Customize.CurrSecondaryGun);
        }
    }

    // J10: every token of Metis (dev console) taken up by its teleporter (E) flies to the teleporter's tokens row and unlocks Tartarus.
    [Fact]
    public void TokensTakenUpUnlockTheNextPlanet()
    {
        using (TestGame game = SavedGame())
        {
            Assert.True(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
            Globals.DataStoreGeneral.DevConsoleAvialable = true; // a developer's scene (-console)
            game.Run("click " + Teleporter + "TeleportButton", "wait 10", "down LeftControl", "key D", "up LeftControl", "type backpack get all tokens", "key Return", "key Escape", "wait 1", "key E", "wait 12");
            Assert.False(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
            Assert.Contains("with the final token found from Metis we now have access to the next planet", game.Screen());
        }
    }
}
