// Stand-in for the Unity engine's events (UnityEngine.Events, UnityEngine.EventSystems): UnityEvent with the persistent calls
// a scene file stores (cloned with their objects) and runtime listeners; the pointer event data and handler interfaces.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A persistent call here holds no argument or one object, whereas Unity's persistent calls can
    /// also carry an int, float, string or bool argument.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners;

        // As the editor stores a call in the scene: the target's method, with no argument or with one object.
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void AddListener(UnityAction call)
        {
            (listeners ?? (listeners = new List<UnityAction>())).Add(call);
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target)
                {
                    MethodInfo method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public,
                        null, call.argument == null ? Type.EmptyTypes : new[] { call.argument.GetType() }, null);
                    try
                    {
                        method.Invoke(call.target, call.argument == null ? null : new object[] { call.argument });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                }
            }
            if (listeners != null)
            {
                foreach (UnityAction listener in listeners.ToArray())
                {
                    try
                    {
                        listener();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public bool dragging;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    // The calls a scene stores for a pointer pressing and releasing the object.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Unity's EventTrigger keeps a list of entries, each tied to an event type, and handles
        /// every pointer event, while this stub has just these two fixed events for press and
        /// release.
        /// </summary>
        public Events.UnityEvent pointerDown = new Events.UnityEvent();
        public Events.UnityEvent pointerUp = new Events.UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            pointerDown.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            pointerUp.Invoke();
        }
    }
}
