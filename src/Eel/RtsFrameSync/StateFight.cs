/*
 * Runs the fight handler's FSM state that owns a nested FSM with BeforeFight and Fighting states.
 * OnInit builds that nested FSM and starts it at BeforeFight. OnEnter enables lock-step at normal
 * speed in play mode, OnUpdate forwards the elapsed time to the nested FSM, OnLeave disables
 * lock-step, and OnDestroy releases the nested FSM.
 */
namespace Eel.RtsFrameSync
{
    public class StateFight : StateFightBase
    {
        public FightHandler fightHandler;
        private Fsm<StateFight> state;

        protected internal override void OnInit(IFsm<FightHandlerBase> fsm)
        {
            // fightHandler is set before the nested states are created because their OnInit reads
            // Owner.fightHandler, for example FightingState reads its mode.
            fightHandler = fsm.Owner as FightHandler;
            base.OnInit(fsm);

            FsmState<StateFight>[] states = new FsmState<StateFight>[]
            {
                new BeforeFightState(),
                new FightingState()
            };
            state = FsmManager.Instance.CreateFsm<StateFight>("RtsFrameSyncStateFight", this, states);
            state.Start(StateFightFsmBase.Name.BeforeFight);
        }

        protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
        {
            base.OnEnter(fsm);

            fightHandler.SetLockStepEnable(true);
            SingletonMonoBehaviour<LockStep>.Instance.PlaybackSpeed = FightHandlerBase.PLAYBACKSPEED.ONE;
            SingletonMonoBehaviour<LockStep>.Instance.PlaybackFlag = FightHandlerBase.PLAYBACKFLAG.PLAY;
        }

        protected internal override void OnUpdate(IFsm<FightHandlerBase> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);
            // The nested sub-states advance only through this call, so they stop ticking whenever
            // this state is not being updated.
            state.Update(elapseSeconds);
        }

        protected internal override void OnLeave(IFsm<FightHandlerBase> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            (fsm.Owner as FightHandler).SetLockStepEnable(false);
        }

        protected internal override void OnDestroy(IFsm<FightHandlerBase> fsm)
        {
            base.OnDestroy(fsm);
            // The null check and reset make a second OnDestroy skip DestroyFsm instead of
            // destroying the nested FSM twice.
            if (state != null)
            {
                FsmManager.Instance.DestroyFsm<StateFight>(state);
                state = null;
            }
        }
    }
}
