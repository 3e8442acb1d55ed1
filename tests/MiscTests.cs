// Dev console, demo and GDPR screens, end credits, stats upload in beta mode, sound volumes.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MiscTests
{
    // The console (Ctrl+D at the ship computer, on a build started with -console) takes typed commands; a bad one stays
    // in red, and the next typed has its normal colour back; Escape closes it.
    [Fact]
    public void DevConsoleAddsEnergy()
    {
        using (TestGame game = TestGame.Restarted().LoadGame())
        {
            int energy = Globals.DataStoreGeneral.CurrEnergy;
            game.DevConsole("add energy 50");
            Assert.True(Globals.GUIController._DevConsole.activeSelf);
            Assert.Equal(energy + 50, Globals.DataStoreGeneral.CurrEnergy);
            Assert.Contains("add energy 50", game.Screen());
            // Commands split by ";" each run: 50 + 5 + 7 = 62 over the starting energy.
            game.Run("type add energy 5; add energy 7", "key Return");
            Assert.Equal(energy + 62, Globals.DataStoreGeneral.CurrEnergy);
            game.Run("type no such command", "key Return");
            TMPro.TMP_InputField command = Globals.GUIController._DevConsole.GetComponent<DevConsole>().Command;
            // A failed command stays in the field so it can be edited.
            Assert.Equal("no such command", command.text);
            Assert.Equal(Color.red, command.textComponent.color);
            game.Run("type add energy 1");
            Assert.Equal(Globals.GUIController.OrangeLightColor, command.textComponent.color);
            game.Run("key Escape");
            Assert.False(Globals.GUIController._DevConsole.activeSelf);
        }
    }

    // In beta mode (-beta sets Consts.ENV_ALPHA) a new game first asks for the stats consent; OK makes and saves
    // the player's key. Stats go to the stats server: a failed send is tried 5 times a second apart, then again after 30 s.
    [Fact]
    public void BetaAsksConsentAndUploadsStats()
    {
        // The flag is static, so it must be set before the game starts, and it is cleared in
        // finally so later tests in the process are not in beta mode.
        Consts.ENV_ALPHA = true;
        try
        {
            using (TestGame game = new TestGame())
            {
                // One send at the start, before any wait.
                Assert.StartsWith("http://stats.example/alpha/send.php TYPE1|", UnityWebRequest.Sent.Single());
                game.Run("wait 5");
                // The first send plus four retries one second apart make 5 within 5 s.
                Assert.Equal(5, UnityWebRequest.Sent.Count);
                game.Run("wait 25");
                // At 30 s nothing more has been sent: the 30 s pause runs from the last retry,
                // about 34 s in.
                Assert.Equal(5, UnityWebRequest.Sent.Count);
                game.Run("wait 10");
                // By 40 s the pause is over and sending starts again.
                Assert.True(UnityWebRequest.Sent.Count > 5);
                // Every attempt repeats the same request.
                Assert.Single(UnityWebRequest.Sent.Distinct());

                game.Run("click GUI/_MainMenu/ButtonContainer/New Game", "wait 1");
                Assert.True(Globals.GUIController._GDPR_Testing.activeSelf);
                game.Run("click GUI/_GDPR_Testing/OK", "wait 1");
                Assert.False(Globals.GUIController._GDPR_Testing.activeSelf);
                string key = Globals.DataStoreGeneral.Settings.SerialKey;
                Assert.NotEqual("", key);

                // An exception the game meets (here the console's test one, at the new game's ship) is sent at once, with the player's key.
                game.Run("click GUI/_GameDifficulty/Start", "wait 6");
                game.PressThroughIntro();
                game.DevConsole("create exception");
                Assert.Contains(UnityWebRequest.Sent, s => s.Contains("TYPE98|" + key + "|ArgumentException: Devconsole test exception"));

                // The key is saved: the game started again has it.
                using (TestGame again = new TestGame(game.Home))
                    Assert.Equal(key, Globals.DataStoreGeneral.Settings.SerialKey);
            }
        }
        finally
        {
            Consts.ENV_ALPHA = false;
        }
    }

    // The demo build (`dotnet run -p:Demo=true --project host`, here with -beta) starts at the DEMO screen; the e-mail and
    // OK make the key and lead to the main menu, whose New Game asks the demo's GDPR question; the demo's links and social
    // media buttons open their pages.
    [Fact]
    public void DemoBuildStartsAtTheDemoScreen()
    {
        // A fresh folder for HOME keeps the demo's files apart from the other tests'; it is
        // deleted afterwards.
        string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sama-" + Guid.NewGuid().ToString("N"))).FullName;
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "run -p:Demo=true --project " + Path.Combine(AppContext.BaseDirectory, "../../../../host") + " -- -beta")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["HOME"] = home;
        // With XDG_DATA_HOME unset, the app data folder falls under HOME.
        start.Environment.Remove("XDG_DATA_HOME");
        // Keeps build nodes from outliving the build; a node left running could hold the
        // redirected output open and stop ReadToEnd from returning.
        start.Environment["MSBUILDDISABLENODEREUSE"] = "1";
        string output;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", "wait 3", "show", "click GUI/_DEMO/TheEmail", "type player@mail.example",
                "click GUI/_DEMO/OK", "wait 1", "click GUI/_MainMenu/ButtonContainer/Settings", "wait 1", "show", "key Escape", "wait 1",
                "click GUI/_MainMenu/ButtonContainer/New Game", "wait 1", "show", "click GUI/DEMO_Links/Discord",
                "click GUI/DEMO_SocialMedia/YOUTUBE", "quit") + "\n");
            // Closing input ends the command list.
            host.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full pipe cannot block the host
            // while the test waits on it.
            output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
        }
        Directory.Delete(home, true);

        // Each "show" starts its dump with "GUI\n": screens[0] comes before the first dump, and 1
        // to 3 are the three shows.
        string[] screens = output.Split("GUI\n");
        Assert.Contains("  _DEMO\n", screens[1]);
        Assert.DoesNotContain("  _DEMO\n", screens[2]);
        Assert.Matches("BetaSerialKey: ID: [A-Z0-9]{40}", screens[2]);
        Assert.Contains("  _GDPR_DEMO\n", screens[3]);
        Assert.Contains("[OpenURL] " + Consts.DEMO_LINKS[1], output);
        Assert.Contains("[OpenURL] " + Consts.SOCIAL_MEDIA.URLS[3], output);
    }

    // The credits (from the settings' Credits button or the game's end) scroll up from below the screen until their end
    // marker is past it; Escape ends them, and a second showing starts again from below the screen.
    [Fact]
    public void EndCreditsScrollToTheEnd()
    {
        using (TestGame game = new TestGame())
        {
            EndCredits credits = Globals.GUIController._EndCredits;
            game.Run("click GUI/_MainMenu/ButtonContainer/Settings", "wait 1", "click GUI/_Settings/Credits", "wait 2");
            Assert.True(credits.gameObject.activeSelf);
            // Escape closes the credits at once.
            game.Run("key Escape", "wait 0.1");
            Assert.False(credits.gameObject.activeSelf);
            game.Run("wait 2", "click GUI/_Settings/Credits", "wait 4");
            Assert.True(credits.gameObject.activeSelf);
            // Read 4 s into the second showing, the text is low again, not where the first showing
            // left it.
            Assert.InRange(credits.TextToScroll.GetComponent<RectTransform>().anchoredPosition.y, 10f, 110f);
            Assert.Equal(1f, credits.AlienLeft.color.a);
            game.Run("wait 9");
            // After 13 s in all, the credits mark themselves finished and close.
            Assert.True(credits.Finished);
            Assert.False(credits.gameObject.activeSelf);
        }
    }

    // Music (the menu's and each planet's), voices and effects play at the volumes set by the settings' sliders (master times the kind's own).
    [Fact]
    public void SoundsPlayAtTheSetVolumes()
    {
        using (TestGame game = new TestGame())
        {
            SoundController sound = Globals.SoundController;
            Assert.True(sound.IsPlaying(SoundController.SND.MUSIC_LEVEL_05_SHIP));
            game.Run("click GUI/_MainMenu/ButtonContainer/Settings", "wait 1", "slide GUI/_Settings/AudioVolMaster 0.5", "slide GUI/_Settings/AudioVolMusic 0.4",
                "slide GUI/_Settings/AudioVolVoices 0.6", "slide GUI/_Settings/AudioVolEffects 0.8", "click GUI/_Settings/OK", "wait 1");
            // Master 0.5 × music 0.4 = 0.2, checked to three decimals; a planet's music takes the
            // same volume.
            Assert.Equal(0.2f, sound.GetCurrentVol(SoundController.SND.MUSIC_LEVEL_05_SHIP), 3);
            Assert.Equal(0.2f, sound.GetCurrentVol(Consts.SOUNDS.MUSIC_GAME_METIS), 3);
            // Master 0.5 × voices 0.6 = 0.3.
            Assert.Equal(0.3f, sound.GetCurrentVol(Consts.SOUNDS.CHATTER_AI), 3);
            game.Run("key End");
            Assert.True(sound.IsPlaying(9));
            // Master 0.5 × effects 0.8 = 0.4.
            Assert.Equal(0.4f, sound.GetCurrentVol(9), 3);
        }
    }
}
