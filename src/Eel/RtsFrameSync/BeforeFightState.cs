/*
 * State of the fight state machine named BeforeFight: each update adds the elapsed time and then
 * hands control to the Fighting state, while init, enter and leave only forward to the base class.
 */
using UnityEngine.SceneManagement;
using Eel.NGUI;

namespace Eel.RtsFrameSync
{
    internal class BeforeFightState : StateFightFsmBase
    {
        private float time = 0f;

        public override string name => "BeforeFight";

        protected internal override void OnInit(IFsm<StateFight> fsm)
        {
            base.OnInit(fsm);
        }

        protected internal override void OnEnter(IFsm<StateFight> fsm)
        {
            base.OnEnter(fsm);
        }

        protected internal override void OnUpdate(IFsm<StateFight> fsm, float elapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds);

            time += elapseSeconds;
            // time starts at 0, so with non-negative elapsed time this holds on the first update
            // and the switch happens at once.
            if (time >= 0f)
            {
                ChangeState(fsm, "Fighting");
            }
        }

        protected internal override void OnLeave(IFsm<StateFight> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }

    }
}
