using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// The combo tip: after each answer it shows the run of right answers for one second. A
    /// wrong answer (combo 0) shows nothing; a new combo while it shows replaces the number.
    /// </summary>
    public class TinyTip2 : SingletonWindow<TinyTip2>
    {
        private int combo;
        private Text text;
        private IEnumerator hide;

        protected override void OnStart()
        {
            text = Find("lab_text").GetComponent<Text>();
        }

        protected override void OnActive(bool active)
        {
            if (active)
            {
                Show();
            }
        }

        protected override void OnUpdate()
        {
        }

        private void Show()
        {
            text.text = string.Format("连击 x{0}", combo);
            if (hide != null)
            {
                StopCoroutine(hide);
            }
            hide = StartCoroutine(Hide());
        }

        private IEnumerator Hide()
        {
            yield return new WaitForSeconds(1f);
            hide = null;
            // The window may have been destroyed with its state meanwhile.
            if (Wnd != null)
            {
                Close();
            }
        }

        public void Open(int combo)
        {
            if (combo <= 0)
            {
                return;
            }
            this.combo = combo;
            if (IsOpened)
            {
                Show();
                return;
            }
            Open();
        }
    }
}
