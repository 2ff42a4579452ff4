/*
 * Fight window for RTS frame-sync battles. It relays the view's fight button and joystick events
 * to public Action fields. While LockStep has started, it also sends a player heartbeat through
 * the fight module at most once per second of level time.
 */
using System;
using DG.Tweening;
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI {
    /// <summary>
    /// RTS帧同步战斗界面
    /// </summary>
    public class RtsFrameSyncFightWindow : SingletonWindow<RtsFrameSyncFightWindow> {
        private float lastPlayerHeartbeatTime;//最后玩家心跳发送时间
        private UIRtsFrameSyncFightWindowView view;

        public Action<JoyStick> onJoystickMove;//摇杆移动事件
        public Action<JoyStick> onJoystickMoveEnd;//摇杆移动结束事件
        public Action onClickFightBtn;//发送战斗按钮事件

        protected override void OnStart() {
            view = View as UIRtsFrameSyncFightWindowView;
            view.rbFightbtnClickedCallback = OnClickFightBtn;

            // Both move start and move go to OnJoystickMove, so onJoystickMove listeners also
            // receive the first touch.
            view.lb_joystick_joystick.On_JoystickMoveStart += OnJoystickMove;
            view.lb_joystick_joystick.On_JoystickMove += OnJoystickMove;
            view.lb_joystick_joystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
        }

        protected override void OnActive(bool active) {
        }

        protected override void OnUpdate() {
            if (!LockStep.Instance.Start) {
                return;
            }

            //心跳包

            if (Time.timeSinceLevelLoad - lastPlayerHeartbeatTime < 1) {
                return;
            }

            // Example: after a send at 4.3, a frame at 5.1 returns early (0.8 < 1), and a frame at
            // 5.4 sends and stores 5.4. Because the field starts at 0, the first send waits until
            // one second after level load.
            lastPlayerHeartbeatTime = Time.timeSinceLevelLoad;

            CacheData.Instance.rtsFrameSyncFightModule.PlayerHeartbeatSend();
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            // Unity's bool test is false if view was never set or its object was destroyed, and in
            // that case unsubscribing is skipped.
            if (view) {
                view.lb_joystick_joystick.On_JoystickMoveStart -= OnJoystickMove;
                view.lb_joystick_joystick.On_JoystickMove -= OnJoystickMove;
                view.lb_joystick_joystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
            }
        }

        #region 事件处理
        private void OnClickFightBtn(GameObject go) {
            if (onClickFightBtn != null) {
                onClickFightBtn();
            }
        }

        private void OnJoystickMove(JoyStick joystick) {
            if (onJoystickMove != null) {
                onJoystickMove(joystick);
            }
        }

        private void OnJoystickMoveEnd(JoyStick joystick) {
            if (onJoystickMoveEnd != null) {
                onJoystickMoveEnd(joystick);
            }
        }
        #endregion


        /// <summary>
        /// 刷新倒计时
        /// </summary>
        /// <param name="time"></param>
        public void RefleshCountDown(int time) {
            view.rt_countdown_uilabel.text = "" + time;
        }


    }
}
