/*
 * Gives each Window subclass T a static Instance that its constructor sets and OnDestroy clears.
 * It opens or closes the window through WindowManager by class name, and T must be the deriving
 * class itself, or `this as T` is null.
 */
namespace Eel
{
    // 单例Window窗口
    public abstract class SingletonWindow<T> : Window where T : Window
    {
        /// <summary> 获得单例实例 </summary>
        public static T Instance
        {
            get { return ms_instance; }
        }

        protected SingletonWindow()
        {
            ms_instance = this as T;
        }

        protected override void OnDestroy()
        {
            ms_instance = default(T);
        }

        /// <summary> 开启窗口 </summary>
        public virtual void Open()
        {
            WindowManager.Instance.Active(m_className, true);
        }

        /// <summary> 关闭窗口 </summary>
        public virtual void Close()
        {
            WindowManager.Instance.Active(m_className, false);
        }

        protected static T ms_instance;
    }
}
