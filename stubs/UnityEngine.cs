// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not rebuilt:
// only the members the game calls, each doing its plain work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // Calls the component's method of that name if it has one, as the engine calls Awake and Start.
        public void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Only this component is called, and a missing method is skipped silently; Unity calls
            // every component of the object and by default logs an error when none has the method.
            if (method != null) method.Invoke(this, null);
        }
    }

    public class GameObject
    {
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.SendMessage("Awake");
            return component;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random { }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, unlike Unity, which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    // The saved key/value store: PlayerPrefs.txt in the working folder, one key=value a line.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string value = Get(key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0) values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                        }
                    }
                }
                return values;
            }
        }

        static string Get(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : null;
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set writes the file at once; Unity saves on PlayerPrefs.Save or on quit.
            Save();
        }

        static void Save() { File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value)); }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
