/*
 * Handles the replay window's buttons. Return leaves the fight for the main state, and the speed
 * and pause buttons cycle the lock-step playback settings and mirror them on the window.
 */
using UnityEngine;
using Eel.UGUI;

namespace Eel.RtsFrameSync
{
    public class FightingPlaybackMediator : StateFightFsmMediatorBase
    {
        FightingState _state;
        Eel.NGUI.RtsFrameSyncPlaybackWindow _window;

        public FightingPlaybackMediator(StateFightFsmBase state, Window window) : base(state, window)
        {
            _window = window as Eel.NGUI.RtsFrameSyncPlaybackWindow;
            _state = state as FightingState;
        }

        public override void Register(bool register)
        {
            base.Register(register);
            if (register)
            {
                _window.onClickPauseBtn += OnClickPauseBtn;
                _window.onClickSpeedBtn += OnClickSpeedBtn;
                _window.onClickReturnBtn += OnClickReturnBtn;
            }
            else
            {
                _window.onClickPauseBtn -= OnClickPauseBtn;
                _window.onClickSpeedBtn -= OnClickSpeedBtn;
                _window.onClickReturnBtn -= OnClickReturnBtn;
            }
        }

        void OnClickReturnBtn()
        {
            // Clears the fight and stops lock step before showing the loading window and switching
            // to the main game state.
            _state.Fsm.Owner.fightHandler.Clear();
            _state.Fsm.Owner.fightHandler.SetLockStepEnable(false);
            SingletonMonoBehaviour<LoadingWindow>.Instance.Open();
            SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(GameStateDef.Main);
        }

        void OnClickSpeedBtn()
        {
            int speedCount = System.Enum.GetNames(typeof(FightHandler.PLAYBACKSPEED)).Length;
            // Steps to the next enum value and wraps around: with three speeds, index 2 goes back
            // to 0. This relies on the values running from 0 to count minus 1.
            FightHandler.PLAYBACKSPEED speed = (FightHandler.PLAYBACKSPEED)(((int)SingletonMonoBehaviour<LockStep>.Instance.PlaybackSpeed + 1) % speedCount);
            SingletonMonoBehaviour<LockStep>.Instance.PlaybackSpeed = speed;
            // Window and LockStep are set to the same value so the button shows the active speed.
            _window.PlaybackSpeed = speed;
        }

        void OnClickPauseBtn()
        {
            int flagCount = System.Enum.GetNames(typeof(FightHandler.PLAYBACKFLAG)).Length;
            // Cycles the playback flag the same way, so a two-value enum simply toggles.
            FightHandler.PLAYBACKFLAG flag = (FightHandler.PLAYBACKFLAG)(((int)SingletonMonoBehaviour<LockStep>.Instance.PlaybackFlag + 1) % flagCount);
            SingletonMonoBehaviour<LockStep>.Instance.PlaybackFlag = flag;
            _window.PlaybackFlag = flag;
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
