// Stand-in for the Unity engine: objects, components, scripts and transforms, plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal float destroyAt = float.MaxValue;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                foreach (var field in Fields(pair.Value.GetType()))
                    if (field.GetValue(pair.Value) is Object o && map.TryGetValue(o, out var mapped))
                        field.SetValue(pair.Value, mapped);
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelf = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                // A shallow copy: arrays, lists and other reference-type fields stay shared with
                // the original, and private unserialized fields are copied too, whereas Unity
                // copies only serialized fields and gives arrays and lists their own copies.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                clone.awoken = false;
                if (clone is MonoBehaviour m) m.started = false;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children.ToArray())
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy && !go.destroyed && go.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted; Unity throws when a tag not defined in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Wake(this);
            else Engine.StopCoroutines(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Object
        {
            foreach (var c in components)
                if (c is T t) return t;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects)
                if (go.tag == tag && go.activeInHierarchy && !go.destroyed) return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Object => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        public T[] GetComponentsInChildren<T>() where T : Object
        {
            var found = new List<T>();
            if (gameObject.activeInHierarchy)
                foreach (var c in gameObject.components)
                    if (c is T t) found.Add(t);
            foreach (var child in transform.children)
                found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && awoken && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable", null);
                // OnDisable runs on every switch to false, even before Awake or on an inactive
                // object; Unity calls it only when the behaviour was active and enabled.
                if (!value) Engine.Call(this, "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // No check that the object is active; Unity refuses to start a coroutine on an
            // inactive GameObject and logs an error.
            var coroutine = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines) if (co.owner == this) co.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int readyFrame;
        internal float readyTime;

        internal void Step()
        {
            if (!routine.MoveNext()) { done = true; return; }
            readyFrame = Engine.frame + 1;
            readyTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        Quaternion localRotationValue = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value.Normalized(); }
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            // Only the world position is kept; Unity's SetParent with worldPositionStays also
            // keeps world rotation and scale.
            if (worldPositionStays) position = world;
        }

        // A point of this transform's space in world space, through every parent.
        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotationValue * Vector3.Scale(localScale, point);
            return parent == null ? p : parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = parent == null ? world : parent.InverseTransformPoint(world);
            p = Quaternion.Inverse(localRotationValue) * (p - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotationValue : parent.rotation * localRotationValue;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(Vector3 translation) => position += TransformDirection(translation);
    }
}
