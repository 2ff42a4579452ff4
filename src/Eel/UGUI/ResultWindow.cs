using com.lormenia.game.protobuf.data;
using Eel.FrameExtension;
using UnityEngine;

namespace Eel.UGUI
{
    /// <summary>
    /// The end of a fight: "Win", "Lost" or "Draw" for the local player, and "btn_return" back to
    /// the main state.
    /// </summary>
    public class ResultWindow : SingletonWindow<ResultWindow>, IFightHandlerBase
    {
        private pbFightOverAck result;

        public FightHandlerBase fightHandler
        {
            get;
            set;
        }

        public void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase)
        {
            ExtendFightModule.Open<ResultWindow>(this, fightHandlerBase);
        }

        public void Open(FightHandlerBase fightHandlerBase, pbFightOverAck result)
        {
            this.result = result;
            OpenWithFightHandlerBase(fightHandlerBase);
        }

        protected override void OnStart()
        {
            Register("btn_return", OnClickReturnBtn);
        }

        /// <summary>
        /// The result's winner is 1 for camp A, 2 for camp B and 3 for a draw.
        /// </summary>
        protected override void OnActive(bool active)
        {
            if (active)
            {
                PVSZFightPlayer player = fightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
                int camp = player.camp == PVSZFightPlayer.Camp.A ? 1 : 2;
                Find("Win").SetActive(result.winner == camp);
                Find("Lost").SetActive(result.winner != camp && result.winner != 3);
                Find("Draw").SetActive(result.winner == 3);
                // Clear comes after the result is read, because reading it needs the player.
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
