// Stand-in for the Unity engine: time, input, saves, scenes, logging, animation, sound and rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Read-only here, following Physics.Step; Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => Physics.Step;
    }

    public enum KeyCode
    {
        A, D, F, G, H, I, J, K, L, O, U
    }

    public static class Input
    {
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Up.Contains(key);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        /// <summary>
        /// Each set rewrites the file at once; Unity writes PlayerPrefs to disk on quit or on Save.
        /// </summary>
        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        // Kept in Engine.PrefsFile when the host names one, in memory otherwise.
        internal static void Load()
        {
            values.Clear();
            if (Engine.PrefsFile == null || !File.Exists(Engine.PrefsFile)) return;
            foreach (string line in File.ReadAllLines(Engine.PrefsFile))
            {
                string[] part = line.Split('\t');
                values[part[0]] = part[1] == "int" ? (object)int.Parse(part[2]) : float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        static void Save()
        {
            if (Engine.PrefsFile == null) return;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(Engine.PrefsFile, lines);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises a flag for the host; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log.Add(message?.ToString());
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        // The state last asked for with Play: there are no clips to run.
        public string PlayedState { get; private set; }
        public void Play(string stateName) => PlayedState = stateName;
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Pause or Stop, as no clip runs; Unity's turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.SceneToLoad = sceneBuildIndex;
    }
}
