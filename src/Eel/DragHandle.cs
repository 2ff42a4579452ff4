using System;
using Eel.UGUI;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Lets the DragWidget on its object start a drag while it is enabled.
    /// </summary>
    public class DragHandle : MonoBehaviour
    {
        public bool CanDrag(DragWidget widget)
        {
            return enabled;
        }
    }

    /// <summary>
    /// Sits with a DropWidget on a drop area and reports each drop there, with the dragged widget
    /// and the screen point, to dropCallback.
    /// </summary>
    public class DropHandle : MonoBehaviour
    {
        public static Action<DragWidget, Vector2> dropCallback;

        private void Awake()
        {
            GetComponent<DropWidget>().dropCallback += (dropWidget, data) =>
            {
                dropCallback?.Invoke(dropWidget.GetDragWidget(data), data.position);
            };
        }
    }
}
