/*
 * Singleton loading overlay: Open and Close switch its GameObject on or off and keep the static
 * isOpened flag in step, while Awake puts its NGUI panel at the Loading layer depth and then
 * starts it closed.
 */
using Eel.NGUI;

namespace Eel.NGUI {
    /// <summary>
    /// Busy window.
    /// </summary>
    public class BusyWindow : SingletonMonoBehaviour<BusyWindow> {
        public static bool isOpened;

        protected override void Awake() {
            base.Awake();
            UIUtils.SetNGUIPanelDepth(gameObject, (int)WindowDef.LayerType.Loading);
            Close();
        }

        public void Open() {
            gameObject.SetActive(true);
            isOpened = true;
        }

        public void Close() {
            gameObject.SetActive(false);
            isOpened = false;
        }
    }
}
