/*
 * Drives the main menu through the Session harness: each test types taps, waits and "show" lines
 * into a fresh run of the game and checks the printed commands. Run returns everything printed
 * during that call. Shows collects, per "show", only the text printed until the next line is read,
 * and Last is the newest of these. A Session keeps its folder and Shows across Run calls, so a
 * second Run is a restart of the same game.
 */
using static Game.Tests.Commands;

namespace Game.Tests;

public class MenuTests
{
    [Fact]
    public void StartDrawsTheMenuPlaysMusicAndAsksForTheBanner()
    {
        var session = new Session();
        var output = session.Run("wait 0.1", "show");
        Assert.StartsWith("load Main_Menu", output);
        Assert.Contains("ad banner", output);
        Assert.Contains("play bg_music", output);
        foreach (var item in new[] { "texture 0 0 1280 800 fbg", "fade", "button 466 468 348 138 btnPlay", "btnHelp", "btnMusic", "btnSound" })
            Assert.Contains(item, session.Last);
    }

    [Fact]
    public void MusicTurnsOffAndBackOnAndStaysAsSetAtTheNextStart()
    {
        var session = new Session();
        Assert.Contains("stop bg_music", session.Run(Music, "show"));
        Assert.Contains("btnMusic_off", session.Last);
        var output = session.Run("wait 0.1", "show", Music);
        // Before the first drawn frame of the restart, music must not have started, because it was
        // switched off in the previous run.
        Assert.DoesNotContain("play bg_music\n", output.Substring(0, output.IndexOf("texture")));
        Assert.Contains("btnMusic_off", session.Last);
        Assert.EndsWith("play bg_music\n", output.ReplaceLineEndings("\n"));
    }

    [Fact]
    public void SoundTurnsClicksOffAndBackOn()
    {
        var session = new Session();
        // Sound goes off, the help panel opens and closes silently, then Sound turns clicks back
        // on.
        var output = session.Run(Sound, "show", Help, HelpClose, Sound);
        var lines = output.Split('\n').Select(line => line.Trim()).ToList();
        Assert.Contains("btnSound_off", session.Last);
        Assert.Single(lines, "sound click_sound");
        // The output ends with a newline, so the last split element is empty and the final click
        // sits one before it.
        Assert.Equal("sound click_sound", lines[lines.Count - 2]);
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        var session = new Session();
        session.Run(Help, "show", HelpClose, "show");
        foreach (var item in new[] { "help_bg", "helpp", "help_close" })
            Assert.Contains(item, session.Shows[0]);
        Assert.DoesNotContain("help_bg", session.Last);
        Assert.Contains("btnPlay", session.Last);
    }

    [Fact]
    public void BackOpensTheQuitDialogWhoseButtonsQuitOrStay()
    {
        var session = new Session();
        // The sequence shows the dialog open, then closed by a second back, then closed by Stay.
        // Quit ends the run before its "show" is read, so only three frames are kept.
        var output = session.Run("back", "show", "back", "show", "back", Stay, "show", "back", Quit, "show");
        foreach (var item in new[] { "quit_bg", "btnQuit", "btnQuit2" })
            Assert.Contains(item, session.Shows[0]);
        Assert.DoesNotContain("quit_bg", session.Shows[1]);
        Assert.DoesNotContain("quit_bg", session.Shows[2]);
        Assert.EndsWith("quit", output.Trim());
        Assert.Equal(3, session.Shows.Count);
    }

    [Theory]
    [InlineData(BeatTheClock, "label 1170 20 110 50 TIME")]
    [InlineData(Fielding, "OVER: 1")]
    [InlineData(Runout, "texture 10 700 256 256 stb")]
    public void PlayOpensTheModesAndEachLoadsTheGameInItsMode(string mode, string shown)
    {
        var session = new Session();
        // The first show is the mode panel; 7.5 seconds later the game screen for the chosen mode
        // is drawn.
        var output = session.Run(Play, "show", mode, "wait 7.5", "show");
        foreach (var item in new[] { "sbg", "plate", "btnTimeAttack", "btnTargetMode", "btnRandomMode" })
            Assert.Contains(item, session.Shows[0]);
        Assert.Contains("ad interstitial", output);
        Assert.Contains("load Play_Game", output);
        Assert.Contains(shown, session.Last);
    }

    [Fact]
    public void LoaderSpinsForTheFrameBeforeTheGameLoads()
    {
        var session = new Session();
        var output = session.Run(Play, Fielding, "wait 0.03", "show");
        Assert.EndsWith("texture 10 710 80 80 Loader/1", session.Last.Trim());
        // Everything printed before the last frame ends with the load, so the loader frame comes
        // after it.
        Assert.EndsWith("load Play_Game", output.Substring(0, output.Length - session.Last.Length).Trim());
    }

    [Fact]
    public void BackClosesTheModePanelBeforeOpeningTheQuitDialog()
    {
        var session = new Session();
        // The first back only closes the mode panel; the second one opens the dialog.
        session.Run(Play, "back", "show", "back", "show");
        Assert.Contains("btnPlay", session.Shows[0]);
        Assert.DoesNotContain("quit_bg", session.Shows[0]);
        Assert.Contains("quit_bg", session.Last);
    }
}
