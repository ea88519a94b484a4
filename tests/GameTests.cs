/*
 * Plays the whole game through Program.Run as typed commands and checks the printed screens. A
 * test queues commands with Then, which returns the index of the screen that will follow them.
 * Play then runs them all in one Run and splits the output into screens, where index 0 is the one
 * before any command. Line and Shows read a key's line or the shown list from one screen. The
 * constructor wipes PlayerPrefs and discards print output, so each test starts from a new install
 * with only the screens to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so the games must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start as a player types it, from a new install.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts with an empty list.
    /// </summary>
    readonly List<string> commands = new List<string>();

    public GameTests()
    {
        // PlayerPrefs lives in a static dictionary that outlives a test; a test that needs saved
        // progress sets it after this.
        PlayerPrefs.DeleteAll();
        // MonoBehaviour.print writes to standard error, so the scripts' own output stays out of
        // the test log.
        Console.SetError(TextWriter.Null);
    }

    /// <summary>Adds commands to the game; gives the index of the screen after the last of them.</summary>
    int Then(params string[] more)
    {
        commands.AddRange(more);
        // Screen 0 comes before any command, so the count is the index of the screen after the
        // last one: two commands given first return 2, and the screen after the second is s[2].
        return commands.Count;
    }

    /// <summary>The screens, the first before any command and then one after each.</summary>
    string[] Play()
    {
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        // Every screen begins with its == header, so splitting on it and dropping the empty piece
        // before the first gives one entry per screen.
        return output.ToString().Split("== ", StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Menu to level: the four clicks pick one player and the level, and the 155 frames of wait 3.1
    /// carry it from the loading panel to the goal screen.
    /// </summary>
    static string[] Level(string button) => new[] { "click play", "click oneplayer", "click " + button, "click loaddlevel", "wait 3.1" };

    /// <summary>Two throws, the shield and the return bringing the ball back between them, then the wait for the frame's end.</summary>
    static string[] Frame(int first, int second) =>
        new[] { "swipe 500 520", "pins " + first, "hit shield", "hit return", "swipe 500 520", "pins " + second, "wait 3" };

    /// <summary>
    /// One throw with all ten pins down.
    /// </summary>
    static readonly string[] Strike = { "swipe 500 520", "pins 10" };

    /// <summary>
    /// Returns the text after the key and colon on the first line that starts that way, or null
    /// when the screen has none.
    /// </summary>
    static string Line(string screen, string key) =>
        screen.Split('\n').FirstOrDefault(l => l.StartsWith(key + ": "))?.Substring(key.Length + 2);

    /// <summary>
    /// Matches whole names, so player does not match player1text.
    /// </summary>
    static bool Shows(string screen, string name) => Line(screen, "shown").Split(' ').Contains(name);

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        // Screen 5, after the second click play, is not checked; the screen after each other click
        // is.
        Then("click play", "click oneplayer", "click back", "click backk", "click play", "click showhelp", "click backhelp", "click highscoree", "click crosss");
        var s = Play();
        Assert.True(Shows(s[1], "mode") && !Shows(s[1], "hud"));
        Assert.True(Shows(s[2], "levelspanel") && !Shows(s[2], "mode"));
        Assert.True(Shows(s[3], "mode") && !Shows(s[3], "levelspanel"));
        Assert.True(Shows(s[4], "hud") && !Shows(s[4], "mode"));
        Assert.True(Shows(s[6], "helppanel") && !Shows(s[6], "mode"));
        Assert.True(Shows(s[7], "mode") && !Shows(s[7], "helppanel"));
        Assert.True(Shows(s[8], "highscorepanel") && Shows(s[8], "cross"));
        Assert.False(Shows(s[9], "highscorepanel") || Shows(s[9], "cross"));
    }

    [Fact]
    public void SoundChoiceSwitchesButtonsAndIsKeptInTheGame()
    {
        // The indices are 1, 2, 4 and 5: muting and unmuting in the menu, then muting again before
        // a two player game and throwing once.
        var muted = Then("click mutesound");
        var unmuted = Then("click playsoundd");
        var game = Then("click mutesound", "click twoplayer");
        var thrown = Then("swipe 500 520");
        var s = Play();
        Assert.True(Shows(s[muted], "mutebutton") && !Shows(s[muted], "soundbutton"));
        Assert.Equal("audio1 off", Line(s[muted], "sound"));
        Assert.True(Shows(s[unmuted], "soundbutton") && !Shows(s[unmuted], "mutebutton"));
        Assert.Equal("audio1 playing", Line(s[unmuted], "sound"));
        // The mute chosen in the menu carries into the level, where both sources are disabled and
        // a throw still moves the ball without its sound.
        Assert.Equal("aud off, music off", Line(s[game], "sound"));
        Assert.Equal("(40, 0, 30)", Line(s[thrown], "ball velocity"));
        Assert.DoesNotContain("plays throwsound", s[thrown]);
    }

    [Fact]
    public void EscapeOpensTheQuitPromptAndYesQuits()
    {
        // Seven commands give seven screens, not eight: click yes quits, its screen is the last
        // printed, and click play is never read.
        Then("escape", "escape", "escape", "click no", "escape", "click yes", "click play");
        var s = Play();
        Assert.True(Shows(s[1], "quitepanel") && Shows(s[1], "bg2") && !Shows(s[1], "hud"));
        Assert.Contains("ad: StartApp", s[1]);
        Assert.Equal("audio1 paused", Line(s[1], "sound"));
        Assert.True(Shows(s[2], "hud") && !Shows(s[2], "quitepanel"));
        Assert.Equal("audio1 playing", Line(s[2], "sound"));
        Assert.True(Shows(s[3], "quitepanel"));
        Assert.True(Shows(s[4], "hud") && !Shows(s[4], "quitepanel"));
        Assert.Equal(7, s.Length);
    }

    [Fact]
    public void StoreButtonsOpenTheirPages()
    {
        Then("click moree", "click game1");
        var s = Play();
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Games", s[1]);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplegames.football.match", s[2]);
    }

    [Fact]
    public void LevelSelectShowsTheSavedUnlockAndStartsThePickedLevel()
    {
        // Saved progress of unlock 3 leaves the first two locks hidden; the screens checked are 2,
        // 4 and 5.
        PlayerPrefs.SetInt("unlock", 3);
        var select = Then("click play", "click oneplayer");
        var started = Then("click levelthree", "click loaddlevel");
        var goal = Then("wait 3.1");
        var s = Play();
        Assert.False(Shows(s[select], "lock2") || Shows(s[select], "lock3"));
        Assert.True(Shows(s[select], "lock4") && Shows(s[select], "lock18"));
        // The level button leads to the level1 scene; which level it is shows only in levelnum and
        // leveltext.
        Assert.StartsWith("level1,", s[started]);
        Assert.Contains("ad: Interstitial", s[started]);
        Assert.Equal("3", Line(s[goal], "levelnum"));
        Assert.Equal("Drop 24 Pins in 3 Frames", Line(s[goal], "leveltext"));
    }

    [Fact]
    public void OnePlayerLevelPassesAtItsGoalAndUnlocksTheNext()
    {
        // Stops before the wait so that screen 4 shows the loading panel.
        var loading = Then(Level("levelone").SkipLast(1).ToArray());
        var goal = Then("wait 3.1");
        // The first frame is 6 and 3, a total of 9; the second, 2 and 3, brings the score to 14,
        // the goal shown as Drop 14 Pins in 2 Frames.
        var firstThrow = Then("swipe 500 520", "pins 6");
        var back = Then("hit shield");
        Then("hit return", "swipe 500 520", "pins 3");
        var secondFrame = Then("wait 3");
        var end = Then(Frame(2, 3));
        // One second after the end, time is at x0 and the ad has been queued.
        var ad = Then("wait 1");
        var next = Then("click loadnext", "wait 3.1");
        // Back in the menu the high score panel shows 14, and lock3 is still shown, so only level
        // two was unlocked.
        var best = Then("click mainmenu", "click highscoree");
        var unlocked = Then("click play", "click oneplayer");
        var s = Play();
        Assert.True(Shows(s[loading], "loading") && !Shows(s[loading], "hud"));
        Assert.True(Shows(s[goal], "hud") && !Shows(s[goal], "loading"));
        Assert.Equal("Drop 14 Pins in 2 Frames", Line(s[goal], "leveltext"));
        Assert.Equal("6", Line(s[firstThrow], "throw1"));
        Assert.StartsWith("level1, time x1", s[back]);
        Assert.Equal("(0, 0, 0)", Line(s[back], "ball velocity"));
        Assert.Equal("2", Line(s[secondFrame], "frame"));
        Assert.Equal("9", Line(s[secondFrame], "total"));
        Assert.True(Shows(s[end], "levelcomplete") && !Shows(s[end], "gameover"));
        Assert.Equal("Score: 14", Line(s[end], "countcomplete"));
        Assert.StartsWith("level1, time x0", s[ad]);
        Assert.Contains("ad: UnityAddAndAdmob", s[ad]);
        Assert.Equal("2", Line(s[next], "levelnum"));
        Assert.Equal("1", Line(s[next], "frame"));
        Assert.Equal("14", Line(s[best], "highscore"));
        Assert.False(Shows(s[unlocked], "lock2"));
        Assert.True(Shows(s[unlocked], "lock3"));
    }

    [Fact]
    public void LevelFailsOnePinShortAtItsLastFrameAndRetryStartsOver()
    {
        // Eight frames of 5 and 5 make 80, and a last frame of 4 and 3 makes 87, the score the
        // failure screen shows.
        Then(Level("levelsixteen"));
        for (int i = 0; i < 8; i++) Then(Frame(5, 5));
        var end = Then(Frame(4, 3));
        var frozen = Then("wait 1");
        var retried = Then("click retry");
        var s = Play();
        Assert.True(Shows(s[end], "gameover") && !Shows(s[end], "levelcomplete"));
        Assert.Equal("Score: 87", Line(s[end], "countover"));
        Assert.Contains("music paused", Line(s[end], "sound"));
        Assert.StartsWith("level1, time x0", s[frozen]);
        Assert.Equal("aud off, music paused", Line(s[frozen], "sound"));
        Assert.Equal("1", Line(s[retried], "frame"));
        Assert.Equal("0", Line(s[retried], "total"));
        Assert.False(Shows(s[retried], "gameover"));
    }

    [Fact]
    public void StrikeEndsTheFrameAtOnce()
    {
        Then(Level("levelone"));
        // A single throw of ten pins moves the frame to 2 with no second throw.
        var strike = Then(Strike);
        var s = Play();
        Assert.Equal("2", Line(s[strike], "frame"));
        Assert.Equal("10", Line(s[strike], "total"));
    }

    [Fact]
    public void TwoPlayersTakeTurnsAndTheHigherScoreWins()
    {
        // Player one bowls in the level2 scene and player two in level3, and each turn ends by
        // loading the other's scene.
        var first = Then("click play", "click twoplayer");
        var handedOver = Then(Strike);
        var handedBack = Then(Frame(3, 4));
        // Ten frames in all: player one strikes every frame for 100, and player two scores 3 and 4
        // each frame for 70.
        for (int i = 1; i < 10; i++)
        {
            Then(Strike);
            Then(Frame(3, 4));
        }
        var playerOneWins = Then("wait 1");
        var retried = Then("click retrytwoplay");
        // After the retry both players strike every frame for 100 each; the tie shows no winner
        // and the frame counter reaches 11. In that frame player one's 1 and 1 make 102 against
        // player two's strike for 110, so player two wins.
        for (int i = 0; i < 10; i++) Then(Strike.Concat(Strike).ToArray());
        var tie = Then("wait 1");
        Then(Frame(1, 1));
        var playerTwoWins = Then(Strike.Append("wait 1").ToArray());
        var s = Play();
        Assert.StartsWith("level2,", s[first]);
        Assert.Equal("Player One", Line(s[first], "player1text"));
        Assert.StartsWith("level3,", s[handedOver]);
        Assert.Equal("Player Two", Line(s[handedOver], "player1text"));
        Assert.Equal("10", Line(s[handedOver], "playeronescore"));
        Assert.Equal("1", Line(s[handedOver], "frame"));
        Assert.StartsWith("level2,", s[handedBack]);
        Assert.Equal("7", Line(s[handedBack], "playertwoscore"));
        Assert.Equal("2", Line(s[handedBack], "frame"));
        Assert.True(Shows(s[playerOneWins], "playeronewin") && !Shows(s[playerOneWins], "playertwowin"));
        Assert.Contains("ad: UnityAddAndAdmob", s[playerOneWins]);
        Assert.False(Shows(s[retried], "playeronewin"));
        Assert.Equal("1", Line(s[retried], "frame"));
        Assert.Equal("0", Line(s[retried], "playeronescore"));
        Assert.Equal("0", Line(s[retried], "playertwoscore"));
        Assert.False(Shows(s[tie], "playeronewin") || Shows(s[tie], "playertwowin"));
        Assert.Equal("11", Line(s[tie], "frame"));
        Assert.True(Shows(s[playerTwoWins], "playertwowin") && !Shows(s[playerTwoWins], "playeronewin"));
    }

    [Fact]
    public void PausePanelStopsTimeUntilResumed()
    {
        // The escape during loading, before the wait, opens no pause panel; the pause comes from
        // the escape after the goal screen.
        var loading = Then(Level("levelone").SkipLast(1).Append("escape").ToArray());
        var paused = Then("wait 3.1", "escape");
        // While paused, the wait runs frames without game time and the swipe leaves the ball at
        // rest.
        var stillPaused = Then("wait 1", "swipe 500 520");
        var resumed = Then("escape");
        var clickedPause = Then("click pausee");
        var clickedResume = Then("click resumee");
        // Two strikes make 20, past this level's goal of 14, and the escape after the level ends
        // leaves the pause panel closed.
        var ended = Then(Strike.Concat(Strike).Append("escape").ToArray());
        var menu = Then("click mainmenu");
        var s = Play();
        Assert.False(Shows(s[loading], "pausepanel"));
        Assert.True(Shows(s[paused], "pausepanel"));
        Assert.StartsWith("level1, time x0", s[paused]);
        Assert.Contains("ad: UnityAddAndHeyzapp", s[paused]);
        Assert.Equal("aud off, music paused", Line(s[paused], "sound"));
        Assert.True(Shows(s[stillPaused], "pausepanel") && !Shows(s[stillPaused], "hud"));
        Assert.Equal("(0, 0, 0)", Line(s[stillPaused], "ball velocity"));
        Assert.False(Shows(s[resumed], "pausepanel"));
        Assert.StartsWith("level1, time x1", s[resumed]);
        Assert.Equal("aud stopped, music playing", Line(s[resumed], "sound"));
        Assert.True(Shows(s[clickedPause], "pausepanel"));
        Assert.False(Shows(s[clickedResume], "pausepanel"));
        Assert.True(Shows(s[ended], "levelcomplete") && !Shows(s[ended], "pausepanel"));
        Assert.StartsWith("menu,", s[menu]);
    }

    [Fact]
    public void LaneTriggersCameraSpeedPadPinSoundAndOpponent()
    {
        // In a two player game the camera trigger switches from cam1 to cam2.
        var camera = Then("click play", "click twoplayer", "hit camtrigger");
        // After the speed pad the same swipe gives 70 by 52.5 instead of 40 by 30, each part 1.75
        // times larger.
        var thrown = Then("hit speedpad", "swipe 500 520");
        var pin = Then("hit pin1");
        // Ten pins end player one's turn, and the level3 scene shows the opponent instead of the
        // player.
        var playerTwo = Then("pins 10");
        var s = Play();
        Assert.True(Shows(s[camera], "cam2") && !Shows(s[camera], "cam1"));
        Assert.Equal("(70, 0, 52.5)", Line(s[thrown], "ball velocity"));
        Assert.Contains("plays throwsound", s[thrown]);
        Assert.Contains("plays pinsound", s[pin]);
        Assert.True(Shows(s[playerTwo], "opponent") && !Shows(s[playerTwo], "player"));
    }
}
