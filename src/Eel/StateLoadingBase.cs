/*
 * Loading state of the fight machine. On entry it starts the owner's Load coroutine on FightMgr,
 * passing a callback that switches the machine to the Fight state.
 */
using System;
using UnityEngine;

namespace Eel
{
    public class StateLoadingBase : StateBase
    {
        public override string name { get {
                return Name.Loading;
            } }

        protected internal override void OnEnter(IFsm<FightHandlerBase> fsm)
        {
            base.OnEnter(fsm);
            // If Load never invokes this callback, the machine stays in Loading.
            Action itrFunc = () =>
            {
                ChangeState(fsm, Name.Fight);
            };
            // The coroutine is started on FightMgr.Instance, so it runs as that object's
            // coroutine.
            FightMgr.Instance.StartCoroutine(fsm.Owner.Load(itrFunc));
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
