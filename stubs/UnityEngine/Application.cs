// Stand-in for the game engine's scene loading, saved prefs, time, input, log and immediate GUI (the
// engine is not to be had here), with only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // That scene becomes the open one: every object not kept by DontDestroyOnLoad goes, and the
        // kept ones get OnLevelWasLoaded.
        public static void LoadLevel(string name)
        {
            Debug.Log("Loading scene " + name);
            loadedLevelName = name;
            var roots = GameObject.all.Where(g => g.transform.parent == null).ToList();
            foreach (var go in roots.Where(g => !g.kept)) Object.Destroy(go);
            foreach (var go in roots.Where(g => g.kept)) go.SendMessage("OnLevelWasLoaded", 0);
        }

        public static void OpenURL(string url) => Debug.Log("Opening " + url);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Set by the host.
    public static class Input
    {
        public static Vector3 mousePosition;
    }

    // Set by the host.
    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class GUI
    {
        // True in the OnGUI of a frame in which the host clicked inside the rectangle.
        public static bool Button(Rect position, string text) => Host.click is Vector2 p && position.Contains(p);
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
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
        public static Scene GetActiveScene() => new Scene { name = Application.loadedLevelName };
    }
}
