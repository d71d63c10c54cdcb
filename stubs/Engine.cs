// Stand-in for the Unity engine (UnityEngine): its frame loop, coroutines, time, input, scene loading,
// Application and Debug. The host (example/, the tests) builds the scenes, sets the input and calls
// Engine.Frame for each frame. Not Unity's code; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Collider2D pressed;
        static bool mouseWasHeld;

        // One frame in Unity's order: the pending scene load, Start, trigger and mouse messages,
        // Update, then the coroutines whose waits are over.
        public static void Frame()
        {
            if (SceneManager.pending != null)
                Load();
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Triggers();
            Mouse();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
                if (script.enabled && script.gameObject.activeInHierarchy)
                    Send(script, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if ((coroutine.realtime ? Time.unscaledTime : Time.time) >= coroutine.until)
                    Advance(coroutine);
            }
        }

        static void Load()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            pressed = null;
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            SceneManager.scenes[scene]();
        }

        internal static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();

        // Calls the script's method of that name, public or not, as Unity's messages do; an exception
        // is logged and the frame goes on.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Catch(() => method.Invoke(script, args));
        }

        static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                Send(script, message, args);
        }

        static void Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        // OnTriggerEnter2D goes to a trigger's scripts on the first frame a body's collider overlaps it.
        static void Triggers()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider2D other in colliders)
                    if (other.gameObject != trigger.gameObject && other.GetComponent<Rigidbody2D>() != null
                        && trigger.Overlaps(other.transform.position, other.size) && now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                        SendAll(trigger.gameObject, "OnTriggerEnter2D", other);
            touching = now;
        }

        // OnMouseDrag goes to the collider's scripts each frame while the mouse pressed over it is held.
        static void Mouse()
        {
            if (Input.mouseHeld && !mouseWasHeld)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.Overlaps(point, Vector2.zero));
            }
            mouseWasHeld = Input.mouseHeld;
            if (Input.mouseHeld && pressed != null && pressed.gameObject.activeInHierarchy)
                SendAll(pressed.gameObject, "OnMouseDrag");
        }

        // Runs the body to its first yield at once, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            bool more = false;
            Catch(() => more = coroutine.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.realtime = wait is WaitForSecondsRealtime;
            coroutine.until = wait is WaitForSeconds scaled ? Time.time + scaled.seconds
                : wait is WaitForSecondsRealtime real ? Time.unscaledTime + real.seconds : 0;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal bool realtime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static float unscaledTime;
        public static float deltaTime => Engine.step * timeScale;
    }

    public static class Input
    {
        // Set by the host for each frame.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<string> buttonsDown = new List<string>();
        public static Vector3 mousePosition;
        public static bool mouseHeld;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public static class Application
    {
        // A folder of the program's own; tests point it at a folder of theirs.
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program")).FullName;
        // Goes false when the game quits; the host then stops.
        public static bool isPlaying = true;

        public static void Quit()
        {
            foreach (MonoBehaviour script in Engine.Scripts())
                Engine.Send(script, "OnApplicationQuit");
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);

        // Nothing is drawn: there is no renderer.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers how each scene is built, as the editor's scene files would.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        // Takes effect at the next frame; the rest of this one still runs.
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
