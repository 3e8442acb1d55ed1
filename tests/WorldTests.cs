// A world entered by the ship's teleporter loads from its world data.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class WorldTests
{
    // The teleporter takes a new game's Alien down to Aura; the level builds its grid from the world's data (the cave's
    // floor at row 39, columns 30 to 120, the ground under it), the player's camera and the HUD's minimap list of the planet's items; no script logs an exception.
    [Fact]
    public void TeleporterLoadsTheWorldFromItsData()
    {
        using (TestGame game = new TestGame().EnterWorld(0))
        {
            Assert.Empty(game.Errors);
            Assert.Equal(0, Globals.DataStoreGeneral.CurrWorldID);
            // The teleport's text has faded out once the Alien has landed.
            Assert.Equal("Teleporting Alien to Aura.", Globals.GUIController.TeleportText1.text);
            Assert.DoesNotContain("TeleportText1", game.Screen());
            Assert.False(Globals.Blocks.IsEmpty(75, 39));
            Assert.True(Globals.Blocks.IsEmpty(75, 45));
            Assert.True(Globals.Blocks.IsEmpty(65, 40));
            Assert.False(Globals.Blocks.IsEmpty(65, 39));
            // _playerCamera is a GameObject, compared by reference with the one the follow
            // component sits on.
            Assert.Same(Globals.LevelController._playerCamera, Globals.LevelController._playerCameraFollow.gameObject);
            Assert.NotNull(Globals.LevelController.TheScreenEffects);
            Assert.True(Globals.GUI_Hud.MiniMap.MiniMapItemsContainer.transform.childCount > 0);
        }
    }

    // Once loaded, the first visit's two hints are closed with OK; the HUD shows the player's block and the log its message
    // (H hides the HUD's panel and shows it again); the jetpack (W) lifts the Alien from his start (in the landing teleporter) and
    // he falls back; holding the right key bound in the key bindings (D) walks him right up to the blocks beside him
    // (77,41-42); with the jetpack he rises onto them; the camera follows and the HUD's position follows.
    [Fact]
    public void PlayerWalksByTheBoundKeyWithCameraAndHud()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterWorld(0);
            Assert.False(Globals.DataStoreGeneral.LoadingWorld);
            // The first visit shows two hints, one after the other, each closed by OK.
            game.Run(ClickOk, "wait 0.5", ClickOk, "wait 0.5");
            Assert.DoesNotContain("_InfoBox", game.Screen());
            Assert.Contains("PosTextX: 76", game.Screen());
            Assert.Contains("MessageContainer\n          HUDMsgItemPrefab(Clone)\n            Text: ", game.Screen());
            Assert.True(Globals.GUI_Hud.MiniMap.gameObject.activeInHierarchy);
            game.Run("key H");
            Assert.DoesNotContain("PosTextX", game.Screen());
            game.Run("key H");
            float start = Globals.PlayerController.transform.position.y;
            game.Run("hold W 0.5");
            Assert.True(Globals.PlayerController.transform.position.y > start + 1f);
            game.Run("wait 4");
            // He lands back at exactly his starting height, within three decimals.
            Assert.Equal(start, Globals.PlayerController.transform.position.y, 3);
            game.Run("hold D 0.5");
            // He stops at 76.75, against the blocks at column 77.
            Assert.Equal(76.75f, Globals.PlayerController.transform.position.x, 3);
            // D stays held while the jetpack lifts, so he moves right and up onto the blocks. He
            // rests at 43.5, above the block at row 42.
            game.Run("down D", "hold W 0.6", "up D", "wait 3");
            Vector3 player = Globals.PlayerController.transform.position;
            Assert.InRange(player.x, 77f, 78.25f);
            Assert.Equal(43.5f, player.y, 3);
            // After three seconds the camera has caught up with the player exactly.
            Assert.Equal(player.x, Globals.LevelController._playerCamera.transform.position.x);
            // The HUD shows the truncated x, so 77.6 reads "PosTextX: 77".
            Assert.Contains("PosTextX: " + (int)player.x, game.Screen());
        }
    }

    // On Metis (the item scanner built at the ship by the dev console), M closes the messages and puts the HUD's focus on the
    // minimap's view: the cursor keys scroll the map, which stops following the Alien; seven Tabs take the focus past the buttons beside
    // the minimap (the icons panel closed) to the zoom slider, which the left key turns down; a click on the zoom-in button doubles the
    // map's scale. The icons button shows the item list: three rows ticked light the scanner's three slots, and the icons of the two
    // ticked items lying there stand on the map on the seven blocks right of the Alien's start (76-82,39); a fourth tick is refused,
    // and the down key then moves the list's focus from its row to the next; no script logs an exception.
    [Fact]
    public void MinimapScrollsZoomsAndScansForItemsByKeysAndClicks()
    {
        TestGame game = new TestGame();
        using (game.EnterWorld(Consts.GAME_WORLDS.METIS, true, () =>
        {
            game.DevConsole("build item 26,9");
            game.Run("key Escape");
        }))
        {
            MiniMapController map = Globals.GUI_Hud.MiniMap;
            RectTransform view = map.spr.GetComponent<RectTransform>();
            Vector2 at = view.anchoredPosition;
            float scale = view.localScale.x;
            Assert.True(map.IsFollowFlag());
            game.Run("key M", "key DownArrow", "key LeftArrow");
            Assert.False(map.IsFollowFlag());
            // One press of each arrow shifts the view by 10: left raises x, down raises y.
            Assert.Equal(at.x + 10, view.anchoredPosition.x, 3);
            Assert.Equal(at.y + 10, view.anchoredPosition.y, 3);
            // The count of seven assumes the icons panel is closed. A focusable button added
            // beside the minimap changes it.
            for (int i = 0; i < 7; i++) game.Run("key Tab");
            game.Run("key LeftArrow");
            Assert.Contains("TheZoomLevelText: -1", game.Screen());
            game.Run("click GUI/_TheHud/MiniMap/ZoomIn", "wait 1");
            Assert.Equal(2 * scale, view.localScale.x);

            game.Run("click GUI/_TheHud/MiniMap/IconsButton");
            List<Transform> rows = map.MiniMapItemsContainer.transform.Cast<Transform>().Where(t => t.GetComponent<MiniMapIconsItem>()).ToList();
            // Three rows fill the scanner's three slots. The fourth is taken only to draw the
            // refusal checked below.
            foreach (Transform row in rows.Where(r => r.gameObject.activeSelf).Take(4))
                game.Run("click GUI/_TheHud/MiniMap/MiniMapIcons/IconsItemsListBox/MiniMapItemsContainer/" + row.name + "[" + rows.IndexOf(row) + "]/TheChkBox");
            Assert.True(map.IconItemIcon.All(slot => slot.gameObject.activeSelf));
            // Enumerable.Range(76, 7) gives columns 76 to 82; on the map column x stands at x -
            // 74.5, so 76 is at 1.5 and 82 at 7.5, all at -1. The icons are sorted by x to match.
            Assert.Equal(Enumerable.Range(76, 7).Select(x => new Vector2(x - 74.5f, -1f)), map.ItemIcons.Where(icon => icon.activeSelf).Select(icon => icon.GetComponent<RectTransform>().anchoredPosition).OrderBy(p => p.x));
            Assert.Contains("The scanner can only handle a maximum of 3 items at a time.", game.Screen());
            game.Run(ClickOk, "wait 0.5", "key DownArrow");
            // The fourth click left the focus on the fourth active row (index 3). One down key
            // moves it to the fifth, which is compared by its sibling index among all the
            // container's children.
            Assert.Equal(rows.Where(r => r.gameObject.activeSelf).ElementAt(4).GetSiblingIndex(), Globals.GUI_Hud.selectedItemScannerItem);
            Assert.Empty(game.Errors);
        }
    }

    // The left mouse button (the bound fire/mine key) held on the Deranium block under the Alien (76,40 in world 0's
    // data) cracks it for a while, then mines it: the block is gone, the Alien falls into its place and the mineral is in
    // the backpack. A Robinium drop (spawned by the dev console over the Alien) falls onto him and is picked up. The laser
    // held on the crystal beside him is refused (the game's hint says so) and leaves it standing; the ground reaches down:
    // he digs the block under him and the one under that (a drop lying in the hole), and stands in the hole; no script logs
    // an exception.
    [Fact]
    public void MiningAndPickupFillTheBackpack()
    {
        using (TestGame game = new TestGame())
        {
            HoldMineOnTheDeranium(game);
            // Half a second into the hold the block still stands. It is gone only after two
            // seconds in all.
            game.Run("wait 0.5");
            Assert.False(Globals.Blocks.IsEmpty(76, 40));
            game.Run("wait 1.5");
            game.Run("up Mouse0", "wait 0.1");
            Assert.True(Globals.Blocks.IsEmpty(76, 40));
            // Deranium alone weighs 2. The Robinium drop brings the weight to 7 below, so one
            // Robinium weighs 5.
            Assert.Equal(1, Globals.DataStoreInventory.GetItem(2, 0).ItemBackPackCount);
            Assert.Contains("Backpack Weight: 2/100  Selected: Deranium", game.Screen());

            game.Run(ClickOk, "wait 0.5");
            // He has fallen from above the mined block into row 40.
            Assert.Equal(40, (int)Globals.PlayerController.transform.position.y);
            game.DevConsole("spawn physobject eff 76,43");
            game.Run("key Escape");
            // The console's spawn is the only PhysObject, so the drop is found without knowing its
            // name.
            PhysObject drop = Assert.Single(Globals.PhysObjectController.GetComponentsInChildren<PhysObject>());
            game.Run("wait 1");
            Assert.False(drop.gameObject.activeSelf);
            Assert.Equal(1, Globals.DataStoreInventory.GetItem(17, 0).ItemBackPackCount);
            Assert.Contains("Backpack Weight: 7/100  Selected: Robinium", game.Screen());

            game.Run("point 77.5 39.5", "hold Mouse0 3");
            Assert.False(Globals.Blocks.IsEmpty(77, 39));
            Assert.Contains("Some blocks are too hard to dig.", game.Screen());
            game.Run("point 76.5 39.5", "hold Mouse0 2", "wait 1");
            // (a health drop, his health full, lies in the hole with him: it stands on ground of its own, which doesn't hold him)
            game.DevConsole("spawn physobject health 76,41");
            game.Run("key Escape", "wait 1", "point 76.5 38.5", "hold Mouse0 2", "wait 1");
            // After two blocks are dug he stands in row 38.
            Assert.Equal(38, (int)Globals.PlayerController.transform.position.y);
            Assert.Empty(game.Errors);
        }
    }

    // An oxygen drop spawned by the dev console over the Alien is there at once (world 0's sprite rows hold the pickups);
    // it falls onto him and, picked up, tops up his oxygen.
    [Fact]
    public void OxygenDropLiesWhereSpawnedAndRefillsOxygen()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterWorld(0);
            // Oxygen has to be below its maximum before the drop is taken, or the top-up could not
            // show.
            game.Run(ClickOk, "wait 0.5", ClickOk, "wait 3");
            game.DevConsole("spawn physobject oxygen 76,44");
            // This is checked while the console is still open, before the drop has fallen from its
            // spawn point.
            PhysObject drop = Assert.Single(Globals.PhysObjectController.GetComponentsInChildren<PhysObject>());
            Assert.True(drop.gameObject.activeSelf);
            Assert.Equal(Consts.PHYS_OBJECT_TYPES.MINI_OXYGEN, drop.ObjectType);
            Assert.Equal(76, (int)drop.TheBody.transform.position.x);
            Assert.Equal(44, (int)drop.TheBody.transform.position.y);
            float oxygen = Globals.PlayerController.PlayerInfo.Oxygen;
            Assert.True(oxygen < Globals.PlayerController.PlayerInfo.MaxOxygen);
            // Closing the console lets the drop fall onto him within the second.
            game.Run("key Escape", "wait 1");
            Assert.False(drop.gameObject.activeSelf);
            Assert.True(Globals.PlayerController.PlayerInfo.Oxygen > oxygen);
        }
    }

    // After mining the Deranium block and adding two Robinium by the dev console, a click on each in the backpack opens
    // its info (name, count, the wish list's ransom still held for Deranium), a second click on the selected one or the info's X closes it; the HUD's backpack button
    // closes and opens the backpack; a click on the HUD's device panel opens or closes the device info, and a second turns it back.
    [Fact]
    public void BackpackListsItemsWithInfoAndDeviceInfo()
    {
        using (TestGame game = new TestGame())
        {
            const string Backpack = "GUI/_TheHud/MainPanel/TheBackpackRef/";
            HoldMineOnTheDeranium(game);
            game.Run("wait 2", "up Mouse0", "wait 0.1", ClickOk, "wait 0.5");
            game.DevConsole("backpack add 17,0 2");
            game.Run("key Escape");
            // Index 0 is the mined Deranium and index 1 the added Robinium, in the order they
            // reached the backpack.
            game.Run("click " + Backpack + "BackPackContainer/BackPackItemPrefab(Clone)[0]", "wait 0.1");
            BackpackItemInfo info = Globals.GUI_Backpack.BackpackItemInfo;
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("Deranium", info.ItemName.text);
            Assert.Contains("Ransom Remaining: <color=#ba0000>170</color>", info.ItemQtys.text);
            game.Run("click " + Backpack + "BackPackContainer/BackPackItemPrefab(Clone)[1]", "wait 0.1");
            Assert.Equal("Robinium", info.ItemName.text);
            Assert.Equal("2", info.ItemBackPackQty.text);
            // A second click on the selected item closes the info. The next click reopens it so
            // the X can be tried.
            game.Run("click " + Backpack + "BackPackContainer/BackPackItemPrefab(Clone)[1]", "wait 0.1");
            Assert.False(info.gameObject.activeInHierarchy);
            game.Run("click " + Backpack + "BackPackContainer/BackPackItemPrefab(Clone)[1]", "wait 0.1");
            game.Run("click " + Backpack + "BackpackItemInfo/CloseButton", "wait 0.1");
            Assert.False(info.gameObject.activeInHierarchy);

            game.Run("click GUI/_TheHud/MainPanel/BackpackButton", "wait 0.1");
            // The backpack is open after mining, so the first click closes it.
            Assert.False(Globals.GUI_Backpack.IsOpen());
            Assert.DoesNotContain("Backpack Weight", game.Screen());
            game.Run("click GUI/_TheHud/MainPanel/BackpackButton", "wait 0.1");
            Assert.True(Globals.GUI_Backpack.IsOpen());

            // The device info's starting state is not fixed, so only the toggle back and forth is
            // checked.
            bool devInfoShown = Globals.GUI_Hud.TheDevInfo.activeInHierarchy;
            game.Run("click GUI/_TheHud/TheDevice");
            Assert.NotEqual(devInfoShown, Globals.GUI_Hud.TheDevInfo.activeInHierarchy);
            game.Run("click GUI/_TheHud/TheDevice");
            Assert.Equal(devInfoShown, Globals.GUI_Hud.TheDevInfo.activeInHierarchy);
        }
    }

    // World 0 entered, its first two hints closed, the Alien stepped right onto the Deranium block (76,40) and the left
    // mouse button (the bound mining key) held with the pointer on it.
    static void HoldMineOnTheDeranium(TestGame game)
    {
        game.EnterWorld(0);
        game.Run(ClickOk, "wait 0.5", ClickOk, "wait 0.5", "hold D 0.5");
        // The pointer is at the centre of the Deranium block, which the step right has brought him
        // onto.
        game.Run("point 76.5 40.5", "down Mouse0");
    }
}
