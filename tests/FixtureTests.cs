// J17, J18: the fixtures of world 0 (doors and their buttons, an oxygen station, an unknown grave, a magnetic block, a
// falling block), driven as the engine reports the player in their triggers; the packet panel that gives out a grave's loot.
using System.Linq;
using UnityEngine;
using Xunit;

public class FixtureTests
{
    // World 0 entered; the AI's first messages are read and closed by their OK button, which lets the game run.
    static TestGame Enter()
    {
        TestGame game = new TestGame();
        game.EnterWorld(0);
        for (int i = 0; i < 10 && GameHost.FindPath(Ok) != null; i++) game.Run("click " + Ok, "wait 1");
        return game;
    }
    const string Ok = "GUI/_InfoBox/ButtonContainer/TheButtons (0)";

    static T Fixture<T>() where T : Component { return Object.FindObjectsOfType<T>().First(); }

    // The player stands in a fixture's trigger and presses the interact key (E).
    static void Interact(TestGame game, GameObject trigger)
    {
        GameHost.Send(trigger, "OnTriggerStay2D");
        game.Run("key E");
    }

    // J17: the door button lays its path to the door, which unlocks; the player at the door opens it and may pass.
    [Fact]
    public void DoorButtonUnlocksTheDoorWhichOpensForThePlayer()
    {
        using (TestGame game = Enter())
        {
            FixtureDoorButton button = Fixture<FixtureDoorButton>();
            FixtureDoor door = button.TheDoor.GetComponent<FixtureDoor>();
            Assert.Equal(4, door.doorState);
            Interact(game, button.Trigger);
            game.Run("wait 5");
            Assert.Equal(0, door.doorState);
            // The player's body, tagged as the game's scene tags it (the host's world scene does not tag it yet).
            Collider2D body = Globals.PlayerController.TheBodyCollider;
            body.tag = "ThePlayerTag";
            GameHost.Send(door.gameObject, "OnTriggerStay2D", body);
            game.Run("wait 2");
            Assert.Equal(1, door.doorState);
            Assert.False(door.theCollider.enabled);
        }
    }

    // J17: the player's oxygen runs down; the oxygen station tops it up from its own supply.
    [Fact]
    public void OxygenStationRefillsThePlayer()
    {
        using (TestGame game = Enter())
        {
            game.Run("wait 3");
            Assert.True(Globals.PlayerController.PlayerInfo.Oxygen < Globals.PlayerController.PlayerInfo.MaxOxygen);
            Interact(game, Fixture<FixtureOxygenStation>().Trigger);
            Assert.InRange(Globals.PlayerController.PlayerInfo.Oxygen, Globals.PlayerController.PlayerInfo.MaxOxygen - 0.1f, Globals.PlayerController.PlayerInfo.MaxOxygen);
        }
    }

    // J17, J18: the unknown grave opens the packet panel with its loot; Take All puts it in the backpack and empties the grave.
    [Fact]
    public void GraveLootIsShownAndTakenIntoTheBackpack()
    {
        using (TestGame game = Enter())
        {
            FixtureUnknownGrave grave = Fixture<FixtureUnknownGrave>();
            Interact(game, grave.Trigger);
            string screen = game.Screen();
            Assert.Contains("TheTitle: Unknown Grave", screen);
            Assert.Contains("ItemQtyText: 40", screen);
            game.Run("click GUI/_Packet/Take All", "wait 2");
            Assert.False(Globals.GUIController._Packet.activeSelf);
            Assert.Equal(40, Globals.DataStoreInventory.GetItem(Consts.LOOT_TYPE.ITEM, 5).ItemBackPackCount);
            Assert.False(grave.Trigger.activeSelf);
        }
    }

    // J17: the player near a magnetic block hears it pull.
    [Fact]
    public void MagneticBlockPlaysItsPull()
    {
        using (TestGame game = Enter())
        {
            GameHost.Send(Fixture<FixtureMagBlock>().gameObject, "OnTriggerStay2D");
            Assert.True(Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT));
        }
    }

    // J17: the block under a falling block is mined away; the falling block drops (the engine's solver carries it down a
    // block) onto its stop collider and settles into the grid there.
    [Fact]
    public void FallingBlockSettlesWhereItLands()
    {
        using (TestGame game = Enter())
        {
            Assert.True(Globals.Blocks.Mine(75, 40, false));
            game.Run("wait 0.5");
            PhysBlock block = Fixture<PhysBlock>();
            Assert.Equal(1, Globals.PhysBlockController.PhysBlocksActive);
            block.GetComponent<Rigidbody2D>().position = new Vector2(75, 40);
            block.transform.position = new Vector2(75, 40);
            GameHost.Send(Fixture<PhysBlockStop>().gameObject, "OnCollisionEnter2D", new Collision2D(block.gameObject));
            game.Run("wait 0.5");
            Assert.False(Globals.Blocks.IsEmpty(75, 40));
            Assert.True(Globals.Blocks.IsEmpty(75, 41));
            Assert.Equal(0, Globals.PhysBlockController.PhysBlocksActive);
        }
    }
}
