using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Finding UI objects by hierarchy path, instantiating under a parent, and NGUI panel depth.
    /// </summary>
    public static class UIUtils
    {
        public delegate void VoidHandle();

        /// <summary>
        /// An active scene object by path, for example "UIRoot/UGUI"; null when there is none.
        /// </summary>
        public static GameObject Find(string path)
        {
            return GameObject.Find(path);
        }

        /// <summary>
        /// A child of parent by path; null when parent is null or the path matches nothing.
        /// </summary>
        public static GameObject Find(GameObject parent, string path)
        {
            if (parent == null)
            {
                return null;
            }
            Transform t = parent.transform.Find(path);
            return t != null ? t.gameObject : null;
        }

        public static T Find<T>(GameObject parent, string path) where T : Component
        {
            GameObject go = Find(parent, path);
            return go != null ? go.GetComponent<T>() : null;
        }

        public static T Find<T>(Transform parent, string path) where T : Component
        {
            return parent != null ? parent.Find<T>(path) : null;
        }

        public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            return Object.Instantiate(prefab, parent, worldPositionStays);
        }

        /// <summary>
        /// Sets the depth of the NGUI panel on go, if it has one.
        /// </summary>
        public static void SetNGUIPanelDepth(GameObject go, int depth)
        {
            UIPanel panel = go != null ? go.GetComponent<UIPanel>() : null;
            if (panel != null)
            {
                panel.depth = depth;
            }
        }
    }
}
