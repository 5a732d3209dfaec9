// Stand-in for the Unity engine (not Unity's code): the scene, the player loop, cloning and the
// serializer's rules. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Root objects of the loaded scene, those kept across loads among them.
        /// </summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        /// <summary>
        /// Ticks the package stand-ins (tweens, timers) once a frame, after Update.
        /// </summary>
        internal static event Action frameUpdated;

        /// <summary>
        /// Drops the package stand-ins' running work when the engine starts afresh.
        /// </summary>
        internal static event Action restarted;

        private static bool loading;
        private static float fixedTime;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
            {
                foreach (var g in Subtree(child.gameObject)) yield return g;
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Subtree).ToList();
        }

        /// <summary>
        /// Marks an object made by a scene builder as an asset: never awake, updated or found.
        /// </summary>
        internal static T Asset<T>(T asset) where T : Object
        {
            if (asset is GameObject go)
            {
                roots.Remove(go);
                foreach (var g in Subtree(go)) g.isAsset = true;
            }
            return asset;
        }

        /// <summary>
        /// Brings each behaviour under the object in line with its state: Awake once it is active in
        /// the scene, then OnEnable or OnDisable as it goes live or stops.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || go.isAsset || go.destroyed) return;
            foreach (var g in Subtree(go).ToList())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    bool active = g.activeInHierarchy && !b.destroyed;
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    bool live = active && b.enabled && !b.destroyed;
                    if (live == b.live) continue;
                    b.live = live;
                    Send(b, live ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj || obj is Transform) return;
            if (obj is Component component)
            {
                Kill(component);
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject) obj;
            foreach (var g in Subtree(go).Reverse().ToList())
            {
                g.components.ForEach(Kill);
                g.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            kept.Remove(go);
        }

        private static void Kill(Component component)
        {
            if (component is MonoBehaviour b)
            {
                if (b.live) Send(b, "OnDisable");
                b.live = false;
                if (b.awoken) Send(b, "OnDestroy");
            }
            component.destroyed = true;
            component.onDestroy?.Invoke();
        }

        /// <summary>
        /// Copies the whole hierarchy: new components, serialized fields copied, references inside
        /// the copy pointed at the copies, then Awake and OnEnable on the copies.
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.SetParent(parent, false);
            Refresh(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.tag = source.tag;
            go.activeValue = source.activeValue;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var c = (Component) Activator.CreateInstance(component.GetType(), true);
                c.gameObject = go;
                if (c is Behaviour b) b.enabledValue = ((Behaviour) component).enabledValue;
                go.components.Add(c);
                map[component] = c;
            }
            foreach (var child in source.transform.children)
            {
                var copy = CopyTree(child.gameObject, map);
                copy.transform.Attach(go.transform);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map), i);
                return result;
            }
            var instance = NewInstance(value.GetType());
            if (value is IList list)
            {
                foreach (var item in list) ((IList) instance).Add(CopyValue(item, map));
            }
            else
            {
                CopyFields(value, instance, map);
            }
            return instance;
        }

        private static object NewInstance(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// The serializer's defaults: null lists, arrays and serializable classes become empty ones.
        /// </summary>
        internal static void FillDefaults(object target, int depth)
        {
            if (depth > 7) return;
            foreach (var field in SerializedFields(target.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) continue;
                if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass)
                {
                    var value = NewInstance(type);
                    FillDefaults(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Unity's rules: public or [SerializeField] fields, not static, readonly or [NonSerialized], of
        /// a type the serializer writes.
        /// </summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.Attributes.HasFlag(FieldAttributes.NotSerialized)
                        && Serializable(f.FieldType)));
            }
            return serializedFields[type] = list.ToArray();
        }

        private static bool Serializable(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract && !typeof(Object).IsAssignableFrom(type)) return false;
            if (type.IsArray) return Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type.Attributes.HasFlag(TypeAttributes.Serializable);
        }

        /// <summary>
        /// Calls a message such as Update on a behaviour, public or not, in its class or a base class.
        /// An exception is logged, as the engine does, and the loop goes on.
        /// </summary>
        internal static void Send(object target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        private static List<MonoBehaviour> Live()
        {
            return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
        }

        private static void Broadcast(string message)
        {
            foreach (var b in Live())
            {
                if (!b.started && b.live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                if (b.live) Send(b, message);
            }
        }

        /// <summary>
        /// One frame of the player loop: FixedUpdate per fixed step of scaled time, Update, the
        /// packages' ticks, LateUpdate, then the frame's destroys and scene load.
        /// </summary>
        internal static void Frame(float step)
        {
            Time.unscaledDeltaTime = step;
            float delta = step * Time.timeScale;
            Time.time += delta;
            fixedTime += delta;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = delta;
            Broadcast("Update");
            frameUpdated?.Invoke();
            Broadcast("LateUpdate");
            pendingDestroys.ToList().ForEach(DestroyNow);
            pendingDestroys.Clear();
            if (SceneManager.pending != null) Load(SceneManager.pending);
        }

        /// <summary>
        /// Replaces the scene's objects, but those kept across loads, with what the scene's builder
        /// makes; nothing awakes until the whole scene is built.
        /// </summary>
        internal static void Load(string scene)
        {
            SceneManager.pending = null;
            var build = SceneManager.scenes.FirstOrDefault(s => s.name == scene || SceneManager.scenes.IndexOf(s).ToString() == scene);
            if (build.name == null)
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            roots.Where(g => !kept.Contains(g)).ToList().ForEach(DestroyNow);
            loading = true;
            try
            {
                build.build();
            }
            finally
            {
                loading = false;
            }
            roots.ToList().ForEach(Refresh);
        }

        /// <summary>
        /// A fresh engine, as when the program starts: no objects, time, input or cached settings.
        /// </summary>
        internal static void Reset()
        {
            roots.ToList().ForEach(DestroyNow);
            pendingDestroys.Clear();
            SceneManager.scenes.Clear();
            SceneManager.pending = null;
            Resources.assets.Clear();
            Input.Reset();
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            PlayerPrefs.values = null;
            restarted?.Invoke();
        }
    }
}
