/*
 * Turns fight window input into lock-step actions for the controlled actor. Joystick motion
 * becomes MoveAction, releasing the stick becomes MoveEndAction and the fight button becomes
 * AttackAction, each sent through the frame-sync fight module. Input is dropped whenever lock step
 * is not running.
 */
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class FightingFightMediator : StateFightFsmMediatorBase
    {
        FightingState _state;
        Eel.NGUI.RtsFrameSyncFightWindow _window;
        /// <summary>
        /// Last move vector sent, used to skip repeated vectors.
        /// </summary>
        private Vector3 lastJoystickMove;
        private float lastJoystickMoveTime;

        public FightingFightMediator(StateFightFsmBase state, Window window) : base(state, window)
        {
            _window = window as Eel.NGUI.RtsFrameSyncFightWindow;
            _state = state as FightingState;
        }

        /// <summary>
        /// Calls with true and false must be paired; otherwise handlers stay attached to the window
        /// or run twice.
        /// </summary>
        public override void Register(bool register)
        {
            base.Register(register);
            if (register)
            {
                _window.onClickFightBtn += OnClickFightBtn;
                _window.onJoystickMove += OnJoystickMove;
                _window.onJoystickMoveEnd += OnJoystickMoveEnd;
            }
            else
            {
                _window.onClickFightBtn -= OnClickFightBtn;
                _window.onJoystickMove -= OnJoystickMove;
                _window.onJoystickMoveEnd -= OnJoystickMoveEnd;
            }
        }

        void OnJoystickMoveEnd(JoyStick joyStick)
        {
            if (!SingletonMonoBehaviour<LockStep>.Instance.Start)
                return;
            // Clearing the last vector lets the next move be sent even if it repeats the previous
            // direction.
            lastJoystickMove = Vector3.zero;
            SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new MoveEndAction(_state.ActorId));
        }

        void OnJoystickMove(JoyStick joyStick)
        {
            if (!SingletonMonoBehaviour<LockStep>.Instance.Start)
                return;
            // Sends at most one move per 0.033 s and skips unchanged vectors; the stick's y axis
            // maps to world z.
            if (Time.timeSinceLevelLoad - lastJoystickMoveTime < 0.033f)
                return;
            lastJoystickMoveTime = Time.timeSinceLevelLoad;
            Vector3 move = new Vector3(joyStick.JoystickAxis.x, 0, joyStick.JoystickAxis.y);
            if (move.Equals(lastJoystickMove))
                return;
            lastJoystickMove = move;
            SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new MoveAction(move, _state.ActorId));
        }

        void OnClickFightBtn()
        {
            if (!SingletonMonoBehaviour<LockStep>.Instance.Start)
                return;
            SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new AttackAction(_state.ActorId));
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
