using UnityEngine;

namespace Eel.UGUI
{
    /// <summary>
    /// Busy window: a scene object shown while the fight waits for the server's rounds.
    /// </summary>
    public class BusyWindow : SingletonMonoBehaviour<BusyWindow>
    {
        /// <summary>
        /// Static, so it reflects only the last Open or Close call.
        /// </summary>
        public static bool isOpened;

        protected override void Awake()
        {
            base.Awake();
            // Starts hidden.
            Close();
        }

        public void Open()
        {
            gameObject.SetActive(true);
            isOpened = true;
        }

        public void Close()
        {
            gameObject.SetActive(false);
            isOpened = false;
        }
    }
}
