/*
 * Reports drops onto this widget, and the pointer entering or leaving it, only while a DragWidget
 * drag is in progress. Each handler looks up the DragWidget on the object the pointer is dragging
 * and stops if there is none or if its dragGo is null. Otherwise it calls the matching callback
 * with this widget and the event data.
 */
using System;

namespace Eel.UGUI
{
    public class DropWidget : UnityEngine.MonoBehaviour
    {
        public Action<DropWidget, UnityEngine.EventSystems.PointerEventData> dropCallback;
        public Action<DropWidget, UnityEngine.EventSystems.PointerEventData> enterCallback;
        public Action<DropWidget, UnityEngine.EventSystems.PointerEventData> exitCallback;

        public void OnEnable()
        {
            EventTriggerListener.Get(gameObject).onDrop += OnDrop;
            EventTriggerListener.Get(gameObject).onEnter += OnEnter;
            EventTriggerListener.Get(gameObject).onExit += OnExit;
        }

        public void OnDisable()
        {
            EventTriggerListener.Get(gameObject).onDrop -= OnDrop;
            EventTriggerListener.Get(gameObject).onEnter -= OnEnter;
            EventTriggerListener.Get(gameObject).onExit -= OnExit;
        }

        public void OnDrop(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData data)
        {
            DragWidget dragWget = GetDragWidget(data);
            if (dragWget == null)
            {
                return;
            }

            // A null dragGo means the DragWidget refused the drag or has already ended it, so that
            // gesture is not a drop.
            if (dragWget.dragGo == null)
            {
                return;
            }

            if (dropCallback != null)
            {
                dropCallback(this, data);
            }
        }

        public void OnEnter(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData data)
        {
            // Enter and exit also fire for plain hovering, and these checks keep hovering from
            // triggering the callbacks.
            DragWidget dragWget = GetDragWidget(data);
            if (dragWget == null)
            {
                return;
            }

            if (dragWget.dragGo == null)
            {
                return;
            }

            if (enterCallback != null)
            {
                enterCallback(this, data);
            }
        }

        public void OnExit(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData data)
        {
            DragWidget dragWget = GetDragWidget(data);
            if (dragWget == null)
            {
                return;
            }

            if (dragWget.dragGo == null)
            {
                return;
            }

            if (exitCallback != null)
            {
                exitCallback(this, data);
            }
        }

        /// <summary>
        /// pointerDrag is the object the current drag began on, and it is null when no drag is
        /// active.
        /// </summary>
        public DragWidget GetDragWidget(UnityEngine.EventSystems.PointerEventData data)
        {
            if (data.pointerDrag == null)
            {
                return null;
            }
            return DragWidget.GetDragWidget(data.pointerDrag);
        }
    }
}
