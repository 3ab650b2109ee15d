/*
 * Drives the title menu through Play to check car selection, panel slides, game buttons, demo
 * limits, the options panel, the instructions and the web links. Each test opens the menu afresh,
 * clicks named objects or presses GUI controls, runs frames, and asserts on scene objects,
 * GameManager's static fields and PlayerPrefs. Where a choice must persist, the engine is
 * restarted with Engine.Start instead of Play.Start, so the same prefs file is read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Single throws unless exactly one of car_menu_1 to car_menu_9 exists, so this also checks
    /// that only one car model is active.
    /// </summary>
    static int ActiveCar() => Enumerable.Range(1, 9).Single(i => GameObject.Find("car_menu_" + i));

    [Fact]
    public void ChoosingACarStepsWrapsAndIsSaved()
    {
        Play.Menu();
        Assert.Equal(1, ActiveCar());
        Assert.False(GameObject.Find("notInDemo"));
        Play.Click("car_left");
        // Stepping left from car 1 wraps to 9.
        Assert.Equal(9, GameManager.car_choice);
        Assert.Equal(9, ActiveCar());
        Assert.Equal("car9", Play.Get<GUITexture>("car_picture").texture.name);
        Assert.True(GameObject.Find("notInDemo"));
        Play.Click("car_right");
        // Two steps right from 9 wrap through 1 to 2, and the choice is written to PlayerPrefs.
        Play.Click("car_right");
        Assert.Equal(2, ActiveCar());
        Assert.Equal(2, PlayerPrefs.GetInt("car_choice"));

        // Restarting the engine without Play.Start keeps the same prefs file and GameManager
        // state, so the saved car must reappear.
        Engine.Start(Scenes.First);
        Play.Frames(30);
        Play.Click("Demo");
        Play.Frames(40);
        Assert.Equal(2, ActiveCar());
        Assert.Equal("car2", Play.Get<GUITexture>("car_picture").texture.name);
        Play.NoErrors();
    }

    [Fact]
    public void PanelsSlideInAndBackOneAtATime()
    {
        Play.Menu();
        Transform main = GameObject.Find("menu_main").transform, timed = GameObject.Find("menu_timed").transform;
        Play.Click("menu_Timed_Change_Out");
        // The challenge panel must stay out at −1 while the timed panel is sliding in.
        Play.Click("menu_Challenge_Change_Out");
        Play.Frames(150);
        Assert.Equal(-1, main.localPosition.x);
        Assert.Equal(0, timed.localPosition.x);
        Assert.Equal(-1, GameObject.Find("menu_challenge").transform.localPosition.x);
        Play.Click("menu_Timed_Change_In");
        Play.Frames(150);
        Assert.Equal(0, main.localPosition.x);
        Assert.Equal(-1, timed.localPosition.x);
        Play.NoErrors();
    }

    [Theory]
    [InlineData("menu_crazy", "crazy", 0, 0, "_Level1")]
    [InlineData("menu_timed_180", "timed", 180, 0, "_Level1")]
    [InlineData("menu_challenge_trick", "Trick", 0, 1, "_Level1_Night")]
    public void AGameButtonSetsItsModeClearsTheLastGameAndLoadsTheLevel(string button, string mode, float clock, int night, string level)
    {
        // With the demo flag on by default, the button must reset the saved car 4 and environment
        // 3 to 1.
        Play.Menu("car_choice=4;env_choice=3;opt_nighttime=" + night);
        GameManager.rotScore = 500;
        GameManager.bon100 = 2;
        GameManager.nitroEnabled = true;
        Play.Click(button);
        Assert.Equal(mode, GameManager.gameMode);
        Assert.Equal(clock, GameManager.gameTimer);
        // The sum is 0 only if both last-game values were cleared, since neither can be negative
        // here.
        Assert.Equal(0, GameManager.rotScore + GameManager.bon100);
        Assert.False(GameManager.nitroEnabled);
        Assert.True(GameManager.gameRunning);
        Assert.Equal(1, GameManager.car_choice);
        Assert.Equal(1, GameManager.env_choice);
        Play.Frames(30);
        Assert.Equal(level, Engine.SceneName);
        Play.NoErrors();
    }

    [Fact]
    public void TheDemoLeavesOutThreeChallengesAndNothingReactsUnderTheOptions()
    {
        Play.Menu();
        foreach (string button in new[] { "menu_challenge_speed", "menu_challenge_bubblebonus", "menu_challenge_bonus" })
            Play.Click(button);
        Play.Click("menu_options");
        Assert.True(GameManager.opt_gameoptions);
        foreach (string item in new[] { "menu_crazy", "car_right", "menu_Timed_Change_Out", "menu_instructions", "menu_website", "menu_login" })
            Play.Click(item);
        Play.Frames(60);
        Assert.Equal("_title", Engine.SceneName);
        Assert.Equal("crazy", GameManager.gameMode);
        Assert.False(GameManager.gameRunning);
        Assert.Equal(1, GameManager.car_choice);
        Assert.False(GameManager.flying);
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("OpenURL"));
    }

    [Fact]
    public void TheOptionsPanelChangesSavesAndClosesAndHoldsAtTheNextStart()
    {
        Play.Menu();
        Play.Click("menu_options");
        Play.Frames(1);
        // Each Right_Arrow press steps the sound setting: one press reaches 0 and stops the music;
        // two more reach Just Music and restart it.
        Play.Press("Right_Arrow");
        Assert.Equal(0, GameManager.opt_sound);
        Assert.True(Play.Shown("Sound Off"));
        Assert.False(GameManager.instance.audioclip.audio.isPlaying);
        Play.Press("Right_Arrow");
        Play.Press("Right_Arrow");
        Assert.Equal("Just Music", GUI.LastFrame.First(d => d.style == "labelC" && d.text.StartsWith("Just")).text);
        Assert.True(GameManager.instance.audioclip.audio.isPlaying);
        Play.Press("Speedo");
        Play.Press("Right");
        Play.Press("Right_Arrow", 3);
        Play.Press("SAVE & CLOSE");
        // SAVE & CLOSE closes over frames: the flag is still set right after the press and cleared
        // 30 frames later.
        Assert.True(GameManager.opt_gameoptions);
        Play.Frames(30);
        Assert.False(GameManager.opt_gameoptions);
        Play.Frames(30);
        Assert.False(Play.Shown("SAVE & CLOSE"));

        // The restart reads back the values just saved.
        Engine.Start(Scenes.First);
        Assert.Equal(2, GameManager.opt_sound);
        Assert.False(GameManager.opt_speedo);
        Assert.Equal(3, GameManager.opt_mirror);
        Assert.Equal(2, GameManager.opt_def_camera);
        Play.NoErrors();
    }

    [Fact]
    public void TheInstructionsShowTheirPagesAndGoBack()
    {
        Play.Menu();
        Play.Click("menu_instructions");
        Play.Frames(30);
        Assert.Equal("_Instructions", Engine.SceneName);
        Play.Frames(1);
        Assert.True(Play.Shown("keys"));
        Play.Press("Game Modes");
        Play.Press("Trick\nMaster");
        Assert.True(Play.Shown("Trick Master"));
        Play.Press("Show GamePad Controls");
        Assert.True(Play.Shown("gamepad"));
        Assert.True(Play.Shown("Show Keyboard Controls"));
        Play.Press("Game Options");
        Assert.True(Play.Shown("Graphics Vendor:\tStand-in"));
        Play.Frames(20);
        Play.Press("Back To Menu");
        Play.Frames(30);
        Assert.Equal("_title", Engine.SceneName);
        Play.NoErrors();
    }

    [Fact]
    public void TheWebItemsOpenTheirAddresses()
    {
        Play.Menu();
        // The login item shows no text when the proxy points at a closed port.
        Assert.Equal("", Play.Get<GUIText>("menu_login").text);
        Play.Click("menu_website");
        Play.Click("menu_login");
        Assert.Contains("OpenURL http://arcade-portal.example/", Engine.Log);
        Assert.Contains("OpenURL http://arcade-portal.example/login.aspx", Engine.Log);
    }
}
