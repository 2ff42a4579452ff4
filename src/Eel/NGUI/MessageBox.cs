/*
 * Singleton message box that stores its title, text, button labels and OK and Cancel callbacks in
 * public fields. An Open request that arrives while the box is already open is queued as a
 * deferred reopen call. Each Close runs the oldest queued call, so queued messages appear one
 * after another in request order.
 */
using System;
using System.Collections.Generic;

namespace Eel.NGUI
{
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

		protected override void OnStart()
		{
		}

		protected override void OnActive(bool active)
		{
		}

		protected override void OnUpdate()
		{
		}

		public override void Close()
		{
			base.Close();
			if (closeHandle != null && closeHandle.Count > 0)
			{
				UIUtils.VoidHandle voidHandle = closeHandle[0];
				closeHandle.RemoveAt(0);
				voidHandle();
			}
		}

		public void Open(string title, string message, Mode mode = Mode.OkCancel, string certain = "certain", string cancel = "cancel", Action<List<object>> handleOk = null, List<object> okArgs = null, Action handleCancel = null)
		{
			if (IsOpened)
			{
				// Captures every argument so the queued call replays this request unchanged.
				closeHandle.Add(delegate
				{
					Open(title, message, mode, certain, cancel, handleOk, okArgs, handleCancel);
				});
				return;
			}
			// Turns escaped "\n" sequences into real line breaks; a null message throws here.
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

		public void Open(int tipId, Action<List<object>> handleOk = null, List<object> okArgs = null, Action handleCancel = null)
		{
			ConfigTable.TipsRef tip = ConfigTable.TipsRefMgr.Get(tipId);
			// Config tips always use Mode.Ok, and the first button text serves as both button
			// labels.
			Open(tip.caption, tip.content, Mode.Ok, tip.button[0], tip.button[0], handleOk, okArgs, handleCancel);
		}
	}
}
