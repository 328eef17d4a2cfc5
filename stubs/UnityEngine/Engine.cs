// Stand-in for the engine: the player loop, scenes, prefabs and the host's handle (Engine).
// Placeholders: after a scene's builder runs and before the scene wakes, every component of the
// new objects (prefabs too) gets, for each public or [SerializeField] instance field (not
// [HideInInspector]/[NonSerialized]/static/readonly) left null: GameObject -> a child named after
// the field; a non-abstract Component -> such a child with that component (a Button also gets an
// Image); an asset -> a blank one named after the field; an array or List -> empty; an
// AnimationCurve -> empty; a [Serializable] class -> a new instance filled the same way;
// a string -> "". Placeholder children are filled too, down to depth 3. Interfaces, abstract
// types and delegates stay null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, double time)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static string pendingScene;
        static GameObject holder;
        internal static bool building;
        internal static string activeScene = "";
        internal static double time, realtime, fixedAcc;
        internal static int frameCount;
        internal static Vector2? guiClick;
        static readonly Assembly engineAsm = typeof(Engine).Assembly;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go) => objects.Add(go);

        // ---- messages ----
        internal sealed class Msg
        {
            internal MethodInfo m;
            internal int n;
        }

        internal sealed class Messages
        {
            internal Msg Awake, OnEnable, OnDisable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDestroy,
                OnTriggerEnter, OnTriggerExit, OnCollisionEnter, OnCollisionExit, OnApplicationFocus;
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
            internal static Messages For(Type t)
            {
                if (cache.TryGetValue(t, out Messages ms)) return ms;
                ms = new Messages();
                foreach (FieldInfo f in typeof(Messages).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    MethodInfo m = FindMethod(t, f.Name);
                    if (m != null) f.SetValue(ms, new Msg { m = m, n = m.GetParameters().Length });
                }
                return cache[t] = ms;
            }
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t.Assembly != engineAsm; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= 1) return m;
            return null;
        }

        static void Call(MonoBehaviour mb, Msg msg, object arg = null)
        {
            if (msg == null) return;
            try
            {
                object r = msg.m.Invoke(mb, msg.n == 0 ? null : new[] { arg });
                // Any message here that returns an IEnumerator runs as a coroutine, Update or
                // Awake included. Unity does this only for Start and the collision and trigger
                // messages.
                if (r is IEnumerator e && !mb.dead && mb.go.activeInHierarchy) StartRoutine(mb, e, null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e) =>
            Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static bool Live(MonoBehaviour mb) => !mb.dead && mb.enabledFlag && mb.go.activeInHierarchy;

        internal static void Send(GameObject go, Func<Messages, Msg> which, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.dead && mb.go.activeInHierarchy) Call(mb, which(mb.msgs), arg); // physics messages reach disabled scripts too
        }

        // ---- lifecycle ----
        internal static Component NewComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.msgs = Messages.For(type);
                behaviours.Add(mb);
            }
            if (c is Collider col) Physics.colliders.Add(col);
            return c;
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.dead) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, mb.msgs.Awake);
            }
            if (mb.enabledFlag && !mb.enableSent && !mb.dead && mb.go.activeInHierarchy)
            {
                mb.enableSent = true;
                Call(mb, mb.msgs.OnEnable);
                if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
            }
        }

        static void Activate(GameObject go)
        {
            if (go.asleep) return;
            foreach (Component c in go.components.ToArray())
            {
                if (go.dead || !go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.go.activeSelfFlag && go.activeInHierarchy) Activate(t.go);
        }

        static void Deactivate(GameObject go)
        {
            if (go.asleep) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, r => true);
                    if (mb.enableSent) { mb.enableSent = false; Call(mb, mb.msgs.OnDisable); }
                }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.go.activeSelfFlag) Deactivate(t.go);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.go.asleep || !mb.awoken || !mb.go.activeInHierarchy) return;
            if (mb.enabledFlag) Wake(mb);
            else if (mb.enableSent) { mb.enableSent = false; Call(mb, mb.msgs.OnDisable); }
        }

        // ---- destroy ----
        internal static void DestroyLater(Object obj, float t)
        {
            if (obj) doomed.Add((obj, time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (!go.asleep && go.activeInHierarchy) Deactivate(go);
                Kill(go);
                go.transform.Detach();
            }
            else if (obj is Transform tr) DestroyNow(tr.go);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, r => true);
                    if (mb.enableSent) { mb.enableSent = false; Call(mb, mb.msgs.OnDisable); }
                    if (mb.awoken) Call(mb, mb.msgs.OnDestroy);
                }
                c.go.components.Remove(c);
                c.dead = true;
            }
            else obj.dead = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.go);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, r => true);
                    if (mb.awoken && !mb.dead) Call(mb, mb.msgs.OnDestroy);
                }
            foreach (Component c in go.components) c.dead = true;
            go.dead = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (mb.dead || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = e, methodName = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { LogException(ex); more = false; }
            if (!more || c.done) { c.done = true; return; }
            object y = c.routine.Current;
            c.wait = y;
            c.resumeFrame = frameCount + 1;
            if (y is WaitForSeconds w) c.resumeTime = time + w.seconds - 1e-6;
            else if (y is IEnumerator ie && !(y is CustomYieldInstruction)) c.wait = StartRoutine(c.owner, ie, null);
        }

        static bool Ready(Coroutine c)
        {
            if (frameCount < c.resumeFrame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return time >= c.resumeTime;
                case Coroutine o: return o.done;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines)
                if (c.owner == mb && !c.done && which(c)) c.done = true;
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && Ready(c)) Step(c);
            routines.RemoveAll(c => c.done);
        }

        // ---- the frame ----
        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] q = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in q)
                {
                    mb.startQueued = false;
                    if (mb.started || !Live(mb)) continue;
                    mb.started = true;
                    Call(mb, mb.msgs.Start);
                }
            }
        }

        static void Phase(Func<Messages, Msg> which, object arg = null, bool needStart = true)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                Msg m = which(mb.msgs);
                if (m != null && (mb.started || !needStart) && Live(mb)) Call(mb, m, arg);
            }
        }

        public static void Frame()
        {
            // Each frame is exactly 1/30 s of both game time and real time, where Unity's frame
            // length follows the clock. With the 0.02 fixed step and a timeScale of 1, fixedAcc
            // goes 0.0333, then 0.0467, then 0.04 over three frames, which gives one, two and two
            // fixed steps: five FixedUpdates every three frames.
            const double dt = 1.0 / 30;
            frameCount++;
            realtime += dt;
            double sdt = dt * Time.timeScale;
            time += sdt;
            fixedAcc += sdt;
            while (fixedAcc >= 0.02 - 1e-9)
            {
                fixedAcc -= 0.02;
                Time.delta = 0.02f;
                RunStarts();
                Phase(m => m.FixedUpdate);
                Physics.Step();
            }
            Time.delta = (float)sdt;
            RunStarts();
            Phase(m => m.Update);
            RunRoutines();
            Phase(m => m.LateUpdate);
            // OnGUI runs once per frame here and sees the one click set by Click. Unity calls it
            // several times a frame, once for each GUI event.
            Phase(m => m.OnGUI);
            guiClick = null;
            EndOfFrame();
        }

        public static void Wait(float seconds)
        {
            int n = (int)Math.Round(seconds * 30);
            for (int i = 0; i < n; i++) Frame();
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.ToArray())
                if (d.time <= time + 1e-9) { doomed.Remove(d); DestroyNow(d.obj); }
            objects.RemoveAll(o => o.dead);
            behaviours.RemoveAll(b => b.dead);
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // Progress rises by a fixed 0.3 per frame and stops at 0.9. The scene then loads
                // at the first end of frame that finds allowSceneActivation set, so an allowed
                // load finishes at the fourth end of frame. Unity's progress follows the real
                // loading work instead.
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    LoadNow(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadNow(s);
            }
        }

        // ---- scenes ----
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        internal static void LoadScene(string name) => pendingScene = name;

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncLoads.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.dead && go.transform.parentT == null && !go.keep) DestroyNow(go);
            objects.RemoveAll(o => o.dead);
            behaviours.RemoveAll(b => b.dead);
            activeScene = name;
            int start = objects.Count;
            building = true;
            try
            {
                build();
                GameObject[] made = objects.Skip(start).ToArray();
                foreach (GameObject go in made)
                    foreach (Component c in go.components.ToArray()) Fill(c, c.transform, 0);
            }
            catch (Exception e) { LogException(e); }
            finally { building = false; }
            GameObject[] fresh = objects.Skip(start).ToArray();
            foreach (GameObject go in fresh) go.asleep = false;
            foreach (GameObject go in fresh)
                if (!go.dead && go.activeInHierarchy) Activate(go);
        }

        // ---- placeholders ----
        const int MaxDepth = 3;

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static void Fill(object target, Transform owner, int depth)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != engineAsm; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (Serialized(f) && !f.IsDefined(typeof(HideInInspector)) && f.GetValue(target) == null)
                    {
                        object v = Placeholder(f.FieldType, f.Name, owner, depth);
                        if (v != null) f.SetValue(target, v);
                    }
        }

        static object Placeholder(Type ft, string name, Transform owner, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft.IsAbstract || ft.IsInterface || typeof(Delegate).IsAssignableFrom(ft)) return null;
            if (ft == typeof(AnimationCurve)) return new AnimationCurve();
            // Unity leaves an unassigned GameObject or Component field null. Here such a field
            // gets a new child object, so code that tests the field for null finds an object
            // instead.
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                if (depth >= MaxDepth) return null;
                var go = new GameObject(name);
                go.transform.SetParent(owner, false);
                if (ft == typeof(GameObject)) return go;
                Component c = go.AddComponent(ft);
                if (c is Button b && b.image == null) b.image = go.AddComponent<Image>();
                foreach (Component cc in go.components.ToArray()) Fill(cc, go.transform, depth + 1);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(ft)) return ScriptableObject.CreateInstance(ft);
            if (typeof(Object).IsAssignableFrom(ft))
            {
                var o = (Object)Activator.CreateInstance(ft, true);
                o.name = name;
                return o;
            }
            if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute)) && ft.GetConstructor(Type.EmptyTypes) != null && depth < MaxDepth)
            {
                object o = Activator.CreateInstance(ft);
                Fill(o, owner, depth + 1);
                return o;
            }
            return null;
        }

        // ---- prefabs and Instantiate ----
        public static GameObject MakePrefab(GameObject go)
        {
            if (!holder)
            {
                holder = new GameObject("Prefabs");
                holder.activeSelfFlag = false;
                holder.keep = true;
            }
            go.transform.SetParent(holder.transform, false);
            return go;
        }

        internal static Object Clone(Object orig, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (!orig) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = orig as GameObject ?? (orig as Component)?.gameObject;
            if (src == null) return orig.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            GameObject copy = CopyTree(src, map, made);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component from && !(from is Transform)) CopyFields(from, kv.Value, map);
            copy.name = src.name + "(Clone)";
            Transform ct = copy.transform;
            if (parent != null) ct.SetParent(parent, false);
            if (pos != null) { ct.position = pos.Value; ct.rotation = rot.Value; }
            foreach (GameObject g in made) g.asleep = building;
            if (!building && copy.activeInHierarchy) Activate(copy);
            return map[orig];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var g = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag, asleep = true };
            made.Add(g);
            map[src] = g;
            Transform s = src.transform, t = g.transform;
            map[s] = t;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            ((RectTransform)t).size = ((RectTransform)s).size;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.dead)
                {
                    Component n = NewComponent(g, c.GetType());
                    if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                    map[c] = n;
                }
            foreach (Transform ch in s.children)
            {
                GameObject gc = CopyTree(ch.go, map, made);
                gc.transform.parentT = t;
                t.children.Add(gc.transform);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool eng = t.Assembly == engineAsm;
                foreach (FieldInfo f in t.GetFields(All))
                    if (!f.IsStatic && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (eng || Serialized(f)))
                        f.SetValue(to, CloneValue(f.GetValue(from), map));
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object x in l) nl.Add(CloneValue(x, map));
                return nl;
            }
            if (v is UnityEngine.Events.UnityEventBase e)
            {
                var ne = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(t);
                foreach (Delegate d in e.calls)
                    ne.calls.Add(d.Target is Object to && map.TryGetValue(to, out Object nt)
                        ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d);
                return ne;
            }
            if (t.IsDefined(typeof(SerializableAttribute)))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map);
                return n;
            }
            // A public field whose class has no [Serializable] ends up shared by the original and
            // the copy. Unity does not serialize such a field, so its copy keeps its own initial
            // value.
            return v;
        }

        // ---- the host's handle ----
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects) { go.dead = true; foreach (Component c in go.components) c.dead = true; }
            objects.Clear();
            behaviours.Clear();
            startQueue.Clear();
            routines.Clear();
            doomed.Clear();
            asyncLoads.Clear();
            Physics.colliders.Clear();
            Physics.contacts.Clear();
            pendingScene = null;
            holder = null;
            building = false;
            activeScene = "";
            time = realtime = fixedAcc = 0;
            frameCount = 0;
            guiClick = null;
            Time.timeScale = 1f;
            Time.delta = 0f;
            // Random is seeded with 1 on every reset, so each run draws the same numbers. Unity
            // picks a different seed at each launch.
            Random.Seed(1);
            Input.acceleration = Vector3.zero;
            Screen.width = 854;
            Screen.height = 480;
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Reload();
            QuitRequested = false;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (!go.dead && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        static IEnumerable<T> Handlers<T>(GameObject go) where T : class
        {
            foreach (Component c in go.components.ToArray())
                if (c is T h && !c.dead && (!(c is Behaviour b) || b.enabledFlag)) yield return h;
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector3 p = go.transform.position;
            return new PointerEventData { position = p };
        }

        public static bool Tap(string name)
        {
            Button btn = null;
            foreach (GameObject go in objects)
                if (!go.dead && go.name == name && go.activeInHierarchy)
                    foreach (Button b in go.GetComponents<Button>())
                        if (b.enabledFlag && b.interactable) btn = b;
            if (btn == null) return false;
            GameObject g = btn.gameObject;
            PointerEventData e = Pointer(g);
            foreach (var h in Handlers<IPointerDownHandler>(g)) h.OnPointerDown(e);
            foreach (var h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(e);
            foreach (var h in Handlers<IPointerClickHandler>(g)) h.OnPointerClick(e);
            if (!btn.dead && btn.interactable) btn.onClick.Invoke();
            return true;
        }

        static GameObject Target<T>(string name) where T : class
        {
            GameObject any = null, with = null;
            foreach (GameObject go in objects)
                if (!go.dead && go.name == name && go.activeInHierarchy)
                {
                    any = go;
                    if (Handlers<T>(go).Any()) with = go;
                }
            return with ?? any;
        }

        public static bool Hold(string name)
        {
            GameObject g = Target<IPointerDownHandler>(name);
            if (g == null) return false;
            PointerEventData e = Pointer(g);
            foreach (var h in Handlers<IPointerDownHandler>(g)) h.OnPointerDown(e);
            return true;
        }

        public static bool Release(string name)
        {
            GameObject g = Target<IPointerUpHandler>(name);
            if (g == null) return false;
            PointerEventData e = Pointer(g);
            foreach (var h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(e);
            return true;
        }

        public static bool Drag(string name, float dx, float dy)
        {
            GameObject g = Target<IDragHandler>(name);
            if (g == null) return false;
            PointerEventData e = Pointer(g);
            foreach (var h in Handlers<IPointerDownHandler>(g)) h.OnPointerDown(e);
            foreach (var h in Handlers<IBeginDragHandler>(g)) h.OnBeginDrag(e);
            e.delta = new Vector2(dx, dy);
            e.position += e.delta;
            foreach (var h in Handlers<IDragHandler>(g)) h.OnDrag(e);
            foreach (var h in Handlers<IEndDragHandler>(g)) h.OnEndDrag(e);
            foreach (var h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(e);
            return true;
        }

        public static bool Pick(string name, int n)
        {
            GameObject g = Target<Dropdown>(name);
            Dropdown d = g?.GetComponent<Dropdown>();
            if (d == null) return false;
            d.value = n;
            return true;
        }

        public static void Click(float x, float y) => guiClick = new Vector2(x, y);

        public static void Tilt(float x) => Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z);

        public static void Focus()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && Live(mb)) Call(mb, mb.msgs.OnApplicationFocus, false);
        }

        public static string Show()
        {
            var sb = new StringBuilder("scene " + activeScene + "\n");
            foreach (GameObject go in objects)
                if (!go.dead && go.activeInHierarchy)
                    foreach (Text t in go.GetComponents<Text>())
                        if (t.enabledFlag) sb.Append("text " + go.name + ": " + (t.text ?? "").Replace('\n', ' ') + "\n");
            foreach (GameObject go in objects)
                if (!go.dead && go.activeInHierarchy)
                    foreach (Button b in go.GetComponents<Button>())
                        if (b.enabledFlag && b.interactable) sb.Append("button " + go.name + "\n");
            return sb.ToString();
        }
    }
}
