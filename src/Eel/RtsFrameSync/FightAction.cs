/*
 * Abstract layer between NetAction and the concrete fight commands; reading from a pbFightCmd,
 * executing on an actor and writing back all defer to NetAction unchanged.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public abstract class FightAction : NetAction
    {
        public FightAction()
        {
        }

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction(actor);
            
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
