/*
 * Implements a screen state machine. Each GameState subclass supplies its name and can bind Lua
 * hooks through xLua when constructed. On Enter it builds its window list from config tables and
 * registers each window with WindowManager; on Exit it unregisters and destroys them. GameStateMgr
 * creates states from type names by reflection, keeps one cached instance per name, and switches
 * between them. The new state is resolved before the old one exits, and it becomes current even if
 * its Enter throws.
 */
using System.Collections.Generic;
using System.Reflection;
using XLua;
using System;
using Eel.AssetBundles;

namespace Eel
{
    /// <summary>
    /// Plain record handed to WindowManager.Register and UnregisterAndDestroy.
    /// </summary>
    public class WindowData
    {
        public string className;
        public WindowDef.NGuiAnchorType nGuiAnchor;
        public bool async;
        public bool xlua;
        public WindowData(string className, WindowDef.NGuiAnchorType nGuiAnchor,bool async, bool xlua)
        {
            this.className = className;
            this.nGuiAnchor = nGuiAnchor;
            this.async = async;
            this.xlua = xlua;
        }
    }
    /// <summary>
    /// 界面GameState类
    /// </summary>
    public abstract class GameState
    {
        /// <summary>
        /// Per-state Lua table whose metatable sends missing keys to the global table, so the
        /// script can read globals while its own definitions stay in this table.
        /// </summary>
        private LuaTable scriptEnv;
        private Action luaOnEnter;
        private Action luaOnUpdate;
        private Action luaOnExit;
        /// <summary>
        /// Calls the abstract XLua and Name from the base constructor, so their overrides must not
        /// depend on anything set in a subclass constructor body.
        /// </summary>
        public GameState()
        {
            if (XLua())
            {
                scriptEnv = XLuaManager.Instance.luaEnv.NewTable();
                LuaTable meta = XLuaManager.Instance.luaEnv.NewTable();
                meta.Set("__index", XLuaManager.Instance.luaEnv.Global);
                scriptEnv.SetMetaTable(meta);
                meta.Dispose();
                scriptEnv.Set("self", this);
                // Runs the script "GameState/" plus Name() inside scriptEnv, where "self" refers
                // to this object.
                XLuaManager.Instance.luaEnv.DoString(XLuaManager.Instance.GetLua("GameState/" + Name()), Name(), scriptEnv);
                scriptEnv.Get("onenter", out luaOnEnter);
                scriptEnv.Get("onupdate", out luaOnUpdate);
                scriptEnv.Get("onexit", out luaOnExit);
            }
        }

        public abstract string Name();
        public abstract bool IsState( string stateName);
        public abstract bool XLua();
        /// <summary>
        /// Windows are listed and registered before OnEnter, so the hook runs with them registered.
        /// </summary>
        public virtual void Enter()
        {
            AddWindowList();
            foreach (WindowData window_data in window_list_)
            {
                SingletonSpawningMonoBehaviour<WindowManager>.Instance.Register(window_data);
            }
            OnEnter();
        }

        /// <summary>
        /// Unregisters the windows listed at the last Enter, then runs OnExit.
        /// </summary>
        public virtual void Exit()
        {
            foreach (WindowData window_data in window_list_)
            {
                SingletonSpawningMonoBehaviour<WindowManager>.Instance.UnregisterAndDestroy(window_data);
            }
            OnExit();
        }

        public virtual void Update()
        {
            OnUpdate();
        }
        public abstract void OnEnter();
        public abstract void OnUpdate();
        public abstract void OnExit();

        protected List<WindowData> window_list_ = new List<WindowData>();

        protected virtual void AddWindowList()
        {
            // States are cached, so each Enter lists the row's windows anew.
            window_list_.Clear();
            List<string> uis = ConfigTable.GameStateRefMgr.Get(Name()).uis;
            for (var i = 0; i < uis.Count; ++i)
            {
                ConfigTable.UIRef def = ConfigTable.UIRefMgr.Get(uis[i]);
                // The anchor is stored as text in the config row and parsed by enum name; an
                // unknown name throws, and ChangeState catches that as an Enter failure.
                WindowDef.NGuiAnchorType anchor = (WindowDef.NGuiAnchorType)System.Enum.Parse(typeof(WindowDef.NGuiAnchorType), def.nGuiAnchorType);
                window_list_.Add(new WindowData(def.ui, anchor, def.async, def.xlua));
            }
        }

    }

    public class GameStateMgr : SingletonSpawningMonoBehaviour<GameStateMgr>
    {
        /// <summary>
        /// 当前游戏状态
        /// </summary>
        private GameState current_state_;
        private Dictionary<string, GameState> states_ = new Dictionary<string, GameState>();

        /// <summary>
        /// Calls OnUpdate directly rather than the state's virtual Update.
        /// </summary>
        public void Update()
        {
            if (current_state_ != null)
            {
                current_state_.OnUpdate();
            }
        }

        /// <summary>
        /// Runs only the state's OnExit and clears the current state; the cached instances in
        /// states_ remain.
        /// </summary>
        public void Dispose()
        {
            if (current_state_ != null)
            {
                current_state_.OnExit();
                current_state_ = null;
            }
        }

        /// <summary>
        /// Empty when no state is active; otherwise it is the state's Name(), not its dictionary
        /// key.
        /// </summary>
        public string CurrentStateName
        {
            get
            {
                return current_state_ != null? current_state_.Name() : string.Empty;
            }
        }

        /// <summary>
        /// CreateState runs first, so an unknown name throws before the current state is exited.
        /// Changing to the current name exits and re-enters the same cached object.
        /// </summary>
        public void ChangeState(string name)
        {
            // 创建新状态
            GameState new_state = CreateState(name);

            // 结束旧状态
            if (current_state_ != null)
            {
                current_state_.Exit();
            }

            // 启动新状态
            try
            {
                new_state.Enter();
            }
            catch (Exception e)
            {
                Logger.Error("Change State Error - state: {0}, message: {1}\nStackTrack: {2}\n", name, e.Message, e.StackTrace);
            }
            // Assigned even if Enter threw, so the failed state still becomes current.
            current_state_ = new_state;
        }

        private GameState CreateState(string name)
        {
            // 状态已存在，直接使用
            if (states_.ContainsKey(name))
                return states_[name];

            // 状态不存在，新建状态
            GameState state = Assembly.GetExecutingAssembly().CreateInstance(name, true) as GameState;
            if (state == null)
                throw new GameException("Unknown State Type: " + name);

            Logger.Debug("Create State: {0}", name);
            // The key is the name exactly as passed, so the same type requested with different
            // casing creates a second instance.
            states_.Add(name, state);
            return state;
        }
    }
}
