/*
 * Provides the base for the nested fight sub-states. It keeps the FSM from OnInit for the Fsm
 * property and runs the onEnter, onLeave and onUpdate hooks, which a mediator fills through
 * Register. On enter the mediator is registered before onEnter runs, and on leave onLeave runs
 * before the mediator is unregistered, so the mediator's OnEnter and OnLeave both get called.
 */
using System;

namespace Eel.RtsFrameSync
{
    public abstract class StateFightFsmBase : FsmState<StateFight>
    {
        public class Name
        {
            public const string BeforeFight = "BeforeFight";
            public const string Fighting = "Fighting";
        }

        protected IFsm<StateFight> fsm;
        protected StateFightFsmMediatorBase eventRegister;

        public Action onEnter;
        public Action onLeave;
        public Action onUpdate;

        protected internal override void OnInit(IFsm<StateFight> fsm)
        {
            base.OnInit(fsm);
            this.fsm = fsm;
        }

        protected internal override void OnEnter(IFsm<StateFight> fsm)
        {
            base.OnEnter(fsm);
            // A subclass must assign eventRegister in OnInit, otherwise this call throws
            // NullReferenceException.
            eventRegister.Register(true);

            if (onEnter != null)
            {
                onEnter();
            }
        }

        protected internal override void OnLeave(IFsm<StateFight> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);

            if (onLeave != null)
            {
                onLeave();
            }

            // Unregistering comes after onLeave so that the mediator's own OnLeave handler still
            // runs on exit.
            eventRegister.Register(false);
        }

        protected internal override void OnUpdate(IFsm<StateFight> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        protected internal override void OnDestroy(IFsm<StateFight> fsm)
        {
            base.OnDestroy(fsm);
            eventRegister = null;
        }

        public IFsm<StateFight> Fsm
        {
            get
            {
                return fsm;
            }
        }

    }
}
