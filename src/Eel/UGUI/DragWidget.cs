/*
 * Gives drag-and-drop from a UI widget using a temporary copy. When a drag begins and
 * DragHandle.CanDrag allows it, a copy of dragWholeGo is obtained from GameObjectStrategy under
 * dragParent, placed over the original and made transparent to raycasts. Drag events move the copy
 * to the pointer, and the end of the drag returns it with Remove. DropWidget treats a non-null
 * dragGo as meaning a drag is in progress.
 */
using System;
using UnityEngine.UI;

namespace Eel.UGUI
{
    public class DragWidget : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject dragWholeGo;
        public UnityEngine.Transform dragParent;

        public GameObjectStrategy gameObjectStrategy;
        DragHandle dragHandle;
      
        public UnityEngine.GameObject dragGo;

        public Action<DragWidget, UnityEngine.EventSystems.PointerEventData> beginDragCallback;
        public Action<DragWidget, UnityEngine.EventSystems.PointerEventData> dragCallback;
        public Action<DragWidget, UnityEngine.EventSystems.PointerEventData> endDragCallback;

        /// <summary>
        /// Any references not set in the inspector are filled in from components on the same
        /// GameObject.
        /// </summary>
        void Awake()
        {
            if (gameObjectStrategy == null)
            {
                gameObjectStrategy = gameObject.GetComponent<GameObjectStrategy>();
            }
            if (dragHandle == null)
            {
                dragHandle = gameObject.GetComponent<DragHandle>();
            }
        }

        public void OnEnable()
        {
            EventTriggerListener.Get(gameObject).onBeginDrag += OnBeginDrag;
            EventTriggerListener.Get(gameObject).onDrag += OnDrag;
            EventTriggerListener.Get(gameObject).onEndDrag += OnEndDrag;
        }

        public void OnDisable()
        {
            EventTriggerListener.Get(gameObject).onBeginDrag -= OnBeginDrag;
            EventTriggerListener.Get(gameObject).onDrag -= OnDrag;
            EventTriggerListener.Get(gameObject).onEndDrag -= OnEndDrag;
        }

        public void OnBeginDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Drags that start on a GameObject without a DragWidget are ignored completely,
            // including the callback.
            if (GetDragWidget(go) == null)
            {
                return;
            }

            // beginDragCallback still fires when CanDrag refuses. dragGo then stays null, so
            // OnDrag does nothing and DropWidget ignores the drag.
            if (dragHandle.CanDrag(this))
            {
                // This guard stops a second begin from obtaining another copy while one is still
                // out.
                if (dragGo == null)
                {
                    dragGo = gameObjectStrategy.Obtain(dragWholeGo, dragParent);
                    dragGo.transform.position = dragWholeGo.transform.position;
                    Graphic[] graphics = dragGo.GetComponentsInChildren<Graphic>();
                    for (int i = 0; i < graphics.Length; ++i)
                    {
                        // Turning off raycast targets keeps the copy under the pointer from
                        // blocking raycasts, so drop targets beneath it still receive enter, exit
                        // and drop events.
                        graphics[i].raycastTarget = false;
                    }
                }
            }

            if (beginDragCallback != null)
            {
                beginDragCallback(this, eventData);
            }
        }

        public void OnDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (dragGo == null)
            {
                return;
            }

            UnityEngine.Vector3 worldPos = SingletonMonoBehaviour<UGUIManager>.Instance.uiCamera_2d.ScreenToWorldPoint(eventData.position);
            UnityEngine.Vector2 localPos = dragParent.GetComponent<UnityEngine.RectTransform>().InverseTransformPoint(worldPos);
            // Unlike DragMoveWidget, no grab offset is kept, so the copy's pivot follows the
            // pointer exactly.
            dragGo.transform.localPosition = localPos;

            if (dragCallback != null)
            {
                dragCallback(this, eventData);
            }
        }

        public void OnEndDrag(UnityEngine.GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (dragGo != null)
            {
                // The copy is returned to GameObjectStrategy and the field is cleared, so the next
                // drag obtains a fresh one.
                gameObjectStrategy.Remove(dragGo);
                dragGo = null;
            }

            if (endDragCallback != null)
            {
                endDragCallback(this, eventData);
            }
        }

        public static DragWidget GetDragWidget(UnityEngine.GameObject go)
        {
            return go.GetComponent<DragWidget>();
        }
    }
}
