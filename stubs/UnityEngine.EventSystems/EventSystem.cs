// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, EventTrigger, and the
// EventSystem that each frame turns the pointer into press, drag, drop and click events
// on the UI object under it (the topmost raycast target), or on an object the host names.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public bool dragging;
    }

    /// <summary>
    /// Only three of Unity's trigger types exist here, with the same numbers Unity gives them.
    /// </summary>
    public enum EventTriggerType
    {
        PointerDown = 2,
        Drag = 5,
        Drop = 6
    }

    public class EventTrigger : Behaviour, IPointerDownHandler, IDragHandler, IDropHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerDown;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        private void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers.ToArray())
            {
                if (e.eventID == id) e.callback.Invoke(data);
            }
        }

        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; internal set; }

        private static PointerEventData pointer;
        private static bool wasHeld;
        private static GameObject forcedPress;
        private static GameObject forcedDrop;

        /// <summary>True when a UI raycast target is under the pointer.</summary>
        public bool IsPointerOverGameObject() { return RaycastUI(Input.mousePosition) != null; }

        /// <summary>The host names the object a press lands on, or where a drag is dropped.</summary>
        public static void Target(GameObject press, GameObject drop)
        {
            forcedPress = press;
            forcedDrop = drop;
        }

        /// <summary>The topmost raycast target under the point: the last one drawn.</summary>
        public static GameObject RaycastUI(Vector2 screenPoint)
        {
            // Here the topmost target is the last hit in scene walk order. Unity's
            // GraphicRaycaster instead orders hits by canvas sort order and depth.
            GameObject hit = null;
            foreach (GameObject g in Host.AllSceneObjects())
            {
                if (!g.activeInHierarchy || !(g.transform is RectTransform rt)) continue;
                Graphic graphic = g.GetComponent<Graphic>();
                if (graphic != null && graphic.enabled && graphic.raycastTarget && rt.ScreenRect().Contains(screenPoint))
                {
                    hit = g;
                }
            }
            return hit;
        }

        private static T Handler<T>(GameObject from, out GameObject owner) where T : class
        {
            for (Transform t = from == null ? null : from.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        owner = t.gameObject;
                        return h;
                    }
                }
            }
            owner = null;
            return null;
        }

        private static void Each<T>(GameObject on, Action<T> call) where T : class
        {
            if (on == null) return;
            foreach (Component c in on.GetComponents<Component>())
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try
                    {
                        call(h);
                    }
                    catch (Exception e)
                    {
                        Host.Report(e, c.GetType().Name + " pointer event");
                    }
                }
            }
        }

        internal static void ResetState()
        {
            current = null;
            pointer = null;
            wasHeld = false;
            forcedPress = null;
            forcedDrop = null;
        }

        /// <summary>Runs once a frame, before the scripts' Update.</summary>
        internal static void Process()
        {
            // Only press, drag, drop and click reach handlers here. Unity's input module also
            // sends pointer enter, exit and up, and begin-drag and end-drag.
            bool held = Input.GetMouseButton(0);
            Vector2 position = Input.mousePosition;
            if (current == null || !current.isActiveAndEnabled)
            {
                wasHeld = held;
                return;
            }
            if (held && !wasHeld)
            {
                GameObject hit = forcedPress != null ? forcedPress : RaycastUI(position);
                pointer = new PointerEventData { position = position };
                GameObject owner;
                if (Handler<IPointerDownHandler>(hit, out owner) != null)
                {
                    pointer.pointerPress = owner;
                    Each<IPointerDownHandler>(owner, h => h.OnPointerDown(pointer));
                }
                if (Handler<IPointerClickHandler>(hit, out owner) != null && pointer.pointerPress == null)
                {
                    pointer.pointerPress = owner;
                }
                if (Handler<IDragHandler>(hit, out owner) != null)
                {
                    pointer.pointerDrag = owner;
                }
            }
            else if (held && pointer != null)
            {
                Vector2 delta = position - pointer.position;
                pointer.position = position;
                // Any movement, however small, counts as a drag here. Unity waits until the
                // pointer passes the EventSystem's drag threshold and sends begin-drag first.
                if (pointer.pointerDrag != null && delta.magnitude > 0)
                {
                    pointer.dragging = true;
                    Each<IDragHandler>(pointer.pointerDrag, h => h.OnDrag(pointer));
                }
            }
            else if (!held && wasHeld && pointer != null)
            {
                pointer.position = position;
                GameObject hit = forcedDrop != null ? forcedDrop : forcedPress != null && !pointer.dragging ? forcedPress : RaycastUI(position);
                GameObject clickOwner;
                Handler<IPointerClickHandler>(hit, out clickOwner);
                if (!pointer.dragging && clickOwner != null && clickOwner == pointer.pointerPress)
                {
                    Each<IPointerClickHandler>(clickOwner, h => h.OnPointerClick(pointer));
                }
                if (pointer.dragging)
                {
                    GameObject dropOwner;
                    if (Handler<IDropHandler>(hit, out dropOwner) != null)
                    {
                        Each<IDropHandler>(dropOwner, h => h.OnDrop(pointer));
                    }
                }
                pointer = null;
                forcedPress = null;
                forcedDrop = null;
            }
            wasHeld = held;
        }
    }
}
