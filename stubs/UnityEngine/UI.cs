// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI: widgets as state plus events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public enum InputButton
        {
            Left,
            Right,
            Middle,
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 scrollDelta { get; set; }
        public int pointerId { get; set; } = -1;
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }

        public bool IsScrolling() => scrollDelta.magnitude > 0;
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem instance;

        public static EventSystem current
        {
            // Reading current when none is set creates a new EventSystem here, so it is never
            // null; in Unity, current is null when no EventSystem is enabled.
            get => instance ??= new EventSystem();
            set => instance = value;
        }

        public GameObject currentSelectedGameObject { get; set; }

        // No geometry here: the only hit is the object the pointer is on.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (eventData.pointerCurrentRaycast.gameObject != null)
            {
                raycastResults.Add(eventData.pointerCurrentRaycast);
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop((PointerEventData)d);

        // Calls the handler on every active and enabled component of target that has it; an exception is logged.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (Component c in target.components.ToArray())
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    any = true;
                    try
                    {
                        functor(h, eventData);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return any;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;

        public virtual void GraphicUpdateComplete()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public float alphaHitTestMinimumThreshold { get; set; }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation,
        }

        Image target;

        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;

        // The target graphic: the Image on the same object unless set.
        public Image image
        {
            get => target ??= GetComponent<Image>();
            set => target = value;
        }

        // A CanvasGroup above that is not interactable turns the widget off, as in the engine.
        public virtual bool IsInteractable()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.Has<CanvasGroup>() is CanvasGroup cg && !cg.interactable)
                {
                    return false;
                }
            }
            return interactable;
        }

        /// <summary>
        /// Empty in this stub; in Unity a left-button press selects the object through the
        /// EventSystem and puts the Selectable into its pressed state, which OnPointerUp ends.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any mouse button clicks here; Unity's Button ignores clicks that do not come from
            // the left button.
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As in Button, the pressed button is ignored here, while Unity's Toggle switches only
            // on a left click.
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float min, max = 1, current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public virtual float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        float current;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        private RectTransform _content;

        // A placeholder scroll view hands out a placeholder child as its content.
        public RectTransform content
        {
            get => _content == null && gameObject.placeholder ? _content = (RectTransform)transform.Find("Viewport/Content") : _content;
            set => _content = value;
        }
        public Vector2 normalizedPosition { get; set; }

        /// <summary>
        /// Does nothing here; Unity's ScrollRect.StopMovement sets the scroll velocity to zero.
        /// </summary>
        public virtual void StopMovement()
        {
        }

        /// <summary>
        /// Empty here; in Unity, OnScroll moves the content by the scroll delta.
        /// </summary>
        public virtual void OnScroll(PointerEventData data)
        {
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class LayoutElement : UIBehaviour
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Nothing is laid out here; Unity recomputes the layout of layoutRoot and its children at
        /// once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
