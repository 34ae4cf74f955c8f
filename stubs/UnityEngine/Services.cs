// Stand-in for the Unity engine's services: log, time, input, saved preferences, resources, the
// application, the device and Android bridge (each printing one line of what was asked), and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log("log: " + message);
        }

        public static void LogError(object message)
        {
            // LogError prints the same "log: " line as Log in this stub, unlike Unity, which
            // records the message as an error.
            Engine.Log("log: " + message);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            get { return Engine.time; }
        }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        C = 99,
        G = 103,
        L = 108,
        M = 109,
        O = 111,
        P = 112,
        LeftShift = 304,
    }

    public static class Input
    {
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld;
        static bool mousePressed;

        /// <summary>The host sets what is pressed for the next frame.</summary>
        public static void SetFrame(IEnumerable<KeyCode> keys, bool mouse)
        {
            keysDown = keys == null ? new HashSet<KeyCode>() : new HashSet<KeyCode>(keys);
            mousePressed = mouse && !mouseHeld;
            mouseHeld = mouse;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// Only button 0 can read as held in this stub, so any other button number gives false,
        /// unlike Unity, which also reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mousePressed;
        }
    }

    /// <summary>
    /// Saved to the file that RING_PREFS names (default playerprefs.txt), one "type key value" line each,
    /// written on every change so progress survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (char, string)> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("RING_PREFS") ?? "playerprefs.txt"; }
        }

        internal static void Reload()
        {
            values = null;
        }

        static Dictionary<string, (char, string)> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, (char, string)>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                values[parts[1]] = (parts[0][0], parts[2]);
                            }
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = (type, value);
            var lines = new List<string>();
            foreach (var kv in values)
            {
                lines.Add(kv.Value.Item1 + "\t" + kv.Key + "\t" + kv.Value.Item2);
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.Item1 == 'i' ? int.Parse(v.Item2) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v.Item1 == 's' ? v.Item2 : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers what the project's Resources folder would hold.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object o) ? o as T : null;
        }
    }

    public static class Application
    {
        /// <summary>The host stops at the end of the frame.</summary>
        public static void Quit()
        {
            Engine.Log("application: quit");
            Engine.quitRequested = true;
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Vibrate only prints a line in this stub, unlike Unity, which makes a handheld device
        /// vibrate.
        /// </summary>
        public static void Vibrate()
        {
            Engine.Log("device: vibrate");
        }
    }

    /// <summary>
    /// No device or ad SDK is rebuilt: each call prints one line and returns the default, an object
    /// call giving another stand-in object of the same class.
    /// </summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Default<T>();
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Default<T>();
        }

        void Print(string methodName, object[] args)
        {
            Engine.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        T Default<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// A real HTTP GET, or a POST of the form's fields; the request is made when the object is created,
    /// so it is done by the time a coroutine waits on it.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null)
                {
                    request.Content = new FormUrlEncodedContent(form.fields);
                }
                HttpResponseMessage response = client.Send(request);
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
            isDone = true;
        }

        public string text { get; private set; } = "";

        public string error { get; private set; }

        public bool isDone { get; private set; }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }
    }
}
