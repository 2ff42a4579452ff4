/*
 * Fight state of the fight machine. It reports Name.Fight, the name StateLoadingBase switches to,
 * and otherwise only forwards enter, update and leave to the base class.
 */
namespace Eel
{
    public class StateFightBase : StateBase
    {
        public override string name
        {
            get
            {
                return Name.Fight;
            }
        }

        protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
        {
            base.OnEnter(fsm);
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
