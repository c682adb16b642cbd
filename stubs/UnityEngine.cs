// Stand-in for the Unity engine: only the members that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        private readonly Dictionary<string, List<Timer>> invokes = new Dictionary<string, List<Timer>>();

        // Calls the component's method of that name, a private one too, as Unity's messages do.
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            lock (invokes)
            {
                if (!invokes.ContainsKey(methodName))
                {
                    invokes[methodName] = new List<Timer>();
                }
                // The method runs on a thread-pool thread when the timer fires, unlike Unity,
                // which calls it on the main thread during a frame.
                invokes[methodName].Add(new Timer(state => SendMessage(methodName), null, TimeSpan.FromSeconds(time), Timeout.InfiniteTimeSpan));
            }
        }

        public void CancelInvoke(string methodName)
        {
            lock (invokes)
            {
                if (invokes.Remove(methodName, out List<Timer> timers))
                {
                    timers.ForEach(timer => timer.Dispose());
                }
            }
        }
    }

    // Keeps its values in a file beside the running program, so that they survive a restart.
    public static class PlayerPrefs
    {
        private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, string> Load()
        {
            return File.Exists(path) ? File.ReadLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
}
