/*
 * Kills a target actor as a test command that carries no payload. GetFrom and SaveTo add nothing
 * beyond the base fields, and ExecAction sets the target's Hp to 0.
 */
using System;
using ConfigTable;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Eel.RtsFrameSync
{
    public class TestAction : FightActorAction
    {
        public override NetActionType NetActionType => NetActionType.PVSZ_TEST;

        public TestAction()
        {
            
        }

        public TestAction(int actorId) : base(actorId)
        {
        }
        
        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            
        }
        
        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction(actor);
            var fightActor = actor as FightActor;

            // Actors that are not FightActor are left unchanged.
            if (fightActor != null) fightActor.Hp = 0;
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            
            
        }
    }
}
