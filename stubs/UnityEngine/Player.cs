// Stand-in for the Unity engine: the player loop that hosts the scripts. It calls their messages as Unity does,
// runs frames with their fixed steps, loads scenes and prefabs from the tables the host fills, and clones objects.
// Host entries: AddScene, AddPrefab, RunFrame, Key, Touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static bool running;
        internal static event Action tick;
        internal static event Action quitting;

        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        static int building;
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static string pendingScene;
        static bool pendingAdditive;
        static AsyncOperation pendingOperation;
        static float fixedTime;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>Registers a scene by name, in build order; build creates its objects when it is loaded.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            scenes[name] = build;
        }

        /// <summary>Registers the prefab that Resources.Load(path) returns; it is built on first use and is never live.</summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        /// <summary>Runs one frame: Start, the fixed steps that fall in it with physics, Update, Invoke, tweens, LateUpdate, then destruction and scene loading.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            running = true;
            Time.Advance(deltaTime);
            float frameDelta = Time.deltaTime;
            StartPhase();
            fixedTime += frameDelta;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            SendAll("Update");
            RunInvokes();
            if (tick != null)
            {
                tick();
            }
            SendAll("LateUpdate");
            // OnAnimatorIK goes, with layer index 0, to every enabled Animator after LateUpdate;
            // Unity calls it during the animation update, before LateUpdate, once for each layer
            // that has IK Pass turned on.
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                if (animator.enabled)
                {
                    SendTo(animator.gameObject, "OnAnimatorIK", 0);
                }
            }
            DestroyDue();
            if (pendingScene != null)
            {
                if (pendingOperation == null || pendingOperation.Step())
                {
                    LoadPending();
                }
            }
            Input.EndFrame();
        }

        public static void Key(KeyCode key, bool down)
        {
            Input.SetKey(key, down);
        }

        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.SetTouch(fingerId, position, phase);
        }

        // ---- messages ----

        static MethodInfo FindMessage(Type type, string message)
        {
            Dictionary<string, MethodInfo> cache;
            if (!messages.TryGetValue(type, out cache))
            {
                messages[type] = cache = new Dictionary<string, MethodInfo>();
            }
            MethodInfo found;
            if (!cache.TryGetValue(message, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
                        {
                            found = m;
                        }
                    }
                }
                cache[message] = found;
            }
            return found;
        }

        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            MethodInfo method = FindMessage(script.GetType(), message);
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && (argument == null || !parameters[0].ParameterType.IsInstanceOfType(argument)))
            {
                return;
            }
            try
            {
                method.Invoke(script, parameters.Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendTo(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && script.awoken && !script.destroyed)
                {
                    Send(script, message, argument);
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (GameObject go in world.ToArray())
            {
                for (int i = 0; i < go.components.Count; i++)
                {
                    MonoBehaviour script = go.components[i] as MonoBehaviour;
                    if ((object)script != null && script.started && script.onEnabled && !script.destroyed)
                    {
                        Send(script, message);
                    }
                }
            }
        }

        // Unity leaves the order of Start between objects open; here the objects made last start first.
        static void StartPhase()
        {
            bool any = true;
            while (any)
            {
                any = false;
                GameObject[] objects = world.ToArray();
                Array.Reverse(objects);
                foreach (GameObject go in objects)
                {
                    for (int i = 0; i < go.components.Count; i++)
                    {
                        MonoBehaviour script = go.components[i] as MonoBehaviour;
                        if ((object)script != null && !script.started && script.onEnabled && !script.destroyed)
                        {
                            script.started = true;
                            any = true;
                            Send(script, "Start");
                        }
                    }
                }
            }
        }

        // ---- lifecycle ----

        internal static void Activate(MonoBehaviour script)
        {
            if (building > 0)
            {
                if (!pendingAwake.Contains(script))
                {
                    pendingAwake.Add(script);
                }
                return;
            }
            GameObject go = script.gameObject;
            if (script.destroyed || !go.live || !go.activeInHierarchy)
            {
                return;
            }
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.enabled && !script.onEnabled && !script.destroyed && go.activeInHierarchy)
            {
                script.onEnabled = true;
                Send(script, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour script)
        {
            if (script.onEnabled)
            {
                script.onEnabled = false;
                Send(script, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (active)
                {
                    Activate(script);
                }
                else if (!script.gameObject.activeInHierarchy)
                {
                    Deactivate(script);
                }
            }
        }

        static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            if (building == 0)
            {
                MonoBehaviour[] awake = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour script in awake)
                {
                    Activate(script);
                }
            }
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> entry in pendingDestroy.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    pendingDestroy.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.SetParent(null, false);
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.destroyed = true;
                world.Remove(go);
                return;
            }
            MonoBehaviour script = obj as MonoBehaviour;
            if (script != null)
            {
                Deactivate(script);
                if (script.awoken)
                {
                    Send(script, "OnDestroy");
                }
            }
            obj.destroyed = true;
            Component component = obj as Component;
            // Destroying a Transform here marks it destroyed but leaves it on its object; Unity
            // refuses to destroy a Transform and logs an error instead.
            if (component != null && !(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        // ---- Invoke ----

        internal static void InvokeLater(MonoBehaviour script, string method, float delay)
        {
            invokes.Add(Tuple.Create(script, method, Time.time + delay));
        }

        static void RunInvokes()
        {
            foreach (Tuple<MonoBehaviour, string, float> entry in invokes.ToArray())
            {
                if (entry.Item3 <= Time.time)
                {
                    invokes.Remove(entry);
                    if (!entry.Item1.destroyed)
                    {
                        Send(entry.Item1, entry.Item2);
                    }
                }
            }
        }

        // ---- scenes and prefabs ----

        internal static string SceneName(int index)
        {
            return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null;
        }

        internal static int SceneIndex(string name)
        {
            return sceneNames.IndexOf(name);
        }

        internal static void RequestScene(string name, bool additive, AsyncOperation operation)
        {
            running = true;
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
            pendingAdditive = additive;
            pendingOperation = operation;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            if (!pendingAdditive)
            {
                foreach (GameObject go in world.ToArray())
                {
                    if (go.transform.parent == null && !go.keep)
                    {
                        DestroyNow(go);
                    }
                }
                Application.loadedLevelName = name;
                Application.loadedLevel = SceneIndex(name);
            }
            Build(scenes[name]);
            DestroyDue();
            if (operation != null)
            {
                operation.Finish();
            }
        }

        internal static Object LoadPrefab(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && prefab)
            {
                return prefab;
            }
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build))
            {
                return null;
            }
            Build(() =>
            {
                prefab = build();
                foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.live = false;
                    world.Remove(t.gameObject);
                }
            });
            prefabs[path] = prefab;
            return prefab;
        }

        internal static void Quit()
        {
            foreach (GameObject go in world.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            if (quitting != null)
            {
                quitting();
            }
            pendingDestroy.Clear();
            invokes.Clear();
            pendingScene = null;
            pendingOperation = null;
            prefabs.Clear();
            fixedTime = 0;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Application.loadedLevelName = string.Empty;
            Application.loadedLevel = -1;
            PlayerPrefs.Save();
            running = false;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = null;
            Build(() =>
            {
                clone = CopyTree(source, map);
                clone.name = source.name + "(Clone)";
                clone.transform.localPosition = position ?? source.transform.position;
                clone.transform.localRotation = rotation ?? source.transform.rotation;
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            });
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            copy.transform.m_LocalPosition = source.transform.m_LocalPosition;
            copy.transform.m_LocalRotation = source.transform.m_LocalRotation;
            copy.transform.m_LocalScale = source.transform.m_LocalScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component added = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                    map[c] = added;
                    if (added is MonoBehaviour)
                    {
                        Activate((MonoBehaviour)added);
                    }
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static bool Serialized(FieldInfo field)
        {
            return !field.IsStatic && !field.IsInitOnly && !field.IsNotSerialized
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                && SerializableType(field.FieldType);
        }

        /// <summary>
        /// Any value type passes here, so a custom struct without [Serializable] is copied on
        /// Instantiate, and arrays and lists nest to any depth; Unity skips such structs and does
        /// not serialize nested containers such as a list of lists or an array of arrays.
        /// </summary>
        static bool SerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return SerializableType(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return SerializableType(type.GetGenericArguments()[0]);
            }
            return type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(field))
                    {
                        field.SetValue(copy, Remap(field.GetValue(source), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            // A null field of a plain serializable class stays null in the copy; Unity's
            // serializer cannot keep such a field null, so the clone gets a new default instance
            // there.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            object plain = value.GetType().GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(value.GetType()) : RuntimeHelpers.GetUninitializedObject(value.GetType());
            CopyFields(value, plain, map);
            return plain;
        }
    }
}
