// Stand-in for Unity's UI, events and event-system interfaces: the members the scripts call, and
// button clicks that the host makes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener saved with the scene, as the editor's inspector sets it; copies follow Instantiate.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        [NonSerialized] UnityAction runtime;

        public void AddListener(UnityAction call)
        {
            runtime += call;
        }

        /// <summary>What the editor does when a method is picked for the event.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            calls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name });
        }

        public void Invoke()
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target)
                {
                    MethodInfo m = c.target.GetType().GetMethod(c.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                    try
                    {
                        m.Invoke(c.target, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Engine.LogException(e.InnerException);
                    }
                }
            }
            runtime?.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] UnityAction<T0> runtime;

        public void AddListener(UnityAction<T0> call)
        {
            runtime += call;
        }

        public void Invoke(T0 arg0)
        {
            runtime?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return m_Value; }
            // Unity's Slider clamps the value to its minimum and maximum (0 to 1 by default) and
            // rounds it when whole numbers are set. This setter stores any value unchanged and
            // only checks whether it differs.
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
