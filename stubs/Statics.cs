// A stand-in for the Unity engine, not the engine: input, time, saved settings, scenes and the
// other static services, as plain state that the host sets and reads back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Mouse0, Mouse1, E, W, A, S, D, Space, Escape, LeftShift, LeftControl, F2 }

    /// <summary>
    /// The host sets the state for the next frame; Down and Up hold only in the frame in which the
    /// state changed.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && previous.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                next.Add(key);
            }
            else
            {
                next.Remove(key);
            }
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void ResetInputAxes()
        {
            next.Clear();
            held.Clear();
            previous.Clear();
            axes.Clear();
        }

        internal static void NextFrame()
        {
            previous = held;
            held = new HashSet<KeyCode>(next);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Kept for the run; 0 or "" when missing.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float f ? f : 0;
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogDensity;
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>The text of Resources/&lt;path&gt;.txt beside the running program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Each load gets a new handle, so the host can tell a reload of the same scene.</summary>
    public struct Scene
    {
        public string name;
        public int handle;
    }

    /// <summary>Records the scene asked for; the scenes themselves are not written.</summary>
    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName, handle = active.handle + 1 };
        public static Scene GetActiveScene() => active;
    }
}
