// The start program's commands: frames, click, press, hold, release, screen, find, gizmos, quit.
using System;
using System.Linq;
using UnityEngine;

public static class Commands
{
    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string verb = words[0], rest = words.Length > 1 ? words[1].Trim() : "";
        switch (verb)
        {
            case "": break;
            case "quit": return false;
            case "frames":
                Engine.Frames(int.TryParse(rest, out int n) ? n : 1);
                break;
            case "click":
                if (!Engine.Click(rest)) Engine.Print("no active object " + rest);
                break;
            case "press":
                Press(rest);
                break;
            case "hold":
                Input.Hold(rest);
                break;
            case "release":
                Input.Release(rest);
                break;
            case "screen":
                Screen();
                break;
            case "find":
                Find(rest);
                break;
            case "gizmos":
                foreach (string icon in Engine.DrawGizmos()) Engine.Print("gizmo " + icon);
                break;
            default:
                Engine.Print("unknown command " + verb + " (frames N, click NAME, press TEXT [N], hold NAME, release NAME, screen, find NAME, gizmos, quit)");
                break;
        }
        return true;
    }

    // The press happens in the next frame, which this runs.
    static void Press(string rest)
    {
        string text = rest;
        int n = 1;
        int space = rest.LastIndexOf(' ');
        if (space > 0 && int.TryParse(rest.Substring(space + 1), out int index))
        {
            text = rest.Substring(0, space);
            n = index;
        }
        string problem = GUI.Press(text, n);
        if (problem != null) Engine.Print(problem);
        else Engine.Frame();
    }

    static void Screen()
    {
        Engine.Print("scene " + Engine.SceneName);
        foreach (var d in GUI.LastFrame) Engine.Print("  " + d);
        foreach (var g in Engine.Objects.Where(g => g.active))
        {
            var texture = g.GetComponent<GUITexture>();
            if (texture && texture.enabled) Engine.Print("  GUITexture " + g.name + ": " + texture.texture);
            var text = g.GetComponent<GUIText>();
            if (text && text.text != "") Engine.Print("  GUIText " + g.name + ": " + text.text);
        }
    }

    static void Find(string name)
    {
        var g = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (!g)
        {
            Engine.Print("no object " + name);
            return;
        }
        string line = name + " at " + g.transform.position + (g.active ? "" : " (inactive)");
        if (g.rigidbody) line += " velocity " + g.rigidbody.velocity;
        Engine.Print(line);
    }
}
