// Stand-in for UnityEngine.UI: graphics (Text, Image) that keep their values, Button with onClick,
// ScrollRect, and Canvas and RectTransformUtility in UnityEngine. A graphic with raycastTarget set
// catches the pointer over its rectangle; the event system turns presses into clicks.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen-space overlay canvas: screen pixels and UI positions are the same.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return rect != null && rect.ScreenRect().Contains(screenPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour, IPointerDownHandler
    {
        public bool interactable = true;

        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
