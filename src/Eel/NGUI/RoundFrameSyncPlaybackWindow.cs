/*
 * Playback control window for round-based frame-sync fights. OnStart binds the view's pause, speed
 * and return button callbacks to handlers, and those handlers forward each click to the public
 * Action fields set by whoever drives the playback. That driver pushes state back in two ways: the
 * PlaybackFlag and PlaybackSpeed setters rewrite the button labels, and the Reflesh methods write
 * the countdown and round labels.
 */
using System;
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI {
    public class RoundFrameSyncPlaybackWindow : SingletonWindow<RoundFrameSyncPlaybackWindow> {
        private UIRoundFrameSyncPlaybackWindowView view;

        public Action onClickPauseBtn;//暂停按钮点击事件
        public Action onClickSpeedBtn;//速度按钮点击事件
        public Action onClickReturnBtn;//返回按钮点击事件

        //设置当前回放标识
        public FightHandlerBase.PLAYBACKFLAG PlaybackFlag {
            // Does nothing while Wnd is null. PLAY shows the pause label and PAUSE shows the play
            // label, so the button offers the opposite of the current state. Any other value
            // leaves the text as it is.
            set {
                if (Wnd == null) {
                    return;
                }

                switch (value) {
                    case FightHandlerBase.PLAYBACKFLAG.PLAY: {
                        SetPauseBtnText("暂停");
                    }
                    break;

                    case FightHandlerBase.PLAYBACKFLAG.PAUSE: {
                        SetPauseBtnText("播放");
                    }
                    break;
                }
            }
        }


        public FightHandlerBase.PLAYBACKSPEED PlaybackSpeed {
            set {
                if (Wnd == null) {
                    return;
                }
                // Maps each speed to its label: for example, TWO gives X2 and HALF gives X0.5.
                // Values not listed keep the current text.
                switch (value)
                {
                    case FightHandlerBase.PLAYBACKSPEED.ONE:
                        {
                            SetSpeedBtnText("X1");
                        }
                        break;

                    case FightHandlerBase.PLAYBACKSPEED.TWO:
                        {
                            SetSpeedBtnText("X2");
                        }
                        break;

                    case FightHandlerBase.PLAYBACKSPEED.FOUR:
                        {
                            SetSpeedBtnText("X4");
                        }
                        break;

                    case FightHandlerBase.PLAYBACKSPEED.HALF:
                        {
                            SetSpeedBtnText("X0.5");
                        }
                        break;
                }
            }
        }

        protected override void OnStart() {
            // The cast yields null if View is some other type. Every Reflesh and Set method below
            // dereferences view, so they need OnStart to have run with the right view.
            view = View as UIRoundFrameSyncPlaybackWindowView;

            view.lbPausebtnClickedCallback = OnPauseBtnClicked;
            view.lbSpeedbtnClickedCallback = OnSpeedBtnClicked;
            view.rbReturnbtnClickedCallback = OnReturnBtnClicked;
        }

        protected override void OnActive(bool active) {
        }

        protected override void OnUpdate() {
        }

        #region 按钮回调事件
        /// <summary>
        /// Each click goes to the matching Action, and the button object is dropped. With no
        /// handler assigned, the click is ignored.
        /// </summary>
        private void OnPauseBtnClicked(GameObject go) {
            if (onClickPauseBtn != null) {
                onClickPauseBtn();
            }
        }

        private void OnSpeedBtnClicked(GameObject go) {
            if (onClickSpeedBtn != null) {
                onClickSpeedBtn();
            }
        }

        private void OnReturnBtnClicked(GameObject go) {
            if (onClickReturnBtn != null) {
                onClickReturnBtn();
            }
        }
        #endregion

        #region 界面数值刷新
        /// <summary>
        /// 刷新倒计时剩余时间值
        /// </summary>
        /// <param name="value"></param>
        public void RefleshCountDownLeft(float value) {
            // The int cast truncates toward zero, so 9.8 seconds shows as 9.
            view.t_countdown_uilabel.text = "剩余时间:" + ((int)value);
        }

        /// <summary>
        /// 刷新当前回合数
        /// </summary>
        /// <param name="round"></param>
        public void RefleshRound(int round) {
            view.rt_round_uilabel.text = "回合" + round;
        }

        /// <summary>
        /// 刷新倒计时时间
        /// </summary>
        /// <param name="countDown"></param>
        public void RefleshCountDown(int countDown) {
            view.rt_countdown_uilabel.text = "" + countDown;
        }

        /// <summary>
        /// 设置暂停按钮显示文本
        /// </summary>
        /// <param name="str"></param>
        public void SetPauseBtnText(string str) {
            view.lb_pausebtn_label_uilabel.text = str;
        }

        /// <summary>
        /// 设置加速按钮显示文本
        /// </summary>
        public void SetSpeedBtnText(string str) {
            view.lb_speedbtn_label_uilabel.text = str;
        }

        /// <summary>
        /// 设置倒计时显示可见性
        /// </summary>
        /// <param name="active"></param>
        public void SetCountDownActive(bool active) {
            // Hides or shows the same label that RefleshCountDown writes, without touching its
            // text.
            view.rt_countdown_uilabel.gameObject.SetActive(active);
        }
        #endregion


    }
}
