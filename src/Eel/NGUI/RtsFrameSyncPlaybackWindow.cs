/*
 * Playback control window for RTS frame-sync fights. OnStart binds the view's pause, speed and
 * return buttons to handlers that forward clicks to the public Action fields. The PlaybackFlag and
 * PlaybackSpeed setters and the refresh methods write the button and countdown labels.
 */
using System;
using DG.Tweening;
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI {
    public class RtsFrameSyncPlaybackWindow : SingletonWindow<RtsFrameSyncPlaybackWindow> {
        private UIRtsFrameSyncPlaybackWindowView view;

        public Action onClickPauseBtn;//暂停按钮点击事件
        public Action onClickSpeedBtn;//速度按钮点击事件
        public Action onClickReturnBtn;//返回按钮点击事件


        //设置当前回放标识
        public FightHandlerBase.PLAYBACKFLAG PlaybackFlag {
            // Has no effect while Wnd is null. PLAY sets the pause label and PAUSE sets the play
            // label; other values change nothing.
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

                // Writes the speed label directly rather than through a helper: HALF gives X0.5,
                // ONE gives X1, TWO gives X2 and FOUR gives X4. The view must already be bound by
                // OnStart.
                switch (value) {
                    case FightHandlerBase.PLAYBACKSPEED.HALF: {
                        view.lb_speedbtn_label_uilabel.text = "X0.5";
                    }
                    break;

                    case FightHandlerBase.PLAYBACKSPEED.ONE: {
                        view.lb_speedbtn_label_uilabel.text = "X1";
                    }
                    break;

                    case FightHandlerBase.PLAYBACKSPEED.TWO: {
                        view.lb_speedbtn_label_uilabel.text = "X2";
                    }
                    break;

                    case FightHandlerBase.PLAYBACKSPEED.FOUR: {
                        view.lb_speedbtn_label_uilabel.text = "X4";
                    }
                    break;
                }
            }
        }

        protected override void OnStart() {
            // view stays null if View is another type, and the setters and refresh methods would
            // then fail when they use it.
            view = View as UIRtsFrameSyncPlaybackWindowView;
            view.lbPausebtnClickedCallback = OnPauseBtnClicked;
            view.lbSpeedbtnClickedCallback = OnSpeedBtnClicked;
            view.rbReturnbtnClickedCallback = OnReturnBtnClicked;
        }

        protected override void OnActive(bool active) {

        }

        protected override void OnUpdate() {

        }

        /// <summary>
        /// Each handler ignores the clicked object and calls its Action only when one is assigned.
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
        #region 数据刷新

        /// <summary>
        /// The int cast truncates toward zero, so 12.9 shows as 12 and -0.5 shows as 0.
        /// </summary>
        public void RefleshCountDown(float value) {
            view.t_countdown_uilabel.text = "剩余时间:" + ((int)value);
        }

        /// <summary>
        /// 设置暂停按钮显示文本
        /// </summary>
        /// <param name="str"></param>
        public void SetPauseBtnText(string str) {
            view.lb_pausebtn_label_uilabel.text = str;
        }

        #endregion

    }
}
