/*
 * Moves dragGo with the pointer while keeping the point where it was grabbed. A press records the
 * offset between dragGo and the pointer in the parent's local space. Each drag event then places
 * dragGo at the pointer plus that offset, and ending the drag clears the offset. Listeners are
 * added on enable and removed on disable, and the begin, drag and end events are passed on to the
 * public callbacks.
 */
using System;

namespace Eel.UGUI
{
    public class DragMoveWidget : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject dragGo;

        public Action<DragMoveWidget, UnityEngine.EventSystems.PointerEventData> beginDragCallback;
        public Action<DragMoveWidget, UnityEngine.EventSystems.PointerEventData> dragCallback;
        public Action<DragMoveWidget, UnityEngine.EventSystems.PointerEventData> endDragCallback;

        /// <summary>
        /// A null offset means no press is in effect, and OnDrag ignores events until OnDown sets
        /// it again.
        /// </summary>
        UnityEngine.Vector2? offset;

        private void Awake()
        {
        }

        public void OnEnable()
        {
            EventTriggerListener.Get(gameObject).onDown += OnDown;
            EventTriggerListener.Get(gameObject).onBeginDrag += OnBeginDrag;
            EventTriggerListener.Get(gameObject).onDrag += OnDrag;
            EventTriggerListener.Get(gameObject).onEndDrag += OnEndDrag;
        }

        public void OnDisable()
        {
            EventTriggerListener.Get(gameObject).onDown -= OnDown;
            EventTriggerListener.Get(gameObject).onBeginDrag -= OnBeginDrag;
            EventTriggerListener.Get(gameObject).onDrag -= OnDrag;
            EventTriggerListener.Get(gameObject).onEndDrag -= OnEndDrag;
        }

        void OnDown(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The pointer is converted through the 2D UI camera into the local space of dragGo's
            // parent, which is the same space as localPosition.
            UnityEngine.Vector3 worldPos = SingletonMonoBehaviour<UGUIManager>.Instance.uiCamera_2d.ScreenToWorldPoint(eventData.position);
            UnityEngine.Vector2 localPos = dragGo.transform.parent.GetComponent<UnityEngine.RectTransform>().InverseTransformPoint(worldPos);
            // For example, if dragGo is at (100, 50) and the press is at (90, 40), the offset is
            // (10, 10). A later drag to (200, 40) then puts dragGo at (210, 50), so it does not
            // jump to the pointer.
            offset = dragGo.transform.localPosition - new UnityEngine.Vector3(localPos.x, localPos.y, 0.0f);
        }

        public void OnBeginDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Beginning a drag does not move anything, and the offset comes only from OnDown.
            if (beginDragCallback != null)
            {
                beginDragCallback(this, eventData);
            }
        }

        public void OnDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // No offset marks that no press is recorded; OnEndDrag clears it.
            if (offset == null)
            {
                return;
            }

            UnityEngine.Vector3 worldPos = SingletonMonoBehaviour<UGUIManager>.Instance.uiCamera_2d.ScreenToWorldPoint(eventData.position);
            UnityEngine.Vector2 localPos = dragGo.transform.parent.GetComponent<UnityEngine.RectTransform>().InverseTransformPoint(worldPos);
            dragGo.transform.localPosition = localPos + offset.Value;

            if (dragCallback != null)
            {
                dragCallback(this, eventData);
            }
        }

        public void OnEndDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            offset = null;

            if (endDragCallback != null)
            {
                endDragCallback(this, eventData);
            }
        }
    }
}
