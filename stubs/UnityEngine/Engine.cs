// Stand-in for the engine's player loop, which the host drives: scenes built by registered builders,
// frames of 0.02 s, keys, the lifecycle messages, Invoke and coroutines. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameSeconds = 0.02;
        public static string sceneName;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double now;
        internal static bool building;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Timed> routines = new List<Timed>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;

        class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        // A prefab never runs and survives scene loads; Instantiate makes live copies of it.
        public static void MakePrefab(GameObject root)
        {
            root.isAsset = true;
        }

        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => !go.IsAsset).ToList();
        }

        public static IEnumerable<T> Live<T>()
        {
            return LiveObjects().SelectMany(go => go.components).OfType<T>().ToList();
        }

        public static void Frame()
        {
            if (pendingScene != null)
                Load();
            // Each frame here lasts exactly 0.02 s times timeScale, unlike the engine, where
            // deltaTime follows the real time the last frame took.
            Time.deltaTime = (float)(FrameSeconds * Time.timeScale);
            now += FrameSeconds * Time.timeScale;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();

            List<MonoBehaviour> fresh;
            while ((fresh = Live<MonoBehaviour>().Where(mb => !mb.started && Runs(mb)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in fresh.Where(Runs))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started && Runs(mb))
                    Call(mb, "Update");
            }
            foreach (Timed t in invokes.Where(Due).ToList())
            {
                invokes.Remove(t);
                if (!t.owner.destroyed)
                    Call(t.owner, t.method);
            }
            foreach (Timed t in routines.ToList())
            {
                if (t.owner.destroyed || !t.owner.gameObject.activeInHierarchy)
                    routines.Remove(t);
                else if (Due(t))
                    Step(t);
            }
            keysDown.Clear();
        }

        // Forgets everything without running any script: a fresh engine for the next test.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            scenes.Clear();
            resources.Clear();
            invokes.Clear();
            routines.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            pendingScene = null;
            sceneName = null;
            quit = false;
            now = 0;
            Time.timeScale = 1;
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.isAsset && !go.keep).ToList())
                DestroyObject(go, true);
            sceneName = name;
            int first = objects.Count;
            building = true;
            try
            {
                // A name that no builder was registered under throws KeyNotFoundException here, at
                // the start of the next frame, unlike the engine, which logs an error and keeps
                // the current scene.
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null && !go.isAsset).ToList())
            {
                if (!go.destroyed && go.activeSelf)
                    WakeTree(go);
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>().Where(mb => mb.awoken))
                Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject go in LiveObjects().Where(go => go.transform.parent == null))
                DestroyObject(go, true);
            quit = true;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children)
                all.AddRange(Tree(child.gameObject));
            return all;
        }

        static IEnumerable<MonoBehaviour> Scripts(List<GameObject> tree)
        {
            return tree.SelectMany(g => g.components).OfType<MonoBehaviour>();
        }

        static bool Due(Timed t)
        {
            return t.due <= now + 1e-6;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabled)
                Call(mb, "OnEnable");
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (MonoBehaviour mb in Scripts(Tree(go)).ToList())
                Wake(mb);
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour mb in Scripts(Tree(go)).Where(Runs).ToList())
                Call(mb, "OnDisable");
        }

        /// <summary>
        /// The hierarchy is marked destroyed and leaves the object list at once, unlike the engine,
        /// where Destroy takes effect only after the current frame's Update loop.
        /// </summary>
        internal static void DestroyObject(GameObject go, bool notify)
        {
            if (go.destroyed)
                return;
            List<GameObject> tree = Tree(go);
            List<MonoBehaviour> scripts = Scripts(tree).ToList();
            if (notify && !go.IsAsset)
            {
                foreach (MonoBehaviour mb in scripts.Where(Runs).ToList())
                    Call(mb, "OnDisable");
                foreach (MonoBehaviour mb in scripts.Where(mb => mb.awoken))
                    Call(mb, "OnDestroy");
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            go.transform.parent = null;
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                if (Runs(mb))
                    Call(mb, "OnDisable");
                if (mb.awoken)
                    Call(mb, "OnDestroy");
            }
            // The component is gone at once, also unlike the engine's end-of-frame Destroy.
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // A live copy of a prefab's hierarchy: references into the hierarchy point into the copy,
        // everything else (materials, textures, clips, other objects) stays shared.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            foreach (GameObject g in Tree(original))
            {
                // Each copy keeps its original's name, unlike the engine, which appends "(Clone)"
                // to the instantiated root.
                map[g] = g.Clone();
                foreach (Component c in g.components)
                    map[c] = c.Clone();
            }
            foreach (Object copy in map.Values)
                Remap(copy, map);
            GameObject root = (GameObject)map[original];
            root.isAsset = false;
            root.keep = false;
            root.transform.parent = null;
            objects.AddRange(map.Values.OfType<GameObject>());
            if (root.activeSelf)
                WakeTree(root);
            return root;
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type type = copy.GetType(); type != typeof(object); type = type.BaseType)
            {
                // Only fields holding an engine object directly, or arrays and generic lists of
                // them, are remapped. Any other reference field, such as a list of numbers or a
                // plain class instance, is shared between the original and the copy after
                // MemberwiseClone, unlike the engine, where Instantiate copies serialized values.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        field.SetValue(copy, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied.GetValue(i) is Object item && map.TryGetValue(item, out Object m))
                                copied.SetValue(m, i);
                        }
                        field.SetValue(copy, copied);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copied = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                            copied.Add(item is Object i && map.TryGetValue(i, out Object m) ? m : item);
                        field.SetValue(copy, copied);
                    }
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Timed { owner = owner, method = method, due = now + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(t => t.owner == owner && t.method == method);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Timed t = new Timed { owner = owner, routine = routine };
            routines.Add(t);
            Step(t);
        }

        static void Step(Timed t)
        {
            if (!t.routine.MoveNext())
                routines.Remove(t);
            else
                t.due = now + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // Calls a method by name, private ones too, as the engine sends its messages. An exception
        // is printed and the run goes on, as in the engine's console.
        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            }
            return methods[(type, name, arguments)] = found;
        }
    }
}
