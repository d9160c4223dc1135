// Stand-in for the Unity engine: the player loop (object list, messages, coroutines, destroy, clone, scene load, frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static string activeScene = "", pendingScene;
        internal static bool building, inFrame, loading;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            scenes.Clear();
            assets.Clear();
            touching.Clear();
            activeScene = "";
            pendingScene = null;
            building = inFrame = loading = false;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Sends a message to a MonoBehaviour if its type (or a base type) has the method; exceptions are logged.
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        /// <summary>
        /// Logs only the exception type, its message and the method it was thrown in, where Unity
        /// logs the whole stack trace.
        /// </summary>
        internal static void LogException(Exception e)
        {
            StackFrame[] frames = new StackTrace(e, true).GetFrames();
            MethodBase m = frames.Length > 0 ? frames[0].GetMethod() : null;
            string where = m == null ? null : m.DeclaringType?.Name + "." + m.Name;
            // A coroutine's frame is in a compiler-made type named like "<Co>d__3".
            if (m != null && m.DeclaringType != null && m.DeclaringType.Name.StartsWith("<"))
                where = m.DeclaringType.DeclaringType?.Name + "." + m.DeclaringType.Name.Substring(1, m.DeclaringType.Name.IndexOf('>') - 1);
            Debug.LogError(e.GetType().Name + ": " + e.Message + (where == null ? "" : " (at " + where + ")"));
        }

        // Brings one component's Awake / OnEnable / OnDisable state in line with its object's state.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null) return;
            if (!building && !c.awoken && c.go.IsLive)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            var b = c as Behaviour;
            bool on = b != null && b.enabled && !c.destroyed && !building && c.go.IsLive;
            if (on && !c.enableSent) { c.enableSent = true; Send(c, "OnEnable"); }
            else if (!on && c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
            if (c is MonoBehaviour mb && !c.go.IsLive) StopCoroutines(mb);
        }

        internal static void Refresh(GameObject go, bool withChildren)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            if (withChildren)
                foreach (Transform t in go.transform.children.ToArray()) Refresh(t.go, true);
        }

        // A snapshot of the live behaviours whose type has the message method (all of them for null).
        static List<MonoBehaviour> LiveBehaviours(string message, int argCount = 0)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.IsLive)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && (message == null || FindMethod(c.GetType(), message, argCount) != null)) list.Add(mb);
            return list;
        }

        static void StartPass()
        {
            foreach (MonoBehaviour b in LiveBehaviours(null))
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.go.IsLive)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in LiveBehaviours(message))
                if (b.started && b.enabled && !b.destroyed && b.go.IsLive) Send(b, message);
        }

        // To every MonoBehaviour that is enabled on an active object (host events such as focus and quit).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in LiveBehaviours(message, args.Length))
                if (b.enabled && !b.destroyed && b.go.IsLive) Send(b, message, args);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner) co.done = true;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
            }
            catch (Exception e)
            {
                LogException(e);
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.wait = y;
            // Only WaitForSeconds, a nested IEnumerator and a Coroutine change the wait. Any other
            // yielded value, null included, resumes on the next frame after Update, whereas Unity
            // gives some other yield instructions their own points in the frame.
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested)
            {
                Coroutine child = StartCoroutine(co.owner, nested);
                co.wait = child;
                if (child != null && !child.done) child.waiter = co;
            }
            else if (y is Coroutine other && !other.done) other.waiter = co;
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            Coroutine w = co.waiter;
            // The waiting coroutine goes on at once, as in Unity.
            if (w != null && !w.done && w.wait == (object)co && w.steppedFrame != Time.frameCount && w.owner.go.IsLive) Step(w);
        }

        static bool Ready(Coroutine co)
        {
            if (co.steppedFrame == Time.frameCount) return false;
            if (co.wait is WaitForSeconds) return Time.time >= co.resumeAt;
            if (co.wait is Coroutine child) return child.done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.IsLive) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (Transform c in t.children) AddTree(c, list);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (obj is Component comp)
            {
                if (comp.enableSent) { comp.enableSent = false; Send(comp, "OnDisable"); }
                if (comp.awoken && !comp.destroySent) { comp.destroySent = true; Send(comp, "OnDestroy"); }
                comp.destroyed = true;
                comp.go.components.Remove(comp);
                if (comp is MonoBehaviour mb) StopCoroutines(mb);
                return;
            }
            var go = obj as GameObject;
            if (go == null) { obj.destroyed = true; return; }
            var tree = new List<GameObject>();
            AddTree(go.transform, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.awoken && !c.destroySent) { c.destroySent = true; Send(c, "OnDestroy"); }
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
        }

        static void RunPendingDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
                if (p.Value <= Time.time)
                {
                    pendingDestroys.Remove(p);
                    DestroyNow(p.Key);
                }
            objects.RemoveAll(o => o.destroyed);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            if (setPose)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            Refresh(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { active = src.active };
            if (src.transform is RectTransform) RectTransform.ReplaceTransform(g);
            Transform t = g.transform, st = src.transform;
            t.lp = st.lp;
            t.lr = st.lr;
            t.ls = st.ls;
            t.parentT = parent;
            if (parent != null) parent.children.Add(t);
            map[src] = g;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.children) CloneTree(child.go, t, map);
            return g;
        }

        // Copies fields as Unity's serialization would: for scripts the public or [SerializeField] ones,
        // for the engine's own components all of their state. References into the clone point at the clone.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any struct counts here, where Unity serializes a custom struct only if it is marked
            // [Serializable], so clones can carry struct fields that Unity would leave at their
            // defaults.
            if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>);
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            // An instance of a plain class is returned as it is, so the clone shares it with the
            // object it was cloned from. Unity's serialization gives the clone its own copy of
            // each [Serializable] class value.
            return v;
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            // Called outside a frame, the scene is built at once and all its objects have had
            // Awake and OnEnable when this returns, where Unity finishes a load only on the next
            // frame. Called during a frame, the load waits until the end of Frame.
            if (inFrame || loading) { pendingScene = name; return; }
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            loading = true;
            try
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parentT == null && !go.keep && go.InScene) DestroyNow(go);
                objects.RemoveAll(o => o.destroyed);
                activeScene = name;
                building = true;
                try { build(); }
                finally { building = false; }
                foreach (GameObject go in objects.ToArray()) Refresh(go, false);
            }
            finally { loading = false; }
            if (pendingScene != null && !inFrame)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        // ---- the frame ----

        internal static void Frame()
        {
            // No physics is simulated between the fixed steps. Triggers are checked once per frame
            // after LateUpdate, where Unity sends them in its physics step right after
            // FixedUpdate.
            inFrame = true;
            Input.NextFrame();
            Time.BeginFrame();
            StartPass();
            while (Time.NextFixedStep())
            {
                Pass("FixedUpdate");
                Time.EndFixedStep();
            }
            StartPass();
            Pass("Update");
            RunCoroutines();
            var animators = new List<Animator>();
            foreach (GameObject go in objects)
                if (go.IsLive)
                    foreach (Component c in go.components)
                        if (c is Animator a) animators.Add(a);
            foreach (Animator a in animators)
                if (a.enabled && !a.destroyed && a.go.IsLive) a.Advance(Time.deltaTime);
            Pass("LateUpdate");
            CheckTriggers();
            Host.GuiLabels.Clear();
            // OnGUI is sent once per frame here, where Unity sends it at least twice, for the
            // layout event and the repaint event.
            Pass("OnGUI");
            RunPendingDestroys();
            inFrame = false;
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        /// <summary>
        /// Any two enabled colliders on different objects whose boxes overlap count as touching,
        /// with no trigger flag or Rigidbody needed as in Unity. Only OnTriggerEnter is sent, with
        /// no stay, exit or collision messages.
        /// </summary>
        static void CheckTriggers()
        {
            var cols = new List<Collider>();
            var box = new List<Bounds>();
            foreach (GameObject go in objects)
                if (go.IsLive)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled)
                        {
                            cols.Add(col);
                            box.Add(col.bounds);
                        }
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            var entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (!box[i].Intersects(box[j])) continue;
                    if (cols[i].go == (object)cols[j].go) continue;
                    var pair = new KeyValuePair<Collider, Collider>(cols[i], cols[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;
            // Like Unity, trigger messages reach disabled scripts too.
            foreach (KeyValuePair<Collider, Collider> p in entered)
            {
                foreach (Component c in p.Key.go.components.ToArray()) Send(c, "OnTriggerEnter", p.Value);
                foreach (Component c in p.Value.go.components.ToArray()) Send(c, "OnTriggerEnter", p.Key);
            }
        }
    }
}
