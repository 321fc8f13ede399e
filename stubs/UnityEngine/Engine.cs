// Stand-in for the Unity engine: the parts of UnityEngine that the game's scripts call, and the
// frame step that the host runs. It is not Unity; it only lets the scripts run outside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public GameObject gameObject;
        bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // There are no scenes here, so every object already lives until the game quits.
        public static void DontDestroyOnLoad(GameObject target)
        {
        }

        // Calls a message method such as Awake, Start or Update when the script has one.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(this, null);
        }

        internal void Step()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
            Send("Update");
        }
    }

    public class GameObject
    {
        static List<GameObject> scene = new List<GameObject>();
        List<MonoBehaviour> components = new List<MonoBehaviour>();

        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal static void RunFrame()
        {
            foreach (GameObject go in scene.ToArray())
                foreach (MonoBehaviour component in go.components.ToArray())
                    if (go.activeSelf)
                        component.Step();
        }

        internal static void Clear()
        {
            scene.Clear();
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Clicker");

        // Settable here so that a run or a test can point the game at a folder of its own.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        // The host's frame: Start before a script's first Update, then Update, on active objects.
        public static void RunFrame()
        {
            GameObject.RunFrame();
        }

        // Ends the game: no object gets another frame.
        public static void Quit()
        {
            GameObject.Clear();
        }
    }

    public static class SystemInfo
    {
        // Settable here so that a run or a test can act as another device.
        public static string deviceUniqueIdentifier = Environment.MachineName;
    }

    // Kept in a file in the persistent data folder, as the player's device keeps them.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "prefs");
                if (file != path)
                {
                    path = file;
                    values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
