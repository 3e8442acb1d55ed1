// J8, J9, J12: a new game lands at the ship computer: the wheel and inventory with the ransom status, the pirate messages and wish list saved, the intro slide show.
using Xunit;

public class ShipTests
{
    // The difficulty panel's choice starts a new game, which lands at the ship computer.
    static TestGame NewGame()
    {
        TestGame game = new TestGame();
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGameReally(1);
        game.Run("wait 6");
        return game;
    }

    [Fact]
    public void NewGameOpensTheShipComputerWithMessagesWishListAndIntro()
    {
        using (TestGame game = NewGame())
        {
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            string screen = game.Screen();
            int wanted = Globals.DataStorePirateList.GetRansomTotalItems();
            Assert.True(wanted > 0);
            Assert.Contains("Ransom Status: 0<size=20> </size>/<size=20> </size>" + wanted + " (0%)", screen);
            Assert.Contains("TheText: You are the AI Antalasia", screen);
            Assert.Equal(6, Globals.DataStorePirateMessages.GetNumActiveMsgs());
            Assert.True(Globals.DataStorePirateMessages.GetMsg(5).ComputerMsgBox.activeSelf);
            Assert.False(Globals.DataStorePirateMessages.HasMsgBeenIssued(6));
            // The first save wrote the wish list: reading it back finds every group.
            int groups = Globals.DataStorePirateList.GetGroupsCount();
            Assert.False(Globals.DataStorePirateList.PirateListLoadData());
            Assert.Equal(groups, Globals.DataStorePirateList.GetGroupsCount());
            Assert.Equal(wanted, Globals.DataStorePirateList.GetRansomTotalItems());
        }
    }
}
