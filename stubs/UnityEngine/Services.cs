// Stand-in for the engine's services (UnityEngine): Time, Input, Screen, Application, PlayerPrefs,
// WWW and WWWForm, SystemInfo, Debug and Gizmos. Plain versions that let the game's scripts run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame advances time by the same 0.02 s, scaled by timeScale, with no real clock
        /// behind it. Unity's deltaTime follows the measured frame time.
        /// </summary>
        const float Step = 0.02f;
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float fixedTime => time;
        public static float deltaTime => Step * timeScale;

        internal static void Reset()
        {
            timeScale = 1;
            time = 0;
        }

        internal static void Advance() => time += deltaTime;
    }

    public enum KeyCode
    {
        None, Escape, P, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift,
        LeftBracket, RightBracket, Keypad1, Keypad2, Keypad3, Keypad4,
    }

    /// <summary>Keys, buttons and axes are names that the start program holds and releases.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
        }

        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        internal static void EndFrame() => before = new HashSet<string>(held);

        static string[] Names(string button) => button switch
        {
            "Horizontal" => new[] { "Horizontal", "LeftArrow", "RightArrow" },
            "Vertical" => new[] { "Vertical", "UpArrow", "DownArrow" },
            _ => new[] { button },
        };

        static bool Now(string name) => Names(name).Any(held.Contains);
        static bool Before(string name) => Names(name).Any(before.Contains);

        public static bool GetKey(KeyCode key) => Now(key.ToString());
        public static bool GetKey(string key) => Now(key);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKeyDown(string key) => GetButtonDown(key);
        public static bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());
        public static bool GetKeyUp(string key) => GetButtonUp(key);
        public static bool GetButton(string name) => Now(name);
        public static bool GetButtonDown(string name) => Now(name) && !Before(name);
        public static bool GetButtonUp(string name) => !Now(name) && Before(name);

        /// <summary>
        /// There is no smoothing, so the value jumps straight to -1, 0 or 1. Unity's GetAxis eases
        /// toward that value over time.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);

        public static float GetAxisRaw(string name) => name switch
        {
            "Horizontal" => (held.Contains("RightArrow") ? 1 : 0) - (held.Contains("LeftArrow") ? 1 : 0),
            "Vertical" => (held.Contains("UpArrow") ? 1 : 0) - (held.Contains("DownArrow") ? 1 : 0),
            _ => held.Contains(name) ? 1 : 0,
        };
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, whereas Unity reports the real window's size.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName => "Stand-in Graphics Device";
        public static string graphicsDeviceVendor => "Stand-in";
        public static string graphicsDeviceVersion => "Stand-in 1.0";
        public static int graphicsMemorySize => 256;
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
        /// <summary>
        /// This only prints the address, whereas Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Debug.Log " + message);
        /// <summary>
        /// This draws nothing, unlike Unity, which shows the line in the scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        internal static readonly List<string> drawn = new List<string>();
        public static void DrawIcon(Vector3 center, string name) => drawn.Add(name + " at " + center);
    }

    /// <summary>Saved settings in a plain text file: PLAYERPREFS_FILE, else playerprefs.txt here.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path;

        internal static void Reset() => values = null;

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
                }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            // Each change rewrites the whole file at once. Unity writes preferences to disk only
            // on Save or when the application quits.
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value.Replace("\n", "\\n")));
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values().TryGetValue(key, out string v) ? v : defaultValue;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>A real HTTP request through .NET's default proxy, made in the constructor.</summary>
    public class WWW
    {
        public readonly string data = "";
        public readonly string error;
        /// <summary>
        /// This is always 1 because the request has already finished. Unity's WWW loads in the
        /// background and reports progress as it goes.
        /// </summary>
        public float progress => 1;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            string status;
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage response = form == null
                    ? client.GetAsync(url).Result
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                status = (int)response.StatusCode + " " + response.ReasonPhrase;
                if (response.IsSuccessStatusCode) data = response.Content.ReadAsStringAsync().Result;
                else error = status;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
                status = "failed: " + error;
            }
            Engine.Print("WWW " + (form == null ? "GET " : "POST ") + url + " " + status);
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
    }
}
