// J8, J9, J12: a new game lands at the ship computer; the intro, the dialogue, the wheel's panels, the messages and the return trip's sale and ransom.
using System.Linq;
using System.Reflection;
using Xunit;

public class ShipTests
{
    const string Computer = "GUI/ScreenScalerUI/Computer(Clone)/";

    // The difficulty panel's choice starts a new game, which lands at the ship computer.
    static TestGame NewGame()
    {
        TestGame game = new TestGame();
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(1);
        game.Run("wait 6");
        return game;
    }

    // Return through the intro's seven slides and the AI's two tutorial lines.
    static void PressThroughIntro(TestGame game)
    {
        for (int i = 0; i < 9; i++) game.Run("key Return", "wait 3");
    }

    [Fact]
    public void WheelOpensTheInventoryAndTheReturnTripSellsAndRansoms()
    {
        using (TestGame game = NewGame())
        {
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            int wanted = Globals.DataStorePirateList.GetRansomTotalItems();
            // The inventory's panel is faded out behind the teleporter's until the wheel turns to it.
            Assert.Equal("Ransom Status: 0<size=20> </size>/<size=20> </size>" + wanted + " (0%)", Globals.ShipInventory.RansomStatus.text);
            Assert.DoesNotContain("RansomStatus", game.Screen());
            PressThroughIntro(game);
            // The tutorial keeps the inventory locked until the first trip.
            game.Run("click " + Computer + "TheWheelController/INVENTORY", "wait 1");
            Assert.Contains("TheMsg: Let's teleport down to the planet first.", game.Screen());
            Assert.Equal(0, Globals.ShipComputer.TheWheelController.CurrSelected);
            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 1");

            // On the planet (no world here): the pickups fill the backpack, the teleporter empties it (FixtureTeleporter.ActivateObject).
            DataStoreInventory inv = Globals.DataStoreInventory;
            var crab = inv.GetItem(20, 1);
            var parts = Enumerable.Range(0, inv.GetItemsCount(3)).Select(i => inv.GetItem(3, i)).Where(p => p.FossilAnimal == 1).ToArray();
            var deranium = inv.GetItem(2, 0);
            int deraniumSold = deranium.ItemInvSell;
            Globals.DataStoreGeneral.CurrWorldID = Globals.ShipTeleporter.SelectedPlanetID;
            foreach (var p in parts) p.ItemBackPackCount = 1;
            deranium.ItemBackPackCount = 10;
            inv.EmptyBackPack();

            // Back at the ship (GUIController.TeleportToShipCO): the tutorial trip unlocks the inventory, the player opens it by the wheel, the backpack animates in.
            Globals.DataStoreGeneral.CurrWorldID = -1;
            Globals.DataStoreGeneral.PanelInventoryLocked = false;
            Globals.ShipComputer.SetWheelAccess();
            game.Run("click " + Computer + "TheWheelController/INVENTORY", "wait 3");
            Assert.Equal(1, Globals.ShipComputer.TheWheelController.CurrSelected);
            Assert.True(Globals.ShipInventory.enabled);
            Globals.GUIController.StartCoroutine((System.Collections.IEnumerator)typeof(GUIController).GetMethod("AnimateBackpack", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Globals.GUIController, new object[] { -1 }));
            game.Run("wait 0.5");
            Assert.Equal(parts.Length + 1, ShipInvBackpack.running);
            game.Run("wait 3");
            Assert.Equal(0, ShipInvBackpack.running);

            // The skeleton went to the pirate (ransom), its parts' counts dropped off the list (sold); the deranium counts toward the list.
            Assert.Equal(2, crab.ItemInvRansom);
            Assert.Equal(-1, crab.ItemInvCount);
            Assert.All(parts, p => { Assert.Equal(1, p.ItemInvSell); Assert.Equal(0, p.ItemInvCount); });
            Assert.Equal(-160, deranium.ItemInvCount);
            Assert.Equal(deraniumSold, deranium.ItemInvSell);
            Assert.Contains("RansomStatus: Ransom Status: 11<size=20> </size>/<size=20> </size>" + wanted + " (1.2%)", game.Screen());
        }
    }

    [Fact]
    public void WheelOpensTheNetworkWhereTheMessagesAreRead()
    {
        using (TestGame game = NewGame())
        {
            PressThroughIntro(game);
            Assert.False(Globals.ShipComputer.ScreenDisable.activeSelf);
            game.Run("click " + Computer + "TheWheelController/NETWORK", "wait 3");
            Assert.Equal(2, Globals.ShipComputer.TheWheelController.CurrSelected);
            Assert.True(Globals.ShipNetwork.enabled);
            Assert.Contains("TheMsg: I'll <color=#ff7823><size=+2>log</size></color> everything myself and the pirate says here.", game.Screen());
            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 1");

            // The intro's six messages and the AI's tutorial note; the latest is selected, the arrow keys walk the list, a click picks one.
            ShipNetTabScrollView messages = Globals.ShipNetwork.TabScrollViews[0];
            Assert.Equal(7, messages.NetworkItemCount);
            Assert.Equal(6, messages.SelectedItem);
            game.Run("key LeftArrow", "key LeftArrow");
            Assert.Equal(4, messages.SelectedItem);
            var first = Globals.DataStorePirateMessages.GetMsg(0);
            game.Run("click " + Computer + "ShipNetwork/TabScrollViews (0)/ScrollViewContent/" + first.ComputerMsgBox.name);
            Assert.Equal(first.ComputerMsgBox.transform.GetSiblingIndex(), messages.SelectedItem);
            string text = first.ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text;
            Assert.StartsWith("You are the AI Antalasia", text);
            Assert.Contains(text, game.Screen());
            // The HUD's message log holds the same message.
            Assert.Equal(text, first.GameMsgBox.GetComponent<HUDMsgItem>().Text.text);
        }
    }

    [Fact]
    public void IntroSlideShowAndShipDialoguePressThrough()
    {
        using (TestGame game = NewGame())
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
            for (int i = 0; i < intro.Length; i++) game.Run("key Return", "wait 3");
            Assert.False(slides.gameObject.activeSelf);

            // Then the AI's tutorial dialogue, a line per key.
            Assert.True(Globals.DataStorePirateMessages.HasMsgBeenIssued(98));
            ShipDialogue dialogue = Globals.GUIController._ShipDialogue.GetComponent<ShipDialogue>();
            Assert.True(dialogue.gameObject.activeSelf);
            Assert.StartsWith("Some <color=#ff7823><size=+2>resources</size></color> are not known to me yet", dialogue.TheText.text);
            Assert.True(Globals.ShipComputer.ScreenDisable.activeSelf);
            game.Run("key Return", "wait 3");
            Assert.StartsWith("Metis is the only planet I currently have access to", dialogue.TheText.text);
            game.Run("key Return", "wait 3");
            Assert.False(dialogue.gameObject.activeSelf);
            Assert.False(Globals.ShipComputer.ScreenDisable.activeSelf);
        }
    }

    // J8: the Alien killed on Aura (dev console) is mourned; the next one is convinced and the ship takes in what the first carried
    // with no exception, and then answers Escape.
    [Fact]
    public void DeathReturnsToTheShip()
    {
        using (TestGame game = new TestGame())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            UnityEngine.Application.logMessageReceived += (condition, stackTrace, type) => { if (type == UnityEngine.LogType.Exception) errors.Add(condition + stackTrace); };
            game.EnterWorld(Consts.TELEPORTER.PLANETS.AURA);
            const string Ok = "GUI/_InfoBox/ButtonContainer/TheButtons (0)";
            for (int i = 0; i < 10 && GameHost.FindPath(Ok) != null; i++) game.Run("click " + Ok, "wait 1");
            game.Run("down LeftControl", "key D", "up LeftControl", "type kill player", "key Return", "key Escape", "wait 5");
            Assert.Contains("Oh no, I lost my Alien.", game.Screen());
            game.Run("click " + Ok, "wait 12", "key Escape", "wait 1");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.True(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            Assert.Empty(errors);
        }
    }
}
