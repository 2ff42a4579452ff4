/*
 * HUD for a round-based frame-sync fight, with setters for the round number, the countdown text
 * and the visibility of the countdown and the round-end button. Button clicks are forwarded to the
 * public onClickRoundEndBtn and onClickSurrenderBtn actions, and a null action makes the click a
 * no-op. The view comes from Wnd in OnStart, so the setters need OnStart to have run.
 */
using System;
using UnityEngine;

namespace Eel.NGUI
{
	public class RoundFrameSyncFightWindow : SingletonWindow<RoundFrameSyncFightWindow>
	{
		private UIRoundFrameSyncFightWindowView view;

		public Action onClickRoundEndBtn;

		public Action onClickSurrenderBtn;

		protected override void OnStart()
		{
			view = Wnd.GetComponent<UIRoundFrameSyncFightWindowView>();
			view.rbRoundendbtnClickedCallback = OnClickRoundEndBtn;
			view.lbSurrenderbtnClickedCallback = OnClickSurrenderBtn;
		}

		protected override void OnActive(bool active)
		{
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		private void OnClickRoundEndBtn(GameObject go)
		{
			if (onClickRoundEndBtn != null)
			{
				onClickRoundEndBtn();
			}
		}

		private void OnClickSurrenderBtn(GameObject go)
		{
			if (onClickSurrenderBtn != null)
			{
				onClickSurrenderBtn();
			}
		}

		public void RefleshCountDown(int countDown)
		{
			view.rt_countdown_uilabel.text = countDown.ToString();
		}

		public void SetCountDownActive(bool active)
		{
			view.rt_countdown_uilabel.gameObject.SetActive(active);
		}

		public void RefleshRound(int round)
		{
			view.rt_round_uilabel.text = "回合" + round;
		}

		public void SetRoundendBtnActive(bool active)
		{
			view.rb_roundendbtn_uibuttoncolor.gameObject.SetActive(active);
		}
	}
}
