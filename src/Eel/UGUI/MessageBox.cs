using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eel.UGUI
{
    /// <summary>
    /// Only one box shows at a time. Later requests are queued and replayed in order as each box
    /// closes. Ok shows the single sure2 button; OkCancel shows sure and cancel. The close button
    /// counts as cancel.
    /// </summary>
    public class MessageBox : SingletonWindow<MessageBox>
    {
        public enum Mode
        {
            Ok,
            OkCancel
        }

        public string title;

        public string message;

        public Mode mode;

        public Action<List<object>> handleOk;

        public List<object> okArgs;

        public Action handleCancel;

        public string certain;

        public string cancel;

        private List<UIUtils.VoidHandle> closeHandle = new List<UIUtils.VoidHandle>();

        private UIMessageBoxView view;

        protected override void OnStart()
        {
            view = View as UIMessageBoxView;
            view.btnsureClickedCallback = OnClickOk;
            view.btnsure2ClickedCallback = OnClickOk;
            view.btncancelClickedCallback = OnClickCancel;
            view.btncloseClickedCallback = OnClickCancel;
        }

        protected override void OnActive(bool active)
        {
            if (active)
            {
                view.lab_title_text.text = title;
                view.lab_text_text.text = message;
                view.btn_sure_text_text.text = certain;
                view.btn_sure2_text_text.text = certain;
                view.btn_cancel_text_text.text = cancel;
                view.btn_sure_button.gameObject.SetActive(mode == Mode.OkCancel);
                view.btn_cancel_button.gameObject.SetActive(mode == Mode.OkCancel);
                view.btn_sure2_button.gameObject.SetActive(mode == Mode.Ok);
            }
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// The handler runs before the box closes, so a box it opens is queued behind this one. A
        /// handler that leaves the state destroys the box, which then has nothing to close.
        /// </summary>
        private void OnClickOk(GameObject go)
        {
            if (handleOk != null)
            {
                handleOk(okArgs);
            }
            if (IsOpened)
            {
                Close();
            }
        }

        private void OnClickCancel(GameObject go)
        {
            if (handleCancel != null)
            {
                handleCancel();
            }
            if (IsOpened)
            {
                Close();
            }
        }

        public override void Close()
        {
            base.Close();
            // base.Close runs first so the replayed Open finds the window closed instead of
            // queuing itself again.
            if (closeHandle != null && closeHandle.Count > 0)
            {
                // Oldest request first.
                UIUtils.VoidHandle voidHandle = closeHandle[0];
                closeHandle.RemoveAt(0);
                voidHandle();
            }
        }

        public void Open(string title, string message, Mode mode = Mode.OkCancel, string certain = "certain", string cancel = "cancel", Action<List<object>> handleOk = null, List<object> okArgs = null, Action handleCancel = null)
        {
            if (IsOpened)
            {
                closeHandle.Add(delegate
                {
                    Open(title, message, mode, certain, cancel, handleOk, okArgs, handleCancel);
                });
                return;
            }
            // Turns literal backslash-n pairs into real newlines.
            message = message.Replace("\\n", "\n");
            this.title = title;
            this.message = message;
            this.mode = mode;
            this.certain = certain;
            this.cancel = cancel;
            this.handleOk = handleOk;
            this.okArgs = okArgs;
            this.handleCancel = handleCancel;
            Open();
        }

        /// <summary>
        /// A Tips row with two button labels asks a question: it shows both buttons, the second
        /// label on cancel. A row with one label shows only OK.
        /// </summary>
        public void Open(int tipId, Action<List<object>> handleOk = null, List<object> okArgs = null, Action handleCancel = null)
        {
            ConfigTable.TipsRef tip = ConfigTable.TipsRefMgr.Get(tipId);
            bool ask = tip.button.Count > 1;
            Open(tip.caption, tip.content, ask ? Mode.OkCancel : Mode.Ok, tip.button[0], tip.button[ask ? 1 : 0], handleOk, okArgs, handleCancel);
        }
    }
}
