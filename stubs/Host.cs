// Stand-in for the Unity engine's player (UnityEngine): Host is its host side, not a Unity API (scenes, frame loop);
// Application, AsyncOperation, PlayerPrefs (kept in a file) and JsonUtility are the engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool prefabs;
        internal static int frame;
        internal static List<Action> later = new List<Action>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> destroyed = new List<Object>();

        public static void Load(string scene)
        {
            objects.RemoveAll(go => !go.kept);
            scenes[scene]();
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            List<Action> now = later;
            later = new List<Action>();
            foreach (Action action in now)
                action();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started)
                    continue;
                behaviour.started = true;
                IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
                if (routine != null)
                    behaviour.StartCoroutine(routine);
            }
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Update");
            foreach (Coroutine coroutine in routines.ToArray())
                if (!objects.Contains(coroutine.owner.gameObject)
                    || coroutine.frame < frame && Time.time >= coroutine.wake && !coroutine.Step())
                    routines.Remove(coroutine);
            foreach (Object obj in destroyed)
            {
                GameObject go = obj as GameObject;
                if (go == null)
                {
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                    continue;
                }
                go.transform.SetParent(null);
                Remove(go);
            }
            destroyed.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        internal static object Call(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return null;
            return info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            // Unlike Unity, which reports many system languages, this stub only ever gives
            // Japanese or English, picked from the current UI culture.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            operation.Advance(name);
            return operation;
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;

        internal void Advance(string scene)
        {
            Host.later.Add(delegate
            {
                progress = Math.Min(1, progress + 0.25f);
                if (progress < 1)
                    Advance(scene);
                else
                {
                    Host.Load(scene);
                    isDone = true;
                }
            });
        }
    }

    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> keys = new Dictionary<string, string>();

        // Host side: the file that keeps the keys; a missing file starts empty.
        public static void Open(string file)
        {
            path = file;
            keys = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return keys.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return keys.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return keys.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            keys[key] = value;
            // Every set rewrites the whole key file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllText(path, JsonSerializer.Serialize(keys));
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // With IncludeFields, System.Text.Json writes public properties as well as public
            // fields, while Unity's JsonUtility writes serializable fields only, never properties.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
