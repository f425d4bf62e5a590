// Stand-in for the Unity engine (UnityEngine): the player loop. This class is the host's side
// and has no Unity counterpart: a host registers scene builders, loads the first scene, runs
// frames and presses keys. Awake runs when an object is first active, Start before its first
// Update, then Update, coroutines and tweens each frame; destroys and scene loads happen at the
// end of the frame, and a destroyed object's awoken behaviours get OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float FrameTime = 0.05f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int building;
        private static int pendingLevel = -1;
        internal static double time;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static Application.LogCallback logCallback;

        /// <summary>Every line logged since the last Reset.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Where logged lines are printed; null prints nothing.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>The file that keeps PlayerPrefs.</summary>
        public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        public static bool QuitRequested { get; internal set; }

        /// <summary>Every live GameObject, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// For stand-ins with state of their own: FrameEnd runs each frame after the coroutines,
        /// Resetting on Reset.
        /// </summary>
        internal static event Action FrameEnd;
        internal static event Action Resetting;

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>
        /// Destroys every object not kept with DontDestroyOnLoad, builds the scene with Awake
        /// held back until all its objects are made, then runs Awake and Start.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.keepOnLoad && go.transform.parentTransform == null)
                    DestroyNow(go);
            }
            using (Building())
                build();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                    Wake(go);
            }
            StartAll();
        }

        /// <summary>Clears the scene, time, keys, log and tweens; PlayerPrefs are read again.</summary>
        public static void Reset()
        {
            while (objects.Count > 0)
                DestroyNow(objects[0]);
            coroutines.Clear();
            doomed.Clear();
            keysHeld.Clear();
            keysDown.Clear();
            keysUp.Clear();
            Log.Clear();
            logCallback = null;
            pendingLevel = -1;
            time = 0;
            QuitRequested = false;
            PlayerPrefs.values = null;
            if (Resetting != null)
                Resetting();
        }

        public static void PressKey(KeyCode key)
        {
            keysHeld.Add(key);
            keysDown.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            keysHeld.Remove(key);
            keysUp.Add(key);
        }

        public static void RunFrame()
        {
            time += FrameTime;
            StartAll();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Runs(b))
                    Call(b, "Update");
            }
            foreach (CoroutineState c in coroutines.ToArray())
            {
                // Only a destroyed owner drops its coroutines here; Unity also stops every
                // coroutine of an object that is deactivated, where here they go on running.
                if (c.owner.destroyed)
                    coroutines.Remove(c);
                else if (time + 1e-6 >= c.resumeAt)
                    Step(c);
            }
            if (FrameEnd != null)
                FrameEnd();
            keysDown.Clear();
            keysUp.Clear();
            foreach (KeyValuePair<Object, double> d in doomed.ToArray())
            {
                if (time + 1e-6 >= d.Value)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadScene(scenes[level]);
            }
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunFor(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                RunFrame();
        }

        /// <summary>Calls a method of the game's code as the engine would: an exception is logged.</summary>
        public static void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Debug.Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        internal static void LoadLevel(int index)
        {
            // Unity logs an error for a scene that is not in the build and carries on, where this
            // throws to the caller.
            if (!scenes.ContainsKey(index))
                throw new ArgumentException("Scene " + index + " is not registered");
            pendingLevel = index;
        }

        internal static IDisposable Building()
        {
            building++;
            return new BuildScope();
        }

        private sealed class BuildScope : IDisposable
        {
            public void Dispose()
            {
                building--;
            }
        }

        /// <summary>Runs Awake, once, on each behaviour of the object's tree that is active.</summary>
        internal static void Wake(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        private static void StartAll()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.owner.activeInHierarchy;
        }

        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>
        /// Only Awake, Start, Update and OnDestroy are sent through here; Unity's other messages,
        /// such as OnEnable and OnDisable, are never called.
        /// </summary>
        private static void Call(MonoBehaviour b, string message)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method != null)
                Invoke(() => method.Invoke(b, null));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // A routine started on an inactive object runs here; Unity refuses to start it and
            // logs an error.
            CoroutineState c = new CoroutineState { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return new Coroutine();
        }

        private static void Step(CoroutineState c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Report(e);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // A yielded Coroutine or nested IEnumerator is not waited on: the routine resumes in
            // the next frame, while Unity waits until the yielded coroutine has finished.
            c.resumeAt = wait != null ? time + wait.seconds : time + FrameTime;
        }

        private sealed class CoroutineState
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, delay > 0 ? time + delay : 0));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Transform)
                {
                    DestroyNow(c.owner);
                    return;
                }
                // A behaviour destroyed on its own gets no OnDestroy here, though Unity sends
                // OnDestroy to it if it had awoken.
                c.destroyed = true;
                c.owner.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            if (go.transform.parentTransform != null)
                go.transform.parentTransform.children.Remove(go.transform);
            foreach (Component c in go.components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken)
                    Call(b, "OnDestroy");
                c.destroyed = true;
                behaviours.Remove(c as MonoBehaviour);
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }
}
