// Stand-in for the Unity engine: the player loop, and the one static entry the host drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        public static string PrefsFile;
        public static bool QuitRequested;
        public static int LoadedScene = -1;
        public static List<string> Log = new List<string>();

        internal static List<GameObject> Roots = new List<GameObject>();
        internal static HashSet<GameObject> Kept = new HashSet<GameObject>();
        internal static List<GameObject> PendingDestroy = new List<GameObject>();
        internal static List<Timer> Invokes = new List<Timer>();
        internal static List<Timer> Routines = new List<Timer>();
        internal static bool Building;
        internal static int? SceneToLoad;
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static int frame;
        static float fixedTime;

        internal class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public IEnumerator Routine;
            public float Due;
            public int Frame;
        }

        /// <summary>Clears every object, timer, key and saved value, as a fresh start of the game.</summary>
        public static void Reset()
        {
            Roots.Clear();
            Kept.Clear();
            PendingDestroy.Clear();
            Invokes.Clear();
            Routines.Clear();
            pressed.Clear();
            Input.Held.Clear();
            Log.Clear();
            Physics.Reset();
            SceneToLoad = null;
            QuitRequested = false;
            LoadedScene = -1;
            Time.timeScale = 1;
            Time.time = 0;
            fixedTime = 0;
            PlayerPrefs.Load();
        }

        public static void AddScene(int index, Action build) => builders[index] = build;

        public static void KeyDown(KeyCode key) => pressed.Add(key);
        public static void KeyUp(KeyCode key) => pressed.Remove(key);

        public static GameObject Root(string name) => Roots.Find(r => r.name == name && !r.destroyed);

        public static void LoadScene(int index)
        {
            foreach (GameObject root in Roots.ToArray())
            {
                if (!Kept.Contains(root)) Kill(root);
            }
            Invokes.RemoveAll(t => t.Owner.destroyed);
            Routines.RemoveAll(t => t.Owner.destroyed);
            Building = true;
            builders[index]();
            Building = false;
            LoadedScene = index;
            Log.Add("scene " + index + " loaded");
            foreach (GameObject root in Roots.ToArray()) AwakeTree(root);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Input.Down.Clear();
            Input.Up.Clear();
            foreach (KeyCode k in pressed) if (Input.Held.Add(k)) Input.Down.Add(k);
            foreach (KeyCode k in new List<KeyCode>(Input.Held)) if (!pressed.Contains(k) && Input.Held.Remove(k)) Input.Up.Add(k);
            // Every frame here lasts exactly 1/60 second times timeScale, whereas Unity measures
            // the real elapsed time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            while (fixedTime + Physics.Step <= Time.time + 1e-5f)
            {
                fixedTime += Physics.Step;
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Alive(b)) Call(b, "FixedUpdate");
                Physics.Simulate();
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Alive(b)) Call(b, "Update");

            foreach (Timer t in Invokes.ToArray())
            {
                if (t.Due > Time.time + 1e-5f || !Invokes.Remove(t) || t.Owner.destroyed) continue;
                Call(t.Owner, t.Method, null);
            }
            foreach (Timer t in Routines.ToArray())
            {
                if (t.Owner.destroyed || !t.Owner.gameObject.activeInHierarchy) Routines.Remove(t);
                else if (t.Frame < frame && t.Due <= Time.time + 1e-5f && !Resume(t)) Routines.Remove(t);
            }

            EndOfFrame();
            if (SceneToLoad is int index)
            {
                SceneToLoad = null;
                LoadScene(index);
                EndOfFrame();
            }
        }

        static void EndOfFrame()
        {
            foreach (GameObject go in PendingDestroy.ToArray()) Kill(go);
            PendingDestroy.Clear();
            Invokes.RemoveAll(t => t.Owner.destroyed);
            Routines.RemoveAll(t => t.Owner.destroyed);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            // No OnDestroy or OnDisable message is sent here, unlike Unity, which sends both when
            // an object is destroyed.
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            Kept.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else Roots.Remove(go);
        }

        static bool Alive(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>();

        internal static List<T> Active<T>()
        {
            var list = new List<T>();
            foreach (GameObject root in Roots.ToArray()) Collect(root.transform, list);
            return list;
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeSelf || t.gameObject.destroyed) return;
            list.AddRange(t.GetComponents<T>());
            foreach (Transform child in t) Collect(child, list);
        }

        internal static bool Resume(Timer t)
        {
            if (!t.Routine.MoveNext()) return false;
            t.Frame = frame;
            // Any yielded value other than WaitForSeconds resumes on the next frame, including a
            // yielded Coroutine. Unity instead waits on a yielded Coroutine until it finishes.
            t.Due = t.Routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform) AwakeTree(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)" to
            // it.
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var added = (Component)Activator.CreateInstance(c.GetType());
                added.go = copy;
                copy.components.Add(added);
                map[c] = added;
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // Finds a message by name at any access level; the most derived declaration wins.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1) m = candidate;
                    }
                }
                methods[(type, name)] = m;
            }
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Log.Add(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + name);
            }
        }
    }
}
