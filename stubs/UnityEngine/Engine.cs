// Stand-in for the Unity engine's player loop: the life cycle of the objects (Awake, Start,
// FixedUpdate in 0.02 s steps, Update, coroutines, delayed Destroy, OnDestroy), messages found by
// name, copies of hierarchies for Instantiate, and scene building. The console player drives it a
// frame at a time. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static bool _building;
        private static float _fixedTime;
        private static int _frame;
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float WakeAt;
            public int Frame;
        }

        /// <summary>
        /// Every object in the scene, in the order made: what the player prints and looks through.
        /// </summary>
        public static IReadOnlyList<GameObject> SceneObjects => Objects;

        internal static void Register(GameObject go) => Objects.Add(go);

        /// <summary>
        /// Takes an object out of the scene, as a prefab that is only copied.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            Objects.Remove(go);
            foreach (Transform child in go.transform.Children)
            {
                MakePrefab(child.gameObject);
            }
        }

        /// <summary>
        /// Makes objects that wake only when the whole of them is made (prefabs, a scene's parts).
        /// </summary>
        public static void Build(Action make)
        {
            _building = true;
            try
            {
                make();
            }
            finally
            {
                _building = false;
            }
        }

        /// <summary>
        /// Replaces the scene: every object but the DontDestroyOnLoad ones goes, the new scene is
        /// built, then its active objects wake.
        /// </summary>
        public static void BuildScene(Action make)
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && !o.KeptOnLoad).ToList())
            {
                DestroyNow(root);
            }
            Build(make);
            // Only Awake is sent on load; Unity follows each Awake with OnEnable, which is not
            // sent here.
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null).ToList())
            {
                AwakeTree(root);
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (_building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.Components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.Awoken)
                {
                    behaviour.Awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in go.transform.Children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        private static bool Alive(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static List<MonoBehaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>
        /// One frame: Start for behaviours new to it, the fixed steps that fall in it (each with its
        /// triggers), Update, coroutines, destroys that are due, then a scene load if one was asked.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            _frame++;
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.Started))
            {
                if (Alive(behaviour) && !behaviour.Started)
                {
                    behaviour.Started = true;
                    Send(behaviour, "Start");
                }
            }
            _fixedTime += deltaTime;
            // No limit on how many fixed steps a long frame runs, unlike Unity, whose maximum
            // allowed timestep caps them.
            while (_fixedTime >= FixedStep - 0.0001f)
            {
                _fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = deltaTime;
            Broadcast("Update");
            RunRoutines();
            RunDestroys();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Sends a message to every started, enabled behaviour of the active objects.
        /// </summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.Started))
            {
                if (Alive(behaviour))
                {
                    Send(behaviour, message, args);
                }
            }
        }

        /// <summary>
        /// Calls the behaviour's method of that name, private ones too, as Unity's messages do;
        /// a script's exception is logged, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + message + "/" + args.Length;
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                _methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(type.Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body };
            if (Step(routine))
            {
                _routines.Add(routine);
            }
            return new Coroutine();
        }

        private static bool Step(Routine routine)
        {
            try
            {
                if (!routine.Body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(routine.Owner.GetType().Name + " coroutine: " + e);
                return false;
            }
            // Any yield but WaitForSeconds resumes next frame, a nested coroutine or
            // WaitForFixedUpdate included; Unity waits for a yielded coroutine to finish and
            // resumes WaitForFixedUpdate after the fixed step.
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.WakeAt = Time.time + (wait == null ? 0f : wait.Seconds);
            routine.Frame = _frame;
            return true;
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in _routines.ToList())
            {
                if (routine.Owner.IsDestroyed || !routine.Owner.gameObject.activeInHierarchy)
                {
                    _routines.Remove(routine);
                }
                else if (routine.Frame < _frame && Time.time + 0.0001f >= routine.WakeAt && !Step(routine))
                {
                    _routines.Remove(routine);
                }
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            _destroys.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> due in _destroys.Where(d => d.Value <= Time.time + 0.0001f).ToList())
            {
                _destroys.Remove(due);
                DestroyNow(due.Key);
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.IsDestroyed)
            {
                return;
            }
            target.IsDestroyed = true;
            if (target is Component component)
            {
                // A destroyed component is only detached: a MonoBehaviour gets no OnDestroy here,
                // unlike Unity, which calls it.
                component.gameObject.Detach(component);
                return;
            }
            GameObject go = (GameObject)target;
            foreach (Transform child in go.transform.Children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            // Only OnDestroy is sent; Unity first sends OnDisable to the enabled behaviours of an
            // active object, which this stub does not.
            foreach (MonoBehaviour behaviour in go.Components.OfType<MonoBehaviour>().Where(b => b.Awoken))
            {
                Send(behaviour, "OnDestroy");
            }
            go.transform.parent?.RemoveChild(go.transform);
            Objects.Remove(go);
        }
    }

    internal static class Cloner
    {
        public static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component original && !(original is Transform))
                {
                    CopyFields(original, (Component)pair.Value, map);
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            parent?.AddChildKeepingLocal(go.transform);
            foreach (Component component in source.Components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                go.Attach(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.Children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            if (!source.activeSelf)
            {
                go.SetActive(false);
            }
            return go;
        }

        /// <summary>
        /// A script's public fields are copied, as Unity serializes them; an engine component's
        /// fields are copied whole, but for its life-cycle state.
        /// </summary>
        private static void CopyFields(Component original, Component copy, Dictionary<Object, Object> map)
        {
            bool engineType = original.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = original.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, a script's private [SerializeField] fields are not copied,
                    // while public fields Unity would not serialize, such as dictionaries, are. A
                    // list or a [Serializable] class value is shared by reference, where Unity
                    // gives the copy its own.
                    if ((engineType || field.IsPublic) && t != typeof(MonoBehaviour))
                    {
                        field.SetValue(copy, Remap(field.GetValue(original), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
