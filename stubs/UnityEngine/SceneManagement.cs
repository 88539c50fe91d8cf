// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene) and the scene loader: a scene is a row of the player's scene table (SceneDef); loading it makes one object per script and fills the fields the scene would have set with blank objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    // One scene of the table: build index, name, the project's scripts it holds.
    public class SceneDef
    {
        public int index;
        public string name;
        public Type[] scripts = new Type[0];
        // "Script.field" -> how many elements a list or array field gets (default SceneLoader.DefaultCount).
        public Dictionary<string, int> listCounts = new Dictionary<string, int>();
        // Called for each scene script after its fields are filled, before Awake.
        public Action<MonoBehaviour> setup;
        // Called for each script the player's "add" attaches, after its fields are filled, before Awake (the inspector
        // values a developer sets on a test script).
        public static Action<MonoBehaviour> added;
        // Script -> an earlier script of the scene whose object it sits on (default: an object of its own).
        public Dictionary<Type, Type> sameObject = new Dictionary<Type, Type>();

        public SceneDef(int index, string name, params Type[] scripts)
        {
            this.index = index;
            this.name = name;
            this.scripts = scripts;
        }
    }

    internal static class SceneLoader
    {
        /// <summary>
        /// Unity gives a list or array field with no saved elements none at all; here a null list
        /// or array field gets this many elements, each made by Make.
        /// </summary>
        public const int DefaultCount = 10;
        /// <summary>
        /// Filling stops three levels below the scene script, while Unity's serializer follows
        /// nested plain classes down to ten levels.
        /// </summary>
        const int MaxDepth = 3;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Load(SceneDef def)
        {
            // Unity prints nothing when a scene loads; this stub writes the scene's name and build
            // index to standard output.
            Console.Out.WriteLine("scene: " + def.name + " (" + def.index + ")");
            foreach (GameObject go in Engine.AllObjects().ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.persistent)
                    Engine.DestroyNow(go);
            }
            // Like Unity, OnLevelWasLoaded is not sent for the first scene.
            bool first = Engine.activeScene == null;
            Engine.activeScene = def;
            Engine.Build(delegate
            {
                List<MonoBehaviour> created = new List<MonoBehaviour>();
                foreach (Type t in def.scripts)
                {
                    Type host;
                    MonoBehaviour hostScript = def.sameObject != null && def.sameObject.TryGetValue(t, out host) ? created.Find(c => c.GetType() == host) : null;
                    GameObject go = hostScript != null ? hostScript.gameObject : new GameObject(t.Name);
                    go.blank = true;
                    MonoBehaviour mb = (MonoBehaviour)Engine.AddComponent(go, t, true);
                    created.Add(mb);
                    Engine.sceneScripts.Add(mb);
                }
                foreach (MonoBehaviour mb in created)
                    Fill(mb, mb.gameObject, 0);
                if (def.setup != null)
                {
                    foreach (MonoBehaviour mb in created)
                    {
                        try
                        {
                            def.setup(mb);
                        }
                        catch (Exception e)
                        {
                            Engine.Report(e, "SceneDef.setup(" + mb.GetType().Name + ")");
                        }
                    }
                }
            });
            Engine.FlushDestroys();
            if (first)
                return;
            foreach (GameObject go in Engine.AllObjects().ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && !mb.destroyed && go.activeInHierarchy
                        && Engine.FindMethod(mb.GetType(), "OnLevelWasLoaded", 1) != null)
                        Engine.Call(mb, "OnLevelWasLoaded", def.index);
                }
            }
        }

        // Fills the fields a scene would have set on target (a script, a stand-in component or a serializable object).
        public static void Fill(object target, GameObject owner, int depth)
        {
            Type type = target.GetType();
            bool stubTarget = Engine.IsStub(type) && !(target is ScriptableObject);
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (f.IsLiteral || f.IsInitOnly || !Engine.IsSerialized(f))
                        continue;
                    try
                    {
                        object value = f.GetValue(target);
                        object filled;
                        if (stubTarget)
                            filled = value == null && typeof(Object).IsAssignableFrom(f.FieldType) ? Make(f.FieldType, f.Name, owner, depth, target) : value;
                        else
                            filled = FillValue(f.FieldType, value, f.Name, type.Name + "." + f.Name, owner, depth, target);
                        if (!ReferenceEquals(filled, value))
                            f.SetValue(target, filled);
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, "scene loader " + type.Name + "." + f.Name);
                    }
                }
            }
        }

        static int Count(string key)
        {
            int n;
            SceneDef def = Engine.activeScene;
            if (def != null && def.listCounts != null && def.listCounts.TryGetValue(key, out n))
                return n;
            return DefaultCount;
        }

        static bool HasCount(string key)
        {
            SceneDef def = Engine.activeScene;
            return def != null && def.listCounts != null && def.listCounts.ContainsKey(key);
        }

        static object FillValue(Type type, object value, string name, string key, GameObject owner, int depth, object self)
        {
            if (type == typeof(string))
                return value ?? "";
            if (type.IsValueType)
                return value;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = (Array)value;
                if (array == null || (array.Length == 0 && HasCount(key)))
                    array = Array.CreateInstance(element, Count(key));
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                        array.SetValue(Make(element, name, owner, depth, self), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)value;
                if (list == null || (list.Count == 0 && HasCount(key)))
                {
                    list = list ?? (IList)Activator.CreateInstance(type);
                    int n = Count(key);
                    for (int i = 0; i < n; i++)
                    {
                        object item = Make(element, name, owner, depth, self);
                        if (item == null && element.IsValueType)
                            item = Activator.CreateInstance(element);
                        if (item == null)
                            break;
                        list.Add(item);
                    }
                }
                else
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] == null)
                            list[i] = Make(element, name, owner, depth, self);
                    }
                }
                return list;
            }
            if (value != null)
            {
                if (IsPlainSerializable(type) && depth < MaxDepth)
                    Fill(value, owner, depth + 1);
                return value;
            }
            return Make(type, name, owner, depth, self);
        }

        // A new value for an empty field: a blank object, the scene's script instance, a blank asset or a filled plain object.
        // A field of the filled component's own type refers to that component.
        static object Make(Type type, string name, GameObject owner, int depth, object self)
        {
            if (type == typeof(string))
                return "";
            if (type.IsValueType)
                return null;
            if (type == typeof(GameObject))
                return Blank(name, owner);
            // Unity leaves an unassigned component field null; here it gets a live scene script of
            // that type, the filled component itself, or a new blank one.
            if (typeof(Component).IsAssignableFrom(type))
            {
                foreach (MonoBehaviour mb in Engine.sceneScripts)
                {
                    if (!mb.destroyed && type.IsInstanceOfType(mb))
                        return mb;
                }
                if (self is Component && type.IsInstanceOfType(self))
                    return self;
                if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
                    return null;
                GameObject go = Blank(name, owner);
                if (typeof(Transform).IsAssignableFrom(type))
                    return go.transform;
                Component c = Engine.AddComponent(go, type, true);
                if (depth < MaxDepth)
                    Fill(c, go, depth + 1);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                // An unassigned asset field, which Unity leaves null, gets a new blank instance
                // here, of the first concrete subclass when the field's type is abstract.
                Object asset = MakeAsset(type);
                if (ReferenceEquals(asset, null))
                    return null;
                asset.name = name;
                if (asset is ScriptableObject && depth < MaxDepth)
                    Fill(asset, owner, depth + 1);
                return asset;
            }
            if (typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract)
                return Activator.CreateInstance(type, true);
            // The inspector keeps a curve field as an empty curve, never null.
            if (type == typeof(AnimationCurve))
                return new AnimationCurve();
            if (IsPlainSerializable(type) && depth < MaxDepth && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object o = Activator.CreateInstance(type, true);
                Fill(o, owner, depth + 1);
                return o;
            }
            return null;
        }

        static bool IsPlainSerializable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericType && !typeof(Object).IsAssignableFrom(type)
                && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal))
                && !Engine.IsStub(type);
        }

        // A blank object for a field, under a blank holder of its own below the owner (so code that reaches for the
        // field's parent panel, e.g. text.transform.parent.gameObject.SetActive(false), does not switch off the script).
        static GameObject Blank(string name, GameObject owner)
        {
            GameObject go = new GameObject(name);
            go.blank = true;
            if (owner != null)
            {
                GameObject holder = new GameObject(name + "Parent");
                holder.blank = true;
                holder.transform.SetParent(owner.transform, false);
                go.transform.SetParent(holder.transform, false);
            }
            return go;
        }

        // A blank asset: its parameterless constructor (any visibility); an abstract type gets its first concrete subclass.
        static Object MakeAsset(Type type)
        {
            if (type.IsAbstract)
            {
                Type concrete = null;
                foreach (Type t in type.Assembly.GetTypes())
                {
                    if (!t.IsAbstract && type.IsAssignableFrom(t) && HasDefaultConstructor(t))
                    {
                        concrete = t;
                        break;
                    }
                }
                if (concrete == null)
                    return null;
                type = concrete;
            }
            if (!HasDefaultConstructor(type))
                return null;
            return (Object)Activator.CreateInstance(type, true);
        }

        static bool HasDefaultConstructor(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal SceneDef def;

        public string name { get { return def != null ? def.name : null; } }
        public int buildIndex { get { return def != null ? def.index : -1; } }
    }

    /// <summary>
    /// Only the active scene and single-scene loads exist in this stub; Unity's SceneManager also
    /// offers additive and asynchronous loading and the sceneLoaded event.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { def = Engine.activeScene };
        }

        // Like Unity, the scene is loaded at the end of the current frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            SceneDef def = Engine.Scenes.Find(s => s.index == sceneBuildIndex);
            if (def == null)
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
            else
                Engine.pendingScene = def;
        }

        public static void LoadScene(string sceneName)
        {
            // Only the scene's name is matched here; Unity's LoadScene also accepts the scene's
            // path.
            SceneDef def = Engine.Scenes.Find(s => s.name == sceneName);
            if (def == null)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                Engine.pendingScene = def;
        }
    }
}
