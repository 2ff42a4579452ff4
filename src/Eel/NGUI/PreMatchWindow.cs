/*
 * Pre-match lobby where the player sets a room id and a player count, then requests a match
 * through the FightHandlerBase's fightModule. Activation subscribes to module events, resets both
 * inputs to "1" and clears the hero scroll list. The match button builds a FightInfo from the
 * service's player id and the cached nickname and sends it with the input values. When the module
 * raises enterFightRoomMatchEvent, MatchWindow is opened with the same handler.
 */
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;
using UnityEngine;
using Eel.FrameExtension;

namespace Eel.NGUI
{
	public class PreMatchWindow : SingletonWindow<PreMatchWindow>, IFightHandlerBase
	{
		/// <summary>
		/// Id of the selected hero; OnSelectHeroClick refreshes the list only when a different id
		/// arrives.
		/// </summary>
		public int curSelectHeroId;

		private UIPreMatchWindowView view;

		public FightHandlerBase fightHandler
		{
			get;
			set;
		}

		public void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase)
		{
			ExtendFightModule.Open<PreMatchWindow>(this, fightHandlerBase);
		}

		protected override void OnStart()
		{
			this.view = (View as UIPreMatchWindowView);
			this.view.anchorcenterMatchbtnClickedCallback = OnClickMatchBtn;
			this.view.lbReturnbtnClickedCallback = OnClickReturnBtn;
		}

		private void OnClickReturnBtn(GameObject go)
		{
			Close();
		}

		private void OnFightRoomMatch(pbId32 data)
		{
			ExtendFightModule.Open<MatchWindow>(SingletonWindow<MatchWindow>.Instance, fightHandler);
		}

		private void OnFightRoomDataChange(List<pbRoomInfo> data)
		{
		}

		private void OnClickMatchBtn(GameObject go)
		{
			FightInfo fightInfo = new FightInfo(Framework.Instance.GetService().playerId, SingletonSpawningMonoBehaviour<CacheData>.Instance.systemModule.nickName);
			// GetPlayerCount uses int.Parse, so non-numeric text in the count field throws a
			// FormatException before anything is sent.
			fightHandler.fightModule.EnterFightRoomMatchSend(SingletonWindow<PreMatchWindow>.Instance.GetRoomId(), SingletonWindow<PreMatchWindow>.Instance.GetPlayerCount(), fightInfo.Save());
		}

		protected override void OnActive(bool active)
		{
			this.RegisterEvent(active);
			if (active)
			{
				this.view.anchorcenter_roomid_uiinput.value = "1";
				this.view.anchorcenter_playercount_uiinput.value = "1";
				this.Reflesh();
			}
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		private void Reflesh()
		{
			// Empties the list's data and then redraws it, so the hero list has no items after
			// activation.
			this.view.anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager.itemDatas.Clear();
			this.view.anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager.RefreshLoopScrollView();
		}

		private void OnSelectHeroClick(int heroId, PreMatchWindowLoopHeroItem item)
		{
			if (curSelectHeroId != heroId)
			{
				curSelectHeroId = heroId;
				// A repeat click on the selected hero does nothing; otherwise each live item
				// script is updated and the scroll view is redrawn.
				for (int i = 0; i < this.view.anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager.GetItemScripts().Count; i++)
				{
					(this.view.anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager.GetItemScripts()[i] as PreMatchWindowLoopHeroItem).UpdateData();
				}
				this.view.anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager.RefreshLoopScrollView();
			}
		}

		private void RegisterEvent(bool register)
		{
			if (register)
			{
				fightHandler.fightModule.enterFightRoomMatchEvent += OnFightRoomMatch;
				fightHandler.fightModule.fightRoomDataChangeEvent += OnFightRoomDataChange;
			}
			else
			{
				fightHandler.fightModule.enterFightRoomMatchEvent -= OnFightRoomMatch;
				fightHandler.fightModule.fightRoomDataChangeEvent -= OnFightRoomDataChange;
			}
		}

		public string GetRoomId()
		{
			return this.view.anchorcenter_roomid_uiinput.value;
		}

		public int GetPlayerCount()
		{
			// Example: "4" gives 4, while "" or "four" throws a FormatException.
			return int.Parse(this.view.anchorcenter_playercount_uiinput.value);
		}
	}
}
