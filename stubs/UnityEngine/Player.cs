// Stand-in for the Unity player loop: wakes the scene, runs frames of fixed steps, Update,
// coroutines, Invoke timers and deferred destroys on game time, and clones objects for
// Instantiate. Also Time and Input, which the player feeds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Outside fixed steps this is always one sixtieth of a second, because each Frame moves
        /// the clock by exactly that much, whereas Unity reports the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Player.inFixedStep ? fixedDeltaTime : 1f / 60f; } }
        /// <summary>
        /// In this stub the value is fixed at 0.02 and read-only, whereas in Unity 0.02 is only the
        /// default and scripts may set another value.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time, because Frame leaves it unchanged
        /// during the fixed-step loop, whereas Unity returns Time.fixedTime there.
        /// </summary>
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get; private set; }
        private static bool held, down, up;

        /// <summary>
        /// Only button 0 can ever report down or up here, whereas Unity also tracks the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        // The player's mouse: button 0 goes down, moves or goes up at a screen pixel for the next frame.
        public static void SetMouse(bool pressed, Vector3 position)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }
    }

    public static class Player
    {
        public static bool running { get; private set; }
        public static int errorCount { get; private set; }
        internal static bool inFixedStep;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static float fixedTime;
        private static long tick;

        private class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        /// <summary>Destroys every object of the previous scene and stops the clock.</summary>
        public static void Clear()
        {
            running = false;
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            fixedTime = 0;
            errorCount = 0;
            Input.SetMouse(false, Vector3.zero);
            Input.EndFrame();
        }

        /// <summary>Starts the player: the objects built so far wake in creation order.</summary>
        public static void Start()
        {
            running = true;
            foreach (var b in behaviours.ToArray())
                if (!b.awakened && !b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.inPrefab) Wake(b);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += 1f / 60f;
            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixedStep = true;
                SendAll("FixedUpdate");
                Guard(Physics2D.Simulate);
                ResumeCoroutines(c => c.waitingFor is WaitForFixedUpdate);
                inFixedStep = false;
            }
            RunStarts();
            // Only Update is sent in this phase of the frame. Unity also sends LateUpdate after
            // the Update coroutines, but this stub never calls it.
            SendAll("Update");
            ResumeCoroutines(c => Ready(c));
            foreach (var inv in invokes.ToArray())
            {
                if (inv.time > Time.time + 1e-5f || !invokes.Remove(inv) || inv.owner.destroyed) continue;
                Guard(() => FindMethod(inv.owner.GetType(), inv.methodName, 0).Invoke(inv.owner, null));
            }
            // As in Unity, objects destroyed during the frame are gone before its end.
            ProcessDestroys();
            ResumeCoroutines(c => c.waitingFor is WaitForEndOfFrame);
            ProcessDestroys();
            Input.EndFrame();
        }

        private static bool Ready(Coroutine c)
        {
            object w = c.waitingFor;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
            if (c.yieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= c.resumeTime;
            if (w is CustomYieldInstruction custom) return !custom.keepWaiting;
            // Any other yielded value resumes on the next frame, including a Coroutine or a nested
            // IEnumerator, whereas Unity waits until that inner coroutine has finished.
            return true;
        }

        internal static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in objects)
                if (!go.destroyed && !go.inPrefab && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        // A prefab (an asset, not a scene object) never wakes; Instantiate makes live copies.
        public static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (running && b.gameObject.activeInHierarchy && !b.gameObject.inPrefab) Wake(b);
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            b.awakened = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!running || go.inPrefab) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (nowActive != b.gameObject.activeInHierarchy) continue;
                if (nowActive && !b.awakened) Wake(b);
                else if (b.awakened && b.enabled) Send(b, nowActive ? "OnEnable" : "OnDisable");
                if (!nowActive) StopCoroutines(b, null);
            }
        }

        private static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.started || !b.awakened || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                object result = Send(b, "Start");
                if (result is IEnumerator routine) StartCoroutine(b, routine, null);
            }
        }

        private static void SendAll(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Sends a message found by reflection whatever its access; an exception is logged.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(target, args.Length == 0 ? null : args));
            return result;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void LogException(Exception e)
        {
            errorCount++;
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, methodName = name, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            long phase = ++tick;
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (c.yieldTick < phase && ready(c)) Step(c);
            }
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            object w = c.routine.Current;
            c.waitingFor = w;
            c.yieldFrame = Time.frameCount;
            c.yieldTick = tick;
            if (w is WaitForSeconds s) c.resumeTime = Time.time + s.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in coroutines)
                if (c.owner == owner && (name == null || c.methodName == name)) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            invokes.Add(new Invocation { owner = owner, methodName = methodName, time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(i => i.owner == owner && (methodName == null || i.methodName == methodName));
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed || obj.destroyPending) return;
            obj.destroyPending = true;
            toDestroy.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj is GameObject go) DestroyHierarchy(go);
                else if (obj is Component c && !c.destroyed)
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
                else obj.destroyed = true;
            }
        }

        private static void DestroyHierarchy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) DestroyHierarchy(child.gameObject);
            foreach (var c in go.components) DestroyComponent(c);
            go.destroyed = true;
            go.transform.Detach();
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awakened && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (b.awakened) Send(b, "OnDestroy");
                behaviours.Remove(b);
                StopCoroutines(b, null);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        /// <summary>Instantiate: clones the hierarchy, copies serialized fields pointing references
        /// into the original hierarchy at their clones, then wakes the clone on a running player.</summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, from.GetType(), map);
            foreach (var value in map.Values)
                if (value is GameObject go) go.isPrefab = false;
            if (place != null) place(copy.transform);
            if (running)
                foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>())
                    if (!b.awakened && !b.destroyed) Wake(b);
            return (Object)map[original];
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isPrefab = true };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                copy.components.Add(clone);
                if (clone is Behaviour cb) cb.enabled = ((Behaviour)c).enabled;
                if (clone is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Player).Assembly;
                // Unity copies the public fields of the game's classes (its serialized ones).
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    // A private field is skipped here even when Unity would serialize and copy it
                    // because it carries [SerializeField].
                    if (!engine && !f.IsPublic) continue;
                    if (!CopyValue(f.GetValue(from), f.FieldType, map, out object value)) continue;
                    f.SetValue(to, value);
                }
            }
        }

        private static bool CopyValue(object value, Type type, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            if (value == null || type.IsValueType || value is string) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out object mapped)) copy = mapped;
                return true;
            }
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CopyValue(array.GetValue(i), result.GetType().GetElementType(), map, out object item)) result.SetValue(item, i);
                copy = result;
                return true;
            }
            if (value is IList list && type.IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                Type element = type.GetGenericArguments()[0];
                foreach (object item in list)
                    result.Add(CopyValue(item, element, map, out object itemCopy) ? itemCopy : null);
                copy = result;
                return true;
            }
            if (value.GetType().IsSerializable && !(value is Delegate))
            {
                Type t = value.GetType();
                copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, t, map);
                return true;
            }
            return false;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
