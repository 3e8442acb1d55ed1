// The rules the jobs rest on: the start's upgrade of older data, the settings files' missing and corrupt fields, the key
// bindings' mouse check and the world grid's record format, read back through the game's own classes.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class RuleTests
{
    // A settings line of the given version with the HUD at 0.3: the shipped fields up to the count given.
    static string Settings(string version, int fields)
    {
        return version + "|0|0.3|" + string.Join("|", Resources.Load<TextAsset>("GameData/SettingsData").text.Trim().Split('|').Skip(3).Take(fields - 3));
    }

    // A player's data folder before the game starts, with files of an earlier version written in it.
    static string Home(string settings, string keyBinds = null, string saved = null)
    {
        string home = Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        string data = Utils.GetAbsolutePathOS(Utils.GetProductName()) + "/";
        Directory.CreateDirectory(data + "GameData");
        File.WriteAllText(data + "GameData/SettingsData.dat", settings + "\n");
        if (keyBinds != null) File.WriteAllText(data + "GameData/SettingsKeyBindData.dat", keyBinds);
        if (saved != null) Directory.CreateDirectory(data + "GameSaves/" + saved);
        return home;
    }

    static DataStoreDB.DataFields.SettingsData StoredSettings()
    {
        return Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsData, null).Cast<DataStoreDB.DataFields.SettingsData>().Single();
    }

    // J21: a new game, nothing done yet, earns no achievement: each planet's data counts the fossils, consumables and door buttons
    // that the totals' achievements compare against.
    [Fact]
    public void NewGameUnlocksNoAchievement()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click GUI/_MainMenu/ButtonContainer/New Game", "wait 1", "click GUI/_GameDifficulty/Normal", "wait 1", "click GUI/_GameDifficulty/Start", "wait 6");
            Assert.True(Globals.GUIController._Computer.activeInHierarchy);
            Assert.DoesNotContain(Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.AchievementData, null, -1, -1).Cast<DataStoreDB.DataFields.AchievementData>(), a => a.AchievementUnlocked == 1);
        }
    }

    // J1: settings of 0.82 (before auto-aim, HUD at 0.3): the world data is copied again, auto-aim turned on and 1.001 stored,
    // the player's settings and games kept; a later start copies nothing. Data of 0.814 or older is removed and started anew.
    [Fact]
    public void OldDataIsUpgradedAtTheStart()
    {
        string grid = "GameData/GameGridData_0.dat";
        string home = Home(Settings("0.82", 41), saved: "GameSave_00001");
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

    // J1, J4: an older key bindings file (20 actions, no controller fields) is read with no controller button (0), no modifier
    // (-1) and the later actions unbound; in beta mode a settings file whose first field is empty is reported as corrupt.
    [Fact]
    public void OlderKeyBindingsAndCorruptSettingsAreReadAtTheStart()
    {
        string keyBinds = string.Join("\n", Resources.Load<TextAsset>("GameData/SettingsKeyBindData").text.Trim().Split('\n').Take(20).Select(l => string.Join("|", l.Trim().Split('|').Take(3))));
        Consts.ENV_ALPHA = true;
        try
        {
            using (TestGame game = new TestGame(Home(Settings("", 43), keyBinds)))
            {
                GUIController.KeyBindingData left = Globals.GUIController.SettingsKeyBindings[0];
                Assert.Equal(new[] { (int)KeyCode.A, -1, 0, -1 }, new[] { (int)left.KeyCode, left.MouseButton, left.ControllerButton, left.ControllerButtonMod });
                Assert.Equal(KeyCode.None, Globals.GUIController.SettingsKeyBindings[23].KeyCode);
                Assert.Contains("|CORRUPT FILE|True|True|", UnityWebRequest.Sent.First());
                Assert.StartsWith("http://stats.example/alpha/send.php TYPE99|011|SettingsData|", UnityWebRequest.Sent.First());
            }
        }
        finally
        {
            Consts.ENV_ALPHA = false;
        }
    }

    // J4: a mouse button on two actions (Fire Device moved onto the right button of Push / Pull Block) is refused, nothing saved.
    [Fact]
    public void MouseButtonOnTwoActionsIsRefused()
    {
        using (TestGame game = new TestGame())
        {
            const string Keys = "GUI/_KeyBindings/";
            game.Run("click GUI/_MainMenu/ButtonContainer/Settings", "wait 1", "click GUI/_Settings/Key Bindings", "wait 1");
            game.Run("click " + Keys + "KeyItemsContainer/Fire Device/KeyAssignedImage", "wait 1", "key Mouse1", "wait 1", "click " + Keys + "OK", "wait 1");
            Assert.Contains("Invalid. The Button 'Mouse Right' is assigned to 2 activities.", game.Screen());
            Assert.Equal(0, Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsKeyBindData, null).Cast<DataStoreDB.DataFields.SettingsKeyBindData>().Single(k => k.KeyID == 4).MouseButton);
        }
    }

    // J5: the world's grid saved by the game's writer (a record per block ended by 254, a run of n empty fields written as
    // 255 n) is read back by the level's reader: a block mined and unseen since the save is there and seen again.
    [Fact]
    public void SavedWorldGridIsReadBack()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterWorld(0);
            Assert.True(Globals.Blocks.IsSeen(76, 40));
            Globals.Blocks.SaveData();
            Globals.Blocks.Mine(76, 40, false);
            Globals.Blocks.SetSeen(76, 40, false, false);
            Assert.True(Globals.Blocks.IsEmpty(76, 40));

            for (IEnumerator load = Globals.DataStoreDB.ReadGridData(); load.MoveNext();) { }
            Assert.False(Globals.Blocks.IsEmpty(76, 40));
            Assert.True(Globals.Blocks.IsSeen(76, 40));
            Assert.True(Globals.Blocks.IsEmpty(76, 41));
        }
    }
}
