/*
 * Base class for one UI window. It holds the window's GameObject, its layer from configuration, a
 * started flag and, when xlua is set, a Lua environment whose functions mirror the four C# hooks.
 * WindowManager sets the GameObject, and Start must then run before Active and Update have any
 * effect; Start also finds the view component and runs the start hooks. Each hook runs its Lua
 * function first and then the subclass's abstract method. Destroy tears all of this down, and the
 * helpers find child controls under the window to set their values or click handlers.
 */
namespace Eel
{
    using Eel.UGUI;
    using System;
    using System.Collections;
    using XLua;

    public abstract class Window
    {
        public WindowDef.NGuiAnchorType nGuiAnchor { get; set; }
        public bool @async { get; set; }
        public bool xlua { get; set; }
        protected UnityEngine.GameObject m_wnd;
        public UnityEngine.GameObject Wnd
        {
            get { return m_wnd; }

            set
            {
                m_wnd = value;
            }
        }
        public string ClassName { get { return m_className; } }
        public bool Done { get { return m_done; } }
        public WindowDef.LayerType Layer { get { return m_layer; } }
        protected bool m_isActive;
        protected bool IsActive { get { return m_isActive; } set { m_isActive = value; } }

        private UIViewBase m_view;
        protected UIViewBase View { get { return m_view; } private set { m_view = value; } }

        /// <summary>
        /// True only when the GameObject exists and the window was last made active, so a started
        /// window hidden by Active(false) reports false.
        /// </summary>
        public virtual bool IsOpened
        {
            get { return m_wnd != null && IsActive; }
        }

        /// <summary>
        /// Holds the full type name, which is the key WindowManager finds windows by; Destroy
        /// empties it.
        /// </summary>
        protected string m_className = string.Empty;
        private bool m_done = false;
        private WindowDef.LayerType m_layer = WindowDef.LayerType.UIBase;

        public Window()
        {
            m_className = GetType().ToString();
            // The layer comes from the configuration entry for Bundle, and that text must name a
            // LayerType value or Enum.Parse throws. Bundle is virtual, so a subclass override runs
            // here, before the subclass constructor body.
            m_layer = (WindowDef.LayerType)Enum.Parse(typeof(WindowDef.LayerType), ConfigTable.UIRefMgr.Get(Bundle).layerType);
        }

        public virtual string Bundle
        {
            // Defaults to the short type name. It names the prefab, the Lua script and the
            // configuration entry.
            get { return GetType().Name; }
        }

        public void Start()
        {
            // Without a GameObject nothing starts and m_done stays false, so Active and Update
            // keep ignoring the window.
            if (m_wnd == null)
                return;
            m_done = true;

            // xlua
            if (xlua)
            {
                // Each window gets its own Lua table whose metatable sends missing keys to the
                // globals. The script can read globals while its own definitions stay in this
                // table, and self refers to this window.
                scriptEnv = XLuaManager.Instance.luaEnv.NewTable();
                LuaTable meta = XLuaManager.Instance.luaEnv.NewTable();
                meta.Set("__index", XLuaManager.Instance.luaEnv.Global);
                scriptEnv.SetMetaTable(meta);
                meta.Dispose();
                scriptEnv.Set("self", this);

                // Runs the window's script, located by prefix and Bundle, with scriptEnv as its
                // environment, so the functions it defines land in scriptEnv.
                XLuaManager.Instance.luaEnv.DoString(XLuaManager.Instance.GetLua(string.Format(WindowDef.XLuaPath, WindowDef.UIClassNamePrefix, Bundle)), Bundle, scriptEnv);

                //lua事件
                scriptEnv.Get("onstart", out luaOnStart);
                // Hooks are read by name after the script has run, and the calls below check each
                // one for null before using it.
                luaOnActive = scriptEnv.Get<Action<bool>>("onactive");
                scriptEnv.Get("onupdate", out luaOnUpdate);
                scriptEnv.Get("ondestroy", out luaOnDestroy);
            }
            // A zero sizeDelta makes the rect the size of its anchor area, which fills the parent
            // when the anchors stretch.
            m_wnd.GetComponent<UnityEngine.RectTransform>().sizeDelta = UnityEngine.Vector2.zero;

            // The view component is looked up once here.
            View = Wnd.GetComponent<UIViewBase>();

            // These run last, the Lua hook first, so both can rely on Wnd, View and the Lua hooks.
            if (luaOnStart != null)
            {
                luaOnStart();
            }
            OnStart();
        }
        public void DestroyWnd()
        {
            if (m_wnd != null)
            {
                UnityEngine.Object.Destroy(m_wnd);
                m_wnd = null;

                // Unloading unused assets after the destroy lets assets that only this window used
                // be freed.
                UnityEngine.Resources.UnloadUnusedAssets();
            }
        }
        public void Destroy()
        {
            // Order: the Lua hook, then the C# OnDestroy, then the GameObject is destroyed, so
            // both hooks still see Wnd.
            if (luaOnDestroy != null)
            {
                luaOnDestroy();
            }

            OnDestroy();
            DestroyWnd();
            // The Lua hooks and the window's environment go with the window.
            luaOnStart = null;
            luaOnActive = null;
            luaOnUpdate = null;
            luaOnDestroy = null;
            if (scriptEnv != null)
            {
                scriptEnv.Dispose();
                scriptEnv = null;
            }
            // With the name empty, WindowManager.Find by the old name no longer finds this window.
            // With m_done false, a reloaded window must be started again.
            m_className = string.Empty;
            m_done = false;
            m_layer = WindowDef.LayerType.UIBase;
        }
        public void SetActive(bool active)
        {
            // No null check and no hooks: this only shows or hides the GameObject and records the
            // state. InitWindow uses it to hide a new window before Start.
            if (active)
                m_wnd.SetActive(true);
            else
                m_wnd.SetActive(false);

            IsActive = active;
        }
        public void Active(bool active)
        {
            if (m_wnd == null)
                return;

            // Ignored before Start and when the state would not change, so the hooks run only on
            // real changes. The Lua hook runs before OnActive.
            if (IsActive == active || !m_done)
                return;

            SetActive(active);

            if (luaOnActive != null)
            {
                luaOnActive(active);
            }
            OnActive(active);
        }
        public void Update()
        {
            if (m_wnd == null)
                return;

            // Per-frame hooks run only for windows that are started and active.
            if (!IsActive || !m_done)
                return;

            if (luaOnUpdate != null)
            {
                luaOnUpdate();
            }
            OnUpdate();
        }
        public void SetLayer()
        {
            SetLayer((int)m_layer);
        }
        public void SetLayer(int layer)
        {
            if (m_wnd == null)
                return;

            UIUtils.SetNGUIPanelDepth(m_wnd, layer);
        }
        public void ChangeToLayer(WindowDef.LayerType layer)
        {
            // Passes the difference between the new and the current layer values, not the new
            // layer itself, and then records the new layer. With no GameObject, only the record
            // changes.
            SetLayer((int)layer - (int)m_layer);
            m_layer = layer;
        }
        public IEnumerator StartCoroutine(IEnumerator routine)
        {
            // Window is not a MonoBehaviour, so coroutines run on the shared CoroutineProvider.
            // Returning the routine lets the caller hand it to StopCoroutine.
            CoroutineProvider.Instance.StartCoroutine(routine);
            return routine;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            CoroutineProvider.Instance.StopCoroutine(routine);
        }
        /// <summary>
        /// Calls this window's method of that name after time seconds, on the shared
        /// CoroutineProvider.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            IEnumerator Call()
            {
                yield return new UnityEngine.WaitForSeconds(time);
                // The method is looked up by name when the timer ends and is called with no
                // arguments. A name that does not exist gives null here, and the call throws.
                GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            }
            StartCoroutine(Call());
        }

        /// <summary>
        /// UI控件交互
        /// </summary>
        #region UIItemInteractive
        public UnityEngine.GameObject Find(string path)
        {
            return UIUtils.Find(m_wnd, path);
        }
        public T Find<T>(string path) where T : UnityEngine.MonoBehaviour
        {
            return UIUtils.Find<T>(m_wnd, path);
        }
        public void Register(string path, EventTriggerListener.VoidDelegate clickCallback)
        {
            // A path that finds nothing leaves the control without a handler and reports nothing.
            UnityEngine.GameObject go = UIUtils.Find(m_wnd, path);
            if (go == null) return;

            UIInterfaceScript.AddClickEventTrigger(go, clickCallback);
        }
        public void Register(UnityEngine.GameObject go, EventTriggerListener.VoidDelegate clickCallback)
        {
            if (go == null) return;

            UIInterfaceScript.AddClickEventTrigger(go, clickCallback);
        }

        protected void SetUILabel(string path, string text)
        {
            // The SetUI helpers share this pattern: they find the control by path under the window
            // and do nothing when it is missing.
            UILabel label = Find<UILabel>(path);
            if (label != null)
            {
                label.text = text;
            }
        }

        protected void SetUISprite(string path, string img, bool makePixelPerfect = false)
        {
            UISprite sprite = Find<UISprite>(path);
            if (sprite != null)
            {
                sprite.spriteName = img;

                if (makePixelPerfect)
                {
                    sprite.MakePixelPerfect();
                }
            }
        }
        protected void SetUISpriteFillAmount(string path, float amount)
        {
            UISprite s = Find<UISprite>(path);
            if (s != null)
            {
                s.fillAmount = amount;
            }
        }
        protected void SetUISlider(string path, float value)
        {
            UISlider slider = Find<UISlider>(path);
            if (slider != null)
            {
                slider.value = value;
            }
        }
        protected void SetUIInput(string path, string text)
        {
            UIInput input = Find<UIInput>(path);
            if (input != null)
            {
                input.value = text;
            }
        }
        protected void SetUIInput(string path, string format, params object[] args)
        {
            SetUIInput(path, string.Format(format, args));
        }
        #endregion

        /// <summary>
        /// Subclass hooks, each called right after its Lua counterpart.
        /// </summary>
        protected abstract void OnStart();
        protected abstract void OnActive(bool active);
        protected abstract void OnUpdate();
        protected abstract void OnDestroy();

        //lua
        private LuaTable scriptEnv;
        /// <summary>
        /// Lua hooks, set by Start only when xlua is true. They are null otherwise and after
        /// Destroy.
        /// </summary>
        private Action luaOnStart;
        private Action<bool> luaOnActive;
        private Action luaOnUpdate;
        private Action luaOnDestroy;
    }
}
