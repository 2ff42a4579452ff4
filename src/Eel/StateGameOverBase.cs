/*
 * Game-over state of the fight machine, named Name.GameOver. On entry it runs the base enter first
 * and then calls the owning handler's GameEndSend.
 */
namespace Eel
{
    public class StateGameOverBase : StateBase
    {
        public override string name { get { return Name.GameOver; } }

        protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
        {
            base.OnEnter(fsm);

            fsm.Owner.GameEndSend();
        }

        protected internal override void OnUpdate(IFsm<FightHandlerBase> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);
        }

        protected internal override void OnLeave(IFsm<FightHandlerBase> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
