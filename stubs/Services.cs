// Stand-in for the Unity engine's small services: Time, PlayerPrefs (kept in memory), Random, Mathf, Debug,
// SystemInfo, SceneManager, the on-screen keyboard, coroutine yields and the script attributes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is excluded
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        // A number halfway between two integers goes to the even one
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class SystemInfo
    {
        // The DEVICE_MODEL environment variable where set, else this machine's OS
        public static string deviceModel
        {
            get { return Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? RuntimeInformation.OSDescription; }
        }
    }

    // The host sets text and done when the player types
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard lastOpened { get; private set; }

        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text)
        {
            lastOpened = new TouchScreenKeyboard { text = text };
            return lastOpened;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene's objects go, but those kept with DontDestroyOnLoad; then the host builds the named scene
        public static void LoadScene(string sceneName)
        {
            foreach (Transform root in Engine.Roots)
            {
                if (!root.gameObject.keptOnLoad)
                {
                    Object.Destroy(root.gameObject);
                }
            }

            Engine.BuildScene(sceneName);
        }
    }
}
