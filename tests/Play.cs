// Test helper: starts the game afresh, as the start program does, with saved settings and a
// proxy for its web requests, and plays it through the engine stand-in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Starts the game with these saved settings; web requests go to the proxy, by default a closed port.</summary>
    public static void Start(string prefs = "", string proxy = "http://127.0.0.1:1")
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(file, string.Join("\n", prefs.Split(';', StringSplitOptions.RemoveEmptyEntries)));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        HttpClient.DefaultProxy = new WebProxy(proxy);
        typeof(GameManager).TypeInitializer.Invoke(null, null);
        Engine.Out = TextWriter.Null;
        Scenes.Register();
        Engine.Start(Scenes.First);
    }

    public static void Frames(int n) => Engine.Frames(n);

    public static void Click(string name) => Assert.True(Engine.Click(name), "no object " + name);

    public static void Press(string text, int n = 1)
    {
        Assert.Null(GUI.Press(text, n));
        Engine.Frame();
    }

    public static bool Shown(string text) => GUI.LastFrame.Any(d => d.text == text);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static void NoErrors() => Assert.Empty(Engine.Errors);
}
