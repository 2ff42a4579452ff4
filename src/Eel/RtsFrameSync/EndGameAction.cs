/*
 * Marks the fight as ended and immediately asks the handler to check for game over; the command
 * carries no payload beyond the base fields.
 */
namespace Eel.RtsFrameSync
{
    using UnityEngine;

    public class EndGameAction : FightActorAction
    {
        public EndGameAction()
        {
        }

        public EndGameAction(int actorId) : base(actorId)
        {
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_ENDGAME;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction()
        {
            base.ExecAction();
            (FightMgr.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).IsEnd = true;
            // IsEnd is set first, so the check that follows runs with the end flag already raised.
            FightMgr.Instance.RtsFrameSyncFightHandler.CheckIfIntoGameOver();
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
