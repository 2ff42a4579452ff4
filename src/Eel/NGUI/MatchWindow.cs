/*
 * Shows the matchmaking wait screen for a fight room, bound to a FightHandlerBase whose
 * fightModule supplies room data and events. OpenWithFightHandlerBase passes the handler to
 * ExtendFightModule.Open; OnActive then subscribes to the module's events and shows the joined and
 * total player counts. The start and quit buttons send requests to the module. The module's events
 * then refresh the count, close the window on quit, or switch to the handler's fight state behind
 * the loading window.
 */
using System;
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;
using UnityEngine;
using Eel.FrameExtension;

namespace Eel.NGUI
{
	public class MatchWindow : SingletonWindow<MatchWindow>, IFightHandlerBase
	{
		private UIMatchWindowView view;

		/// <summary>
		/// OnActive, both button handlers and RegisterEvent dereference this, so it must be set
		/// before the window activates or a button is pressed.
		/// </summary>
		public FightHandlerBase fightHandler
		{
			get;
			set;
		}

		public void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase)
		{
			ExtendFightModule.Open<MatchWindow>(this, fightHandlerBase);
		}

		protected override void OnStart()
		{
			this.view = (View as UIMatchWindowView);
			this.view.btnstartClickedCallback = OnClickStartBtn;
			this.view.btnchatClickedCallback = OnClickChatBtn;
			this.view.btnquitClickedCallback = OnClickQuitBtn;
		}

		protected override void OnActive(bool active)
		{
			// Subscribing on activation and unsubscribing on deactivation pairs each += with a
			// matching -=, so repeated opening does not stack handlers.
			this.RegisterEvent(active);
			if (active)
			{
				// Example: 2 room entries out of 4 total players shows "2/4".
				this.view.number_uilabel.text = string.Format("{0}/{1}", fightHandler.fightModule.pbRoomInfos.Count, fightHandler.fightModule.totalPlayerCount);
			}
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		private void OnEnterFightRoomLoading(pbFightInfo data)
		{
			Close();
			SingletonMonoBehaviour<LoadingWindow>.Instance.Open();
			SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(fightHandler.fightState);
		}

		private void OnQuitFightRoomMatch(pbId32 data)
		{
			Close();
		}

		private void OnFightRoomDataChange(List<pbRoomInfo> data)
		{
			if (IsActive)
			{
				this.view.number_uilabel.text = string.Format("{0}/{1}", fightHandler.fightModule.pbRoomInfos.Count, fightHandler.fightModule.totalPlayerCount);
			}
		}

		private void OnClickQuitBtn(GameObject go)
		{
			fightHandler.fightModule.QuitFightRoomMatchSend();
		}

		private void OnClickStartBtn(GameObject go)
		{
			fightHandler.fightModule.EnforceStartFightRoomSend();
		}

		private void OnClickChatBtn(GameObject go)
		{
		}

		private void RegisterEvent(bool register)
		{
			if (register)
			{
				fightHandler.fightModule.quitFightRoomMatchEvent += OnQuitFightRoomMatch;
				fightHandler.fightModule.enterFightRoomLoadingEvent += OnEnterFightRoomLoading;
				fightHandler.fightModule.fightRoomDataChangeEvent += OnFightRoomDataChange;
			}
			else
			{
				fightHandler.fightModule.quitFightRoomMatchEvent -= OnQuitFightRoomMatch;
				fightHandler.fightModule.enterFightRoomLoadingEvent -= OnEnterFightRoomLoading;
				fightHandler.fightModule.fightRoomDataChangeEvent -= OnFightRoomDataChange;
			}
		}
	}
}
