// Stand-in for the Unity engine: Application, AsyncOperation, Resources, Debug, Time, Screen and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        OSXWebPlayer,
        WindowsWebPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static int loadedLevel = -1;

        // A desktop player, which ExtensionMethod.PcPlatform counts as PC, so that the keyboard drives the boat.
        public static RuntimePlatform platform
        {
            // This is a fixed value, unlike Unity, which reports the platform the player is
            // actually running on.
            get { return RuntimePlatform.WindowsPlayer; }
        }

        public static bool isPlaying
        {
            get { return Player.running; }
        }

        public static void LoadLevel(string name)
        {
            Player.RequestScene(name, false, null);
        }

        public static void LoadLevel(int index)
        {
            Player.RequestScene(Player.SceneName(index), false, null);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Player.RequestScene(name, false, operation);
            return operation;
        }

        public static void LoadLevelAdditive(string name)
        {
            Player.RequestScene(name, true, null);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Player.RequestScene(name, true, operation);
            return operation;
        }

        public static void OpenURL(string url)
        {
            // The address is only printed to the console, where Unity would open it in the system
            // browser.
            Console.WriteLine("OpenURL " + url);
        }

        // Closing the player: every object ends, PlayerPrefs are written, the clock starts again.
        public static void Quit()
        {
            Player.Quit();
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Every load takes four frames here, whatever the scene. Progress stops at 0.9 until
        /// Finish sets it to 1.
        /// </summary>
        const int loadFrames = 4;
        int frames;
        public float progress;
        public bool isDone;

        internal bool Step()
        {
            frames++;
            progress = Mathf.Min(0.9f, frames / (float)loadFrames);
            return frames >= loadFrames;
        }

        internal void Finish()
        {
            progress = 1;
            isDone = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Player.LoadPrefab(path);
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
            Console.WriteLine("Error: " + message);
        }

        // The exception and the frames of its stack that are the scripts' own.
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
            foreach (string frame in (exception.StackTrace ?? string.Empty).Split('\n'))
            {
                if (!frame.Contains(" System.") && !frame.Contains("UnityEngine.") && !frame.Contains("InvokeStub_"))
                {
                    Console.WriteLine(frame.TrimEnd());
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float time;
        public static float unscaledTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            deltaTime = unscaled * timeScale;
            unscaledTime += unscaled;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 × 720, unlike Unity, which reports the real window or display
        /// size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    // Kept in PlayerPrefs.txt in the working folder, written by Save and when the player quits.
    public static class PlayerPrefs
    {
        const string fileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(fileName))
                    {
                        foreach (string line in File.ReadAllLines(fileName))
                        {
                            string[] parts = line.Split('\t');
                            string text = Uri.UnescapeDataString(parts[2]);
                            values[Uri.UnescapeDataString(parts[1])] = parts[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                                : parts[0] == "float" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
                        }
                    }
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            }
            File.WriteAllLines(fileName, lines);
        }
    }
}
