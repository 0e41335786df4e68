// A stand-in for the Unity engine (not Unity itself): time, screen, input, saved settings, scene
// loading and web requests, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // Fed by the host: each named input has a value, 0 when released.
    public static class Input
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        // The inputs that became non-zero since the last frame ended.
        internal static readonly HashSet<string> down = new HashSet<string>();

        internal static void Set(string name, float value)
        {
            if (GetAxis(name) == 0 && value != 0) down.Add(name);
            values[name] = value;
        }

        /// <summary>
        /// An unknown name gives 0, where Unity throws for an axis or button not set up in the
        /// Input Manager. Values also change at once, with no smoothing.
        /// </summary>
        public static float GetAxis(string name) { float value; return values.TryGetValue(name, out value) ? value : 0; }
        public static bool GetButton(string name) { return GetAxis(name) != 0; }
        public static bool GetButtonDown(string name) { return GetButton(name) && down.Contains(name); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static string GetString(string key) { object value; return saved.TryGetValue(key, out value) ? (string)value : ""; }
        public static int GetInt(string key) { object value; return saved.TryGetValue(key, out value) ? (int)value : 0; }
        public static void SetString(string key, string value) { saved[key] = value; }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static void DeleteKey(string key) { saved.Remove(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Engine.SceneIndex(name)); }
        /// <summary>
        /// This prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // Posts the form at once; the standard http_proxy setting applies.
    public class WWW
    {
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url, WWWForm form)
        {
            // The request finishes inside the constructor and can block for up to five seconds,
            // whereas Unity's WWW returns at once and completes later.
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                using (HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result)
                {
                    if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
