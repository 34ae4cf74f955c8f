// Stand-in for the Unity engine (Unity itself is not rebuilt): objects, the scene graph, components and
// the attributes the game's scripts use. Behaves as Unity does where the game depends on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal static bool Alive(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Gives the bare name, whereas Unity's ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        /// <summary>
        /// Destroyed at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool selfActive = true;
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Engine.Attach(this, transform);
            Engine.objects.Add(this);
            foreach (Type t in types)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            selfActive = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.InitSerialized(c, 0);
            Engine.Attach(this, c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// Depth first, this object first, children in sibling order.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                Engine.Refresh(go);
            }
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPos;
        [NonSerialized] internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Vector3 localScl = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// Keeps the world position, rotation and scale by default, as Unity does.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (parentTransform is not null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p is not null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScl = p is null ? ws : Vector3.Divide(ws, p.lossyScale);
            }
            Engine.Refresh(go);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        found = c;
                        break;
                    }
                }
                if (found is null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localRot * Vector3.Scale(localScl, p) + localPos;
            return parentTransform is null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTransform is null ? p : parentTransform.InverseTransformPoint(p);
            return Vector3.Divide(Quaternion.Inverse(localRot) * (q - localPos), localScl);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), true);
            Engine.InitSerialized(o, 0);
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
