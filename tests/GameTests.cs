/*
 * Each test feeds the game a script of the command lines that the stub player reads (wait, tap,
 * flick, back, hit and show) and checks the printed lines: sounds, scene loads, ads, and drawn
 * items written as kind, x, y, width, height and name in screen pixels with y counting down. Short
 * runs of commands build the scripts. Start opens a mode and waits out its start text, Out and
 * Miss each play one ball to its end, and Lines and Times join such runs into one script.
 */
using System.Text.RegularExpressions;
using static Game.Tests.Commands;

namespace Game.Tests;

public class GameTests
{
    /// <summary>
    /// 3.1 s is 93 frames at the player's 30 a second, past the out popup, so the next ball is
    /// ready when the following run begins.
    /// </summary>
    static readonly string[] Out = { Throw, "hit wicket", "wait 3.1" };
    static readonly string[] Miss = { Throw, "hit miss", "wait 3.1" };

    /// <summary>
    /// The 3 s wait (90 frames) lets the start text go: the first test sees it after 1.2 s and no
    /// longer after 2.7 s.
    /// </summary>
    static string[] Start(string mode) => new[] { Play, mode, "wait 3" };

    /// <summary>
    /// Strings and runs of strings, in order.
    /// </summary>
    static string[] Lines(params object[] parts) => parts.SelectMany(part => part as string[] ?? new[] { (string)part }).ToArray();

    /// <summary>
    /// Repeat yields the same array count times, so Times(30, Out) is 90 lines.
    /// </summary>
    static string[] Times(int count, string[] lines) => Enumerable.Repeat(lines, count).SelectMany(run => run).ToArray();

    /// <summary>
    /// The multiline anchors match whole lines only, and Escape keeps the brackets of names like
    /// countDownSounds[0] literal.
    /// </summary>
    static int Count(string output, string line) => Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;

    [Fact]
    public void StartOfPlayShowsTheStartTextThenTheHudAndInstructionsUntilTheFirstThrow()
    {
        var session = new Session();
        session.Run(Play, BeatTheClock, "wait 1.2", "show", "wait 1.5", "show", Throw, "show");
        // 512 and 272 centre the 256-pixel texture on the 1280x800 screen: (1280 - 256) / 2 and
        // (800 - 256) / 2.
        Assert.Contains("texture 512 272 256 256 start_text", session.Shows[0]);
        foreach (var item in new[] { "label 25 66 400 50 00000", "label 25 195 400 50 0000000", "label 38 395 128 64 31.6m", "button 1150 670 100 100 pause", "texture 0 0 1280 800 ins" })
            Assert.Contains(item, session.Shows[1]);
        Assert.DoesNotContain("start_text", session.Shows[1]);
        // Only the x positions are left open; the arrow art is one of two names and its label a
        // number below 3.
        Assert.Matches(@"texture \d+ 257 256 256 (left|rite)\nlabel \d+ 380 182 136 [012]\.\d+", session.Shows[1]);
        Assert.DoesNotContain(" ins", session.Last);
    }

    [Fact]
    public void OnlyALongUpwardFlickThrowsAndOnlyOnceABall()
    {
        // Typed y counts from the top, so the first flick goes up only 40 pixels and the second
        // goes down 200; of the two Throw runs that follow, only the first may sound.
        var output = new Session().Run(Lines(Start(Fielding), "flick 640 700 640 660", "flick 640 500 640 700", Throw, Throw));
        Assert.Equal(1, Count(output, "sound ball_throw"));
    }

    [Fact]
    public void AnOutScoresShowsThePopupMarksTheSlotAndBringsTheNextBall()
    {
        var session = new Session();
        var output = session.Run(Lines(Start(Fielding), Throw, "hit wicket", "show", "wait 3.1", "show"));
        Assert.Contains("sound out_wickets\nsound out_crowd", output);
        foreach (var item in new[] { "outpop", "label 25 66 400 50 00010", "texture 970 100 50 50 wball" })
            Assert.Contains(item, session.Shows[0]);
        Assert.DoesNotContain("outpop", session.Last);
        Assert.Contains("button 1150 540 100 100 replay", session.Last);
    }

    [Fact]
    public void TwoOutsInARowShowTheBadgeAndTheThirdAddsTheBonus()
    {
        var session = new Session();
        session.Run(Lines(Start(Fielding), Out, Out, "show", Throw, "hit wicket", "show"));
        Assert.Contains("on_hattrick", session.Shows[0]);
        Assert.Contains("hattrick_true", session.Last);
        // 130 is three outs at 10 each plus a 100 bonus for the third in a row.
        Assert.Contains("label 25 66 400 50 00130", session.Last);
    }

    [Fact]
    public void AMissShowsThePopupAndMarksTheSlot()
    {
        var session = new Session();
        var output = session.Run(Lines(Start(Fielding), Throw, "hit miss", "show"));
        Assert.Contains("sound miss_crowd", output);
        Assert.Contains("misspop", session.Last);
        Assert.Contains("texture 970 100 50 50 rball", session.Last);
    }

    [Fact]
    public void BeatTheClockCountsDownGainsTimeFromTheClockAndKeepsTheBest()
    {
        var session = new Session();
        session.Run(ClockGame(session));
        var output = session.Output;
        Assert.Contains("label 1130 66 130 50 01 : 29", session.Shows[0]);
        for (var i = 0; i < 12; i++)
            Assert.Equal(1, Count(output, "sound countDownSounds[" + i + "]"));
        foreach (var item in new[] { "TOTAL TIME: 01Mins40 Sec", "WICKETS: 01", "YOUR SCORE: 10 PTS", "BEST SCORE: 10 PTS" })
            Assert.Contains(item, session.Last);
        Assert.Matches("MISSES: [0-9]{2}", session.Last);
        // This run goes on in the same session, so the best of 10 from the game just played shows
        // as 0000010 in the best label, which read 0000000 in the first test.
        session.Run(Lines(Start(BeatTheClock), "show"));
        Assert.Contains("label 25 195 400 50 0000010", session.Last);
    }

    /// <summary>
    /// Misses balls until the clock shows, hits it and the wicket, then plays the clock out. 22
    /// balls at most, so that a hit comes before the last 12 s.
    /// </summary>
    static IEnumerable<string> ClockGame(Session session)
    {
        foreach (var line in Start(BeatTheClock))
            yield return line;
        yield return "show";
        for (var ball = 0; ball < 22; ball++)
        {
            yield return Throw;
            yield return "hit clock";
            // Player.Hit prints "no clock in play" when the clock is not live; the check sees that
            // line only if the session has already run the "hit clock" line before this iterator
            // resumes.
            var hit = !session.Output.TrimEnd().EndsWith("no clock in play");
            yield return hit ? "hit wicket" : "hit miss";
            yield return "wait 3.1";
            if (hit)
                break;
        }
        // The last show is expected to hold the end screen after these 3000 frames.
        yield return "wait 100";
        yield return "show";
    }

    [Fact]
    public void FieldingEndsAfterTheSixthOverAndKeepsTheBest()
    {
        var session = new Session();
        // 1300 is 30 outs at 10 plus ten bonuses of 100, one for each run of three, and 30 balls
        // end the sixth over at five balls an over.
        session.Run(Lines(Start(Fielding), Times(30, Out), "show"));
        foreach (var item in new[] { "OVERS PLAYED: 06 Overs", "WICKETS: 30", "YOUR SCORE: 1300 PTS", "BEST SCORE: 1300 PTS" })
            Assert.Contains(item, session.Last);
    }

    [Fact]
    public void RunoutStopsTheRollingBallThenThrowsAndEndsOverAsFielding()
    {
        var session = new Session();
        var roll = new[] { "wait 15" };
        // "tap 640 400" hits the screen centre; the player hands typed points to GUI.tap
        // unflipped, in the same top-left space as the drawn rects.
        var output = session.Run(Lines(Play, Runout, "wait 7.5", "show", "tap 640 400", "show", Throw, "hit wicket", "show", "wait 7.5", Times(4, roll), "show"));
        Assert.Contains("sound shot_play", output);
        Assert.Contains("stb", session.Shows[0]);
        Assert.Contains("ttb", session.Shows[1]);
        Assert.Contains("label 25 66 400 50 00010", session.Shows[2]);
        Assert.Contains("texture 970 100 50 50 wball", session.Shows[2]);
        foreach (var item in new[] { "OVERS PLAYED: 01 Overs", "WICKETS: 01", "MISSES: 04", "BEST SCORE: 10 PTS" })
            Assert.Contains(item, session.Last);
    }

    [Fact]
    public void PauseStopsGameTimeAndResumesRestartsOrLeaves()
    {
        var session = new Session();
        var output = session.Run(Lines(Start(BeatTheClock), Throw, "hit wicket", "back", "show", "wait 5", Resume, "show",
            Pause, PausedRestart, "wait 3", "show", Pause, PausedMenu, "wait 0.1"));
        foreach (var item in new[] { "dark", "gamepaused", "YOUR SCORE IS 10 PTS", "resume", "mainmenu", "restart" })
            Assert.Contains(item, session.Shows[0]);
        // The popup is still up after 5 s because the pause stops game time; unpaused it is gone
        // by 3.1 s.
        Assert.Contains("outpop", session.Shows[1]);
        Assert.Contains("label 25 66 400 50 00000", session.Shows[2]);
        Assert.Contains("TIME", session.Shows[2]);
        // One load for the first start and one for the paused restart.
        Assert.Equal(2, Count(output, "load Play_Game"));
        Assert.EndsWith("ad interstitial\nsound click_sound\nload Main_Menu\nad banner\nplay bg_music", output.TrimEnd());
    }

    [Fact]
    public void AReplayRunsTheLastThrowAgainWithoutScoring()
    {
        var session = new Session();
        var output = session.Run(Lines(Start(Fielding), Out, Replay, "show", CamLeft, "wait 2.1", "hit wicket", "show", "wait 3.1", "show"));
        foreach (var item in new[] { "replay_large", "cam_left", "cam_top", "cam_rite" })
            Assert.Contains(item, session.Shows[0]);
        Assert.Contains("replay_small", session.Shows[1]);
        Assert.DoesNotContain("outpop", session.Shows[1]);
        // The first ball gives one throw sound and one wicket sound, so a sum of 2 leaves none for
        // the replay.
        Assert.Equal(2, Count(output, "sound ball_throw") + Count(output, "sound out_wickets"));
        Assert.Contains("label 25 66 400 50 00010", session.Last);
        // The second slot sits 60 pixels right of the first at 970, and the score is unchanged
        // from the first ball.
        Assert.Contains("texture 1030 100 50 50 eball", session.Last);
        Assert.DoesNotContain("replay_small", session.Last);
    }

    [Fact]
    public void GameOverOffersRestartAndMainMenuEachWithAnInterstitial()
    {
        var session = new Session();
        var output = session.Run(Lines(Start(Fielding), Times(5, Miss), "show", OverRestart, "wait 3", Times(5, Miss), OverMenu, "wait 0.1"));
        Assert.Contains("button 465 700 142 57 mainmenu", session.Last);
        Assert.Contains("button 660 700 212 57 restart", session.Last);
        Assert.Equal(3, Count(output, "ad interstitial"));
        Assert.Equal(2, Count(output, "load Play_Game"));
        Assert.EndsWith("load Main_Menu\nad banner\nplay bg_music", output.TrimEnd());
    }

    [Fact]
    public void AMissEndsTheHattrickStreak()
    {
        var session = new Session();
        session.Run(Lines(Start(Fielding), Out, Miss, Out, "show", Out, Out, "show"));
        Assert.DoesNotContain("on_hattrick", session.Shows[0]);
        // 140 is four outs at 10 and one bonus for the three in a row after the miss; the miss
        // ended the first out's streak.
        Assert.Contains("label 25 66 400 50 00140", session.Last);
    }

    [Fact]
    public void AnOverEndsTheGameOnThreeMissesElseClearsTheSlots()
    {
        var cleared = new Session();
        cleared.Run(Lines(Start(Fielding), Out, Out, Out, Miss, Miss, "show"));
        Assert.Contains("over_ch", cleared.Last);
        // Three outs and two misses move on to the next over instead of ending the game, and the
        // ball slots are emptied.
        Assert.Contains("OVER: 2", cleared.Last);
        Assert.DoesNotContain("rball", cleared.Last);
        Assert.DoesNotContain("wball", cleared.Last);
        var ended = new Session();
        ended.Run(Lines(Start(Fielding), Out, Out, Miss, Miss, Miss, "show"));
        Assert.Contains("OVERS PLAYED: 01 Overs", ended.Last);
        // Three misses in the first over end the game at that over.
        Assert.Contains("MISSES: 03", ended.Last);
    }

    [Fact]
    public void TheFirstOfOutAndMissCountsForABall()
    {
        var outFirst = new Session();
        // Both hits land on the same ball; the slot and score take only the first of them.
        outFirst.Run(Lines(Start(Fielding), Throw, "hit wicket", "hit miss", "show"));
        Assert.Contains("texture 970 100 50 50 wball", outFirst.Last);
        Assert.DoesNotContain("misspop", outFirst.Last);
        var missFirst = new Session();
        missFirst.Run(Lines(Start(Fielding), Throw, "hit miss", "hit wicket", "show"));
        Assert.Contains("texture 970 100 50 50 rball", missFirst.Last);
        Assert.Contains("label 25 66 400 50 00000", missFirst.Last);
    }

    [Fact]
    public void ARunoutBallIsMissedAfterThreeSecondsStoppedOrWhenItRollsPastItsSpot()
    {
        var stopped = new Session();
        // No popup 2.8 s after the tap and one 3.2 s after it, bracketing the three seconds.
        stopped.Run(Play, Runout, "wait 7.5", "tap 640 400", "wait 2.8", "show", "wait 0.4", "show");
        Assert.Contains("ttb", stopped.Shows[0]);
        Assert.DoesNotContain("misspop", stopped.Shows[0]);
        Assert.Contains("misspop", stopped.Last);
        Assert.Contains("texture 970 100 50 50 rball", stopped.Last);
        var rolled = new Session();
        rolled.Run(Play, Runout, "wait 7.5", "show", "wait 7.5", "show");
        Assert.Contains("stb", rolled.Shows[0]);
        Assert.Contains("misspop", rolled.Last);
    }
}
