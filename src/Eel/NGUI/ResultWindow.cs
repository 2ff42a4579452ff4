/*
 * End-of-fight result screen. On activation it asks the fight handler whether the local player
 * failed, shows the win or loss label to match, then clears the handler. The return button shows
 * the loading window and switches the game state back to Main.
 */
using com.lormenia.game.protobuf.data;
using UnityEngine;
using Eel.FrameExtension;

namespace Eel.NGUI
{
	public class ResultWindow : SingletonWindow<ResultWindow>, IFightHandlerBase
	{
		private UIResultWindowView view;

		public FightHandlerBase fightHandler
		{
			get;
			set;
		}

		public void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase)
		{
			ExtendFightModule.Open<ResultWindow>(this, fightHandlerBase);
		}

		protected override void OnStart()
		{
			this.view = (View as UIResultWindowView);
			this.view.anchorcenterBtnreturnClickedCallback = OnClickReturnBtn;
		}

		protected override void OnActive(bool active)
		{
			if (active)
			{
				bool failed = fightHandler.GetPlayer(Framework.Instance.GetService().playerId).IsFailure();
				this.view.anchorcenter_win_uilabel.gameObject.SetActive(!failed);
				this.view.anchorcenter_lost_uilabel.gameObject.SetActive(failed);
				// Clear runs after the result has been read, so the player lookup above must come
				// first.
				fightHandler.Clear();
			}
		}

		protected override void OnUpdate()
		{
		}

		private void OnClickReturnBtn(GameObject go)
		{
			SingletonMonoBehaviour<LoadingWindow>.Instance.Open();
			SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(GameStateDef.Main);
		}
	}
}
