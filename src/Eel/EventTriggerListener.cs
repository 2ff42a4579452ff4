/*
 * Turns Unity pointer events on a GameObject into delegate calls. EventTriggerListener receives
 * every pointer and drag event, while ClickTriggerListener implements only the click interface.
 * Both are fetched through Get, which adds the component once and then returns it. Click handlers
 * are replaced as a set through SetOnPointerClick, while the other events use public delegate
 * fields that callers assign or combine.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Eel
{
    /// <summary>
    /// Forwards the pointer events of its object to delegate fields.
    /// </summary>
    public class EventTriggerListener : EventTrigger
    {
        public delegate void VoidDelegate(GameObject go);
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        /// <summary>
        /// These are plain public fields, so += adds another handler and = replaces all of them.
        /// </summary>
        public PointerDelegate onDown;
        public PointerDelegate onEnter;
        public PointerDelegate onExit;
        public PointerDelegate onBeginDrag;
        public PointerDelegate onDrag;
        public PointerDelegate onEndDrag;
        public PointerDelegate onDrop;

        /// <summary>
        /// The three click fields are always set together, so a second SetOnPointerClick call
        /// replaces the previous handlers and data, and passing nulls clears them.
        /// </summary>
        private VoidDelegate m_onClick;
        private Action<object> m_onClickData;
        private object m_clickData;

        /// <summary>
        /// The listener on go, added on first use.
        /// </summary>
        public static EventTriggerListener Get(GameObject go)
        {
            // Repeated Get calls return the same component, so handlers set from different places
            // share one listener.
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        /// <summary>
        /// A click calls onClick with this object, and onClickData with data.
        /// </summary>
        public void SetOnPointerClick(VoidDelegate onClick, Action<object> onClickData, object data)
        {
            m_onClick = onClick;
            m_onClickData = onClickData;
            m_clickData = data;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // The object callback runs before the data callback, and either one may be null.
            m_onClick?.Invoke(gameObject);
            m_onClickData?.Invoke(m_clickData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // None of these overrides calls the base method, so entries in the inherited
            // EventTrigger triggers list do not run for these events.
            onDown?.Invoke(gameObject, eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            onEnter?.Invoke(gameObject, eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            onExit?.Invoke(gameObject, eventData);
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            onBeginDrag?.Invoke(gameObject, eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            onDrag?.Invoke(gameObject, eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            onEndDrag?.Invoke(gameObject, eventData);
        }

        public override void OnDrop(PointerEventData eventData)
        {
            onDrop?.Invoke(gameObject, eventData);
        }
    }

    /// <summary>
    /// Takes clicks only, so the drags and scrolls of its object still reach its parents.
    /// </summary>
    public class ClickTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Only one click handler is stored, and it receives just the GameObject, with no event
        /// data.
        /// </summary>
        private EventTriggerListener.VoidDelegate m_onClick;

        /// <summary>
        /// Like EventTriggerListener.Get, this adds the component on first use and afterwards
        /// returns the same one.
        /// </summary>
        public static ClickTriggerListener Get(GameObject go)
        {
            ClickTriggerListener listener = go.GetComponent<ClickTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ClickTriggerListener>();
            }
            return listener;
        }

        public void SetOnPointerClick(EventTriggerListener.VoidDelegate onClick)
        {
            m_onClick = onClick;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            m_onClick?.Invoke(gameObject);
        }
    }
}
