// The fixtures of world 0 (a door and its button, an oxygen station, an unknown grave, a magnetic block, a
// falling block, a puzzle and its chest, lights, a portal), reached by the player (the dev console's "player position") and
// reported by the engine's triggers; the packet panel that gives out a grave's or a chest's loot.
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class FixtureTests
{
    // World 0 entered; the AI's first messages are read and closed by their OK button, which lets the game run.
    static TestGame Enter()
    {
        return new TestGame().EnterWorld(0).CloseInfoBoxes();
    }

    static T Fixture<T>() where T : Component { return Object.FindObjectsOfType<T>().First(); }

    // The player goes into the block of a fixture (its trigger stands at the fixture's centre), x blocks beside it, and presses the interact key (E).
    static void Interact(TestGame game, GameObject trigger, int x = 0)
    {
        GoTo(game, trigger.transform.position, x);
        game.Run("key E");
    }

    static void GoTo(TestGame game, Vector3 at, int x)
    {
        game.DevConsole("player position " + ((int)(at.x - 0.5f) + x) + "," + (int)(at.y - 0.5f));
        game.Run("key Escape", "wait 0.5");
    }

    // Aura's locked door stands in a passage, with rock over it: the Alien walking into it is knocked back, not over it;
    // E at its button lays the path to the door, which unlocks, and the button (its trigger switched off) is no longer his use
    // target; walking up to the door he opens it and passes through.
    [Fact]
    public void LockedDoorHoldsTheAlienUntilItsButtonOpensIt()
    {
        using (TestGame game = Enter())
        {
            FixtureDoorButton button = Fixture<FixtureDoorButton>();
            FixtureDoor door = button.TheDoor.GetComponent<FixtureDoor>();
            float x = door.transform.position.x;
            Assert.Equal(4, door.doorState);
            GoTo(game, door.transform.position, 3);
            game.Run("hold A 2");
            Assert.True(Globals.PlayerController.transform.position.x > x);
            Interact(game, button.Trigger);
            game.Run("wait 5");
            Assert.Equal(0, door.doorState);
            Assert.Null(Globals.PlayerController.PlayerInfo.CurrInteractableObject);
            game.Run("hold A 3");
            Assert.Equal(1, door.doorState);
            Assert.False(door.theCollider.enabled);
            game.Run("hold A 1");
            Assert.True(Globals.PlayerController.transform.position.x < x - 1f);
            Assert.Equal(1, Globals.DataStoreStats.NumDoorsOpened[0]);
        }
    }

    // The player's oxygen runs down; the oxygen station tops it up from its own supply.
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

    // The unknown grave opens the packet panel with its loot (Energy 40 and a relic). Ctrl-click leaves Energy out,
    // Take Selected takes the relic, whose message's OK lets the game run on; the grave opens again with Energy 40, which
    // Take All puts in the backpack, emptying the grave. The block under the Alien is mined first, as a player digs to a grave.
    [Fact]
    public void GraveLootIsShownAndTakenIntoTheBackpack()
    {
        using (TestGame game = Enter())
        {
            game.Run("point 76.5 40.5", "hold Mouse0 2", "wait 0.5", ClickOk, "wait 1");
            FixtureUnknownGrave grave = Fixture<FixtureUnknownGrave>();
            Interact(game, grave.Trigger);
            string screen = game.Screen();
            Assert.Contains("TheTitle: Unknown Grave", screen);
            Assert.Contains("ItemQtyText: 40", screen);
            game.Run("down LeftControl", "click GUI/_Packet/PacketItemsContainer/PacketItemPrefab(Clone)", "up LeftControl", "click GUI/_Packet/Take Selected", "wait 2");
            Assert.Contains("Amtashet's Relic", game.Screen());
            game.Run(ClickOk, "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Globals.GUIController.IsModalOpen());
            Interact(game, grave.Trigger);
            Assert.Contains("ItemQtyText: 40", game.Screen());
            Assert.DoesNotContain("ItemName: Relic", game.Screen());
            game.Run("click GUI/_Packet/Take All", "wait 2");
            Assert.False(Globals.GUIController._Packet.activeSelf);
            Assert.Equal(40, Globals.DataStoreInventory.GetItem(Consts.LOOT_TYPE.ITEM, 5).ItemBackPackCount);
            Assert.False(grave.Trigger.activeSelf);
        }
    }

    // The player near a magnetic block hears it pull.
    [Fact]
    public void MagneticBlockPlaysItsPull()
    {
        using (TestGame game = Enter())
        {
            GoTo(game, Fixture<FixtureMagBlock>().transform.position, -2);
            Assert.True(Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT));
        }
    }

    // The player digs down into the Deranium under him, then mines the block beside him, steps into it and mines the next,
    // which holds up a falling block (74,41): it drops onto its stop collider and settles into the grid there.
    [Fact]
    public void FallingBlockSettlesWhereItLands()
    {
        using (TestGame game = Enter())
        {
            game.Run("point 76.5 40.5", "hold Mouse0 2", "wait 0.5", ClickOk, "wait 1", "point 75.5 40.5", "hold Mouse0 2", "wait 1", "hold A 0.3", "point 74.5 40.5", "down Mouse0");
            for (int i = 0; i < 40 && Globals.PhysBlockController.PhysBlocksActive == 0; i++) game.Run("wait 0.1");
            game.Run("up Mouse0", "wait 2");
            Assert.False(Globals.Blocks.IsEmpty(74, 40));
            Assert.True(Globals.Blocks.IsEmpty(74, 41));
            Assert.Equal(0, Globals.PhysBlockController.PhysBlocksActive);
        }
    }
    // The player mines the block beside him (77,41), which lets the puzzle's falling block down onto its end marker
    // of its colour and solves puzzle 0; its chest appears and the player at it is shown its loot, which Take All puts in the
    // backpack (its token with the token effect).
    [Fact]
    public void SolvedPuzzleSpawnsItsChestWithLoot()
    {
        using (TestGame game = Enter())
        {
            FixturePuzzleChest chest = Globals.LevelController.fixturesGroup.GetComponentInChildren<FixturePuzzleChest>(true);
            Assert.False(chest.gameObject.activeSelf);
            game.Run("point 77.5 41.5", "hold Mouse0 3", "wait 2");
            Assert.True(Globals.PhysBlockController.IsPuzzleComplete(0));
            Assert.True(chest.gameObject.activeSelf);
            game.CloseInfoBoxes();
            Interact(game, chest.Trigger);
            Assert.Contains("ItemQtyText: 12", game.Screen());
            game.Run("click GUI/_Packet/Take All", "wait 2");
            Assert.Equal(12, Globals.DataStoreInventory.GetItem(Consts.LOOT_TYPE.ITEM, 5).ItemBackPackCount);
            Assert.Empty(game.Errors);
        }
    }

    // A light the player has seen fades on to its intensity (FixtureData); one never seen stays dark.
    [Fact]
    public void LightsComeOnOnceSeen()
    {
        using (TestGame game = Enter())
        {
            FixtureLights[] lights = Globals.LevelController.fixturesGroup.GetComponentsInChildren<FixtureLights>(true);
            FixtureLights near = lights.Single(l => (int)l.transform.position.x == 74), far = lights.Single(l => (int)l.transform.position.x == 110);
            game.Run("wait 1");
            Assert.Equal(1f, near.theLight.intensity);
            Assert.True(near.lightGO.activeSelf);
            Assert.Equal(0f, far.theLight.intensity);
            Assert.False(far.lightGO.activeSelf);
        }
    }

    // The player steps into portal 0 and comes out at its end point once its particles have played (each time
    // switching themselves off), and walks on from there.
    [Fact]
    public void PortalTakesThePlayerToItsEndPoint()
    {
        using (TestGame game = Enter())
        {
            Interact(game, Fixture<FixturePortal>().Trigger);
            game.Run("wait 5");
            Vector2 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            Assert.Equal(138f, at.x, 1);
            Assert.Equal(47, (int)at.y);
            game.Run("hold A 0.5");
            Assert.True(Globals.PlayerController.PlayerInfo.TheBody.transform.position.x < at.x - 0.5f);
        }
    }

    // Aura's secret teleporter (the console's "jump to final") takes the player to the Terrator level, whose freezers
    // stand iced over; the boss fight ("spawn boss") pans the camera along the track, breaking their ice, and summons the
    // two Terrators. The player at a freezer presses E: its beam starts and the main freezer counts down from 10 (no countdown
    // shows before); the Terrators and their falling rocks raise no exception.
    [Fact]
    public void FreezerOnTheTerratorLevelStartsItsBeam()
    {
        using (TestGame game = Enter())
        {
            game.DevConsole("jump to final");
            game.Run("wait 10");
            Assert.True(Globals.DataStoreGeneral.IsTerratorLevel);
            FixtureFreezer freezer = Globals.LevelController.TheFreezers[1];
            Assert.True(freezer.IsFrozen());
            // Iced over, its trigger is off (the player meets nothing there to press E at) and no countdown shows.
            Interact(game, freezer.Trigger);
            Assert.False(freezer.Trigger.activeSelf);
            Assert.False(Globals.PlayerController.FreezerCountdownText.gameObject.activeSelf);
            game.DevConsole("spawn boss");
            // The track's ends are laid at the player, height and all.
            CameraFollow follow = Globals.LevelController._playerCameraFollow;
            Vector3 start = follow.TheDollyTrackAuraFinal.transform.TransformPoint(follow.TheDollyTrackAuraFinal.m_Waypoints[0].position);
            Assert.Equal((Vector2)Globals.PlayerController.PlayerInfo.TheBody.transform.position, (Vector2)start);
            game.Run("wait 10");
            Assert.False(freezer.IsFrozen());
            Assert.Equal(2, Globals.LevelController.TerratorSpawner.TerratorsActive);
            game.CloseInfoBoxes();
            Interact(game, freezer.Trigger);
            FixtureFreezerMain main = Globals.LevelController.FixtureFreezerMain;
            Assert.True(Globals.PlayerController.FreezerCountdownText.gameObject.activeSelf);
            Assert.Equal("10", Globals.PlayerController.FreezerCountdownText.text);
            Assert.True(main.TheFreezerBeams[1].TheFixtureFreezerBeamParticles[0].isPlaying);
            Assert.False(main.TheFreezerBeams[0].TheFixtureFreezerBeamParticles[0].isPlaying);
            Assert.False(main.IsFreezing());
            game.Run("wait 15");
            Assert.Empty(game.Errors);
        }
    }
}
