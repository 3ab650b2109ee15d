/*
 * Starts the game with saved settings and checks that they load, that music follows the sound
 * options, and that the demo screen fades once before the menu loads.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SavedChoicesAreInForceAndTheDemoLoads()
    {
        Play.Start("opt_sound=1;car_choice=3;highscore=500");
        Assert.Equal(1, GameManager.opt_sound);
        Assert.Equal(500, GameManager.highscore);
        Assert.Equal(3, GameManager.car_choice);
        Play.Frames(1);
        Assert.False(GameManager.instance.audioclip.audio.isPlaying);
        Assert.Equal("_Demo", Engine.SceneName);
        Play.NoErrors();
    }

    [Fact]
    public void MusicPlaysWhenTheSoundOptionHasIt()
    {
        Play.Start("opt_sound=2;opt_music=3");
        Assert.True(GameManager.instance.audioclip.audio.isPlaying);
        Assert.Equal("Track3", GameManager.instance.audioclip.audio.clip.name);
    }

    [Fact]
    public void TheDemoScreenFadesOutOnceAndAsksForTheMenu()
    {
        Play.Start();
        Play.Frames(5);
        Play.Click("Demo");
        Play.Frames(10);
        Play.Click("Demo");
        // A second click during the fade must not restart it; the first drawn element is still
        // above 0.4 alpha.
        Assert.True(Play.Get<BackToMenu>("Demo") && GUI.LastFrame[0].alpha > 0.4f);
        Play.Frames(10);
        Assert.Equal("_Demo", Engine.SceneName);
        Play.Frames(5);
        Assert.Equal("_title", Engine.SceneName);
        Play.NoErrors();
    }
}
