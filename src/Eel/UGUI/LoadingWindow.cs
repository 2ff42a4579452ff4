/*
 * Drives a single loading screen whose Text and Slider references are wired in the inspector.
 * Callers Open it, push overall progress as an integer percentage and sub-progress as a 0–1
 * fraction, and set the tip, counter and error texts. Close zeroes the main bar before hiding the
 * window. A message box can also be shown, with a callback for its confirm button, and the
 * progress getter reads back the main bar's 0–1 value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    public class LoadingWindow : SingletonMonoBehaviour<LoadingWindow>
    {
        [SerializeField]
        private Text progress_ = null;
        [SerializeField]
        private Slider progressbar_ = null;
        [SerializeField]
        private Text tip_ = null;
        [SerializeField]
        private Text curmax_ = null;
        [SerializeField]
        private Text error_ = null;
        [SerializeField]
        private GameObject subprogress_ = null;
        [SerializeField]
        private Text subprogress = null;
        [SerializeField]
        private Slider subprogressbar_ = null;
        [SerializeField]
        private Text subfilesize = null;

        public UIMessageBoxView messageBoxView;
        protected override void Awake()
        {
            base.Awake();
        }
        public void Open()
        {
            gameObject.SetActive(true);
        }
        public void Close()
        {
            // Resetting here means the next Open starts from an empty bar rather than the last
            // value shown.
            SetProgress(0);
            gameObject.SetActive(false);
        }

        public float progress
        {
            get
            {
                return progressbar_.value;
            }
        }
        public bool Logined = false;
        /// <summary>
        /// Takes a 0–100 percentage, so 45 sets the slider to 0.45 and the label to "45%", and the
        /// label never shows more than 100%.
        /// </summary>
        public void SetProgress(int progress)
        {
            if (progressbar_ != null)
            {
                progressbar_.value = progress * 0.01f;
            }
            if (progress_ != null)
            {
                progress_.text = Math.Min((float)Math.Round((decimal)progress, 2), 100) + "%";
            }
        }

        /// <summary>
        /// Unlike SetProgress, this expects a 0–1 fraction, so 0.1234 sets the slider to 0.1234 and
        /// shows "12.34%".
        /// </summary>
        public void SetSubProgress(float progress)
        {
            if (subprogressbar_ != null)
            {
                subprogressbar_.value = progress;
            }
            if (subprogress != null)
            {
                subprogress.text = Mathf.Min((float)Math.Round(progress * 100f, 2), 100f) + "%";
            }
        }
        public void SetTip(string tip)
        {
            tip_.text = tip;
        }
        public void SetTotalCurMax(int cur, int max)
        {
            curmax_.text = string.Format("{0}/{1}", cur, max);
        }

        public string GetCurmaxText()
        {
            return curmax_.text;
        }
        public void SetTotalCurMax(string str)
        {
            curmax_.text = str;
        }
        public void SetErrorTip(string error)
        {
            error_.text = error;
            // An empty string hides the error label instead of leaving a blank line visible.
            error_.gameObject.SetActive(!error.Equals(""));
        }
        public void ShowSubProgress(bool show)
        {
            subprogress_.gameObject.SetActive(show);
        }
        public void SetSubFileSize(long size)
        {
            // Divides by 1024 and rounds to two places, so 1536 becomes "1.5kb".
            float result = (float)Math.Round(size * 1f / 1024f, 2);
            subfilesize.text = result.ToString() + "kb";
        }
        
        public void ShowMessageBox(string tip, Action<GameObject> cb)
        {
            messageBoxView.gameObject.SetActive(true);
            messageBoxView.lab_text_text.text = tip;
            // Stores the callback for the confirm button, replacing any callback set before.
            messageBoxView.btnsure2ClickedCallback = cb;
        }
    }
}
