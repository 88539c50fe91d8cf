// Stand-in for the Unity player loop: the live objects, a frame loop with a fixed step, MonoBehaviour messages called by reflection in Unity's order, coroutines, Invoke, deferred Destroy, Instantiate and deferred scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances game time by exactly this step times Time.timeScale, whatever real
        /// time passed, while Unity measures the real frame time. So Run(1f) gives 30 frames and
        /// Time.time 1 at timeScale 1.
        /// </summary>
        public const float DeltaTime = 1f / 30f;

        // The scene table (build index, name, scripts); the player sets it from its Scenes table.
        public static List<SceneDef> Scenes = new List<SceneDef>();

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        // Script instances made by the scene loader or "add" (the scene's own instances).
        internal static readonly List<MonoBehaviour> sceneScripts = new List<MonoBehaviour>();
        // While a scene, clone or blank component is being built, components added go here and are woken afterwards.
        static List<Component> building;
        static bool focusSent;
        static List<MonoBehaviour> behaviours;
        internal static SceneDef pendingScene;
        internal static SceneDef activeScene;

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        // ---- frames ----

        // Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene load.
        public static void Frame()
        {
            Time.s_FrameCount++;
            Time.s_DeltaTime = DeltaTime * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.awoken || mb.destroyed || mb.sleeping || !mb.isActiveAndEnabled)
                    continue;
                mb.started = true;
                IEnumerator routine = Call(mb, "Start") as IEnumerator;
                if (routine != null)
                    StartCoroutine(mb, routine, "Start");
            }

            // The app has focus from its first frame with scripts.
            if (!focusSent && Behaviours().Count > 0)
            {
                focusSent = true;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    // Focus is sent once only, with true, and only to behaviours whose Start has
                    // already run, so a script made later never gets it; Unity sends
                    // OnApplicationFocus whenever the player gains or loses focus.
                    if (Runs(mb) && FindMethod(mb.GetType(), "OnApplicationFocus", 1) != null)
                        Call(mb, "OnApplicationFocus", true);
                }
            }

            // FixedUpdate runs at most once a frame, with fixedTime equal to time, while Unity
            // runs it zero or more times a frame in steps of Time.fixedDeltaTime to keep pace with
            // game time; at timeScale 0 both skip it.
            if (Time.timeScale > 0f)
            {
                Time.s_FixedTime = Time.s_Time;
                Send(FixedUpdateMessage);
            }
            Send(UpdateMessage);
            RunInvokes();
            ResumeRoutines(false);
            Send(LateUpdateMessage);
            FlushDestroys();

            GUI.BeginFrame();
            // OnGUI is called once a frame here; Unity calls it once per GUI event, usually
            // several times a frame (layout, repaint and each input event).
            Send(OnGUIMessage);
            ResumeRoutines(true);
            FlushDestroys();

            if (pendingScene != null)
            {
                SceneDef def = pendingScene;
                pendingScene = null;
                SceneLoader.Load(def);
            }
        }

        // Runs frames for that much game time (at least one frame).
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / DeltaTime));
            for (int i = 0; i < frames; i++)
                Frame();
        }

        // Destroys everything and clears the engine's state (for tests).
        public static void Reset()
        {
            pendingScene = null;
            building = null;
            // OnDisable/OnDestroy may make objects again (an Instance getter): those go too, a few passes at most.
            for (int pass = 0; pass < 5 && objects.Exists(go => !go.destroyed); pass++)
            {
                foreach (GameObject go in new List<GameObject>(objects))
                {
                    if (!go.destroyed && go.transform.parent == null)
                        DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours = null;
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            sceneScripts.Clear();
            activeScene = null;
            focusSent = false;
            QuitRequested = false;
            Time.Reset();
        }

        // The live instance of a script by simple or full type name (the scene's own instance first), or null.
        public static MonoBehaviour Find(string typeName)
        {
            foreach (MonoBehaviour mb in sceneScripts)
            {
                if (!mb.destroyed && !mb.pendingDestroy && !mb.gameObject.pendingDestroy && TypeMatches(mb.GetType(), typeName))
                    return mb;
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.destroyed && TypeMatches(mb.GetType(), typeName))
                    return mb;
            }
            return null;
        }

        // A MonoBehaviour type of the project (or of the stand-ins) by simple or full name, or null.
        public static Type FindScriptType(string typeName)
        {
            Type found = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || asm.FullName.StartsWith("System") || asm.FullName.StartsWith("Microsoft"))
                    continue;
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || !TypeMatches(t, typeName))
                        continue;
                    if (!IsStub(t))
                        return t;
                    found = found ?? t;
                }
            }
            return found;
        }

        // Attaches a script to a new object, its fields filled as the scene loader fills them (the player's "add").
        public static MonoBehaviour AddScript(Type scriptType)
        {
            MonoBehaviour mb = null;
            Build(delegate
            {
                GameObject go = new GameObject(scriptType.Name);
                go.blank = true;
                mb = (MonoBehaviour)AddComponent(go, scriptType, true);
                sceneScripts.Add(mb);
                SceneLoader.Fill(mb, go, 0);
                if (SceneDef.added != null)
                {
                    try
                    {
                        SceneDef.added(mb);
                    }
                    catch (Exception e)
                    {
                        Report(e, "SceneDef.added(" + scriptType.Name + ")");
                    }
                }
            });
            return mb;
        }

        static bool TypeMatches(Type t, string typeName)
        {
            return t.Name == typeName || t.FullName == typeName;
        }

        internal static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Engine).Assembly;
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            behaviours = null;
        }

        internal static List<GameObject> AllObjects()
        {
            return objects;
        }

        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            foreach (GameObject go in new List<GameObject>(objects))
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        // The live behaviours in object order; rebuilt as a new list after a change, so a list being walked stays as it was.
        static List<MonoBehaviour> Behaviours()
        {
            if (behaviours != null)
                return behaviours;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (Component c in objects[i].components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                        list.Add(mb);
                }
            }
            behaviours = list;
            return list;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb.started && !mb.destroyed && !mb.sleeping && mb.isActiveAndEnabled;
        }

        internal static Component AddComponent(GameObject go, Type type, bool wake)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return go.transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: " + type.Name + " is not a component that can be added");
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.components.Add(c);
            behaviours = null;
            if (building != null)
            {
                c.sleeping = true;
                building.Add(c);
            }
            else if (wake)
            {
                Wake(c);
            }
            return c;
        }

        // GetComponent on a blank object (a scene object or prefab the loader made) adds the missing component, its fields filled.
        internal static Component AddToBlank(GameObject go, Type type)
        {
            // Unity's GetComponent only looks up, so a missing component gives null there, as it
            // does here for any object that is not blank.
            if (!go.blank || go.destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract
                || type.IsInterface || type.ContainsGenericParameters || typeof(Transform).IsAssignableFrom(type))
                return null;
            Component c = null;
            Build(delegate
            {
                c = AddComponent(go, type, true);
                SceneLoader.Fill(c, go, 1);
            });
            return c;
        }

        // Runs make with components collected, then wakes them (Awake, OnEnable) in the order they were added.
        internal static void Build(Action make)
        {
            List<Component> outer = building;
            List<Component> added = new List<Component>();
            building = added;
            try
            {
                make();
            }
            finally
            {
                building = outer;
            }
            if (outer != null)
            {
                outer.AddRange(added);
                return;
            }
            foreach (Component c in added)
                c.sleeping = false;
            foreach (Component c in added)
                Wake(c);
        }

        static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.sleeping || mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy)
                return;
            if (mb.m_Enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
        }

        // The object's activeInHierarchy may have changed (SetActive, SetParent): Awake/OnEnable or OnDisable below it.
        internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now != wasActive && !go.destroyed)
                ApplyActive(go, now);
        }

        static void ApplyActive(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.sleeping || mb.destroyed)
                    continue;
                if (active)
                {
                    Wake(mb);
                }
                else
                {
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        Call(mb, "OnDisable");
                    }
                    StopAllCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && !child.gameObject.destroyed)
                    ApplyActive(child.gameObject, active);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (delay <= 0f)
            {
                if (obj.pendingDestroy)
                    return;
                obj.pendingDestroy = true;
            }
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void FlushDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Key.pendingDestroy || entry.Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            behaviours = null;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                        Disable(c as MonoBehaviour);
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && !mb.destroyed)
                            Call(mb, "OnDestroy");
                    }
                }
                go.transform.Detach();
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.components)
                        Forget(c);
                }
                behaviours = null;
            }
            else if (comp != null)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it too but logs
                // an error.
                if (comp is Transform)
                    return;
                MonoBehaviour mb = comp as MonoBehaviour;
                Disable(mb);
                if (mb != null && mb.awoken)
                    Call(mb, "OnDestroy");
                Forget(comp);
                comp.gameObject.components.Remove(comp);
                behaviours = null;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, all);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb != null && mb.enabledCalled && !mb.destroyed)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
                return;
            StopAllCoroutines(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
            sceneScripts.Remove(mb);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            methods[key] = found;
            return found;
        }

        // Calls a message or method by name (any visibility); an exception is printed and the loop goes on.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            return m == null ? null : Invoke(mb, m, name, args);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, string name, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, mb.GetType().Name + "." + name);
            }
            catch (ArgumentException e)
            {
                Report(e, mb.GetType().Name + "." + name);
            }
            return null;
        }

        static readonly string[] FrameMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        const int FixedUpdateMessage = 0, UpdateMessage = 1, LateUpdateMessage = 2, OnGUIMessage = 3;

        // Calls a per-frame message on every running behaviour that has it (methods looked up once per behaviour).
        static void Send(int message)
        {
            // Behaviours get each message in object order and then component order; Unity follows
            // the Script Execution Order settings and otherwise promises no order.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.frameMethods == null)
                {
                    mb.frameMethods = new MethodInfo[FrameMessages.Length];
                    for (int i = 0; i < FrameMessages.Length; i++)
                        mb.frameMethods[i] = FindMethod(mb.GetType(), FrameMessages[i], 0);
                }
                MethodInfo m = mb.frameMethods[message];
                if (m != null && Runs(mb))
                    Invoke(mb, m, FrameMessages[message], new object[0]);
            }
        }

        // Prints an exception as one line, as Unity logs it and goes on.
        public static void Report(Exception e, string where)
        {
            string message = (e.Message ?? "").Replace("\r\n", "\n").Replace("\n", " | ");
            Console.Out.WriteLine("exception: " + e.GetType().Name + ": " + message + " at " + where);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine, methodName ?? IteratorName(routine));
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(mb, hasValue ? new object[] { value } : new object[0]);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, mb.GetType().Name + "." + methodName);
                return null;
            }
            return StartCoroutine(mb, routine, methodName);
        }

        static string IteratorName(IEnumerator e)
        {
            string n = e.GetType().Name;
            int open = n.IndexOf('<');
            int close = n.IndexOf('>');
            return open >= 0 && close > open ? n.Substring(open + 1, close - open - 1) : n;
        }

        // Runs the coroutine until it yields something to wait for.
        static void Step(Coroutine co)
        {
            co.lastStepFrame = Time.frameCount;
            co.endOfFrame = false;
            co.waitFor = null;
            co.resumeTime = 0f;
            // A coroutine that never waits (e.g. a loop over finished work) is held to the next frame, not spun forever.
            for (int steps = 0; !co.done && steps < 100000; steps++)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    string method = top.GetType().Name.StartsWith("<") ? IteratorName(top) : co.methodName;
                    Report(e, co.owner.GetType().Name + "." + method);
                    Finish(co);
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                // Only WaitForSeconds, WaitForEndOfFrame, Coroutine and nested IEnumerator values
                // are waited on; any other yielded object, such as a WWW or an AsyncOperation,
                // resumes on the next frame, where Unity holds the coroutine until that object is
                // done.
                object y = top.Current;
                if (y is WaitForSeconds)
                {
                    co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.endOfFrame = true;
                    return;
                }
                if (y is Coroutine)
                {
                    Coroutine other = (Coroutine)y;
                    if (other.done)
                        continue;
                    co.waitFor = other;
                    return;
                }
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                // null or anything else: the next frame.
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            routines.Remove(co);
        }

        static void ResumeRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (endOfFrame)
                {
                    if (co.endOfFrame)
                        Step(co);
                    continue;
                }
                if (co.endOfFrame || co.lastStepFrame == Time.frameCount)
                    continue;
                if (co.waitFor != null && !co.waitFor.done)
                    continue;
                if (Time.time + 1e-4f < co.resumeTime)
                    continue;
                Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Coroutine co, IEnumerator routine, string methodName)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner != (object)mb)
                    continue;
                if (c == co || (routine != null && c.root == routine) || (methodName != null && c.methodName == methodName))
                    Finish(c);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner == (object)mb)
                    Finish(c);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (!invokes.Contains(call) || call.time > Time.time + 1e-4f)
                    continue;
                if (call.repeat > 0f)
                    call.time += call.repeat;
                else
                    invokes.Remove(call);
                if (call.owner.destroyed)
                    continue;
                if (FindMethod(call.owner.GetType(), call.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
                else
                    Call(call.owner, call.method);
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component)
                source = ((Component)original).gameObject;
            if (source == null)
            {
                Object copy = original.CloneShallow();
                copy.destroyed = false;
                copy.pendingDestroy = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            Build(delegate
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                root = CloneTree(source, map, pairs);
                foreach (KeyValuePair<Component, Component> pair in pairs)
                    CopyFields(pair.Key, pair.Value, map);
                root.name = source.name + "(Clone)";
                Transform t = root.transform;
                Transform s = source.transform;
                if (parent != null && !worldPositionStays && !position.HasValue)
                {
                    t.SetParent(parent, false);
                }
                else
                {
                    t.position = s.position;
                    t.rotation = s.rotation;
                    if (parent != null)
                        t.SetParent(parent, true);
                }
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
            });
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.hideFlags = src.hideFlags;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.blank = src.blank;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            ((RectTransform)go.transform).CopyRect((RectTransform)src.transform);
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = IsStub(c.GetType()) ? (Component)c.CloneShallow() : (Component)Activator.CreateInstance(c.GetType(), true);
                copy.destroyed = false;
                copy.pendingDestroy = false;
                copy.m_GameObject = go;
                Behaviour b = copy as Behaviour;
                if (b != null)
                    b.m_Enabled = ((Behaviour)c).m_Enabled;
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null)
                {
                    mb.awoken = false;
                    mb.started = false;
                    mb.enabledCalled = false;
                }
                go.components.Add(copy);
                behaviours = null;
                copy.sleeping = true;
                building.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                if (child.gameObject.destroyed)
                    continue;
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Copies what Unity would copy: a script's serialized fields (a stand-in component's fields all), references into the
        // cloned hierarchy pointing at the clones, lists and serializable objects copied, runtime event listeners not copied.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = IsStub(t);
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral)
                        continue;
                    if (!stub && (f.IsInitOnly || !IsSerialized(f)))
                        continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, stub, 0));
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                return false;
            Type t = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer)
                return false;
            return !t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>) || t.IsValueType;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, bool stub, int depth)
        {
            // Strings pass as they are, null included; Unity's serializer stores a null string as
            // empty, so its clone would get "".
            if (v == null || v is string || v.GetType().IsValueType)
                return v;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (v is Delegate)
                return null;
            Type type = v.GetType();
            if (v is UnityEventBase)
                return Activator.CreateInstance(type, true);
            if (depth > 8)
                return v;
            Array array = v as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map, stub, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                    list.Add(CloneValue(item, map, stub, depth + 1));
                return list;
            }
            // A [Serializable] object is copied with all its fields, private unserialized ones
            // too, and a null one stays null; Unity copies only its serialized fields and gives a
            // serialized class field a new instance rather than null.
            if (!stub && type.IsDefined(typeof(SerializableAttribute), false) && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal)))
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", AnyInstance).Invoke(v, null);
                foreach (FieldInfo f in type.GetFields(AnyInstance))
                {
                    if (!f.IsLiteral)
                        f.SetValue(copy, CloneValue(f.GetValue(v), map, stub, depth + 1));
                }
                return copy;
            }
            // Any other class instance, such as one whose class lacks [Serializable], is shared
            // with the original here, while Unity would not serialize that field and the clone
            // would keep the value its constructor made.
            return v;
        }
    }
}
