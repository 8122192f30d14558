// Stand-in for the Unity engine's player loop, not the real engine. Engine is the stand-in's own
// entry for the host (example/ or tests): it registers scene builders, marks prefabs and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static List<GameObject> scene = new List<GameObject>();
        private static List<Component> pendingAwake = new List<Component>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingLevel;
        internal static bool pendingAdditive;
        /// <summary>True while a frame runs the scripts: a component they add wakes at once, as in the engine.</summary>
        private static bool inFrame;

        /// <summary>Gives the builder that makes a scene's objects when Application.LoadLevel opens it.</summary>
        public static void AddScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Takes an object and its children out of the scene: it only lives through Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                g.prefab = true;
                scene.Remove(g);
                pendingAwake.RemoveAll(c => c.gameObject == g);
            }
            return go;
        }

        /// <summary>Empties the scene and the stand-in's state, as a new start of the program.</summary>
        public static void Reset()
        {
            ClearScene();
            toDestroy.Clear();
            builders.Clear();
            pendingLevel = null;
            inFrame = false;
            Application.loadedLevelName = string.Empty;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            AudioListener.volume = 1;
        }

        static void ClearScene()
        {
            foreach (GameObject g in scene.ToArray()) Kill(g);
            scene.Clear();
            pendingAwake.Clear();
            Physics.Reset();
        }

        /// <summary>Runs frames of the given length, in seconds of unscaled time.</summary>
        public static void Run(int frames, float step)
        {
            for (int i = 0; i < frames; i++) Step(step);
        }

        public static void Step(float step)
        {
            Time.Advance(step);
            Input.NextFrame();
            FlushAwake();
            inFrame = true;
            foreach (Behaviour b in LiveBehaviours())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            Physics.Step();
            Each("Update");
            foreach (Behaviour b in LiveBehaviours())
                if (b is MonoBehaviour m && b.gameObject.activeInHierarchy) m.StepCoroutines();
            Each("LateUpdate");
            // OnGUI runs once per frame here, while Unity calls it once per GUI event, usually
            // more than once a frame.
            Each("OnGUI");
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            inFrame = false;
            if (pendingLevel != null) OpenLevel();
        }

        static void Each(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static void OpenLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            if (!pendingAdditive) ClearScene();
            Application.loadedLevelName = level;
            Action builder;
            if (builders.TryGetValue(level, out builder)) builder();
            FlushAwake();
        }

        internal static List<GameObject> LiveObjects()
        {
            return scene.FindAll(g => !g.destroyed && g.activeInHierarchy);
        }

        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in LiveComponents())
                if (c is Behaviour b && b.awoken) list.Add(b);
            return list;
        }

        internal static List<Component> LiveComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in LiveObjects()) list.AddRange(g.components);
            return list.FindAll(c => !c.destroyed);
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
            return list;
        }

        internal static void Register(GameObject go) { scene.Add(go); }

        internal static void Added(Component c)
        {
            if (c.gameObject.prefab) return;
            pendingAwake.Add(c);
            if (inFrame) FlushAwake();
        }

        internal static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                List<Component> now = pendingAwake;
                pendingAwake = new List<Component>();
                foreach (Component c in now)
                    if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy) Awake(c);
            }
        }

        static void Awake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.prefab || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) { c.awoken = true; continue; }
                if (nowActive)
                {
                    if (!c.awoken) Awake(c);
                    else if (b.enabled) Call(c, "OnEnable");
                }
                else if (c.awoken)
                {
                    if (b.enabled) Call(c, "OnDisable");
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
                }
            }
        }

        /// <summary>Sends a message to every script on the object that has a method of that name.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            if (go == null) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, message, arg);
        }

        /// <summary>Calls a script's method by name, private or inherited, with or without its one argument.</summary>
        internal static object Call(Component c, string message, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), message);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb && message == "Start")
                    mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>A script's exception goes to standard error and the frame goes on, as in the engine.</summary>
        internal static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Kill(go);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) m.StopAllCoroutines();
            }
            else o.destroyed = true;
        }

        /// <summary>
        /// Neither this nor DestroyNow calls OnDisable or OnDestroy, unlike Unity, which calls
        /// OnDestroy on scripts that have woken.
        /// </summary>
        static void Kill(GameObject root)
        {
            foreach (GameObject g in Subtree(root))
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
                }
                scene.Remove(g);
            }
        }

        /// <summary>Copies an object with its children and scripts; references into the copy point into the copy.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            // Anything other than a GameObject or a component comes back as the same instance,
            // unlike Unity, which returns a copy of any Object.
            if (!(original is GameObject) && !(original is Component))
                return original;
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (GameObject n in Subtree(copy))
                foreach (Component c in n.components) pendingAwake.Add(c);
            FlushAwake();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            if (parent != null) { parent.children.Add(copy.transform); SetParentField(copy.transform, parent); }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly FieldInfo parentField = typeof(Transform).GetField("parentTransform", BindingFlags.Instance | BindingFlags.NonPublic);

        static void SetParentField(Transform t, Transform parent) { parentField.SetValue(t, parent); }

        /// <summary>The fields the engine keeps of a script: public or [SerializeField], writable, not events.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Plain values are shared, not copied. A list, an array of non-Object elements or a
            // serializable class object ends up as the same instance in both original and copy,
            // unlike Unity, which gives the copy its own.
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>As the engine loads a script: its serialized arrays, strings and plain serializable
        /// objects are never null.</summary>
        internal static void Deserialize(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft == typeof(string)) f.SetValue(c, string.Empty);
                else if (ft.IsClass && ft.GetCustomAttribute<SerializableAttribute>() != null && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && (object)o != null && map.ContainsKey(o)) return map[o];
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
