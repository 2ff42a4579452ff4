/*
 * Abstract base for the states of a fight state machine owned by a FightHandlerBase. It keeps the
 * machine reference from OnInit so subclasses can use it, and defines the Loading, Fight and
 * GameOver state names. The enter, leave and update overrides only forward to the base class.
 */
namespace Eel
{
    public abstract class StateBase : FsmState<FightHandlerBase>
    {
        /// <summary>
        /// This field stays null until OnInit runs.
        /// </summary>
        protected IFsm<FightHandlerBase> fsm;
        /// <summary>
        /// Subclasses return these names from name, and ChangeState uses them to pick the target
        /// state.
        /// </summary>
        public class Name
        {
            public const string Loading = "Loading";
            public const string Fight = "Fight";
            public const string GameOver = "GameOver";
        }

        protected internal override void OnInit(IFsm<FightHandlerBase> fsm)
        {
            base.OnInit(fsm);
            this.fsm = fsm;
        }

        protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
        {
            base.OnEnter(fsm);
        }

        protected internal override void OnLeave(IFsm<FightHandlerBase> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }

        protected internal override void OnUpdate(IFsm<FightHandlerBase> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);
        }
    }
}
