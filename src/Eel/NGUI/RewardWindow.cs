/*
 * Shows one reward list, either protobuf or config items, with an optional tip, and sets the other
 * list to null. An Open call made while the window is open is queued as a close handler. Each
 * Close closes the base window, then runs and removes only the oldest handler, so queued lists are
 * shown one after another.
 */
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;

namespace Eel.NGUI
{
	public class RewardWindow : SingletonWindow<RewardWindow>
	{
		public enum Mode
		{
			Ok,
			OkCancel
		}

		private List<UIUtils.VoidHandle> closeHandle = new List<UIUtils.VoidHandle>();

		public List<pbRewardItem> pbRewardList;

		public List<ConfigTable.ConstantRef.RewardItem> rewardList;

		public string tip;

		public void AddCloseHandle(UIUtils.VoidHandle handle)
		{
			if (handle != null && closeHandle != null)
			{
				closeHandle.Add(handle);
			}
		}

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

		public void Open(List<pbRewardItem> pbRewardList, string tip = "")
		{
			if (IsOpened)
			{
				// The lambda captures this call's arguments, so the list shown later is the one
				// passed now.
				closeHandle.Add(delegate
				{
					Open(pbRewardList, tip);
				});
				return;
			}
			this.pbRewardList = pbRewardList;
			// Clearing the config list leaves only the protobuf list set.
			rewardList = null;
			this.tip = tip;
			Open();
		}

		public void Open(List<ConfigTable.ConstantRef.RewardItem> rewardList, string tip = "")
		{
			if (IsOpened)
			{
				closeHandle.Add(delegate
				{
					Open(rewardList, tip);
				});
				return;
			}
			pbRewardList = null;
			this.rewardList = rewardList;
			this.tip = tip;
			Open();
		}
	}
}
