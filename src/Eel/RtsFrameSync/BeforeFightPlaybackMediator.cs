/*
 * Playback counterpart of the before-fight mediator, built on the PVSZ state machine. It keeps the
 * window and state downcast to RtsFrameSyncPlaybackWindow and PVSZBeforeFightState, registration
 * goes to the base class, and the enter, leave and per-frame hooks are empty.
 */
using Eel.NGUI;

namespace Eel.RtsFrameSync
{
    public class BeforeFightPlaybackMediator : PVSZStateFightFsmMediatorBase
    {
        private RtsFrameSyncPlaybackWindow rtsFrameSyncPlaybackWindow;
        private PVSZBeforeFightState operationState;
        private bool hasSendRoundEnd = false;

        public BeforeFightPlaybackMediator(PVSZStateFightFsmBase state, Window window) : base(state, window)
        {
            // Because the casts use as, either field is null when the passed object is not of that
            // type.
            rtsFrameSyncPlaybackWindow = window as RtsFrameSyncPlaybackWindow;
            operationState = state as PVSZBeforeFightState;
        }

        public override void Register(bool register)
        {
            base.Register(register);
        }

        protected override void OnEnter()
        {
        }

        protected override void OnLeave()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
        }
    }
}
