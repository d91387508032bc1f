// Stand-in for the Unity engine: game objects, components, transforms and behaviours, with the
// engine's messages (Awake, OnEnable, Start, ...) sent by the loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's object model. Game objects own a component list headed by their
    /// transform. Activation changes and AddComponent hand behaviours to Engine for their messages.
    /// Transforms compose parent position, rotation and scale into world values.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal string objName = "";
        public string name { get => objName; set => objName = value; }

        /// <summary>Clones a template with its children and components; references into the
        /// template's own hierarchy point at the clone's.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = Engine.CloneTree(src, null, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) Engine.CopyFields(from, (Component)pair.Value, map);
            Engine.Activated(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        /// <summary>
        /// Returns only the name, while Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.SelfAndDescendants()
            .Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public new string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        /// <summary>
        /// Gives the owner's bare name, with no type suffix as Unity adds.
        /// </summary>
        public override string ToString() => go.name;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            // Only enabling sends a message: turning a behaviour off sends no OnDisable here,
            // unlike Unity, which sends it when the object is active.
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && this is MonoBehaviour mb && go.activeInHierarchy && mb.awoken) mb.Send("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the named message method if this behaviour has one.</summary>
        internal void Send(string message, params object[] args)
        {
            var m = Find(GetType(), message);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Engine.Error(e.InnerException); }
        }

        /// <summary>Runs the named IEnumerator method to its first yield, then on with the frames.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            if (!go.activeInHierarchy)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started because " + name + " is inactive");
                return null;
            }
            var m = Find(GetType(), methodName);
            var c = new Coroutine { owner = this, name = methodName, frame = Engine.frameCount, routine = (System.Collections.IEnumerator)m.Invoke(this, null) };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
        }
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        internal void SetParentLocal(Transform p) { parentT = p; p.children.Add(this); }

        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        internal IEnumerable<Transform> SelfAndDescendants() =>
            new[] { this }.Concat(children.SelectMany(c => c.SelfAndDescendants()));

        internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        public void LookAt(Transform target, Vector3 worldUp) =>
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal System.Collections.IEnumerator routine;
        internal float wait;
        internal int frame;
        internal bool done;

        /// <summary>Resumes the routine; a WaitForSeconds holds it for that much scaled time.</summary>
        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Engine.Error(e); return; }
            wait = routine.Current is WaitForSeconds w ? w.seconds : -1;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    /// <summary>
    /// The given type is ignored, so AddComponent adds no required component here, unlike Unity,
    /// which adds it first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
