// Info boxes and modal messages, the pause menu, achievements and the statistics screen, driven from the main menu and the ship computer.
using System;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class UiTests
{
    // "Exit Game" asks in the info box; Cancel keeps the game, Return takes the default "Exit" and the game quits cleanly.
    [Fact]
    public void ExitGameAsksInTheInfoBox()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click GUI/_MainMenu/ButtonContainer/Exit Game", "wait 0.5");
            string screen = game.Screen();
            Assert.Contains("TheMsg: Are you sure you want to EXIT the game?", screen);
            Assert.Contains("Text: Exit", screen);
            Assert.Contains("Text: Cancel", screen);
            // This box has only two buttons; a third would show as TheButtons (2).
            Assert.DoesNotContain("TheButtons (2)", screen);
            Assert.True(Globals.GUIController.IsModalOpen());

            game.Run("click GUI/_InfoBox/ButtonContainer/TheButtons (1)", "wait 0.5");
            Assert.DoesNotContain("EXIT the game", game.Screen());
            Assert.False(Globals.GUIController.IsModalOpen());
            // Cancel only closes the box and requests no quit.
            Assert.False(Application.QuitRequested);

            // The wait lets the quit finish; the achievement data file it writes shows that it
            // did.
            game.Run("click GUI/_MainMenu/ButtonContainer/Exit Game", "wait 0.5", "key Return", "wait 6");
            Assert.True(Application.QuitRequested);
            Assert.Equal(3, Globals.Startup.ApplicationQuitStatus);
            Assert.True(File.Exists(Globals.DataStoreDB.GameFullPath + "GameData/AchievementData.dat"));
        }
    }

    // Error path: the game data cannot be copied (a file stands where its folder goes), so the start stops before the
    // main menu and the click-to-close cover stays up; clicking it quits with the game-error status.
    [Fact]
    public void StartErrorLeavesTheCoverThatQuits()
    {
        // HOME is set here rather than through TestGame, whose constructor boots at once, because
        // the blocking file must go in between Build and Boot.
        string home = Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        try
        {
            GameHost.Build();
            Directory.CreateDirectory(Utils.GetAbsolutePathOS(Utils.GetProductName()));
            // An empty file named GameData takes the folder's place, so copying the game data into
            // it fails.
            File.WriteAllText(Utils.GetAbsolutePathOS(Utils.GetProductName() + "/GameData"), "");
            GameHost.Boot();
            // As long as TestGame's own wait for the main menu, so a missing menu is not a matter
            // of timing.
            GameHost.Frames(3f);
            Assert.True(Globals.GUIController.ClickToCloseError.activeInHierarchy);
            Assert.False(Globals.GUIController.IsPanelOpen("MAIN_MENU"));
            Assert.False(Application.QuitRequested);

            // The command's output is discarded.
            GameHost.Run("click GUI/ClickToCloseError", TextWriter.Null);
            Assert.True(Application.QuitRequested);
            Assert.Equal(5, Globals.Startup.ApplicationQuitStatus);
        }
        finally
        {
            // Removed here because no TestGame owns this folder.
            if (Directory.Exists(home)) Directory.Delete(home, true);
        }
    }

    // The saved game the achievement and statistics tests load, its table written straight into the save as the game writes it:
    // the statistics on two planets, the kills given on the first, one more on the second.
    static Action SavedStats(int kills)
    {
        return () =>
        {
            for (int p = 0; p < 2; p++)
            {
                // Each planet's table is opened, written and closed before the next one.
                Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameMiscStatsData, 1, p);
                // For planet p the kills are kills + p and the play time is 1800 × (p + 1). With 5
                // kills the sums are 5 + 6 = 11 and 1800 + 3600 = 5400 seconds, the "1h 30m"
                // shown. A value of 250 gives 501 kills and 500 gives 1001.
                foreach (float counter in new float[] { 40, 1, 2, 3, 0, 0, 0, 4, 0, kills + p, 1800 * (p + 1), 1, 2, 30, 1 })
                    Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = counter });
                Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameMiscStatsData);
            }
        };
    }

    // Escape at the ship computer pauses ("Save & Exit", no world); the keys reach "Save & Exit", which saves the game
    // and goes back to the main menu. The game loaded again, one Escape opens the menu and the next closes it.
    [Fact]
    public void EscMenuSavesAndExits()
    {
        using (TestGame game = TestGame.Restarted().LoadGame())
        {
            game.DevConsole("add energy 77");
            // The first Escape closes the dev console that DevConsole left open; the second one
            // pauses.
            game.Run("key Escape", "key Escape", "wait 0.2");
            Assert.True(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            Assert.Contains("Text: Save & Exit", game.Screen());
            // While paused the time scale is 0 until the menu closes.
            Assert.Equal(0f, Time.timeScale);

            // Down from nothing selects Settings, one more reaches Save & Exit; Return presses it.
            game.Run("key DownArrow", "key DownArrow", "key Return", "wait 3");
            Assert.Equal(EscMenu.BUTTONS.QUIT_GAME, Globals.GUIController._EscMenu.GetComponent<EscMenu>().selectedButton);
            Assert.False(Globals.GUIController._EscMenu.activeSelf);
            // Compared with == rather than Assert.Null, because a destroyed Unity object equals
            // null only through Unity's own operator.
            Assert.True(Globals.GUIController._Computer == null);
            Assert.True(Globals.GUIController.IsPanelOpen("MAIN_MENU"));
            Assert.Equal(1f, Time.timeScale);
            var saved = Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, 1, -1).Cast<DataStoreDB.DataFields.GameData>().Single();
            // The saved row holds the 77 energy added before the save.
            Assert.Equal(77, (int)saved.CurrEnergy);

            // No console is open after loading, so a single Escape opens the menu.
            game.LoadGame().Run("key Escape", "wait 0.2");
            Assert.True(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            game.Run("key Escape", "wait 0.2");
            Assert.False(Globals.GUIController.IsPanelOpen("ESC_MENU"));
        }
    }

    // The 501 kills of a saved game earn "The Terminator" (500) as it is loaded, not the 1000's; Save & Exit keeps it in
    // the local data, and the window lists it as got; not signed in to Steam.
    [Fact]
    public void AchievementIsKeptListedAndSavedLocally()
    {
        using (TestGame game = TestGame.Restarted(SavedStats(250)))
        {
            AchievementsWindow window = Globals.GUIController._Achievements;
            game.Run("click GUI/_MainMenu/ButtonContainer/Achievements", "wait 0.2");
            // Before a game is loaded no achievement is counted, even though the saved kills would
            // earn one.
            Assert.Contains("TheAchievementTots: 0/29", game.Screen());
            Assert.Contains("TheAchievementName: Enemy killer", game.Screen());
            // The warning shows because Steam is not signed in.
            Assert.True(window.SteamClientWarning.activeSelf);
            game.Run("click GUI/_Achievements/CloseButton");
            Assert.False(window.gameObject.activeSelf);
            Assert.True(Globals.GUIController._MainMenu.GetComponent<MainMenu>().enabled);

            game.LoadGame().Run("key Escape", "wait 0.2", "key DownArrow", "key DownArrow", "key Return", "wait 3");
            var rows = Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.AchievementData, null, -1, -1).Cast<DataStoreDB.DataFields.AchievementData>().ToList();
            Assert.Equal(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME.Length, rows.Count);
            // Row 25 is got but not sent to Steam; row 26, the 1000's, stays locked at 501 kills.
            Assert.Equal(new[] { 1, 0, 0 }, new[] { rows[25].AchievementUnlocked, rows[25].AchievementSentToSteam, rows[26].AchievementUnlocked });
            game.Run("click GUI/_MainMenu/ButtonContainer/Achievements", "wait 0.2");
            // Compared as Color32 so the check is per byte. Orange marks an achievement that is
            // got, and the gray icon marks one that is not.
            Assert.Equal((Color32)Globals.GUIController.OrangeMediumColor, (Color32)window.AchievementItemButtons[25].TheAchievementName.color);
            Assert.Same(Globals.GUIController.AchievementIconsGray[26], window.AchievementItemButtons[26].TheAchievementIcon.sprite);
        }
    }

    // With Steam: once signed in the game fetches Steam's data (the warning goes); the achievements a loaded game's kills
    // earn are reported and marked sent.
    [Fact]
    public void AchievementIsReportedToSteamWhenSignedIn()
    {
        using (TestGame game = TestGame.Restarted(SavedStats(500)))
        {
            try
            {
                game.Run("click GUI/_MainMenu/ButtonContainer/Achievements", "wait 0.2");
                // Signed in while the window is open, so the fetch can be seen removing its
                // warning; the wait gives the fetch time.
                SteamManager.SignInForTest(true);
                game.Run("wait 5.5");
                Assert.True(Globals.Achievements.GotAchievementDataFromSteam());
                Assert.False(Globals.GUIController._Achievements.SteamClientWarning.activeSelf);

                game.Run("click GUI/_Achievements/CloseButton");
                game.LoadGame();
                // 1001 kills pass the 1000 mark, so this achievement is reported.
                Assert.True(SteamUserStats.GetAchievementAndUnlockTime("KILL_ENEMIES_1000", out bool reported, out uint _) && reported);
                string[] flags = Globals.Achievements.GetAchievementsData().Split(':');
                // Each achievement takes three fields, so entry 26 starts at field 78; its first
                // and third fields are set.
                Assert.Equal(new[] { "1", "1" }, new[] { flags[26 * 3], flags[26 * 3 + 2] });
            }
            finally
            {
                // Relocked and signed out even when an assert fails, because Steam's state
                // outlives this game and the next test expects it locked and signed out.
                Globals.Achievements.DEBUG_Relock_All_Achievements();
                SteamManager.SignInForTest(false);
            }
        }
    }

    // The statistics a saved game holds are loaded with it and shown summed over the planets when the player presses
    // the stats key at the ship computer; Return closes the screen.
    [Fact]
    public void StatisticsShowTheLoadedStats()
    {
        using (TestGame game = TestGame.Restarted(SavedStats(5)).LoadGame())
        {
            // The key is read from the bindings, so the test follows whatever key the statistics
            // are bound to.
            game.Run("key " + Globals.GUIController.SettingsKeyBindings[(int)KeyBindings.Control.STATISTICS].KeyCode, "wait 0.1");
            Assert.True(Globals.GUIController.IsPanelOpen("STATS"));
            string screen = game.Screen();
            Assert.Contains("Play time: 1h 30m", screen);
            Assert.Contains("Blocks mined: 60", screen);
            // 5 + 6 kills, summed over the two planets.
            Assert.Contains("Enemies killed: 11", screen);
            Assert.Contains("Times eaten: 2", screen);
            Assert.Contains("Doors unlocked: 2", screen);

            game.Run("key Return");
            Assert.False(Globals.GUIController._Statistics.gameObject.activeSelf);
            Assert.False(Globals.GUIController.IsPanelOpen("STATS"));
        }
    }

    // The Esc menu's fade takes the pointer from the computer behind it: a click on the teleport button is refused (no
    // world loads) and the menu still answers (Cancel closes it); the button then takes the Alien to Metis, where the laser held
    // with the pointer left on the HUD's backpack button does not mine the block behind it, and does once the pointer is moved
    // onto the block.
    [Fact]
    public void OpenPanelAndHudTakeThePointerFromWhatIsBehind()
    {
        using (TestGame game = TestGame.Restarted().LoadGame())
        {
            const string Teleport = "click " + TestGame.Teleporter + "TeleportButton";
            // The click lands while the Esc menu's fade covers the computer, so no world starts
            // loading.
            game.Run("key Escape", "wait 0.2", Teleport, "wait 1");
            Assert.False(Globals.DataStoreGeneral.LoadingWorld);
            Assert.True(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            game.Run("click GUI/_EscMenu/Cancel", "wait 0.5");
            Assert.False(Globals.GUIController.IsPanelOpen("ESC_MENU"));
            game.Run(Teleport, "wait 10");
            Assert.Equal(Consts.INVENT.ITEM_PLANET_ID.GAZA, Globals.DataStoreGeneral.CurrWorldID);

            // 76.5, 39.5 is the middle of block (76, 39). Clicking the backpack button leaves the
            // pointer on the HUD while the laser is held for three seconds.
            game.Run("point 76.5 39.5", "click GUI/_TheHud/MainPanel/BackpackButton", "hold Mouse0 3", "wait 1");
            Assert.False(Globals.Blocks.IsEmpty(76, 39));
            // Pointing again moves the pointer off the HUD and onto the block.
            game.Run("point 76.5 39.5", "hold Mouse0 3", "wait 1");
            Assert.True(Globals.Blocks.IsEmpty(76, 39));
        }
    }
}
