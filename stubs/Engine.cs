// Stand-in for the Unity engine's object model and player loop: not the engine, only what the
// scripts, the other stand-ins and the example call. Messages are called by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The loop that Unity's player runs, for the example and the tests: one static scene.
/// </summary>
public static class Engine
{
    public const float frame = 0.02f;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(MonoBehaviour target, string method, float time, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
    internal static List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
    static List<(UnityEngine.Object target, float time)> destroys = new List<(UnityEngine.Object, float)>();
    static bool playing;
    static int frames;

    /// <summary>
    /// Empties the scene, the timers, the prefs and the input for the next test.
    /// </summary>
    public static void Clear()
    {
        foreach (GameObject o in objects.ToList())
        {
            o.Kill();
        }
        invokes.Clear(); routines.Clear(); destroys.Clear(); Physics.Clear();
        PlayerPrefs.ints.Clear();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.buttons.Clear();
        CnControls.CnInputManager.axes.Clear();
        playing = false;
        frames = 0;
        Time.time = 0;
    }

    /// <summary>
    /// Keeps an object outside the scene as an asset: it gets no messages and is not found.
    /// </summary>
    public static GameObject Asset(GameObject original)
    {
        original.asset = true;
        return original;
    }

    /// <summary>
    /// Plays the scene that long, a frame at a time.
    /// </summary>
    public static void Run(float seconds)
    {
        playing = true;
        for (int n = (int)Math.Round(seconds / frame); n > 0; n--)
        {
            Time.time = ++frames * frame;
            Time.deltaTime = frame;
            Refresh();
            // FixedUpdate runs exactly once a frame and ahead of the Start pass below, so a
            // behaviour's first FixedUpdate comes before its Start. Unity calls Start before any
            // FixedUpdate, and may run FixedUpdate zero or several times in one frame.
            Each("FixedUpdate");
            Physics.Step(frame);
            foreach (Behaviour b in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            Each("Update");
            foreach (var i in invokes.Where(i => Due(i.time)).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                if (i.target)
                {
                    if (i.repeat > 0)
                    {
                        invokes.Add((i.target, i.method, i.time + i.repeat, i.repeat));
                    }
                    Send(i.target, i.method);
                }
            }
            foreach (var r in routines.Where(r => Due(r.time)).ToList())
            {
                routines.Remove(r);
                // Only a destroyed owner drops its routine here. Unity also stops a behaviour's
                // coroutines when its GameObject is deactivated.
                if (r.owner)
                {
                    Resume(r.owner, r.routine);
                }
            }
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => Due(d.time)).ToList())
            {
                destroys.Remove(d);
                d.target?.Kill();
            }
        }
    }

    static bool Due(float time) => time <= Time.time + 1e-4f;

    internal static void Destroy(UnityEngine.Object target, float t) => destroys.Add((target, Time.time + t));

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Any yielded value other than WaitForSeconds waits a single frame, and that includes
            // a yielded Coroutine or IEnumerator. Unity waits for a yielded coroutine to finish.
            routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : frame / 2)));
        }
    }

    internal static List<Behaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();

    static void Each(string message)
    {
        foreach (Behaviour b in Behaviours())
        {
            if (b.isActiveAndEnabled)
            {
                Send(b, message);
            }
        }
    }

    /// <summary>
    /// Awake on first activation, then OnEnable and OnDisable as a behaviour comes and goes.
    /// Nothing wakes before the first Run, so the host can wire the scene first.
    /// </summary>
    internal static void Refresh()
    {
        if (!playing)
        {
            return;
        }
        foreach (Behaviour b in Behaviours())
        {
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool on = b.isActiveAndEnabled;
            if (b.awoken && on != b.live)
            {
                b.live = on;
                Send(b, on ? "OnEnable" : "OnDisable");
            }
        }
    }

    /// <summary>
    /// Calls a message on any access level, base classes included. An exception is printed and
    /// play goes on, as in Unity's console.
    /// </summary>
    internal static bool Send(Component c, string message, object arg = null)
    {
        for (Type t = c.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == message);
            if (m == null)
            {
                continue;
            }
            ParameterInfo[] p = m.GetParameters();
            try
            {
                m.Invoke(c, p.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, p[0].ParameterType) : arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + message + ")");
            }
            return true;
        }
        return false;
    }
}

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            // Setting a component's name stores it on the component, and the getter above never
            // reads it back. In Unity the same call renames the GameObject.
            set => objectName = value;
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Copies the original's whole hierarchy into the scene; references into it point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Refresh();
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer };
            // The root copy is always made active here. Unity's clone keeps the original root's
            // own active state.
            copy.active = parent == null || source.activeSelf;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => c != source.transform))
            {
                // Every field is copied shallowly, private and unserialized ones included, so
                // lists and arrays stay shared with the original. Unity copies only serialized
                // fields and gives the clone its own lists and arrays.
                Component k = (Component)c.MemberwiseClone();
                if (k is Behaviour b)
                {
                    b.awoken = b.live = b.started = false;
                }
                copy.components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool asset, active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the types passed, only RectTransform counts, and only to choose the kind of
            // transform. Unity adds every listed component.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh();
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                received |= Engine.Send(b, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal override void Kill()
        {
            base.Kill();
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Kill();
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            transform.SetParent(null, false);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        /// <summary>
        /// The component on this object is returned even when this GameObject is inactive. Unity
        /// returns a component only from an active GameObject.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent ? transform.parent.GetComponentInParent<T>() : found;
        }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Engine.Refresh();
            }
        }

        public bool isActiveAndEnabled => isEnabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == this && i.method == methodName);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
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

    /// <summary>
    /// A real hierarchy: position and rotation follow the parent. Scale is not kept.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
