// J5-J7: a world entered by the ship's teleporter loads from its world data.
using UnityEngine;
using Xunit;

public class WorldTests
{
    // J5: the teleporter takes a new game's Alien down to Aura; the level builds its grid from the world's data (the floor at
    // rows 38-39, columns 70-79), the player's camera and the HUD's minimap list of the planet's items; no script logs an exception.
    [Fact]
    public void TeleporterLoadsTheWorldFromItsData()
    {
        using (TestGame game = new TestGame())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(condition + stackTrace); };
            game.EnterWorld(0);
            Assert.Empty(errors);
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            Assert.Contains("Teleporting Alien to Aura.", game.Screen());
            Assert.False(Globals.Blocks.IsEmpty(75, 39));
            Assert.True(Globals.Blocks.IsEmpty(75, 45));
            Assert.True(Globals.Blocks.IsEmpty(65, 38));
            Assert.Same(Globals.LevelController._playerCamera, Globals.LevelController._playerCameraFollow.gameObject);
            Assert.NotNull(Globals.LevelController.TheScreenEffects);
            Assert.True(Globals.GUI_Hud.MiniMap.MiniMapItemsContainer.transform.childCount > 0);
        }
    }

    // J5: once loaded, the first visit's two hints are closed with OK; the HUD shows the player's block, holding the
    // right key bound in the key bindings (D) walks the Alien right up to the blocks beside him (77,41-42); with the jetpack
    // (W) he rises onto it; the camera follows and the HUD's position follows.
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
            Assert.Equal(76.75f, Globals.PlayerController.transform.position.x, 3);
            game.Run("down D", "hold W 0.6", "up D", "wait 3");
            Vector3 player = Globals.PlayerController.transform.position;
            Assert.InRange(player.x, 77f, 78.25f);
            Assert.Equal(43.5f, player.y, 3);
            Assert.Equal(player.x, Globals.LevelController._playerCamera.transform.position.x);
            Assert.Contains("PosTextX: " + (int)player.x, game.Screen());
        }
    }

    // J6: the left mouse button (the bound fire/mine key) held on the Deranium block under the Alien (76,40 in world 0's
    // data) cracks it for a while, then mines it: the block is gone, the Alien falls into its place and the mineral is in
    // the backpack. A Robinium drop (spawned by the dev console over the Alien) falls onto him and is picked up.
    [Fact]
    public void MiningAndPickupFillTheBackpack()
    {
        using (TestGame game = new TestGame())
        {
            HoldMineOnTheDeranium(game);
            game.Run("wait 0.5");
            Assert.False(Globals.Blocks.IsEmpty(76, 40));
            game.Run("wait 1.5");
            Input.SetMouseButton(0, false);
            game.Run("wait 0.1");
            Assert.True(Globals.Blocks.IsEmpty(76, 40));
            Assert.Equal(1, Globals.DataStoreInventory.GetItem(2, 0).ItemBackPackCount);
            Assert.Contains("Backpack Weight: 2/100  Selected: Deranium", game.Screen());

            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5");
            Assert.Equal(40, (int)Globals.PlayerController.transform.position.y);
            Input.SetKey(KeyCode.LeftControl, true);
            game.Run("key D");
            Input.SetKey(KeyCode.LeftControl, false);
            game.Run("type spawn physobject eff 76,43", "key Return", "key Escape");
            PhysObject drop = Assert.Single(Globals.PhysObjectController.GetComponentsInChildren<PhysObject>());
            game.Run("wait 1");
            Assert.False(drop.gameObject.activeSelf);
            Assert.Equal(1, Globals.DataStoreInventory.GetItem(17, 0).ItemBackPackCount);
            Assert.Contains("Backpack Weight: 7/100  Selected: Robinium", game.Screen());
        }
    }

    // J7: after mining the Deranium block, clicking its place in the backpack opens the item's info (name, count, the
    // wish list's ransom still held); clicking the HUD's device panel opens or closes the device info, and a second click turns it back.
    [Fact]
    public void BackpackListsItemsWithInfoAndDeviceInfo()
    {
        using (TestGame game = new TestGame())
        {
            HoldMineOnTheDeranium(game);
            game.Run("wait 2");
            Input.SetMouseButton(0, false);
            game.Run("wait 0.1", "click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5");
            BackPackItem item = Assert.Single(Globals.GUI_Backpack.BackPackContainer.GetComponentsInChildren<BackPackItem>());
            Assert.Equal("1", item.TheQty.text);
            UnityEngine.EventSystems.EventSystem.Click(item.gameObject);
            game.Run("wait 0.1");
            BackpackItemInfo info = Globals.GUI_Backpack.BackpackItemInfo;
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("Deranium", info.ItemName.text);
            Assert.Equal("1", info.ItemBackPackQty.text);
            Assert.Contains("Ransom Remaining: <color=#ba0000>170</color>", info.ItemQtys.text);

            bool devInfoShown = Globals.GUI_Hud.TheDevInfo.activeInHierarchy;
            UnityEngine.EventSystems.EventSystem.Click(Globals.GUI_Hud.TheDevice);
            Assert.NotEqual(devInfoShown, Globals.GUI_Hud.TheDevInfo.activeInHierarchy);
            UnityEngine.EventSystems.EventSystem.Click(Globals.GUI_Hud.TheDevice);
            Assert.Equal(devInfoShown, Globals.GUI_Hud.TheDevInfo.activeInHierarchy);
        }
    }

    // World 0 entered, its first two hints closed, the Alien stepped right onto the Deranium block (76,40) and the left
    // mouse button (the bound mining key) held on it.
    static void HoldMineOnTheDeranium(TestGame game)
    {
        game.EnterWorld(0);
        game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5", "click GUI/_InfoBox/ButtonContainer/TheButtons (0)", "wait 0.5", "hold D 0.5");
        Input.SetMousePosition(Globals.LevelController._playerCameraCamera.WorldToScreenPoint(new Vector3(76.5f, 40.5f, 0f)));
        Input.SetMouseButton(0, true);
    }
}
