// Stand-in for the Unity engine, not Unity: the frame loop that Unity's player runs, and the
// engine's static services (time, input, screen, preferences, console) in their plainest form.
// Engine and the Input setters are the host's side, for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and puts preferences, input, time, gravity and screen back to their defaults.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            PlayerPrefs.prefs.Clear();
            Input.Reset();
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Screen.width = 960;
            Screen.height = 640;
            Application.platform = RuntimePlatform.OSXPlayer;
            Application.loadedLevelName = null;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame();
        }

        /// <summary>One frame: Start where due, Update, invokes, coroutines, LateUpdate, then the destroyed objects leave.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start", null);
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started))
                b.Call("Update", null);
            foreach (Invocation i in invokes.ToList())
                for (; invokes.Contains(i) && i.next <= Time.now + 1e-6; i.next += i.rate)
                    if (i.owner.gameObject.activeInHierarchy)
                        i.owner.Call(i.method, null);
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.frame < Time.frameCount && c.until <= Time.now + 1e-6)
                    c.Step();
            foreach (MonoBehaviour b in Live().Where(b => b.started))
                b.Call("LateUpdate", null);
            foreach (Object o in doomed.ToList())
                Remove(o);
            doomed.Clear();
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToList().Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);

        /// <summary>Gives every public field of an engine object type that the scene left null a
        /// blank placeholder: a new GameObject named after the field, carrying the field's
        /// component type where it is one, whose own fields get the same.</summary>
        public static void Placeholders(Component component)
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(t) || f.GetValue(component) != null)
                    continue;
                Object blank;
                if (t == typeof(GameObject))
                    blank = new GameObject(f.Name);
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    GameObject g = new GameObject(f.Name);
                    blank = t.IsAssignableFrom(typeof(Transform)) ? g.transform : g.AddComponent(t);
                }
                else
                    blank = (Object)Activator.CreateInstance(t);
                blank.name = f.Name;
                f.SetValue(component, blank);
                if (blank is MonoBehaviour m)
                    Placeholders(m);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj))
                doomed.Add(obj);
        }

        private static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.go.components.Remove(c);
                Ended(c);
                return;
            }
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            foreach (GameObject g in go.Subtree().ToList())
            {
                objects.Remove(g);
                foreach (Component part in g.components)
                    Ended(part);
                g.destroyed = true;
            }
        }

        private static void Ended(Component c)
        {
            if (c is MonoBehaviour m && !m.destroyed)
            {
                m.Call("OnDestroy", null);
                behaviours.Remove(m);
                coroutines.RemoveAll(r => r.owner == m);
                invokes.RemoveAll(i => i.owner == m);
            }
            c.destroyed = true;
        }

        internal static void Deactivated(GameObject go) => coroutines.RemoveAll(r => r.owner.gameObject == go);

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Runs a piece of script; an exception is logged as Unity's console logs it, and the frame goes on.</summary>
        internal static void Guard(Action script)
        {
            try
            {
                script();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until;

        /// <summary>Runs the routine up to its next yield: null resumes next frame, WaitForSeconds after that much game time.</summary>
        internal void Step()
        {
            bool more = false;
            Engine.Guard(() => more = routine.MoveNext());
            if (!more)
            {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Time.frameCount;
            // Only WaitForSeconds delays a routine here; any other yield, a yielded Coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            until = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal double next;
        internal float rate;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Each frame is a fixed 1/60 s scaled by timeScale, unlike Unity, whose deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)now;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        private static Vector2[] touches = new Vector2[0];

        /// <summary>Host side: presses or releases a key before the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
                held.Remove(key);
            else if (!held.ContainsKey(key))
                held[key] = Time.frameCount + 1;
        }

        /// <summary>Host side: the screen points touched from the next frame on.</summary>
        public static void SetTouches(params Vector2[] positions) => touches = positions;

        internal static void Reset()
        {
            held.Clear();
            touches = new Vector2[0];
        }

        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };

        /// <summary>
        /// In this stub, only the arrow keys count, and any axis name other than "Horizontal" reads
        /// the up and down arrows. Unity reads the axes set up in its Input Manager and throws on a
        /// name it does not know.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0)
            : (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields with a fixed 960 by 640 default, whereas Unity's Screen size is
        /// read-only and follows the display.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.OSXPlayer;
        public static string loadedLevelName;

        /// <summary>
        /// This only records the name and logs it, and no scene is loaded, whereas Unity replaces
        /// the current scene.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }

        /// <summary>
        /// This only logs the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Preferences live in memory only and are emptied by Engine.Reset, whereas Unity keeps
        /// them on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Gizmos
    {
        /// <summary>
        /// This logs a line instead of drawing an icon in the scene view.
        /// </summary>
        public static void DrawIcon(Vector3 center, string name) => Debug.Log("icon " + name + " at " + center);
    }
}
