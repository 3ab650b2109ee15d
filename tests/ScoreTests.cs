/*
 * Plays games to the high-score screen against a local score server and checks the listed scores,
 * the filter and page buttons, saving, connection errors, the version and licence checks, and
 * renaming. Play.Server writes the given JSON scores to a temp file and returns its address, which
 * becomes the proxy for the game's web requests. List reads the last text drawn in the scoresfont
 * style.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreTests
{
    static string List() => GUI.LastFrame.Last(d => d.style == "scoresfont").text;

    // Plays a game of this mode with these counts to its end on the score screen.
    static void PlayToTheScores(string button, string prefs, string proxy)
    {
        Play.Level(prefs, button, proxy);
        GameManager.rotScore = 300;
        GameManager.hangTime = 1;
        // A timed game ends when its clock runs out; any other mode is ended with Escape.
        if (GameManager.gameMode == "timed") GameManager.gameTimer = 0.01f;
        else Play.Hold("Escape", 1);
        Play.Frames(40);
        Assert.Equal("_HighScores", Engine.SceneName);
    }

    [Theory]
    [InlineData("menu_crazy", "2800", "Crazy Games")]
    [InlineData("menu_timed_60", "4300", "Timed - 60sec")]
    public void TheScoreScreenScoresPostsAndListsTheGame(string button, string score, string filter)
    {
        PlayToTheScores(button, "", Play.Server());
        // The totals differ by mode for the same preset counts.
        Assert.Equal("1. No Name Set  " + score, List());
        Assert.True(Play.Shown(filter));
        Assert.True(Play.Shown("No Game Stats in Demo."));
        Assert.False(Play.Shown("Save Score"));
        Play.NoErrors();
    }

    /// <summary>
    /// Builds count entries of one mode. Score is i*10. Odd i uses car 2 and even i car 1.
    /// Multiples of 3 use env 2. i above 20 is night. For example, P21 is car 2, env 2, night.
    /// </summary>
    static string Scores(int count, string mode = "crazy") => "[" + string.Join(",", Enumerable.Range(1, count).Select(i =>
        $"{{\"mode\":\"{mode}\",\"userid\":\"u{i % 3}\",\"name\":\"P{i}\",\"score\":\"{i * 10}\",\"car\":\"{i % 2 + 1}\",\"env\":\"{(i % 3 == 0 ? 2 : 1)}\",\"nighttime\":\"{(i > 20 ? 1 : 0)}\",\"gameTime\":\"120\"}}")) + "]";

    [Fact]
    public void TheFiltersAndPagesBrowseTheList()
    {
        string scores = Scores(25);
        // Replacing the closing bracket appends three timed entries to the 25 crazy ones in one
        // JSON array.
        PlayToTheScores("menu_crazy", "opt_saving=0", Play.Server(null, scores.Replace("]", "," + Scores(3, "timed").Substring(1))));
        Assert.StartsWith("1. P25  250\n2. P24  240", List());
        Assert.EndsWith("20. P6  60", List());
        Assert.False(Play.Control("Previous").enabled);
        Play.Press("Next");
        // Pages hold 20 rows, so the second page has the last five.
        Assert.Equal("21. P5  50\n22. P4  40\n23. P3  30\n24. P2  20\n25. P1  10", List());
        Assert.False(Play.Control("Next").enabled);
        Play.Press("Previous");
        Assert.StartsWith("1. P25  250", List());

        Assert.Null(GUI.Press("Crazy Games", 1));
        Play.Frames(1);
        Assert.False(Play.Control("Next").enabled);
        Play.Frames(1);
        // The mode button switches the list to the three timed entries.
        Assert.Equal("1. P3  30\n2. P2  20\n3. P1  10", List());
        for (int i = 0; i < 9; i++) Play.Press(GUI.LastFrame.Where(d => d.kind == "Button").ElementAt(1).text);
        Assert.StartsWith("1. P25  250", List());
        Play.Press("All Cars");
        // Each filter narrows further: car 1 keeps even i, env 1 drops multiples of 3, then day
        // keeps i ≤ 20 (P20 first). Flipping to night leaves P22 alone, and the last step leaves
        // nothing.
        Assert.StartsWith("1. P24  240\n2. P22  220", List());
        Play.Press("All Levels");
        Assert.StartsWith("1. P22  220\n2. P20  200\n3. P16  160", List());
        Play.Press("All Times");
        Assert.StartsWith("1. P20  200", List());
        Play.Press("Day Time");
        Assert.Equal("1. P22  220", List());
        Play.Press("All Scores");
        Assert.Equal("", List());
        Play.NoErrors();
    }

    [Fact]
    public void SaveScorePostsTheGameOnceWhenSavingIsOff()
    {
        PlayToTheScores("menu_crazy", "opt_saving=0", Play.Server());
        Assert.Equal("", List());
        Play.Press("Save Score");
        Play.Frames(5);
        // With saving off, nothing is listed until Save Score, which posts once and then hides the
        // button.
        Assert.Equal("1. No Name Set  2800", List());
        Assert.False(Play.Shown("Save Score"));
        Assert.Single(Engine.Log, line => line.Contains("post_score_300.asp"));
    }

    [Fact]
    public void AnUnreachableServerShowsTheErrorWindowAndMessage()
    {
        // Port 1 is closed, so the score request fails.
        PlayToTheScores("menu_crazy", "", "http://127.0.0.1:1");
        Assert.True(Play.Shown("Continue"));
        Play.Press("Continue");
        Assert.False(Play.Shown("Continue"));
        Assert.Equal("Unable to connect to the scores server", List());
        Play.Frames(20);
        Play.Press("Back To Menu");
        Play.Frames(30);
        Assert.Equal("_title", Engine.SceneName);
    }

    [Theory]
    [InlineData("3.2", "New version available - Click here to download")]
    [InlineData("3.1", "")]
    [InlineData(null, "")]
    public void TheVersionCheckOffersOnlyANewerVersion(string latest, string text)
    {
        // Only a version above the running one, here 3.2, sets the download text; 3.1 or no answer
        // leaves it empty.
        Play.Menu("", Play.Server(latest));
        Assert.Equal(text, Play.Get<GUIText>("menu_login").text);
    }

    [Fact]
    public void TheLicenceCheckRefusesAndClearsTheSavedKey()
    {
        Play.Start("iWoz=someone", Play.Server(), demo: false);
        Play.Frames(2);
        Assert.Equal("", PlayerPrefs.GetString("iWoz"));
        Assert.Contains("scene not found: _Register", Engine.Log);
        Assert.Equal(Scenes.First, Engine.SceneName);
    }

    [Fact]
    public void ChangingTheHighScoreNameRenamesThePlayersScores()
    {
        string proxy = Play.Server();
        PlayToTheScores("menu_crazy", "", proxy);
        Play.Frames(20);
        Play.Press("Back To Menu");
        Play.Frames(60);
        GameManager.DEMO = false;
        Play.Click("menu_options");
        // Sets the private field directly, as if the name had been typed in the options panel.
        typeof(GameManager).GetField("uname_temp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GameManager.instance, "Ace");
        Play.Press("SAVE & CLOSE");
        Assert.Equal("Ace", PlayerPrefs.GetString("uname"));
        Assert.Contains(Engine.Log, line => line.Contains("change_name.asp?new_name=Ace&userid= 200 OK"));
        // With saving off, the second game is not posted, so the single listed score is the first
        // game's under the new name.
        GameManager.opt_saving = false;
        Play.Frames(60);
        Play.Click("menu_crazy");
        Play.Frames(180);
        Play.Hold("Escape", 1);
        Play.Frames(5);
        Assert.Equal("1. Ace  2800", List());
        Assert.True(Play.Shown("Your rank: 1 of 1"));
    }
}
