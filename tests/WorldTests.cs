// J5-J7: a world entered by the ship's teleporter loads from its world data.
using UnityEngine;
using Xunit;

public class WorldTests
{
    // J5: the teleporter takes a new game's Alien down to Aura; the level builds its grid from the world's data (the floor at
    // rows 38-39, columns 70-79), the player's camera and the HUD's minimap list of the planet's items.
    [Fact]
    public void TeleporterLoadsTheWorldFromItsData()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterWorld(0);
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Contains("Teleporting Alien to Aura.", game.Screen());
            Assert.False(Globals.Blocks.IsEmpty(75, 39));
            Assert.True(Globals.Blocks.IsEmpty(75, 45));
            Assert.True(Globals.Blocks.IsEmpty(65, 39));
            Assert.Same(Globals.LevelController._playerCamera, Globals.LevelController._playerCameraFollow.gameObject);
            Assert.NotNull(Globals.LevelController.TheScreenEffects);
            Assert.True(Globals.GUI_Hud.MiniMap.MiniMapItemsContainer.transform.childCount > 0);
        }
    }

    // J5: once loaded, the first visit's two hints are closed with OK; the HUD shows the player's block, holding the
    // right key bound in the key bindings (D) walks the Alien right, the camera follows and the HUD's position follows.
    [Fact]
    public void PlayerWalksByTheBoundKeyWithCameraAndHud()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterWorld(0);
            Assert.False(Globals.DataStoreGeneral.LoadingWorld);
            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5", "click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5");
            Assert.DoesNotContain("_InfoBox", game.Screen());
            Assert.Contains("PosTextX: 76", game.Screen());
            Assert.True(Globals.GUI_Hud.MiniMap.gameObject.activeInHierarchy);
            game.Run("hold D 0.5");
            Vector3 player = Globals.PlayerController.transform.position;
            Assert.InRange(player.x, 77.3f, 77.7f);
            Assert.Equal(41.5f, player.y);
            Assert.Equal(player.x, Globals.LevelController._playerCamera.transform.position.x);
            Assert.Contains("PosTextX: 77", game.Screen());
        }
    }
}
