/*
 * Drives the frame-synced fight for both live play and replay. It loads the fight scene and the
 * window for the run mode, reports when loading is done, and turns each server round into
 * NetAction commands run against actors. Lock-step callbacks are attached or cleared through
 * SetLockStepEnable. A lock-step timeout moves the state machine to GameOver, and a result message
 * closes the fight window and opens the result window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Eel.NGUI;
using Eel.UGUI;
using LoadingWindow = Eel.UGUI.LoadingWindow;
using ResultWindow = Eel.UGUI.ResultWindow;

namespace Eel.RtsFrameSync
{
    public class FightHandler : FightHandlerBase
    {
        protected float playbackTotalTime;
        /// <summary>
        /// Binds the shared frame-sync fight module and the game state this handler runs in.
        /// </summary>
        public FightHandler()
        {
            fightModule = SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule;
            fightState = GameStateDef.RtsFrameSyncFight;
        }

        /// <summary>
        /// Starts or stops lock step, attaching the timeout and timeline callbacks when enabled and
        /// clearing them when disabled.
        /// </summary>
        public void SetLockStepEnable(bool enable)
        {
            SingletonMonoBehaviour<LockStep>.Instance.Start = enable;
            if (enable)
            {
                SingletonMonoBehaviour<LockStep>.Instance.timeOutCallback = OnTimeOut;
                SingletonMonoBehaviour<LockStep>.Instance.serverTimeLineChangeCallback = OnServerTimeLineChange;
            }
            else
            {
                SingletonMonoBehaviour<LockStep>.Instance.timeOutCallback = null;
                SingletonMonoBehaviour<LockStep>.Instance.serverTimeLineChangeCallback = null;
            }
        }

        /// <summary>
        /// Opens the window that matches the run mode and waits until its Wnd exists before loading
        /// continues.
        /// </summary>
        protected override IEnumerator LoadUI()
        {
            if (mode == RunMode.Play)
            {
                SingletonWindow<RtsFrameSyncFightWindow>.Instance.Open();
                yield return new WaitUntil(() =>
                {
                    return SingletonWindow<RtsFrameSyncFightWindow>.Instance.Wnd != null;
                });
            }
            else if (mode == RunMode.Playback)
            {
                SingletonWindow<RtsFrameSyncPlaybackWindow>.Instance.Open();
                yield return new WaitUntil(() =>
                {
                    return SingletonWindow<RtsFrameSyncPlaybackWindow>.Instance.Wnd != null;
                });
            }
        }

        /// <summary>
        /// In play, tells the server that loading is finished and waits for its callback, which
        /// closes the loading window; in playback, it closes the loading window right away.
        /// </summary>
        protected override IEnumerator OnLoadDone()
        {
            if (mode == RunMode.Play)
            {
                bool done = false;
                fightModule.SendPlayerHasFinishLoading(() =>
                {
                    SingletonMonoBehaviour<LoadingWindow>.Instance.Close();
                    done = true;
                });
                yield return new WaitUntil(() => { return done; });
            }

            else if (mode == RunMode.Playback)
            {
                // Replay length counts 0.025 s twice per recorded round, so 400 rounds give 20
                // seconds.
                playbackTotalTime = fightModule.pbFightRoundDict.Values.Count * 0.025f * 2;
                SingletonMonoBehaviour<LoadingWindow>.Instance.Close();
            }
        }

        protected override IEnumerator LoadMap(com.lormenia.game.protobuf.data.pbFightInfo info)
        {
            yield return LoadScene("Scene/Fight.unity");
        }

        protected override IEnumerator LoadPlayer(FightInfoBase info)
        {
            yield break;
        }

        public void MsgHandle(com.lormenia.game.protobuf.data.pbFightRound data)
        {
            for (int i = 0; i < data.cmds.Count; i++)
            {
                // Each command is rebuilt from its id; an actorId of 0 means the action has no
                // target actor.
                NetAction net = NetAction.Create((NetActionType)data.cmds[i].cmd_id);
                net.GetFrom(data.cmds[i]);
                int actorId = (net as FightActorAction).actorId;
                if(actorId != 0)
                    net.ExecAction(GetActor(actorId));
                else 
                    net.ExecAction();
            }
        }

        /// <summary>
        /// Builds a new array of state instances on every read.
        /// </summary>
        protected override FsmState<FightHandlerBase>[] states => new FsmState<FightHandlerBase>[] {
            new StateLoadingBase(), new StateFight(), new StateGameOverBase()
        };

        void OnTimeOut()
        {
            state.ChangeState("GameOver");
        }

        /// <summary>
        /// Timeline seconds are rounded up for the countdown, so 12.3 shows 13; playback ignores
        /// this.
        /// </summary>
        void OnServerTimeLineChange(float time)
        {
            if (mode == RunMode.Play)
            {
                RefleshCountDown(Mathf.CeilToInt(time));
            }
        }

        /// <summary> Shows the countdown on the fight window that LoadUI opened. </summary>
        protected virtual void RefleshCountDown(int time)
        {
            SingletonWindow<RtsFrameSyncFightWindow>.Instance.RefleshCountDown(time);
        }

        /// <summary>
        /// The fight window is closed only in play mode, but the result window opens in both modes.
        /// </summary>
        protected override void OnReceiveGameResult(com.lormenia.game.protobuf.data.pbFightOverAck pbData)
        {
            base.OnReceiveGameResult(pbData);
            if(mode == RunMode.Play)
                CloseFightWindow();
            SingletonWindow<ResultWindow>.Instance.Open(this, pbData);
        }

        /// <summary> Closes the fight window that LoadUI opened. </summary>
        protected virtual void CloseFightWindow()
        {
            SingletonWindow<RtsFrameSyncFightWindow>.Instance.Close();
        }
    }
}
