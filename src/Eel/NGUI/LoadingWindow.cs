/*
 * Drives the NGUI widgets of a loading screen: an overall progress bar, an optional per-file
 * sub-bar with file size, a tip, a count label and an error label. Awake puts the panel on the
 * loading layer and zeroes the bar. Close also resets progress, so the next Open starts empty.
 */
using System;
using UnityEngine;

namespace Eel.NGUI
{
    public class LoadingWindow : SingletonMonoBehaviour<LoadingWindow>
    {
        [SerializeField] private UILabel progress_;
        [SerializeField] private UISprite progressbar_;
        [SerializeField] private UILabel tip_;
        [SerializeField] private UILabel curmax_;
        [SerializeField] private UILabel error_;
        [SerializeField] private GameObject subprogress_;
        [SerializeField] private UILabel subprogress;
        [SerializeField] private UISprite subprogressbar_;
        [SerializeField] private UILabel subfilesize;

        public bool Logined = false;

        public void SetFont(UIFont font)
        {
            progress_.bitmapFont = font;
            tip_.bitmapFont = font;
        }

        protected override void Awake()
        {
            base.Awake();
            UIUtils.SetNGUIPanelDepth(gameObject, (int)WindowDef.LayerType.Loading);
            SetProgress(0);
        }

        public void Open()
        {
            gameObject.SetActive(true);
        }
        
        public void Close()
        {
            SetProgress(0);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns the bar's fill fraction from 0 to 1, not the 0–100 value passed to SetProgress.
        /// </summary>
        public float progress
        {
            get { return progressbar_.fillAmount; }
        }

        /// <summary>
        /// Takes a whole percentage, so 45 fills the bar to 0.45 and shows "45%". Only the label is
        /// capped at 100.
        /// </summary>
        public void SetProgress(int progress)
        {
            if (progressbar_ != null)
                progressbar_.fillAmount = progress * 0.01f;
            if (progress_ != null)
                progress_.text = Mathf.Min((float) Math.Round((double) progress, 2), 100) + "%";
        }
        
        /// <summary>
        /// Takes a fraction, so 0.4567 fills the bar to 0.4567 and shows "45.67%".
        /// </summary>
        public void SetSubProgress(float progress)
        {
            if (subprogressbar_ != null)
                subprogressbar_.fillAmount = progress;
            if (subprogress != null)
                subprogress.text = Mathf.Min((float) Math.Round(progress * 100, 2), 100) + "%";
        }
        
        public void SetTip(string tip)
        {
            tip_.text = tip;
        }
        
        public void SetTotalCurMax(int cur, int max)
        {
            curmax_.text = $"{cur}/{max}";
        }
        
        public void SetErrorTip(string error)
        {
            error_.text = error;
            // An empty string hides the error label. A null error throws here.
            error_.gameObject.SetActive(!error.Equals(""));
        }

        public void ShowSubProgress(bool show)
        {
            subprogress_.SetActive(show);
        }

        public void SetSubFileSize(long size)
        {
            // Converts bytes to kilobytes rounded to two places, so 1536 becomes 1.5 and shows
            // "1.5kb".
            float kb = (float)Math.Round(size * 1.0f / 1024, 2);

            subfilesize.text = kb.ToString() + "kb";
        }
    }
}
