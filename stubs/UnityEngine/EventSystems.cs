// Stands in for the Unity engine's UnityEngine.EventSystems (handlers, event data, raycasters, ExecuteEvents), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public GameObject pointerDrag;
        public RaycastResult pointerCurrentRaycast;
        /// <summary>
        /// pressPosition, dragging, eligibleForClick and pointerPress are internal fields here,
        /// while Unity exposes them as public properties.
        /// </summary>
        internal Vector2 pressPosition;
        internal bool dragging, eligibleForClick;
        internal GameObject pointerPress;
    }

    // Raycasters only hold `enabled`; Pointer asks whether an enabled one exists on an active object.
    public class PhysicsRaycaster : MonoBehaviour { }

    public class Physics2DRaycaster : PhysicsRaycaster { }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, PointerEventData eventData);

        /// <summary>
        /// Only beginDragHandler is public here, while Unity makes all of these handlers public.
        /// </summary>
        internal static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown(d);
        internal static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp(d);
        internal static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick(d);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, d) => h.OnBeginDrag(d);
        internal static EventFunction<IDragHandler> dragHandler => (h, d) => h.OnDrag(d);
        internal static EventFunction<IEndDragHandler> endDragHandler => (h, d) => h.OnEndDrag(d);

        // The components of go that take events of type T: a Behaviour only while active and enabled.
        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T)) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) continue;
                list.Add((T)(object)c);
            }
            return list;
        }

        public static bool Execute<T>(GameObject target, PointerEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                Component c = h as Component;
                if (c == null) continue; // destroyed by an earlier handler
                // As the engine does: a handler's exception is logged and the other handlers still run.
                try { functor(h, eventData); }
                catch (System.Exception e) { Engine.LogException(e); }
            }
            return handlers.Count > 0;
        }

        internal static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null) return null;
            Transform t = root.transform;
            while (t != null)
            {
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
                t = t.parent;
            }
            return null;
        }

        internal static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler == null) return null;
            Execute(handler, eventData, callbackFunction);
            return handler;
        }
    }
}
