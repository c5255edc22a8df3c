// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call. Not the Unity engine.
// Instantiate copies a hierarchy with its components' public fields, pointing references inside
// the copy at the copies; Destroy takes effect at the end of the frame (Host.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : ReferenceEquals(o, null) && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object o) { if (o) Host.toDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            // A child's whole root is kept here, whereas Unity applies this only to root objects
            // and leaves a child unkept, with a warning.
            if (g) g.transform.root.gameObject.keep = true;
        }
        public static Object FindObjectOfType(Type t) =>
            Host.ActiveObjects().SelectMany(g => g.components).FirstOrDefault(c => t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled));
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Copy(original, null);
        /// <summary>
        /// The rotation is ignored; only the position is passed on.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Copy(original, position);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, keep, prefab;
        public Transform transform { get; private set; }
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Host.objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.go = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
        }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Host.Awaken(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component GetComponentInChildren(Type t) => transform.GetComponentInChildren(t);
        public Component[] GetComponentsInChildren(Type t) => transform.GetComponentsInChildren(t);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        public void SendMessage(string method, object value = null) => Host.Send(this, method, value);

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] path = name.Trim('/').Split('/');
                foreach (GameObject g in Host.ActiveObjects().Where(o => o.name == path[0] && o.transform.parent == null))
                {
                    Transform t = g.transform;
                    for (int i = 1; i < path.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.activeSelf);
                    if (t != null) return t.gameObject;
                }
                return null;
            }
            return Host.ActiveObjects().FirstOrDefault(g => g.name == name);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.ActiveObjects().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public Component GetComponent(Type t) => go.GetComponent(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponentInChildren(Type t) => GetComponentsInChildren(t).FirstOrDefault();
        public Component[] GetComponentsInChildren(Type t) =>
            go.transform.Walk().Where(x => x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        public void SendMessage(string method, object value = null) => go.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null && go.activeInHierarchy && this is MonoBehaviour m) Host.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentValue;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentValue;
            set
            {
                Vector3 p = position;
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                position = p;
            }
        }
        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Walk() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk()));

        /// <summary>
        /// This is a plain product of the local scales down the chain, leaving out the rotations
        /// Unity takes into account.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentValue == null ? Vector3.one : parentValue.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        /// <summary>
        /// The world position applies only the parents' positions and scales, while Unity also
        /// rotates by the parents' rotations.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentValue == null) return localPosition;
                Vector3 s = parentValue.lossyScale;
                return parentValue.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
            }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 s = parentValue.lossyScale, d = value - parentValue.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Vector3 eulerAngles
        {
            // The world angles add the parents' angles axis by axis, whereas Unity composes the
            // rotations.
            get => parentValue == null ? localEulerAngles : parentValue.eulerAngles + localEulerAngles;
            set => localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
