/*
 * Plays the game through Scene the way the start does, and checks the screen text, the replies to
 * taps and the engine log. The constructor points PLAYERPREFS at a new temp file and sends
 * standard error, where the stub's Debug.Log writes, into a StringWriter. Start then writes that
 * file's key=value text before building the scene, so each test begins on the saved progress it
 * chose. Taps fails on any tap that Tap answers with a message, HintsToWin taps hint until the
 * result screen, and LogLines counts log lines by how they start, such as sound: or ad shown:.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The game keeps one Game.Instance and one prefs file: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the start does, on a prefs file of its own, and plays it by taps.
/// </summary>
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new GameTests for each test, so each test gets its own empty temp file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        // Console.SetError is process-wide, so each new instance takes the log over from the one
        // before.
        Console.SetError(log);
    }

    static Scene Start(string prefs = "")
    {
        File.WriteAllText(Environment.GetEnvironmentVariable("PLAYERPREFS"), prefs);
        return new Scene();
    }

    static void Taps(Scene scene, params string[] taps)
    {
        foreach (string tap in taps)
        {
            Assert.Null(scene.Tap(tap));
        }
    }

    static string TapsLine(Scene scene)
    {
        // Screen ends with the taps line and adds no line break after it, so the last piece is
        // that line.
        return scene.Screen().Split('\n').Last();
    }

    static int HintsToWin(Scene scene)
    {
        int count = 0;
        // The cap of 100 ends the loop if hints never win, and the assert below then fails.
        while (scene.Screen().StartsWith("[play]") && count < 100)
        {
            Taps(scene, "hint");
            count++;
        }
        Assert.StartsWith("[result]", scene.Screen());
        return count;
    }

    int LogLines(string start)
    {
        return log.ToString().Split('\n').Count(line => line.StartsWith(start));
    }

    [Fact]
    public void StartsOnTheTitleAndBeginShowsTheLevelSelect()
    {
        Scene scene = Start();
        Assert.StartsWith("[title]", scene.Screen());
        Taps(scene, "begin");
        Assert.StartsWith("[level select]", scene.Screen());
    }

    [Fact]
    public void AnOpenLevelPlaysALockedOneDoesNot()
    {
        Scene scene = Start("CompletePoints=3");
        Taps(scene, "begin");
        // There are 456 levels in all and 3 are saved, so the list is scrolled to put level 3 at
        // the top.
        Assert.StartsWith("[level select] open: 1-3, locked: 4-456\nthe list shows level 3 at its top", scene.Screen());
        Assert.Equal("pass 4 is locked", scene.Tap("pass 4"));
        Taps(scene, "pass 3");
        Assert.StartsWith("[play] level 3", scene.Screen());
        Taps(scene, "back", "back");
        Assert.StartsWith("[title]", scene.Screen());
    }

    [Fact]
    public void ALevelStartsScrambledAndUndoingItsScrambleWins()
    {
        Scene scene = Start("CompletePoints=2");
        // Level 2 is wheel 2 turned once: five more turns undo it.
        Taps(scene, "begin", "pass 2");
        Assert.Contains("* 2:", scene.Screen());
        Taps(scene, "wheel 2", "wheel 2", "wheel 2", "wheel 2");
        Assert.StartsWith("[play] level 2", scene.Screen());
        Taps(scene, "wheel 2");
        Assert.StartsWith("[result] level 2 cleared", scene.Screen());
    }

    [Fact]
    public void OnlyThePlayersTurnsAreCheckedAndSoundWhileSoundIsOn()
    {
        // Level 20's scramble begins on wheel 3, whose tiles are all of one type.
        Scene scene = Start("CompletePoints=20");
        Taps(scene, "begin", "pass 20");
        Assert.StartsWith("[play] level 20", scene.Screen());
        // The scramble turns go through TouchCellEventNotSound, so loading the level logs no
        // sound.
        Assert.Equal(0, LogLines("sound:"));
        Taps(scene, "wheel 0");
        Assert.Equal(1, LogLines("sound:"));
        // TouchCellEvent plays a sound only while GetSoundState returns 1, so the next turn adds
        // no line.
        GameData.SetSoundState(0);
        Taps(scene, "wheel 0");
        Assert.Equal(1, LogLines("sound:"));
    }

    [Fact]
    public void HelpCoversTheBoardUntilClosed()
    {
        Scene scene = Start();
        Taps(scene, "begin", "pass 1", "help");
        Assert.StartsWith("[help]", scene.Screen());
        // While HelpUI is the top panel, the wheels under PlayUI are out of reach.
        Assert.Equal("nothing is there to tap: wheel 2", scene.Tap("wheel 2"));
        Taps(scene, "close");
        Assert.StartsWith("[play] level 1", scene.Screen());
    }

    [Fact]
    public void AWinSavesTheNextLevelAndNextPlaysIt()
    {
        Scene scene = Start();
        Taps(scene, "begin", "pass 1", "wheel 2", "wheel 2");
        Assert.StartsWith("[result] level 1 cleared", scene.Screen());
        Taps(scene, "next");
        Assert.StartsWith("[play] level 2", scene.Screen());
        // A new Scene on the same PLAYERPREFS file reads the level that the win saved.
        Scene restarted = new Scene();
        Taps(restarted, "begin");
        Assert.StartsWith("[level select] open: 1-2,", restarted.Screen());
    }

    [Fact]
    public void NextStaysOnTheResultOfTheLastLevel()
    {
        Scene scene = Start("CompletePoints=456");
        // Calling Game directly skips the taps. Level 456 is the last one, so there is no next
        // level.
        Game.Instance.PlayPass(456);
        Game.Instance.WinEvent();
        Taps(scene, "next");
        Assert.StartsWith("[result] level 456 cleared", scene.Screen());
    }

    [Theory]
    [InlineData(4, 1)]
    [InlineData(8, 1)]
    [InlineData(12, 1)]
    [InlineData(5, 0)]
    [InlineData(10, 0)]
    public void FullScreenAdsFollowLevels4And8ThenEveryThirdFrom12(int passId, int ads)
    {
        // PlayPass is called directly, so the level need not be open in the prefs.
        Start();
        Game.Instance.PlayPass(passId);
        Game.Instance.WinEvent();
        Assert.Equal(ads, LogLines("ad shown: AdsType_fullScreenVideoAd"));
    }

    [Fact]
    public void TheSavedLevelNeverLowersNorPassesTheLast()
    {
        Start("CompletePoints=5");
        // Level 4 is below the saved 5 and level 457 is past the last level, 456. Both calls
        // return false and leave 5 saved.
        Assert.False(GameData.CompletePoints(GameMode.GameMode_001, 4));
        Assert.False(GameData.CompletePoints(GameMode.GameMode_001, 457));
        Assert.Equal(5, GameData.GetSavePassId(GameMode.GameMode_001));
        Assert.True(GameData.CompletePoints(GameMode.GameMode_001, 456));
        Assert.Equal(456, GameData.GetSavePassId(GameMode.GameMode_001));
    }

    [Fact]
    public void AfterTheRewardHintsAloneSolveTheLevelAndComeBackWithIt()
    {
        Scene scene = Start("CompletePoints=3");
        Taps(scene, "begin", "pass 2");
        // With levels 1-3 open, level 2 shows no reward button but level 3 does. After the reward,
        // hint and reset join the taps.
        Assert.Equal("nothing is there to tap: reward", scene.Tap("reward"));
        Taps(scene, "back", "pass 3");
        Assert.Equal("taps: wheel N, back, help, reward", TapsLine(scene));
        Taps(scene, "reward");
        Assert.Equal("taps: wheel N, back, help, reward, hint, reset", TapsLine(scene));
        Assert.Equal(10, HintsToWin(scene));
        // Leaving and playing the level again keeps the hints; reset undoes a stray turn.
        Taps(scene, "back", "pass 3", "wheel 5", "reset");
        Assert.Equal(10, HintsToWin(scene));
    }

    [Fact]
    public void RepeatedScrambleTurnsOfOneWheelMergeIntoOneHintStep()
    {
        // Level 8 is wheel 0 twice, then wheel 1: five turns undo wheel 1, four undo wheel 0.
        Scene scene = Start("CompletePoints=8");
        Taps(scene, "begin", "pass 8", "reward");
        // Nine hints in all: five for wheel 1, then four for the two wheel 0 scramble turns taken
        // as one step.
        Assert.Equal(9, HintsToWin(scene));
    }
}
