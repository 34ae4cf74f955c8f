// Stand-in for the Unity engine: the frame loop that the host drives, messages found by name,
// coroutines, Instantiate/Destroy and a plain trigger physics for sphere colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Exceptions thrown by the scripts' messages; Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static TextWriter Out = Console.Out;
        public static bool quitRequested;
        public static int frameCount;
        /// <summary>
        /// Unity's Time.deltaTime changes from frame to frame, but here every Step moves time
        /// forward by exactly 0.02 seconds. StepPhysics also uses this step once per frame, where
        /// Unity runs fixed updates at their own rate.
        /// </summary>
        public const float deltaTime = 0.02f;
        internal static float time;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Forgets the whole scene, as a new start of the program would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            errors.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            frameCount = 0;
            time = 0;
            quitRequested = false;
            Input.SetFrame(null, false);
            PlayerPrefs.Reload();
            Resources.assets.Clear();
        }

        public static void Log(string line)
        {
            Out.WriteLine(line);
        }

        /// <summary>One frame: physics, Start, Update, coroutines, then the destroys of the frame.</summary>
        public static void Step()
        {
            StepPhysics();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    object r = Send(mb, "Start");
                    if (r is IEnumerator routine && mb.live)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && mb.started)
                {
                    Send(mb, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.frame != frameCount && co.Ready())
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            frameCount++;
            time += deltaTime;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        /// <summary>
        /// Brings every component of the object and its children in line with whether it is active in
        /// the hierarchy: Awake once and OnEnable when it becomes active, OnDisable when it stops.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (go is null)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                bool active = go.activeInHierarchy && !c.destroyed;
                if (c is not MonoBehaviour mb)
                {
                    continue;
                }
                if (active && mb.enabled && !mb.live)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
                    if (go.activeInHierarchy && !mb.live)
                    {
                        mb.live = true;
                        Send(mb, "OnEnable");
                    }
                }
                else if ((!active || !mb.enabled) && mb.live)
                {
                    mb.live = false;
                    if (!active)
                    {
                        mb.StopAllCoroutines();
                    }
                    Send(mb, "OnDisable");
                }
            }
            // Visibility here only follows activeInHierarchy, so OnBecameVisible and
            // OnBecameInvisible are sent when the object is activated or deactivated. In Unity
            // they depend on whether any camera sees the renderer.
            foreach (Renderer r in go.GetComponents<Renderer>())
            {
                if (r.visible != go.activeInHierarchy)
                {
                    r.visible = go.activeInHierarchy;
                    SendToObject(go, r.visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, AnyInstance);
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.live)
                {
                    Send(mb, message, args);
                }
            }
        }

        public static void LogException(Exception e)
        {
            errors.Add(e);
            Log("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                }
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            co.wait = co.routine.Current;
            co.frame = frameCount;
            if (co.wait is WaitForSeconds w)
            {
                co.resumeAt = time + w.seconds;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (Object.Alive(obj) && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
            {
                return;
            }
            // A destroy here sends OnDisable through Refresh but never OnDestroy, which Unity
            // sends to the scripts of a destroyed object.
            if (obj is GameObject go)
            {
                go.selfActive = false;
                Refresh(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                Refresh(c.go);
                c.go.components.Remove(c);
                if (c is MonoBehaviour mb)
                {
                    behaviours.Remove(mb);
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    behaviours.Remove(mb);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Deep copy of an object's hierarchy; references to objects inside the copied hierarchy point at
        /// the copies, other references (prefabs, assets) are kept.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy = CloneTree(src, null, map, pairs);
            copy.name = src.name + "(Clone)";
            copy.transform.localPos = src.transform.position;
            copy.transform.localRot = src.transform.rotation;
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map, 0);
            }
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.layer = src.layer;
            go.selfActive = src.selfActive;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPos = src.transform.localPos;
            go.transform.localRot = src.transform.localRot;
            go.transform.localScl = src.transform.localScl;
            if (src.transform is RectTransform rt)
            {
                ((RectTransform)go.transform).sizeDelta = rt.sizeDelta;
            }
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            if (parent is not null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            bool own = t.Namespace == null || !t.Namespace.StartsWith("System");
            return own && (t.IsValueType || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                }
                return na;
            }
            if (v is IList list)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list)
                {
                    nl.Add(CopyValue(item, map, depth));
                }
                return nl;
            }
            if (depth > 10)
            {
                return null;
            }
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        /// <summary>
        /// Fills the null lists, arrays and [Serializable] objects that Unity's serializer would create.
        /// </summary>
        internal static void InitSerialized(object obj, int depth)
        {
            if (depth > 10)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(obj) != null || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t.IsArray)
                {
                    f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                    continue;
                }
                object value = Activator.CreateInstance(t, true);
                f.SetValue(obj, value);
                if (value is not IList)
                {
                    InitSerialized(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// Rigidbodies move by their velocity; a sphere collider that starts to touch a trigger sphere
        /// along that move sends OnTriggerEnter to both objects, nearest first.
        /// </summary>
        static void StepPhysics()
        {
            var now = new HashSet<(Collider, Collider)>();
            var colliders = new List<SphereCollider>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.GetComponents<SphereCollider>());
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy)
                {
                    continue;
                }
                SphereCollider mine = go.GetComponent<SphereCollider>();
                Vector3 from = mine != null ? mine.WorldCenter : go.transform.position;
                // Unlike a Unity Rigidbody, this one has no gravity, mass or collision response:
                // the object only moves by its velocity times the fixed step.
                go.transform.position = go.transform.position + rb.velocity * deltaTime;
                if (mine == null)
                {
                    continue;
                }
                Vector3 to = mine.WorldCenter;
                var hits = new List<(float, SphereCollider)>();
                foreach (SphereCollider other in colliders)
                {
                    // A collider whose object has a Rigidbody is always skipped here, so two
                    // moving bodies never trigger each other, which Unity allows.
                    if (other.gameObject == go || !(other.isTrigger || mine.isTrigger) || other.GetComponent<Rigidbody>() != null)
                    {
                        continue;
                    }
                    Vector3 c = other.WorldCenter;
                    Vector3 d = to - from;
                    float len2 = Vector3.Dot(d, d);
                    float t = len2 > 0 ? Math.Clamp(Vector3.Dot(c - from, d) / len2, 0f, 1f) : 0f;
                    if ((from + d * t - c).magnitude <= mine.WorldRadius + other.WorldRadius)
                    {
                        hits.Add((t, other));
                    }
                }
                hits.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                foreach ((float _, SphereCollider other) in hits)
                {
                    now.Add((mine, other));
                    if (!contacts.Contains((mine, other)) && other.gameObject.activeInHierarchy && go.activeInHierarchy)
                    {
                        SendToObject(other.gameObject, "OnTriggerEnter", mine);
                        SendToObject(go, "OnTriggerEnter", other);
                    }
                }
            }
            // Contacts only stop OnTriggerEnter from repeating while an overlap lasts.
            // OnTriggerStay and OnTriggerExit are never sent, unlike Unity.
            contacts = now;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool live;
        [NonSerialized] internal bool started;

        /// <summary>Runs to its first yield at once; refused while the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            switch (wait)
            {
                case WaitForSeconds _:
                    return Engine.time + 1e-4f >= resumeAt;
                case Coroutine inner:
                    return inner.done;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                default:
                    return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Unity's CustomYieldInstruction also implements IEnumerator; this one doesn't, and
    /// Coroutine.Ready only polls keepWaiting.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
