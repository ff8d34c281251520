// Stand-in for the Unity engine's core types (UnityEngine): a plain object model that lets the
// project's scripts run outside the engine. Nothing is rendered; EngineLoop drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed, bNull = (object)b == null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// Deep copy of the object with its children and components; a reference to anything inside
        /// the copied tree points at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, map);
            foreach (var clone in map.Values) {
                if (clone is Transform || clone is GameObject) continue;
                for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        Object mapped;
                        var value = field.GetValue(clone) as Object;
                        if ((object)value != null && map.TryGetValue(value, out mapped)) field.SetValue(clone, mapped);
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original._components) {
                if (component is Transform) continue;
                var clone = (Component)component.MemberwiseClone();
                clone._awoken = clone._started = false;
                copy._components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform._children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var obj in GameObject._all) {
                if (obj.activeInHierarchy) found.AddRange(obj.GetComponents<T>());
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> _all = new List<GameObject>();
        internal List<Component> _components = new List<Component>();
        bool _active = true;

        public string tag;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            _all.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get { return _active; } }

        internal bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { _active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { _gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            var all = GetComponents<T>();
            return all.Count > 0 ? all[0] : default(T);
        }

        internal List<T> GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in _components) {
                if (component is T) found.Add((T)(object)component);
            }
            return found;
        }

        /// <summary>Calls the method on every component, private and inherited ones included.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (var component in _components.ToArray()) EngineLoop.Invoke(component, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return _all.Find(obj => obj.tag == tag && obj.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken, _started;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject.transform; } }

        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>The object's own components first, then those of its descendants.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = _gameObject.GetComponents<T>();
            foreach (var child in transform._children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent._children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent._children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { EngineLoop.StartRoutine(this, routine); }

        public void StopAllCoroutines() { EngineLoop.StopRoutines(this); }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + clip.name); }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour { }

    public class Collider2D : Behaviour { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("Log: " + message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        internal static string[] _joystickNames = new string[0];

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        public static string[] GetJoystickNames() { return _joystickNames; }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) { return _random.Next(min, max); }
    }
}
