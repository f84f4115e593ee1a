// Stand-in for the Unity engine: UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {
    public class RectTransform : Transform { }

    public class Canvas : Behaviour { }

    public static class RectTransformUtility {
        /// <summary>
        /// Ignores the camera and returns the world x and y unchanged, unlike Unity, which projects
        /// the point through the camera when one is given.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic {
        public string text = "";
    }

    public class Image : MaskableGraphic {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour {
        public bool interactable = true;
    }

    public class Button : Selectable {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : Selectable {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class ScrollRect : Behaviour {
        public Scrollbar horizontalScrollbar;
    }

    public class CanvasScaler : Behaviour {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems {
    public class BaseEventData { }

    public class PointerEventData : BaseEventData {
        public Vector2 position;
        public Camera pressEventCamera;
        public PointerEventData(Vector2 position) { this.position = position; }
    }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, Drag = 5 }

    public class EventTrigger : Behaviour {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry {
            public EventTriggerType eventID = EventTriggerType.PointerDown;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type, BaseEventData data) {
            if (!enabled || triggers == null) return;
            foreach (var e in triggers.ToArray())
                if (e.eventID == type && e.callback != null) e.callback.Invoke(data);
        }
    }
}
