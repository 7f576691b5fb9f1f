// Stand-in for the rest of the Unity engine that the scripts call: time, input, application, debug,
// gizmos, saved prefs, renderers, the animator and scene loads. No rendering, no audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the world started.</summary>
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Host: hears of Quit.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
        }
    }

    /// <summary>Saved prefs, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>Host: the state last played.</summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the registered builder makes the new ones.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
