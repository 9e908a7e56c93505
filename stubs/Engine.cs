// Stand-in for the Unity engine, not the engine itself: objects, components and the engine's part that
// runs them (scenes loaded after the frame, Awake/Start/Update by reflection, coroutines, Invoke), and a
// printed line for what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() => name;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The copy has only the name, position and parent: none of the original's components, and
        /// the rotation is ignored. Unity clones the whole object and adds "(Clone)" to the name.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            copy.transform.parent = parent;
            return copy;
        }

        /// <summary>
        /// The object leaves the live list at once, and a component passed here removes nothing.
        /// Unity destroys at the end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);

        /// <summary>
        /// A component given here throws on the cast, unlike Unity, which keeps the component's
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != active)
            {
                Engine.Print(name + (value ? " shown" : " hidden"));
            }
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object, unlike Unity, which waits until the
            // object is first active.
            Engine.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            routines.Add(coroutine);
            coroutine.Resume();
        }

        /// <summary>
        /// Stops every routine of this behaviour, the one that is running included.
        /// </summary>
        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in routines)
            {
                coroutine.stopped = true;
            }
            routines.Clear();
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool stopped;
        int frame;
        float wake;

        internal bool due => !stopped && Engine.frame > frame && Time.time >= wake;

        /// <summary>
        /// Runs the routine up to its next yield: null waits a frame, WaitForSeconds that long.
        /// </summary>
        internal void Resume()
        {
            if (!routine.MoveNext() || stopped)
            {
                owner.routines.Remove(this);
                return;
            }
            frame = Engine.frame;
            // Any yielded value other than WaitForSeconds waits one frame, unlike Unity, which
            // waits for a yielded coroutine or nested routine to finish.
            wake = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's part: the live objects, the scenes by name and the frame loop.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static Action<string> Print = Console.WriteLine;
        public static string scene;
        public static bool quit;
        internal static string next;
        internal static int frame;
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            invokes.Clear();
            next = null;
            quit = false;
            frame = 0;
            Time.time = 0;
        }

        /// <summary>
        /// Every object not kept with DontDestroyOnLoad goes, and the scene's builder makes the new ones.
        /// </summary>
        public static void Load(string name)
        {
            next = null;
            objects.RemoveAll(go => !go.kept);
            scene = name;
            Print("scene " + name);
            scenes[name]();
        }

        /// <summary>
        /// One frame with these keys held; pressed: it is the first frame of their press.
        /// </summary>
        public static void Step(float deltaTime, ICollection<KeyCode> held, bool pressed)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.held = held;
            Input.down = pressed ? held : new KeyCode[0];
            foreach (Component component in Live())
            {
                if (!component.started)
                {
                    component.started = true;
                    Send(component, "Start");
                }
                Send(component, "Update");
            }
            foreach (var call in invokes.ToArray())
            {
                if (Time.time >= call.time)
                {
                    invokes.Remove(call);
                    if (objects.Contains(call.target.gameObject))
                    {
                        Send(call.target, call.method);
                    }
                }
            }
            foreach (Component component in Live())
            {
                if (component is MonoBehaviour behaviour)
                {
                    foreach (Coroutine coroutine in behaviour.routines.ToArray())
                    {
                        if (coroutine.due)
                        {
                            coroutine.Resume();
                        }
                    }
                }
            }
            if (next != null)
            {
                Load(next);
            }
        }

        static IEnumerable<Component> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (objects.Contains(go) && go.activeInHierarchy)
                    {
                        yield return component;
                    }
                }
            }
        }

        internal static void Send(Component target, string message)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }

        internal static void Show<T>(ref T field, T value, string what)
        {
            if (!Equals(field, value))
            {
                Print(what + ": " + value);
            }
            field = value;
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Input
    {
        internal static ICollection<KeyCode> held = new KeyCode[0], down = new KeyCode[0];

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
