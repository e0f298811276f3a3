// Stand-in for the engine's core loop (UnityEngine): the scene, the message order, coroutines,
// delayed destruction, 2D triggers and the blank-scene rule of DESIGN.md. The player
// (stubs/Player) loads the first scene and calls Frame once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    internal static class Runtime
    {
        /// <summary>
        /// One sixtieth of a second, where Unity's default fixed timestep is 0.02 seconds.
        /// </summary>
        internal const float FixedStep = 1f / 60f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<GameObject, double>> explosions = new List<KeyValuePair<GameObject, double>>();
        /// How long a particle explosion's particles live.
        internal const float ExplosionLife = 2f;
        static readonly Dictionary<string, GameObject> blankRoots = new Dictionary<string, GameObject>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        static HashSet<long> overlapping = new HashSet<long>();
        static List<Component> deferred;
        internal static readonly List<string> errors = new List<string>();
        internal static int frameCount;
        internal static bool quitRequested;
        internal static Action<string> log = Console.WriteLine, errorLog = Console.Error.WriteLine;

        internal static void Reset()
        {
            scene.Clear(); scripts.Clear(); destroyQueue.Clear(); explosions.Clear(); blankRoots.Clear(); overlapping.Clear();
            errors.Clear(); reported.Clear(); frameCount = 0; quitRequested = false; deferred = null;
            Time.Reset(); Input.Reset(); Resources.Reset(); PlayerPrefs.Reset(); TouchScreenKeyboard.Reset();
            Application.Reset(); Camera.mainCamera = null;
            SystemInfo.accelerometer = SystemInfo.gyroscope = false;
            Prime31.GPGManager.Reset();
        }

        /// Loads a scene that holds one blank object for each of the given scripts; hold then gives
        /// the scene what the blank rule cannot know, before any script wakes.
        internal static void LoadScene(Action hold, params Type[] sceneScripts)
        {
            deferred = new List<Component>();
            var added = new List<Component>();
            foreach (Type t in sceneScripts)
            {
                var go = new GameObject(t.Name, true);
                AddToScene(go);
                var c = (Component)Activator.CreateInstance(t, true);
                c.owner = go;
                go.components.Add(c);
                scripts.Add((MonoBehaviour)c);
                added.Add(c);
            }
            foreach (Component c in added) Blank.Fill(c);
            hold();
            List<Component> pending = deferred;
            deferred = null;
            pending.InsertRange(0, added);
            foreach (Component c in pending) Wake(c);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }

        internal static void AddToScene(GameObject root)
        {
            var added = new List<GameObject>();
            Collect(root, added);
            foreach (GameObject go in added) { go.inScene = true; go.isAsset = false; scene.Add(go); }
            foreach (GameObject go in added)
                foreach (Component c in go.components.ToArray()) ComponentAdded(c);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            if (go.inScene) return;
            into.Add(go);
            foreach (Transform t in go.transformComponent.children) Collect(t.gameObject, into);
            foreach (GameObject o in go.owned) Collect(o, into);
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            if (!scripts.Contains(mb)) scripts.Add(mb);
            if (deferred != null) deferred.Add(c); else Wake(c);
        }

        static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.owner.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.isEnabled && !mb.onEnableCalled && mb.owner.activeInHierarchy) { mb.onEnableCalled = true; Send(mb, "OnEnable"); }
        }

        internal static void ActivationChanged(GameObject go, bool now)
        {
            var all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (now) Wake(mb);
                    else if (!g.activeInHierarchy) Disable(mb, true);
                }
        }

        static void CollectAll(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.transformComponent.children.ToArray()) CollectAll(t.gameObject, into);
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Send(mb, "OnDisable"); }
            if (stopCoroutines) { foreach (Coroutine co in mb.coroutines) co.done = true; mb.coroutines.Clear(); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.owner.activeInHierarchy) return;
            if (mb.isEnabled) Wake(mb); else Disable(mb, false);
        }

        internal static Type Concrete(Type t)
        {
            if (t == typeof(Renderer)) return typeof(SpriteRenderer);
            if (t == typeof(Collider2D)) return typeof(BoxCollider2D);
            return t;
        }

        internal static GameObject NewBlank(string name, Transform parent)
        {
            var go = new GameObject(name, true);
            if (parent != null)
            {
                go.prefabPart = Blank.OfPrefab(parent.owner);
                go.transformComponent.parentTransform = parent;
                parent.children.Add(go.transformComponent);
                if (parent.owner.inScene) AddToScene(go);
            }
            else AddToScene(go);
            return go;
        }

        internal static GameObject FindGameObject(string name)
        {
            foreach (GameObject go in scene)
                if (go.objectName == name && go.activeInHierarchy) return go;
            // When no active object has the name, this returns a blank root object, kept by name
            // and made anew once destroyed, unlike Unity's GameObject.Find, which returns null.
            GameObject blank;
            if (blankRoots.TryGetValue(name, out blank) && !blank.destroyed) return blank;
            blank = NewBlank(name, null);
            blankRoots[name] = blank;
            return blank;
        }

        internal static MonoBehaviour FindScript(Type t)
        {
            // Scripts on inactive objects are searched too, unlike Unity's FindObjectOfType, which
            // by default skips inactive objects.
            foreach (MonoBehaviour mb in scripts)
                if (t.IsInstanceOfType(mb) && !mb.destroyed) return mb;
            return null;
        }

        // ---- Instantiate ----

        internal static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneNode(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return copy;
        }

        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.objectName, src.isBlank);
            go.prefabPart = true;
            go.active = src.active; go.tag = src.tag; go.layer = src.layer;
            Transform st = src.transformComponent, t = go.transformComponent;
            t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            map[src] = go; map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.owner = go;
                go.components.Add(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            if (src.blankAnswers != null)
            {
                go.blankAnswers = new Dictionary<Type, Component>();
                foreach (var kv in src.blankAnswers) { object d; if (map.TryGetValue(kv.Value, out d)) go.blankAnswers[kv.Key] = (Component)d; }
            }
            foreach (Transform child in st.children.ToArray())
                if (!child.destroyed) CloneNode(child.owner, t, map, pairs);
            foreach (GameObject o in src.owned)
                if (!o.destroyed) go.Own(CloneNode(o, null, map, pairs));
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool script = src is MonoBehaviour;
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "owner" || f.Name == "coroutines" || f.IsInitOnly && !script) continue;
                    if (t == typeof(MonoBehaviour)) continue;
                    if (script && t != typeof(Behaviour) && !Blank.IsSerialized(f)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            var r = dst as Renderer;
            // Each copied renderer gets its own copy of the material, unlike Unity's Instantiate,
            // where the copy keeps the same shared material.
            if (r != null && r.mat != null) r.mat = (Material)CloneAsset(r.mat);
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            var arr = v as Array;
            if (arr != null)
            {
                var copy = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return v;
        }

        internal static Object CloneAsset(Object o)
        {
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
            copy.objectName = o.objectName;
            return copy;
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        /// The engine's particle autodestruct: a spent explosion destroys itself, unless a script
        /// on it has taken its end over.
        internal static void Spend(GameObject explosion)
        {
            explosions.Add(new KeyValuePair<GameObject, double>(explosion, Time.now + ExplosionLife));
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < explosions.Count; i++)
                if (explosions[i].Value <= Time.now + 1e-6)
                {
                    GameObject go = explosions[i].Key;
                    explosions.RemoveAt(i--);
                    var held = new List<Component>();
                    go.CollectInChildren(typeof(MonoBehaviour), held);
                    if (held.Count == 0) DestroyNow(go);
                }
            var due = new List<Object>();
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].Value <= Time.now + 1e-6) { due.Add(destroyQueue[i].Key); destroyQueue.RemoveAt(i); i--; }
            foreach (Object o in due) DestroyNow(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var comp = o as Component;
            if (comp is Transform) go = comp.owner;
            else if (comp != null)
            {
                var mb = comp as MonoBehaviour;
                if (mb != null && mb.owner.activeInHierarchy) { Disable(mb, true); Send(mb, "OnDestroy"); }
                comp.owner.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            if (go == null) { o.destroyed = true; return; }
            var all = new List<GameObject>();
            CollectAll(go, all);
            for (int i = 0; i < all.Count; i++)
                foreach (GameObject own in all[i].owned)
                    if (!own.destroyed && !all.Contains(own)) CollectAll(own, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components)
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed) { if (g.activeInHierarchy) Disable(mb, true); else mb.coroutines.Clear(); if (mb.awoken) Send(mb, "OnDestroy"); }
                }
            foreach (GameObject g in all)
            {
                Transform p = g.transformComponent.parentTransform;
                if (p != null && !all.Contains(p.owner)) p.children.Remove(g.transformComponent);
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                scene.Remove(g);
            }
            scripts.RemoveAll(s => s.destroyed);
        }

        // ---- Messages ----

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = Tuple.Create(type, name, paramCount);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length == paramCount && !c.IsAbstract) { m = c; break; }
            methods[key] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, arg == null ? 0 : 1);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, arg == null ? null : new[] { arg });
                var e = r as IEnumerator;
                if (e != null) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static readonly HashSet<string> reported = new HashSet<string>();

        /// Logs an exception that a script raised, as the engine's console does with its repeats
        /// collapsed: each place is printed once, and every exception is kept in errors.
        internal static void Report(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            errors.Add(text);
            string first = text.Split('\n').Length > 1 ? text.Split('\n')[1] : text;
            if (reported.Add(e.GetType().Name + first)) errorLog(text);
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            Step(co);
            co.lastStep = frameCount;
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var www = co.waitingFor as WWW;
                var inner = co.waitingFor as Coroutine;
                if (www != null && !www.isDone) return;
                if (inner != null && !inner.done) return;
                if (co.waitingFor is WaitForSeconds && Time.now + 1e-6 < co.resumeAt) return;
                co.waitingFor = null;
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                co.waitingFor = cur;
                var ws = cur as WaitForSeconds;
                if (ws != null) co.resumeAt = Time.now + ws.seconds;
                return;
            }
        }

        // ---- The frame ----

        internal static void Frame()
        {
            frameCount++;
            Time.Advance();
            Prime31.GPGManager.Answer();
            MonoBehaviour[] all;
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour mb in scripts.ToArray())
                    if (Live(mb) && !mb.started) { mb.started = true; startedAny = true; Send(mb, "Start"); }
            }
            all = scripts.ToArray();
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the 2D physics step run exactly once per frame while timeScale
                // is above zero, unlike Unity, which runs them zero or more times per frame to
                // keep pace with its fixed timestep.
                foreach (MonoBehaviour mb in all) if (Live(mb) && mb.started) Send(mb, "FixedUpdate");
                Physics2D.Step(ref overlapping);
            }
            foreach (MonoBehaviour mb in all) if (Live(mb) && mb.started) Send(mb, "Update");
            foreach (MonoBehaviour mb in all)
            {
                if (mb.destroyed || !mb.owner.activeInHierarchy) continue;
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!co.done && co.lastStep != frameCount) { co.lastStep = frameCount; Step(co); }
                mb.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour mb in all) if (Live(mb) && mb.started) Send(mb, "LateUpdate");
            ProcessDestroys();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.isEnabled && mb.owner.activeInHierarchy; }

        /// Sends a message to every live script, as the engine does when the application quits.
        internal static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
                if (!mb.destroyed && mb.owner.activeInHierarchy) Send(mb, message, arg);
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) Send(mb, message, arg);
            }
        }
    }

    /// The blank-scene rule: a script added to a scene object gets blanks in its empty
    /// serialized fields that hold engine objects.
    internal static class Blank
    {
        internal const int ArrayLength = 56;

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
            if (f.IsDefined(typeof(SerializeField), false)) return true;
            return f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false);
        }

        internal static void Fill(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity leaves an unassigned serialized field that holds an engine object
                    // null; here such a field gets a blank from For instead.
                    if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                    if (OfPrefab(c.owner) && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && SetInCode(f)) continue;
                    object v = For(f.FieldType, f.Name, c);
                    if (v != null) f.SetValue(c, v);
                }
        }

        static object For(Type ft, string name, Component holder)
        {
            if (ft.IsArray)
            {
                Type et = ft.GetElementType();
                if (!typeof(Object).IsAssignableFrom(et)) return null;
                // Unity gives an unassigned serialized array zero elements; here it gets
                // ArrayLength elements, each filled as a single field would be.
                var arr = Array.CreateInstance(et, ArrayLength);
                // A script array holds one instance, as the scene's would.
                for (int i = 0; i < ArrayLength; i++)
                    arr.SetValue(i > 0 && typeof(MonoBehaviour).IsAssignableFrom(et) ? arr.GetValue(0) : For(et, name + " " + i, holder), i);
                return arr;
            }
            if (!typeof(Object).IsAssignableFrom(ft)) return null;
            if (ft == typeof(GameObject)) return Owned(name, holder);
            if (typeof(MonoBehaviour).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft == typeof(MonoBehaviour)) return null;
                if (OfPrefab(holder.owner))
                {
                    Component own = OwnPart(holder.owner, ft);
                    if (own != null) return own;
                    return Runtime.NewBlank(ft.Name, holder.transform).GetComponent(ft);
                }
                MonoBehaviour existing = Runtime.FindScript(ft);
                if (existing != null) return existing;
                GameObject carrier = Runtime.NewBlank(ft.Name, null);
                carrier.carriesField = true;
                return carrier.GetComponent(ft);
            }
            if (ft == typeof(Transform)) return Owned(name, holder).transform;
            // A prefab's collider field is the part's own collider, which moves with it.
            if (typeof(Collider2D).IsAssignableFrom(ft) && OfPrefab(holder.owner)) return holder.owner.GetComponent(ft);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                Type concrete = Runtime.Concrete(ft);
                if (concrete.IsAbstract || concrete == typeof(Component) || concrete == typeof(Behaviour)) return null;
                return Owned(name, holder).GetComponent(ft);
            }
            if (ft.IsAbstract || ft == typeof(Object)) return null;
            var asset = (Object)Activator.CreateInstance(ft, true);
            asset.objectName = name;
            asset.isBlank = true;
            return asset;
        }

        internal static bool OfPrefab(GameObject go) { return go.isAsset || go.prefabPart; }

        static HashSet<FieldInfo> setInCode;

        /// Whether the scripts set the field in their own code (read from their IL): a prefab holds
        /// no part in such a script field, since the code fills it.
        static bool SetInCode(FieldInfo field)
        {
            if (setInCode == null)
            {
                setInCode = new HashSet<FieldInfo>();
                var ops = new Dictionary<short, OpCode>();
                foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)) { var op = (OpCode)f.GetValue(null); ops[op.Value] = op; }
                foreach (Type t in field.DeclaringType.Assembly.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        byte[] il = m.GetMethodBody() == null ? null : m.GetMethodBody().GetILAsByteArray();
                        for (int i = 0; il != null && i < il.Length; )
                        {
                            OpCode op = ops[il[i] == 0xFE ? unchecked((short)(0xFE00 | il[i + 1])) : il[i]];
                            i += op.Size;
                            if (op == OpCodes.Stfld) setInCode.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i), t.GetGenericArguments(), null));
                            OperandType o = op.OperandType;
                            i += o == OperandType.InlineNone ? 0 : o == OperandType.ShortInlineBrTarget || o == OperandType.ShortInlineI || o == OperandType.ShortInlineVar ? 1
                                : o == OperandType.InlineVar ? 2 : o == OperandType.InlineI8 || o == OperandType.InlineR ? 8
                                : o == OperandType.InlineSwitch ? 4 + 4 * BitConverter.ToInt32(il, i) : 4;
                        }
                    }
            }
            return setInCode.Contains(field);
        }

        /// The game's world pose, in which a blank prefab stands: turned 180 degrees about y.
        static readonly Quaternion Pose = Quaternion.Euler(0, 180, 0);

        internal static GameObject Prefab(string name)
        {
            var go = new GameObject(name, true) { isAsset = true };
            go.transformComponent.localRot = Pose;
            return go;
        }

        /// A prefab's part whose script handles a 2D contact message has a 2D trigger collider, as no
        /// contact reaches the script otherwise.
        internal static void ContactCollider(GameObject go, Type script)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(script) || go.components.Exists(c => c is Collider2D && !c.destroyed)) return;
            foreach (string message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D" })
                if (Runtime.FindMethod(script, message, 1) != null) { go.AddComponentInternal(typeof(CircleCollider2D)); return; }
        }

        /// The instance of a script on the object or on one that it is a part of: a part's field of
        /// its holder's type takes its holder; any other script field, a part of its own.
        static Component OwnPart(GameObject go, Type t)
        {
            for (; go != null; go = go.transformComponent.parentTransform != null ? go.transformComponent.parentTransform.owner : go.ownedBy)
                foreach (Component c in go.components)
                    if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// The blank object of a field: the scene holds it apart from its holder (code that hides
        /// a field's parent must not hide the holder), and it goes when the holder's object goes.
        static GameObject Owned(string name, Component holder)
        {
            GameObject go = new GameObject(holder.owner.objectName + "." + name, true) { prefabPart = OfPrefab(holder.owner) };
            // A prefab's field blanks stand in its pose: an object that the code copies is a prefab.
            if (go.prefabPart) go.transformComponent.localRot = Pose;
            if (holder.owner.inScene) Runtime.AddToScene(go);
            holder.owner.Own(go);
            return go;
        }
    }
}
