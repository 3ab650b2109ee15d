// Test helper: starts the game afresh, as the start program does, with saved settings and a
// proxy for its web requests, and plays it through the engine stand-in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // The game keeps its state in GameManager's static fields; each start sets them back.
    static readonly FieldInfo[] statics = typeof(GameManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
    static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    static ScoreServer server;

    /// <summary>Starts the score server stand-in on a free port with these scores; returns its address as a proxy.</summary>
    public static string Server(string latest = null, string scores = "[]")
    {
        server?.Stop();
        string file = Path.Combine(Path.GetTempPath(), "scores-" + Guid.NewGuid() + ".json");
        File.WriteAllText(file, scores);
        server = new ScoreServer(file, latest);
        return "http://127.0.0.1:" + server.Start(0);
    }

    /// <summary>Starts the game with these saved settings; web requests go to the proxy, by default a closed port.</summary>
    public static void Start(string prefs = "", string proxy = "http://127.0.0.1:1", bool demo = true)
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(file, string.Join("\n", prefs.Split(';', StringSplitOptions.RemoveEmptyEntries)));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        HttpClient.DefaultProxy = new WebProxy(proxy);
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
        GameManager.DEMO = demo;
        Engine.Out = TextWriter.Null;
        Scenes.Register();
        Engine.Start(Scenes.First);
    }

    /// <summary>Starts the game and goes on from the demo screen to the menu.</summary>
    public static void Menu(string prefs = "", string proxy = "http://127.0.0.1:1")
    {
        Start(prefs, proxy);
        Frames(30);
        Click("Demo");
        Frames(60);
        Assert.Equal("_title", Engine.SceneName);
    }

    /// <summary>Starts a game from the menu with this button and waits out the countdown.</summary>
    public static GameObject Level(string prefs = "", string button = "menu_crazy", string proxy = "http://127.0.0.1:1")
    {
        Menu(prefs, proxy);
        Click(button);
        Frames(30);
        Assert.StartsWith("_Level", Engine.SceneName);
        Frames(150);
        Assert.True(GameManager.can_start);
        return GameObject.Find("Car");
    }

    /// <summary>Holds a key or button for a number of frames, then lets it go.</summary>
    public static void Hold(string name, int frames)
    {
        Input.Hold(name);
        Frames(frames);
        Input.Release(name);
        Frames(1);
    }

    public static void Frames(int n) => Engine.Frames(n);

    public static void Click(string name) => Assert.True(Engine.Click(name), "no object " + name);

    /// <summary>Presses a control, then runs a frame more to show what it changed.</summary>
    public static void Press(string text, int n = 1)
    {
        Assert.Null(GUI.Press(text, n));
        Engine.Frames(2);
    }

    public static bool Shown(string text) => GUI.LastFrame.Any(d => d.text == text);

    public static Drawn Control(string text) => GUI.LastFrame.First(d => d.text == text);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static void NoErrors() => Assert.Empty(Engine.Errors);
}
