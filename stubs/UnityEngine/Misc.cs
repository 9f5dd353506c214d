// Stand-in for the Unity engine: time, input, application, saved prefs, quality, screen, log,
// random, camera, animator and the plain holders for sound, particles, materials and renderers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { V = 118 }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: it is down during the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.RequestScene(name);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
            => Engine.Resources.TryGetValue(path, out var o) ? o as T : null;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public class Camera : Behaviour
    {
        public static Camera main
            => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // One screen pixel is a hundredth of a unit on the ground below the camera.
        public Ray ScreenPointToRay(Vector3 pos)
            => new Ray(transform.position + new Vector3((pos.x - Screen.width / 2) / 100f, 0, (pos.y - Screen.height / 2) / 100f), Vector3.down);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> triggers = new Dictionary<string, bool>();
        List<ClipEvent> events = new List<ClipEvent>();

        [Serializable]
        class ClipEvent
        {
            public string whileBool, rate, method;
            public float period, time;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        // The clip a trigger starts takes the place of the one a trigger before it started.
        public void SetTrigger(string name)
        {
            triggers.Clear();
            triggers[name] = true;
        }
        /// <summary>Stand-in only: whether a trigger has been set and not reset.</summary>
        public bool GetTrigger(string name) => triggers.ContainsKey(name);

        /// <summary>
        /// Stand-in for an animation clip's event: while the bool is true, the method is sent to
        /// the object every period seconds of clip time, the clip running at the float's rate.
        /// </summary>
        public void AddClipEvent(string whileBool, string rate, float period, string method)
            => events.Add(new ClipEvent { whileBool = whileBool, rate = rate, period = period, method = method });

        internal void Advance(float dt)
        {
            foreach (var e in events.Where(e => GetBool(e.whileBool)).ToList())
            {
                e.time += dt * (floats.TryGetValue(e.rate, out var r) ? r : 1f);
                for (; e.time >= e.period && GetBool(e.whileBool); e.time -= e.period) gameObject.SendMessage(e.method);
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }
}
