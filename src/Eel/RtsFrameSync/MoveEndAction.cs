/*
 * A network command that stops a FightUnit by zeroing its move vector. It carries no payload
 * beyond the actor id, so reading and writing only go through FightActorAction.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class MoveEndAction : FightActorAction
    {

        public MoveEndAction() : base()
        { }

        public MoveEndAction(int actorId) : base(actorId)
        { }

        public override NetActionType NetActionType => NetActionType.RTSFRAMESYNCFIGHT_MOVEEND;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction(actor);

            // Other actor types are left as they are.
            FightUnit fightActor = actor as FightUnit;
            if (fightActor != null)
            {
                fightActor.move = Vector3.zero;
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
