// Stand-in for the Unity engine: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }
        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; a component passed here is ignored in this stub,
            // whereas Unity removes that component from its object.
            if (obj is GameObject go) Engine.PendingDestroy.Add(go);
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            // Only a GameObject argument is kept, and child objects are accepted too. Unity also
            // accepts a component (keeping its object) and applies only to root objects.
            if (obj is GameObject go) Engine.Kept.Add(go);
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active<T>().ToArray();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(original, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is not Component from) continue;
                foreach (var field in from.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    if ((field.Attributes & System.Reflection.FieldAttributes.NotSerialized) != 0) continue;
                    object value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    field.SetValue(pair.Value, value);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeTree(copy);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.go = this;
            this.components.Add(transform);
            Engine.Roots.Add(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) Add((Component)Activator.CreateInstance(t));
            }
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // Activating only runs Awake on components that have not yet awoken; no OnEnable or
            // OnDisable is sent, unlike Unity.
            if (value) Engine.AwakeTree(this);
        }

        internal Component Add(Component c)
        {
            c.go = this;
            components.Add(c);
            if (!Engine.Building && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A message with no receiver is silently ignored here, whereas Unity's default
                // SendMessage reports an error.
                if (c is MonoBehaviour b) Engine.Call(b, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                GameObject found = Find(root.transform, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(Transform t, string name)
        {
            if (!t.gameObject.activeSelf || t.gameObject.destroyed) return null;
            if (t.name == name) return t.gameObject;
            foreach (Transform child in t)
            {
                GameObject found = Find(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }
        public bool CompareTag(string t)
        {
            return go.tag == t;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.Timer { Owner = this, Method = methodName, Due = Time.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var timer = new Engine.Timer { Owner = this, Routine = routine };
            if (Engine.Resume(timer)) Engine.Routines.Add(timer);
            return new Coroutine();
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
