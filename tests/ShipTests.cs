// A new game lands at the ship computer; the intro, the dialogue, the wheel's panels and the messages; the
// teleporter and the tutorial trip's return with its loot; the customize panel.
using Xunit;
using static TestGame;

public class ShipTests
{
    [Fact]
    public void IntroSlideShowAndShipDialoguePressThrough()
    {
        using (TestGame game = new TestGame().NewGame())
        {
            DialogSlideShow slides = Globals.ShipComputer.DialogSlideShow;
            string[] intro = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0];
            Assert.Equal(intro[0], slides.TheText.text);
            // The first game cannot skip its intro.
            Assert.False(slides.SkipBut.gameObject.activeSelf);
            game.Run("click " + Computer + "DialogSlideShow/TextBoxBut", "wait 3");
            Assert.StartsWith("Onboard you have a cargo hold", slides.TheText.text);
            game.Run("key LeftArrow", "wait 3");
            Assert.Equal(intro[0], slides.TheText.text);
            // LeftArrow went back to the first slide, so one Return per slide closes the show.
            for (int i = 0; i < intro.Length; i++) game.Run("key Return", "wait 3");
            Assert.False(slides.gameObject.activeSelf);

            // Then the AI's tutorial dialogue, a line per key.
            Assert.True(Globals.DataStorePirateMessages.HasMsgBeenIssued(98));
            ShipDialogue dialogue = Globals.GUIController._ShipDialogue.GetComponent<ShipDialogue>();
            Assert.True(dialogue.gameObject.activeSelf);
            Assert.StartsWith("Some <color=#ff7823><size=+2>resources</size></color> are not known to me yet", dialogue.TheText.text);
            // The computer's screen is covered for as long as the dialogue shows.
            Assert.True(Globals.ShipComputer.ScreenDisable.activeSelf);
            game.Run("key Return", "wait 3");
            Assert.StartsWith("Metis is the only planet I currently have access to", dialogue.TheText.text);
            game.Run("key Return", "wait 3");
            Assert.False(dialogue.gameObject.activeSelf);
            Assert.False(Globals.ShipComputer.ScreenDisable.activeSelf);
        }
    }

    [Fact]
    public void WheelOpensTheNetworkWhereTheMessagesAreRead()
    {
        using (TestGame game = new TestGame().NewGame())
        {
            game.PressThroughIntro();
            Assert.False(Globals.ShipComputer.ScreenDisable.activeSelf);
            game.Run("click " + Computer + "TheWheelController/NETWORK", "wait 3");
            Assert.Equal(2, Globals.ShipComputer.TheWheelController.CurrSelected);
            Assert.True(Globals.ShipNetwork.enabled);
            Assert.Contains("TheMsg: I'll <color=#ff7823><size=+2>log</size></color> everything myself and the pirate says here.", game.Screen());
            game.Run(ClickOk, "wait 1");

            // The intro's six messages and the AI's tutorial note; the latest is selected, the arrow keys walk the list, a click picks one.
            ShipNetTabScrollView messages = Globals.ShipNetwork.TabScrollViews[0];
            Assert.Equal(7, messages.NetworkItemCount);
            // The latest of the 7 messages is zero-based 6; two LeftArrow presses step back to 4.
            Assert.Equal(6, messages.SelectedItem);
            game.Run("key LeftArrow", "key LeftArrow");
            Assert.Equal(4, messages.SelectedItem);
            var first = Globals.DataStorePirateMessages.GetMsg(0);
            game.Run("click " + Computer + "ShipNetwork/TabScrollViews (0)/ScrollViewContent/" + first.ComputerMsgBox.name);
            // The selection index is the clicked box's sibling index.
            Assert.Equal(first.ComputerMsgBox.transform.GetSiblingIndex(), messages.SelectedItem);
            string text = first.ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text;
            Assert.StartsWith("You are the AI Antalasia", text);
            Assert.Contains(text, game.Screen());
            // The HUD's message log holds the same message.
            Assert.Equal(text, first.GameMsgBox.GetComponent<HUDMsgItem>().Text.text);
        }
    }

    // A new game's computer shows Metis selected and only Metis unlocked, and keeps the inventory locked until the first
    // trip. Metis's teleporter refuses the Alien until he has mined the seven items beside his start, then takes him up: at
    // the ship his Grittium goes to the ransom and his Gumom into the hold, shown on the inventory the wheel turns to, and
    // the tutorial's dialogue takes up the loot.
    [Fact]
    public void TutorialTripBringsItsLootToTheRansomAndTheHold()
    {
        using (TestGame game = new TestGame().NewGame())
        {
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.ShipTeleporter.SelectedPlanetID);
            Assert.True(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
            int wanted = Globals.DataStorePirateList.GetRansomTotalItems();
            // The inventory's panel is faded out behind the teleporter's until the wheel turns to it.
            Assert.DoesNotContain("RansomStatus", game.Screen());
            game.PressThroughIntro();
            game.Run("click " + Computer + "TheWheelController/INVENTORY", "wait 1");
            Assert.Contains("TheMsg: Let's teleport down to the planet first.", game.Screen());
            // The refused turn leaves the wheel on the teleporter.
            Assert.Equal(0, Globals.ShipComputer.TheWheelController.CurrSelected);

            // Down to Metis, two messages closed, then E at the teleporter before anything is
            // mined.
            game.Run(ClickOk, "wait 1", "click " + Teleporter + "TeleportButton", "wait 10", ClickOk, "wait 1", ClickOk, "wait 1", "key E", "wait 1");
            Assert.Contains("No point in returning to the ship yet", game.Screen());
            // The first of the seven items is at x = 76.
            game.Run(ClickOk, "wait 1", "point 76.5 39.5", "hold Mouse0 3", "wait 1", ClickOk, "wait 1");
            // Items at x = 77 to 82 make six more, each mined for 3 s, with D stepping right to
            // the next.
            for (int x = 77; x <= 82; x++) game.Run("point " + x + ".5 39.5", "hold Mouse0 3", "wait 1", "hold D 0.5", "wait 1");
            // Back left to the teleporter, jumping with W while A is held.
            game.Run("hold A 3", "wait 1", "down A", "hold W 0.6", "up A", "wait 2", "key E", "wait 1");
            Assert.Contains("Teleporting Alien to the ship.", game.Screen());
            game.Run("wait 8");
            string screen = game.Screen();
            Assert.Contains("Good, your Alien has found some of the items I need.", screen);
            Assert.Equal(1, Globals.ShipComputer.TheWheelController.CurrSelected);
            Assert.Contains("RansomStatus: Ransom Status: 5<size=20> </size>/<size=20> </size>" + wanted + " (0.6%)", screen);
            // 5 items to the ransom plus 2 in the hold are the 7 mined.
            Assert.Contains("InfoQty: Quantity In Hold: 2<br>Ransom Remaining: 0", screen);
            Assert.Equal(0, ShipInvBackpack.running);
        }
    }

    [Fact]
    public void TeleporterRefusesALockedPlanetAndTeleportsToMetisAndBack()
    {
        using (TestGame game = Restarted().LoadGame())
        {
            // with the inventory's panel shown (B), the wheel hides the teleporter's: the pointer doesn't reach its planets until T shows it again
            game.Run("key B", "wait 2", ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.BARON), "wait 1");
            Assert.Contains(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).name + " is under ShipTeleporter, which takes no clicks", game.Output.ToString());
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.ShipTeleporter.SelectedPlanetID);
            game.Run("key T", "wait 2");
            // a token clicked shows what it unlocks
            game.Run("click " + Teleporter + "PlanetTokens/ShipPlanetTokenItem (0)", "wait 1");
            Assert.Contains("InfoBoxDesc: Teleporter Token<br>Contains part of the code to unlock the teleporter to Tartarus", game.Screen());
            // the planet's lists show what it holds: an enemy clicked shows its info
            game.Run("click " + Teleporter + "TabScrollViews (8)/ScrollViewContent/ShipPlanetItem (1)", "wait 1");
            Assert.Contains("InfoBoxTitle: Oyse", game.Screen());
            game.Run(ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.BARON), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            Assert.Contains("We need to collect all the Teleporter tokens on Metis before this planet is unlocked.", game.Screen());
            // A refused teleport starts no loading.
            Assert.False(Globals.DataStoreGeneral.LoadingWorld);

            game.Run(ClickOk, "wait 1", ClickPlanet(Consts.INVENT.ITEM_PLANET_ID.GAZA), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1");
            Assert.True(Globals.DataStoreGeneral.LoadingWorld);
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.DataStoreGeneral.CurrWorldID);
            // The planet's grid data for game 1 exists as soon as the teleport starts.
            Assert.True(Globals.DataStoreDB.GameGridDataExists(1, Consts.INVENT.ITEM_PLANET_ID.GAZA));
            Assert.Contains("Teleporting Alien to Metis.", game.Screen());

            // the Alien lands on Metis's teleporter: E (its trigger reached through the engine) and Teleport take it back up
            game.Run("wait 8", "key E", "wait 1", ClickOk, "wait 6");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.Contains("So, your Alien came back to the ship without any ransom?", game.Screen());
        }
    }

    [Fact]
    public void CustomizeShowsWhatAnUpgradeNeedsAndSetsBuiltWeaponsOnly()
    {
        const string Customize = Computer + "ShipCustomize/";
        using (TestGame game = Restarted().LoadGame())
        {
            game.Run("click " + Computer + "TheWheelController/BUILD", "wait 2", "click " + Customize + "RADAR/GridBoxContainer/ShipCustGridBoxItem (0)", "wait 1");
            Assert.Contains("InfoTitle: Backpack Storage +10", game.Screen());
            // Without materials the build button takes no clicks.
            Assert.False(Globals.ShipCustomize.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().Background.raycastTarget); // no materials yet

            // the weapon right of the Magnacer is not built: it cannot be set
            game.Run("click " + Customize + "WeaponsSelect/RightArrow", "wait 1", "click " + Customize + "WeaponsSelect/WeaponSetButton2", "wait 1");
            Assert.Contains("You need to build the weapon before you can use it.", game.Screen());
            // Refused, the secondary gun stays unset.
            Assert.Equal(Consts.WEAPONS.SAY_NO_GUN_INDEX, Globals.DataStoreGeneral.Customize.CurrSecondaryGun);

            game.Run(ClickOk, "wait 1", "click " + Customize + "WeaponsSelect/LeftArrow", "wait 1", "click " + Customize + "WeaponsSelect/WeaponSetButton2", "wait 1");
            Assert.Equal(Consts.WEAPONS.DEFAULT_INDEX, Globals.DataStoreGeneral.Customize.CurrSecondaryGun);
        }
    }

    // A planet the pointer is moved onto (hover) lights its outline; moved on to the next, the first goes back.
    [Fact]
    public void HoverLightsAPlanetUntilThePointerMovesOn()
    {
        using (TestGame game = new TestGame().NewGame())
        {
            ShipPlanet tartarus = Planet(Consts.INVENT.ITEM_PLANET_ID.BARON), next = Planet(Consts.INVENT.ITEM_PLANET_ID.TORMENT9);
            game.Run("hover " + Teleporter + "PlanetContainer/" + tartarus.name);
            // The hovered planet takes the 5 px outline; once the pointer moves on, it goes back
            // to 2 px.
            Assert.Same(Globals.GUIController.Outline5px, tartarus.Outline.sprite);
            game.Run("hover " + Teleporter + "PlanetContainer/" + next.name);
            Assert.Same(Globals.GUIController.Outline2px, tartarus.Outline.sprite);
            Assert.Same(Globals.GUIController.Outline5px, next.Outline.sprite);
        }
    }

    // The Alien killed on Aura (dev console) is mourned; the next one is convinced and the ship takes in what the first carried
    // with no exception, and then answers Escape.
    [Fact]
    public void DeathReturnsToTheShip()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA).CloseInfoBoxes())
        {
            game.DevConsole("kill player");
            game.Run("key Escape", "wait 5");
            Assert.Contains("Oh no, I lost my Alien.", game.Screen());
            // The next Alien takes about 12 s to arrive; Escape at the computer then opens the
            // menu.
            game.Run(ClickOk, "wait 12", "key Escape", "wait 1");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.True(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            Assert.Empty(game.Errors);
        }
    }

    // Every token of Metis (dev console) taken up by its teleporter (E) flies to the teleporter's tokens row and unlocks Tartarus.
    [Fact]
    public void TokensTakenUpUnlockTheNextPlanet()
    {
        using (TestGame game = Restarted().LoadGame())
        {
            Assert.True(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
            game.Run("click " + Teleporter + "TeleportButton", "wait 10");
            game.DevConsole("backpack get all tokens");
            // Escape closes the console; E at the teleporter takes the tokens up.
            game.Run("key Escape", "wait 1", "key E", "wait 12");
            Assert.False(Planet(Consts.INVENT.ITEM_PLANET_ID.BARON).TheLock.activeSelf);
            Assert.Contains("with the final token found from Metis we now have access to the next planet", game.Screen());
        }
    }
}
