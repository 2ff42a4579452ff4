/*
 * Frame-sync command with no payload beyond the base actor data: when executed against a plant it
 * calls ReleaseAngry, and for any other actor it only runs the base step.
 */
namespace Eel.RtsFrameSync
{
    using UnityEngine;

    public class AngryAction : FightActorAction
    {
        public AngryAction()
        {
        }

        public AngryAction(int actorId) : base(actorId)
        {
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_ANGRY;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction();

            // A factory or any other non-plant actor is ignored, so sending this command for it
            // has no effect beyond the base step.
            if (actor is FightPlant)
            {
                (actor as FightPlant).ReleaseAngry();
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
