// Stand-in for the Unity engine's host side: the frame loop, coroutines, magic-method calls, mouse
// hit-testing, scene loads and Instantiate's copy. Not the Unity engine: no renderer, physics or
// audio. A program (the example host, a test) creates a scene's objects in SceneLoaded and calls
// Frame() to run the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static GameObject mouseOver, mouseDownOn;

        /// <summary>Creates the objects of the scene just loaded (the host's part of a scene file).</summary>
        public static Action<string> SceneLoaded;
        /// <summary>Every ExternalCall / ExternalEval / OpenURL, as text.</summary>
        public static readonly List<string> Calls = new List<string>();
        public static readonly List<string> Log = new List<string>();
        public static bool Quiet;

        /// <summary>Forgets every object and per-run state, as at a restart of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); Calls.Clear(); Log.Clear();
            pendingScene = null; mouseOver = mouseDownOn = null;
            Application.loadedLevelName = "";
            Time.time = 0;
            Time.deltaTime = 1f / 60;
            Input.Clear();
            PlayerPrefs.Reload();
            TouchScreenKeyboard.last = null;
            GUIUtility.systemCopyBuffer = "";
            Camera.mainCamera = null;
        }

        public static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.transform.root.gameObject.prefab).ToList();

        /// <summary>Marks an object as a prefab: kept out of the scene (no frames, no Find), copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }
        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Loads a scene at once (what Application.LoadLevel does at the end of a frame).</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.ToList()) if (!g.transform.root.gameObject.keep) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            Application.loadedLevelName = name;
            Debug.Log("[scene] " + name);
            Build(() => SceneLoaded?.Invoke(name));
        }

        /// <summary>Creates objects as a scene file would: Awake and OnEnable run once all are made and their fields set.</summary>
        public static void Build(Action create)
        {
            bool was = building;
            building = true;
            try { create(); }
            finally { building = was; }
            if (!was)
                foreach (MonoBehaviour m in ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) Awaken(m);
        }
        static bool building;
        internal static void RequestScene(string name) => pendingScene = name;

        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++) OneFrame();
        }

        static void OneFrame()
        {
            StartPending();
            // FixedUpdate runs once per frame here, while Unity runs it as many times as fixed
            // steps fit in the elapsed time, which may be zero or more.
            foreach (MonoBehaviour m in Behaviours()) Call(m, "FixedUpdate");
            // Bodies move by velocity only, with none of Unity's gravity, drag or collisions, and
            // always by 1/60 s per frame: if Time.deltaTime is set to 1/30, a body covers half the
            // distance Unity would in that game time.
            foreach (Rigidbody2D r in ActiveObjects().SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
                r.transform.position += (Vector3)(r.velocity * Time.fixedDeltaTime);
            MouseEvents();
            foreach (MonoBehaviour m in Behaviours()) Call(m, "Update");
            Resume(c => !(c.wait is WaitForEndOfFrame));
            foreach (MonoBehaviour m in Behaviours()) Call(m, "LateUpdate");
            // OnGUI runs once per frame here; Unity calls it at least twice a frame (layout and
            // repaint) and again for each input event.
            foreach (MonoBehaviour m in Behaviours()) Call(m, "OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame);
            EndOfFrame();
            Time.time += Time.deltaTime;
            Input.EndFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static List<MonoBehaviour> Behaviours() =>
            ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled && m.started && !m.destroyed).ToList();

        static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var list = ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled && !m.started && !m.destroyed).ToList();
                if (list.Count == 0) return;
                foreach (MonoBehaviour m in list)
                {
                    if (m.started || m.destroyed || !m.gameObject.activeInHierarchy || !m.enabled) continue;
                    m.started = true;
                    Call(m, "Start");
                }
            }
        }

        internal static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o is GameObject g) Kill(g);
                    else if (o is Component c && !(c is Transform))
                    {
                        // OnDestroy is never called here, unlike Unity, which calls it after
                        // OnDisable.
                        if (c is MonoBehaviour m && c.gameObject.activeInHierarchy && m.enabled) Call(m, "OnDisable");
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                    else o.destroyed = true;
                }
            }
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        /// <summary>
        /// Marks the object, its children and their components destroyed without calling OnDisable
        /// or OnDestroy, both of which Unity calls on a destroyed object's scripts.
        /// </summary>
        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform t in g.transform.Walk().Reverse())
            {
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
            }
            g.transform.parentValue?.children.Remove(g.transform);
            g.transform.parentValue = null;
        }

        // ---- magic methods ----

        static MethodInfo Find(Type t, string name, int args)
        {
            if (!methods.TryGetValue((t, name), out MethodInfo mi))
            {
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                      .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                      .OrderByDescending(m => m.DeclaringType == t).FirstOrDefault();
                methods[(t, name)] = mi;
            }
            return mi == null || mi.GetParameters().Length > args ? null : mi;
        }

        /// <summary>Calls a magic method by name (public or not); one returning IEnumerator runs as a coroutine.</summary>
        public static bool Call(MonoBehaviour m, string name, object arg = null)
        {
            MethodInfo mi = Find(m.GetType(), name, 1);
            if (mi == null) return false;
            object r;
            try { r = mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Error(m, name, e.InnerException); return true; }
            if (r is IEnumerator e2) StartCoroutine(m, e2);
            return true;
        }

        /// <summary>What Unity does with a script's exception: logs it (script, method, error) and goes on.</summary>
        static void Error(MonoBehaviour m, string name, Exception e) => Debug.Log(m.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + e.Message);

        internal static void Send(GameObject g, string name, object arg)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && m.enabled) Call(m, name, arg);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken || building || m.gameObject.transform.root.gameObject.prefab) return;
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabled && !m.destroyed) Call(m, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (building || g.transform.root.gameObject.prefab) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!nowActive) { if (m.enabled) Call(m, "OnDisable"); }
                else if (!m.awoken) Awaken(m);
                else if (m.enabled) Call(m, "OnEnable");
            }
            foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.activeSelf) ActivationChanged(t.gameObject, nowActive);
            if (!nowActive) coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case WWW w: return w.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void Resume(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !which(c) || !Ready(c)) continue;
                if (c.wait is WaitForSeconds w && w.until < 0) { w.until = Time.time + w.seconds; continue; }
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Error(c.owner, top.GetType().Name, e); break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.wait = y;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- input ----

        /// <summary>The collider-bearing object under a screen point, nearest the camera.</summary>
        public static GameObject HitTest(Vector3 screen)
        {
            if (Camera.main == null) return null;
            Vector2 p = Camera.main.ScreenToWorldPoint(screen);
            GameObject best = null; float bestZ = float.MaxValue;
            foreach (Collider2D c in ActiveObjects().SelectMany(g => g.components).OfType<Collider2D>())
            {
                if (!c.enabled || !c.OverlapPoint(p) || c.gameObject.layer == 2) continue;
                float z = c.transform.position.z;
                if (z <= bestZ) { bestZ = z; best = c.gameObject; }
            }
            return best;
        }

        static void MouseEvents()
        {
            GameObject over = HitTest(Input.mousePosition);
            if (mouseOver != over)
            {
                if (mouseOver) Send(mouseOver, "OnMouseExit", null);
                mouseOver = over;
                if (over) Send(over, "OnMouseEnter", null);
            }
            if (Input.GetMouseButtonDown(0) && over)
            {
                mouseDownOn = over;
                Send(over, "OnMouseDown", null);
            }
            if (mouseOver) Send(mouseOver, "OnMouseOver", null);
            if (Input.GetMouseButtonUp(0) && mouseDownOn)
            {
                GameObject g = mouseDownOn;
                mouseDownOn = null;
                Send(g, "OnMouseUp", null);
                if (g == over) Send(g, "OnMouseUpAsButton", null);
            }
        }

        /// <summary>Moves the mouse over an object, presses and releases the left button (a frame each).</summary>
        public static void Click(GameObject g)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(g.transform.position);
            Input.SetMouseButton(0, true);
            Frame();
            Input.SetMouseButton(0, false);
            Frame();
        }

        // ---- Instantiate ----

        internal static Object Copy(Object original, Vector3? position)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Unity's Instantiate also copies other engine objects, such as a ScriptableObject or
            // a material; here only a GameObject or Component is accepted.
            if (src == null) throw new ArgumentException("Instantiate: not a GameObject or Component");
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src.transform, null, map);
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) Remap(pair.Value, map);
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            Transform nt = (Transform)Activator.CreateInstance(t.GetType(), true);
            nt.localPosition = t.localPosition; nt.localScale = t.localScale; nt.localEulerAngles = t.localEulerAngles;
            GameObject g = new GameObject(t.gameObject.name, nt) { tag = t.gameObject.tag, layer = t.gameObject.layer };
            g.activeSelfValue = t.gameObject.activeSelf;
            if (parent != null) { nt.parentValue = parent; parent.children.Add(nt); }
            map[t.gameObject] = g; map[t] = nt;
            foreach (Component c in t.gameObject.components.Where(c => c != t && !c.destroyed))
            {
                Component nc;
                if (c is MonoBehaviour)
                {
                    nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    foreach (FieldInfo f in Fields(c.GetType()).Where(Serialized)) f.SetValue(nc, CopyValue(f.GetValue(c)) ?? (f.FieldType == typeof(string) ? "" : null)); // Unity's copy never leaves a serialized string null
                    ((Behaviour)nc).enabled = ((Behaviour)c).enabled;
                }
                else nc = (Component)CloneMember.Invoke(c, null);
                nc.go = g;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in t.children) CopyTree(child, nt, map);
            return g;
        }

        static readonly MethodInfo CloneMember = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }

        static bool Serialized(FieldInfo f)
        {
            if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            // Only value types, strings, engine objects and AnimationCurve (or arrays of them)
            // count here, so a List<T> or [Serializable] class field keeps its initializer value
            // in the copy, whereas Unity copies it too.
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(AnimationCurve);
        }

        static object CopyValue(object v) => v is Array a ? a.Clone() : v;

        static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "go" || f.Name == "parentValue" || f.Name == "children") continue;
                    object v = f.GetValue(o);
                    if (v is Object u && map.TryGetValue(u, out Object nu)) f.SetValue(o, nu);
                    else if (v is Object[] arr)
                        for (int i = 0; i < arr.Length; i++) if (arr[i] != null && map.TryGetValue(arr[i], out Object ne)) arr.SetValue(ne, i);
                }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
