/*
 * Spends one of the player's beans on an actor's special effect: a plant fires
 * CreateProjectile(true, false), and a factory strengthens a random zombie of its own team by
 * GetStrengthenBei().
 */
namespace Eel.RtsFrameSync
{
    using UnityEngine;

    public class BeanAction : FightActorAction
    {
        public BeanAction()
        {
        }

        public BeanAction(int actorId) : base(actorId)
        {
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_BEAN;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction();
            var player = FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId) as PVSZFightPlayer;
            // A zero balance is left at 0 rather than going negative, yet the effect below still
            // runs.
            if (player.Bean > 0)
            {
                player.Bean--;
            }
            if (actor is FightPlant)
            {
                (actor as FightPlant).CreateProjectile(true, false);
            }
            else if(actor is FightFactory)
            {
                var factory = actor as FightFactory;
                var zombie = factory.FindRandomZombieOfMyTeam();
                // When there is no zombie to strengthen, a tip is shown and execution stops, after
                // the bean has already been taken.
                if (zombie == null)
                {
                    SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("找不到可以强化的僵尸");
                    return;
                }
                zombie.Strengthen(factory.GetStrengthenBei());
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
        }
    }
}
