/*
 * Mediator for the BeforeFight state of the fight window. The constructor keeps the window and
 * state downcast to RtsFrameSyncFightWindow and BeforeFightState, registration defers to the base
 * class, and the enter, leave and update hooks do nothing.
 */
using com.lormenia.game.protobuf.data;
using Eel.NGUI;


namespace Eel.RtsFrameSync
{
    public class BeforeFightFightMediator : StateFightFsmMediatorBase
    {
        private RtsFrameSyncFightWindow _window;
        private BeforeFightState _state;

        public BeforeFightFightMediator(StateFightFsmBase state, Window window) : base(state, window)
        {
            _window = window as RtsFrameSyncFightWindow;
            _state = state as BeforeFightState;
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

        protected override void OnUpdate()
        {
        }
    }

}
