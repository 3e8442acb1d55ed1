// The rules the jobs rest on: the start's upgrade of older data, the settings files' missing and corrupt fields and the world
// grid's record format, read back through the game's own classes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using static TestGame;

public class RuleTests
{
    // A settings line of the given version with the HUD at 0.3: the shipped fields up to the count given.
    static string Settings(string version, int fields)
    {
        // Fields 0 to 2 are the version, "0" and the HUD's 0.3; the rest are shipped fields from
        // the fourth on. Settings("0.82", 41) gives 3 + 38 = 41 fields.
        return version + "|0|0.3|" + string.Join("|", Resources.Load<TextAsset>("GameData/SettingsData").text.Trim().Split('|').Skip(3).Take(fields - 3));
    }

    // A player's data folder before the game starts, with files of an earlier version written in it.
    static string Home(string settings, string keyBinds = null, string saved = null)
    {
        // A new folder on every call keeps tests from sharing data.
        string home = Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        // Set in this process before the game starts, so its paths fall under this folder.
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        // Create makes the app data folder, so the game's folder can be made beneath it.
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        // The same path the game builds, so it reads these files.
        string data = Utils.GetAbsolutePathOS(Utils.GetProductName()) + "/";
        Directory.CreateDirectory(data + "GameData");
        File.WriteAllText(data + "GameData/SettingsData.dat", settings + "\n");
        if (keyBinds != null) File.WriteAllText(data + "GameData/SettingsKeyBindData.dat", keyBinds);
        // An empty folder is enough to show the save kept or removed.
        if (saved != null) Directory.CreateDirectory(data + "GameSaves/" + saved);
        return home;
    }

    // A new game, nothing done yet, earns no achievement: each planet's data counts the fossils, consumables and door buttons
    // that the totals' achievements compare against.
    [Fact]
    public void NewGameUnlocksNoAchievement()
    {
        using (TestGame game = new TestGame().NewGame())
        {
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.DoesNotContain(Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.AchievementData, null, -1, -1).Cast<DataStoreDB.DataFields.AchievementData>(), a => a.AchievementUnlocked == 1);
        }
    }

    // Settings of 0.82 (before auto-aim, HUD at 0.3): the world data is copied again, auto-aim turned on and 1.001 stored,
    // the player's settings and games kept; a later start copies nothing. Data of 0.814 or older is removed and started anew.
    [Fact]
    public void OldDataIsUpgradedAtTheStart()
    {
        string grid = "GameData/GameGridData_0.dat";
        string home = Home(Settings("0.82", 41), saved: "GameSave_00001");
        // The grid is overwritten so a fresh copy shows as the shipped bytes.
        File.WriteAllText(Utils.GetAbsolutePathOS(Utils.GetProductName()) + "/" + grid, "x");
        using (TestGame game = new TestGame(home))
        {
            Assert.True(Globals.GUIController.IsPanelOpen("MAIN_MENU"));
            Assert.True(Globals.DataStoreGeneral.Settings.ControllerAutoAimEnemies && Globals.DataStoreGeneral.Settings.ControllerAutoAimSomethings);
            Assert.Equal(1.001f, StoredSettings().VersionNum);
            Assert.Equal(0.3f, StoredSettings().HUDAlpha);
            Assert.Equal(1, StoredSettings().ControllerAutoAimEnemies);
            Assert.Equal(Resources.Load<TextAsset>("GameData/GameGridData_0").bytes, File.ReadAllBytes(Globals.DataStoreDB.GameFullPath + grid));
            Assert.True(Directory.Exists(Globals.DataStoreDB.GameFullPath + "GameSaves/GameSave_00001"));

            // With 1.001 already stored, the next start must leave this "x" as it is.
            File.WriteAllText(Globals.DataStoreDB.GameFullPath + grid, "x");
            using (TestGame again = new TestGame(home))
                Assert.Equal("x", File.ReadAllText(Globals.DataStoreDB.GameFullPath + grid));
        }

        using (TestGame game = new TestGame(Home(Settings("0.814", 43), saved: "GameSave_00001")))
        {
            Assert.False(Directory.Exists(Globals.DataStoreDB.GameFullPath + "GameSaves/GameSave_00001"));
            Assert.Equal(0.7f, Globals.DataStoreGeneral.Settings.HUDAlpha);
            Assert.Equal(1.001f, StoredSettings().VersionNum);
        }
    }

    // An older key bindings file (20 actions, no controller fields) is read with no controller button (0), no modifier
    // (-1) and the later actions unbound; in beta mode a settings file whose first field is empty is reported as corrupt.
    [Fact]
    public void OlderKeyBindingsAndCorruptSettingsAreReadAtTheStart()
    {
        // The first 20 lines of the shipped file, each cut to its first three fields.
        string keyBinds = string.Join("\n", Resources.Load<TextAsset>("GameData/SettingsKeyBindData").text.Trim().Split('\n').Take(20).Select(l => string.Join("|", l.Trim().Split('|').Take(3))));
        Consts.ENV_ALPHA = true;
        try
        {
            // A version of "" makes the settings line's first field empty.
            using (TestGame game = new TestGame(Home(Settings("", 43), keyBinds)))
            {
                GUIController.KeyBindingData left = Globals.GUIController.SettingsKeyBindings[0];
                Assert.Equal(new[] { (int)KeyCode.A, -1, 0, -1 }, new[] { (int)left.KeyCode, left.MouseButton, left.ControllerButton, left.ControllerButtonMod });
                // Action 23 is past the 20 in the file, so it has no key.
                Assert.Equal(KeyCode.None, Globals.GUIController.SettingsKeyBindings[23].KeyCode);
                // The corrupt file report is the first request sent.
                Assert.Contains("|CORRUPT FILE|True|True|", UnityWebRequest.Sent.First());
                Assert.StartsWith("http://stats.example/alpha/send.php TYPE99|011|SettingsData|", UnityWebRequest.Sent.First());
            }
        }
        finally
        {
            Consts.ENV_ALPHA = false;
        }
    }

    // The blocks the Alien mines with the pointer beside Metis's teleporter stay mined after a trip up (the AI's word on the
    // loot pressed through) and back down: the world's grid, saved on the way up by the game's writer (a record per block ended
    // by 254, a run of n empty fields written as 255 n), is read back by the level's reader as he left it, the blocks still
    // standing and the air between them.
    [Fact]
    public void SavedWorldGridIsReadBack()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.METIS, true))
        {
            // Block (77, 39) is aimed at its centre, (77.5, 39.5).
            game.Run("point 77.5 39.5", "hold Mouse0 3", "key E", "wait 9", "key Return", "wait 1");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            game.Run("click " + Computer + "TheWheelController/TELEPORT", "wait 2", "click " + Teleporter + "TeleportButton", "wait 1", "click GUI/_WorldMap/Teleport", "wait 10");
            Assert.Equal(Consts.TELEPORTER.PLANETS.METIS, Globals.DataStoreGeneral.CurrWorldID);
            Assert.True(Globals.Blocks.IsEmpty(77, 39));
            Assert.True(Globals.Blocks.IsSeen(77, 39));
            Assert.False(Globals.Blocks.IsEmpty(78, 39));
            Assert.True(Globals.Blocks.IsEmpty(77, 41));
        }
    }
}
