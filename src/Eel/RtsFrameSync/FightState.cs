/*
 * Runs the game-level RtsFrameSync fight state. Entering it subscribes to the service's
 * reconnect-failure event and calls Begin on the fight handler, and leaving it removes that
 * subscription. A failed reconnect opens message box 2003, whose callback shows the loading window
 * and switches the game state to Login.
 */
using Eel.UGUI;
using System.Collections.Generic;

namespace Eel.RtsFrameSync
{
    public class FightState : GameState
    {
        public override string Name()
        {
            return GameStateDef.RtsFrameSyncFight;
        }

        public override bool IsState(string stateName)
        {
            return GameStateDef.RtsFrameSyncFight == stateName;
        }

        public override bool XLua()
        {
            return false;
        }

        public override void OnEnter()
        {
            Framework.Instance.GetService().reconnectFailed += OnReconnectFailed;
            SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.Begin();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
            // This must mirror the subscription in OnEnter, or a reconnect failure after leaving
            // would still send the player back to Login.
            Framework.Instance.GetService().reconnectFailed -= OnReconnectFailed;
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void AddWindowList()
        {
            base.AddWindowList();
        }

        void OnReconnectFailed()
        {
            SingletonWindow<MessageBox>.Instance.Open(2003, (List<object> objs) =>
            {
                SingletonMonoBehaviour<LoadingWindow>.Instance.Open();
                SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(GameStateDef.Login);
            }, null, null);
        }
    }
}
