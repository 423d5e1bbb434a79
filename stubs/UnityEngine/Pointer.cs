// Stands in for the Unity engine's touch input module (the player's finger as the EventSystem dispatches it), written for this project.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The host's finger. Dispatch follows the engine's touch input module: a press goes to the first
    /// pointer-down handler up the parents of the touched object (else the click handler), a release
    /// sends pointer-up to that object and a click when it is lifted over the same click handler without
    /// a drag; drags go to the first drag handler up the parents (`pointerDrag`), read again on every
    /// event so a handler may hand the drag to another object.
    /// </summary>
    public static class Pointer
    {
        const float DragThreshold = 10f;
        const int SwipeSteps = 5;
        static PointerEventData data;

        internal static void Reset()
        {
            data = null;
        }

        public static void Press(GameObject target)
        {
            if (data != null) Release();
            bool hit = IsTouchable(target);
            var e = new PointerEventData();
            Vector2 point = target != null ? ScreenPoint(target) : ScreenCentre();
            e.position = point;
            e.pressPosition = point;
            e.eligibleForClick = true;
            if (hit) e.pointerCurrentRaycast = Hit(target);
            data = e;

            GameObject over = hit ? target : null;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerDownHandler);
            if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            e.pointerPress = pressed;
            e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
        }

        public static void Release()
        {
            End(true);
        }

        public static void Tap(GameObject target)
        {
            Press(target);
            Release();
        }

        public static void BeginDrag(GameObject target)
        {
            Press(target);
            PointerEventData e = data;
            if (e != null && e.pointerDrag != null && !e.dragging) StartDrag(e);
        }

        public static void Over(GameObject target)
        {
            PointerEventData e = data;
            if (e == null) return;
            if (target == null || !IsTouchable(target))
            {
                At(target != null ? ScreenPoint(target) : e.position);
                return;
            }
            Vector2 point = ScreenPoint(target);
            e.delta = point - e.position;
            e.position = point;
            e.pointerCurrentRaycast = Hit(target);
            Drag(e);
        }

        public static void At(Vector2 screenPoint)
        {
            PointerEventData e = data;
            if (e == null) return;
            e.delta = screenPoint - e.position;
            e.position = screenPoint;
            e.pointerCurrentRaycast.gameObject = null;
            Drag(e);
        }

        public static void Drop()
        {
            End(false);
        }

        public static void Swipe(GameObject target, float dx)
        {
            BeginDrag(target);
            PointerEventData e = data;
            if (e == null) return;
            Vector2 step = new Vector2(dx / SwipeSteps, 0f);
            for (int i = 0; i < SwipeSteps && data == e; i++)
            {
                e.delta = step;
                e.position += step;
                Drag(e);
            }
            Drop();
        }

        /// <summary>
        /// Under a Canvas: active and under no CanvasGroup that blocks no raycasts. Elsewhere: active, with
        /// an enabled Collider of its own, while an enabled PhysicsRaycaster sits on an active object.
        /// </summary>
        public static bool IsTouchable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Canvas canvas = null;
            bool blocked = false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (canvas == null) canvas = t.gameObject.GetComponent<Canvas>();
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) blocked = true;
            }
            if (canvas != null) return canvas.enabled && !blocked;

            bool collider = false;
            foreach (Collider c in go.GetComponents<Collider>())
                if (c.enabled) collider = true;
            return collider && RaycasterActive();
        }

        static bool RaycasterActive()
        {
            foreach (Component c in Engine.components)
                if (c is PhysicsRaycaster r && !(r is Physics2DRaycaster) && r.enabled && !r.destroyed && r.gameObject.activeInHierarchy) return true;
            return false;
        }

        static void StartDrag(PointerEventData e)
        {
            ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.beginDragHandler);
            e.dragging = true;
            LiftPressIfDragElsewhere(e);
        }

        // Once dragging, a pressed object other than the drag receiver gets its pointer-up and no click.
        static void LiftPressIfDragElsewhere(PointerEventData e)
        {
            if (e.pointerPress == e.pointerDrag) return;
            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            e.eligibleForClick = false;
            e.pointerPress = null;
        }

        static void Drag(PointerEventData e)
        {
            if (e.pointerDrag != null && !e.dragging && (e.pressPosition - e.position).sqrMagnitude >= DragThreshold * DragThreshold)
                StartDrag(e);
            if (!e.dragging || e.pointerDrag == null) return;
            LiftPressIfDragElsewhere(e);
            ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
        }

        static void End(bool allowClick)
        {
            PointerEventData e = data;
            if (e == null) return;
            if (!allowClick) e.eligibleForClick = false;
            GameObject over = e.pointerCurrentRaycast.gameObject;
            if (!IsTouchable(over)) over = null;

            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (e.pointerPress != null && e.pointerPress == clickHandler && e.eligibleForClick)
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
            e.eligibleForClick = false;
            e.pointerPress = null;
            if (e.pointerDrag != null && e.dragging) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.endDragHandler);
            e.dragging = false;
            e.pointerDrag = null;
            if (data == e) data = null;
        }

        static RaycastResult Hit(GameObject target)
        {
            return new RaycastResult { gameObject = target, worldPosition = target.transform.position };
        }

        static Vector2 ScreenPoint(GameObject go)
        {
            Camera cam = Camera.main;
            if (cam == null) return ScreenCentre();
            Vector3 p = cam.WorldToScreenPoint(go.transform.position);
            return new Vector2(p.x, p.y);
        }

        static Vector2 ScreenCentre()
        {
            return new Vector2(Screen.width / 2f, Screen.height / 2f);
        }
    }
}
