using UnityEngine;

namespace Eel
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The component T on the child at path; null when the path matches nothing.
        /// </summary>
        public static T Find<T>(this Transform transform, string path) where T : Component
        {
            Transform child = transform.Find(path);
            return child != null ? child.GetComponent<T>() : null;
        }
    }
}
