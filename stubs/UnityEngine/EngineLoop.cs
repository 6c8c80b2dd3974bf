// Stand-in for the Unity engine's player loop and its static services (Time, Input, KeyCode, Screen,
// Application, Debug, Resources). The host calls EngineLoop.Step once a frame and sets Input
// before it. Only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroys = new List<Object>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;

        /// <summary>
        /// One frame: pending Starts, FixedUpdate, the physics step, Update, coroutines, OnGUI, then
        /// the frame's destroys and a scene load that was asked for.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            List<MonoBehaviour> running = Behaviours().ToList();
            running.ForEach(b => Send(b, "FixedUpdate"));
            Physics2D.Step(deltaTime);
            running.ForEach(b => Send(b, "Update"));
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                coroutines.Remove(coroutine);
                if (coroutine.owner && Time.time >= coroutine.resumeAt)
                    Resume(coroutine);
                else if (coroutine.owner)
                    coroutines.Add(coroutine);
            }
            GUI.labels.Clear();
            running.ForEach(b => Send(b, "OnGUI"));
            foreach (Object obj in destroys.ToList())
                Remove(obj);
            destroys.Clear();
            if (sceneToLoad != null)
            {
                objects.ToList().ForEach(Remove);
                coroutines.Clear();
                Action build = SceneManagement.SceneManager.scenes[sceneToLoad];
                sceneToLoad = null;
                build();
            }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList());

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => !c.destroyed);

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            coroutines.Add(coroutine);
        }

        /// <summary>
        /// Calls the message by name, whatever its access, the most derived declaration only; an
        /// exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.transform.SetParent(null);
                go.components.ForEach(c => c.destroyed = true);
                foreach (Transform child in go.transform)
                    Remove(child.gameObject);
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { W, A, S, D, E, F, V, Escape }

    /// <summary>Held keys and buttons, and those that went down this frame, are set by the host.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool[] buttonsHeld = new bool[3];
        public static bool[] buttonsDown = new bool[3];
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? (keysHeld.Contains(KeyCode.D) ? 1 : 0) - (keysHeld.Contains(KeyCode.A) ? 1 : 0)
            : (keysHeld.Contains(KeyCode.W) ? 1 : 0) - (keysHeld.Contains(KeyCode.S) ? 1 : 0);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => buttonsHeld[button];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullScreen)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullScreen;
        }
    }

    public static class Application
    {
        /// <summary>Read by the host, which ends its run after the frame.</summary>
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }

    /// <summary>Prints to the console; a message repeated at once is counted, not printed again.</summary>
    public static class Debug
    {
        private static string last;
        private static int repeats;

        public static void Log(object message)
        {
            string text = message?.ToString();
            if (text == last)
            {
                repeats++;
                return;
            }
            Flush();
            last = text;
            Console.WriteLine(text);
        }

        public static void LogError(object message) => Log("error: " + message);

        /// <summary>Prints how often the last message repeated; the host calls it before its own output.</summary>
        public static void Flush()
        {
            if (repeats > 0)
                Console.WriteLine($"  (x{repeats + 1})");
            last = null;
            repeats = 0;
        }
    }

    /// <summary>Assets under a path; the host builds prefabs out of the scene with AddPrefab.</summary>
    public static class Resources
    {
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static bool building;

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object asset) ? asset as T : null;

        /// <summary>Builds an asset that is not in the scene and runs no message, and registers it under the path.</summary>
        public static GameObject AddPrefab(string path, Action<GameObject> build)
        {
            building = true;
            try
            {
                var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(prefab);
                assets[path] = prefab;
                return prefab;
            }
            finally
            {
                building = false;
            }
        }
    }
}
