/*
 * Keeps the list of registered windows, keyed by full class name, and drives their lifecycle.
 * Register creates a window by reflection from a WindowData. Active loads the prefab on first
 * opening, then starts the window and shows or hides it. Update forwards every frame, and Destroy
 * and UnregisterAndDestroy tear windows down. Prefabs are parented under a UGUI node for each
 * layer, which is looked up once and cached.
 */
namespace Eel
{
    using System;
    using System.Collections.Generic;
    using Eel.AssetBundles;

    public class WindowManager : SingletonSpawningMonoBehaviour<WindowManager>
    {
        public UnityEngine.Transform UGuiAnchorParent(WindowDef.LayerType layer)
        {
            if (!mUGuiLayerParentDict.ContainsKey(layer))
            {
                // Looked up under UIRoot/UGUI, with the path that WindowDef gives for the layer,
                // on first request only. Later calls return the cached Transform.
                mUGuiLayerParentDict[layer] = UIUtils.Find(UIUtils.Find("UIRoot/UGUI"), WindowDef.uGuiLayerPathDict[layer]).transform;
            }
            return mUGuiLayerParentDict[layer];
        }

        // 窗口管理
        public void Register(WindowData wnd)
        {
            // 通过反射实例化窗口
            if (string.IsNullOrEmpty(wnd.className)) return;

            // Window sets ClassName from its type's ToString, so this duplicate check works only
            // when the formatted name matches that string.
            string fullName = string.Format(WindowDef.UIClassName, WindowDef.UIClassNamePrefix, wnd.className);
            if (Instance.Find(fullName) != null)
            {
                Logger.Warning("Window {0} is registered!", fullName);
                return;
            }

            object instance = null;
            try
            {
                // An unknown name makes Type.GetType return null, and CreateInstance then throws,
                // as it also does when the constructor fails. Both are swallowed and reported by
                // the null check below.
                instance = Activator.CreateInstance(Type.GetType(fullName));
            }
            catch (Exception)
            {

            }

            if (instance == null)
            {
                Logger.Error("Register() - Create instance: {0} failed!", fullName);
                return;
            }

            // The created type must derive from Window. The WindowData settings are copied before
            // the window is added to the list.
            Window window = instance as Window;
            window.nGuiAnchor = wnd.nGuiAnchor;
            window.async = wnd.async;
            window.xlua = wnd.xlua;
            Register(window);
        }
        public bool Register(Window wnd)
        {
            // Returns false and keeps the existing window when the ClassName is already
            // registered.
            if (Find(wnd.ClassName) != null) return false;
            m_wnds.Add(wnd);
            return true;
        }
        public bool Unregister(string name)
        {
            Window w = Find(name);
            if (w == null) return false;
            m_wnds.Remove(w);
            return true;
        }
        public void UnregisterAndDestroy(WindowData wnd)
        {
            string fullName = string.Format(WindowDef.UIClassName, WindowDef.UIClassNamePrefix, wnd.className);
            // Found before Destroy, which clears the name it is found by.
            Window w = Find(fullName);
            // Destroy hides the window first and then tears it down. If no window has that name,
            // it does nothing and the Remove below removes nothing.
            Destroy(fullName);
            m_wnds.Remove(w);
        }

        public Window Find(string name)
        {
            return m_wnds.Find((Window wnd) => { return wnd.ClassName == name; });
        }
        public bool Active(string className, bool active = true)
        {
            Window wnd = Find(className);
            if (wnd == null)
            {
                return false;
            }

            //没有实例化
            if (wnd.Wnd == null && active)
            {
                // First opening: the prefab is loaded, async or not as registered, and InitWindow
                // finishes the work in the callback. True here means the load was started, not
                // that the window is showing.
                Logger.Warning("Start {0} loading...", wnd.Bundle);
                if (wnd.async)
                {
                    AssetMgr.Instance.LoadAsync<UnityEngine.GameObject>(string.Format(WindowDef.WindowPath, WindowDef.UIClassNamePrefix, wnd.Bundle), (string path, UnityEngine.GameObject prefab) =>
                    {
                        InitWindow(wnd, path, prefab, active);
                    }, "");
                }
                else
                {
                    AssetMgr.Instance.Load<UnityEngine.GameObject>(string.Format(WindowDef.WindowPath, WindowDef.UIClassNamePrefix, wnd.Bundle), (string path, UnityEngine.GameObject prefab) =>
                    {
                        InitWindow(wnd, path, prefab, active);
                    }, "");
                }
                return true;
            }

            //已经实例化
            if (!wnd.Done)
            {
                // For a loaded window that has not started, this starts it. A window with no
                // GameObject, closed before any load, passes through Start and Active without
                // effect.
                wnd.Start();
            }
            wnd.Active(active);
            return true;
        }
        private void InitWindow(Window wnd, string path, UnityEngine.GameObject prefab, bool active)
        {
            // Guards against a second load finishing after the first one already made the
            // GameObject.
            if (wnd.Wnd == null)
            {
                wnd.Wnd = UIUtils.Instantiate(prefab, UGuiAnchorParent(wnd.Layer), false);
                // The window is hidden first, so IsActive is false, and Start runs before Active,
                // which ignores unstarted windows and unchanged states. Together these let
                // Active(true) show the window and run the open hooks.
                wnd.SetActive(false);
                wnd.Start();
                wnd.Active(active);

                AutoUnloadAssetBundle.Get(wnd.Wnd, path, false);
            }
        }
        public void Update()
        {
            for (int i = 0; i < m_wnds.Count; ++i)
            {
                m_wnds[i].Update();
            }
        }
        public void Destroy(string name)
        {
            // Hiding first runs the OnActive(false) hooks before OnDestroy. The window stays in
            // the list.
            Active(name, false);
            Window w = Find(name);
            if (w == null) return;
            w.Destroy();
        }

        private Dictionary<WindowDef.LayerType, UnityEngine.Transform> mUGuiLayerParentDict = new Dictionary<WindowDef.LayerType, UnityEngine.Transform>();

        private List<Window> m_wnds = new List<Window>();
    }
}
