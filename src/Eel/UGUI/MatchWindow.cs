/*
 * Matchmaking wait screen, opened with a fight handler whose fight module it listens to while
 * shown. Room data changes refresh the joined-over-total count. A quit reply closes the window.
 * Entering fight loading closes it, opens the loading window and switches the game state to the
 * handler's fight state. The two buttons only send requests, so the window changes when the server
 * answers, not when a button is clicked.
 */
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;
using Eel.FrameExtension;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// Matchmaking wait screen that shows joined players against the room total ("number"), with
    /// a Start ("btn_start") and a Quit ("btn_quit") button.
    /// </summary>
    public class MatchWindow : SingletonWindow<MatchWindow>, IFightHandlerBase
    {
        /// <summary>
        /// Text of the child "number", found in OnStart.
        /// </summary>
        private Text number;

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
            number = Find("number").GetComponent<Text>();
            Register("btn_start", OnClickStartBtn);
            Register("btn_quit", OnClickQuitBtn);
        }

        protected override void OnActive(bool active)
        {
            // Subscribes on show and unsubscribes on hide, so no handler is added twice.
            RegisterEvent(active);
            if (active)
            {
                ShowNumber();
            }
        }

        protected override void OnUpdate()
        {
        }

        private void ShowNumber()
        {
            // With 3 room entries and a total of 50 this shows "3/50".
            number.text = string.Format("{0}/{1}", fightHandler.fightModule.pbRoomInfos.Count, fightHandler.fightModule.totalPlayerCount);
        }

        private void OnEnterFightRoomLoading(pbFightInfo data)
        {
            // Closes before the state change, so the wait screen is gone when loading starts.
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
            ShowNumber();
        }

        private void OnClickQuitBtn(GameObject go)
        {
            // Only sends the request; the window closes when the quit event comes back.
            fightHandler.fightModule.QuitFightRoomMatchSend();
        }

        private void OnClickStartBtn(GameObject go)
        {
            // Sends the forced start; the screen stays until the loading event arrives.
            fightHandler.fightModule.EnforceStartFightRoomSend();
        }

        /// <summary>
        /// fightHandler must be set before the window is shown, since both branches use its fight
        /// module. Each += here has a matching -=, so showing and hiding the window in turn never
        /// stacks handlers.
        /// </summary>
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
