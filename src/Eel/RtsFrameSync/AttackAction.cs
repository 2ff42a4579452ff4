/*
 * A network command that, when executed, sets the Hp of a FightActor to zero. Its wire form
 * carries only the actor id handled by FightActorAction, and it reports itself as
 * RTSFRAMESYNCFIGHT_ATTACK.
 */
using UnityEngine;


namespace Eel.RtsFrameSync
{
    public class AttackAction : FightActorAction
    {
        public AttackAction() : base()
        { }

        public AttackAction(int actorId) : base(actorId)
        { }

        public override NetActionType NetActionType => NetActionType.RTSFRAMESYNCFIGHT_ATTACK;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction(actor);

            // After the base call, actors that are not a FightActor are left unchanged.
            FightActor fightActor = actor as FightActor;

            if (fightActor != null)
            {
                fightActor.Hp = 0;
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
