// A dead Alien's graves: one dropped where an earlier one lies finds it by its collider and takes its loot; the player comes
// into a grave's trigger to open it.
using System.Linq;
using Xunit;
using static TestGame;

public class GraveTests
{
    // The Alien dies on Tartarus (the dev console's "kill player") with its teleporter tokens, and again at the same
    // spot with a Deranium: each death leaves a grave, the second merging into the first. Back down, a step towards the grave and
    // E open it, and Take All takes both deaths' loot into the backpack.
    [Fact]
    public void DeadAliensGravesMergeAndOpenWithTheirLoot()
    {
        int tartarus = Consts.INVENT.ITEM_PLANET_ID.BARON;
        using (TestGame game = new TestGame().EnterWorld(tartarus, true))
        {
            // Two deaths at the same spot: the first carries all tokens, the second one Deranium
            // (item 2,0).
            foreach (string loot in new[] { "backpack get all tokens", "backpack add 2,0 1" })
            {
                game.DevConsole(loot + "; kill player");
                // Each death is followed by the OK, the wait for the ship, and a teleport back
                // down to the same planet.
                game.Run("key Escape", "wait 4", ClickOk, "wait 12", ClickPlanet(tartarus), "wait 1", "click " + Teleporter + "TeleportButton", "wait 1", "click GUI/_WorldMap/Teleport", "wait 8");
            }
            // Assert.Single proves the second grave merged into the first: one grave holds both
            // deaths' 12 items.
            PhysObject grave = Assert.Single(Globals.PhysObjectController.GetComponentsInChildren<PhysObject>(), p => p.ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE);
            Assert.Equal(12, grave.PacketItems.Count);
            game.Run("hold D 0.3", "key E", "wait 1");
            Assert.Contains("TheTitle: Grave", game.Screen());
            game.Run("click GUI/_Packet/Take All", "wait 1");
            Assert.False(grave.InteractObject.gameObject.activeSelf);
            // The single Deranium from the second death reached the backpack.
            Assert.Equal(1, Globals.DataStoreInventory.GetItem(2, 0).ItemBackPackCount);
            Assert.Empty(game.Errors);
        }
    }
}
