using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Base of the views that bind a window prefab's widgets; Window.View is the one on its root.
    /// </summary>
    public class UIViewBase : MonoBehaviour
    {
    }
}
