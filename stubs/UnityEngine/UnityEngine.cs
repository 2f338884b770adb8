// Unity エンジンの代役 (a stand-in for Unity, not Unity itself): Unity's names for what the scripts call,
// and Engine, the host's part that the Player plays (scene builders, frames, key presses).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects().SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool loaded = true;

        public GameObject(string name)
        {
            this.name = name;
            // Outside Engine.Load, building is null and the object joins no scene, so Find and
            // FindObjectsOfType never see it, unlike Unity, which adds it to the active scene.
            Engine.building?.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls Awake at once; Start waits
            // for the next RunFrame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects().FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }

    public class AsyncOperation { }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Canvas : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets a flag: isPlaying stays true until Stop, unlike Unity, where it turns
            // false when a non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        static DateTime startup = DateTime.Now;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)(DateTime.Now - startup).TotalSeconds;
    }

    public enum KeyCode
    {
        Return = 13,
        Home = 278
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> next = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Application
    {
        // Quit の後は false: プレイヤーのループはそこで終わる
        public static bool isPlaying { get; private set; } = true;
        public static string dataPath => Directory.GetCurrentDirectory();

        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    // Unity にはない: ホスト (Player) の役
    public static class Engine
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<KeyValuePair<string, List<GameObject>>> scenes = new List<KeyValuePair<string, List<GameObject>>>();
        internal static List<GameObject> building;
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void PressKey(KeyCode key)
        {
            Input.next.Add(key);
        }

        // 1フレーム: 未開始の Start を全部、次に Update、最後に時間の来たコルーチン
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            Input.down = Input.next;
            Input.next = new HashSet<KeyCode>();
            List<Component> all = Objects().SelectMany(o => o.components).ToList();
            foreach (Component c in all.Where(c => c.gameObject.loaded && !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            // Update runs even on components whose enabled is false, unlike Unity, which skips
            // disabled behaviours.
            foreach (Component c in all.Where(c => c.gameObject.loaded))
            {
                Call(c, "Update");
            }
            foreach (var co in coroutines.ToList().Where(co => Time.time >= co.at))
            {
                coroutines.Remove(co);
                Resume(co.owner, co.routine);
            }
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return scenes.SelectMany(s => s.Value);
        }

        internal static void Load(string name)
        {
            building = new List<GameObject>();
            scenes.Add(new KeyValuePair<string, List<GameObject>>(name, building));
            builders[name]();
            building = null;
        }

        internal static bool Unload(string name)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) return false;
            scenes[i].Value.ForEach(o => o.loaded = false);
            scenes.RemoveAt(i);
            return true;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (owner.gameObject.loaded && routine.MoveNext())
                {
                    // Only WaitForSeconds delays; any other yielded value, such as null or an
                    // AsyncOperation, resumes on the next frame, unlike Unity, which waits for an
                    // AsyncOperation to finish.
                    coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        static void Call(Component c, string method)
        {
            try
            {
                c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.scenes.ToList().ForEach(s => Engine.Unload(s.Key));
            }
            // The scene is built within this call, unlike Unity, which finishes LoadScene in the
            // next frame.
            Engine.Load(sceneName);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Engine.Unload(sceneName) ? new AsyncOperation() : null;
        }
    }
}
