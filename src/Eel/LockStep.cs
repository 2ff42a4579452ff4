/*
 * Runs a lockstep fight by taking server frames from the frame-sync module's cache on a fixed
 * render clock. FixedUpdate adds up time, scaled by playback speed in Playback mode. Every 0.025s
 * it calls GameTurn, which locks one server frame, hands it to the fight handler and spends two
 * update steps on it through UpdateEvent, advancing serverTimeLine. If no frame is ready at a
 * frame boundary it stalls and starts ShowBusy, which after 12 seconds stops the fight and returns
 * to login. Chase drains a backlog in batches instead, and in Play mode a heartbeat goes out every
 * 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.lormenia.game.protobuf.data;
using Eel;
using com.lormenia.game.protobuf.cmd;
using Eel.LocalData;
using Eel.UGUI;
using ConfigTable;

namespace Eel
{
    /// <summary>
    /// 锁定逻辑帧, 追帧(客户端基于服务器发送的消息顺序做了逻辑，全体玩家处理的帧的顺序是一致的)
    /// </summary>
    public class LockStep : SingletonMonoBehaviour<LockStep>
    {
        /// <summary>
        /// 每帧渲染 渲染的逻辑帧
        /// </summary>
        public const int RenderFrameCount = 2;
        /// <summary>
        /// 渲染每帧时间间隔（0.025f）
        /// </summary>
        public const float RenderFrameUpdateTime = 0.0250f;

        /// <summary>
        /// 服务器端缓存渲染逻辑帧的个数
        /// </summary>
        public const int RenderFrameCache = 4;
        /// <summary>
        /// 快速播放逻辑帧时间
        /// </summary>
        public const float FastProcessTime = 0.1f;
        /// <summary>
        /// 渲染计时
        /// </summary>
        private float mLogicTempTime = 0.0f;
        // 心跳计时
        private float mHeartBeatTime = 0.0f;
        // 心跳超时服务器未接受到心跳响应次数
        private int mSendHeartBeatCounts = 0;
        // 发送心跳包间隔时间(每3秒发送一次)
        private const float HeartbeatTimeInterval = 3f;
        /// <summary>
        /// Becomes true once RenderFrameCache frames are cached and stays true until a frame
        /// boundary finds no next frame, so a cache that dips below RenderFrameCache does not pause
        /// playback.
        /// </summary>
        private bool active = false;
        /// <summary>
        /// lockstep 猜测 是否等待
        /// 忙碌
        /// </summary>
        private bool busy = false;
        private bool start = false;
        /// <summary>
        /// 服务器逻辑帧时间
        /// </summary>
        private float serverTimeLine = 0.0f;
        /// <summary>
        /// 客户端逻辑帧时间
        /// </summary>
        private float clientTimeLine = 0.0f;
        public float ServerTimeLine { get { return serverTimeLine; } }
        public float ClientTimeLine { get { return clientTimeLine; } }
        /// <summary>
        /// Called when serverTimeLine reaches roomCountdown; ResetData clears both callbacks, so
        /// they must be assigned after Start is set to true.
        /// </summary>
        public System.Action timeOutCallback = null;
        /// <summary>
        /// Receives the time left, roomCountdown minus serverTimeLine, after every update step.
        /// </summary>
        public System.Action<float> serverTimeLineChangeCallback = null;
        public bool Active { get { return active; } set { active = value; } }
        public bool Busy { get { return busy; } }
        /// <summary>
        /// 启动锁定逻辑帧
        /// </summary>
        public bool Start
        {
            get
            {
                return start;
            }
            set
            {
                // 开始启动
                if (false == start && value != false)
                {
                    // Subscribes only on a false-to-true change, so setting true twice does not
                    // add the handler twice.
                    SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.heartBeat += OnHeartBeat;

                }
                else if (true == start && false == value)
                {
                    //开始关闭
                    SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.heartBeat -= OnHeartBeat;
                }

                // Everything below runs on every assignment, even an unchanged one: any pending
                // ShowBusy is stopped and the busy window closed, and setting true also clears the
                // timelines and callbacks.
                start = value;
                StopCoroutine("ShowBusy");
                busy = false;
                if (SingletonMonoBehaviour<BusyWindow>.Instance.gameObject.activeSelf)
                    SingletonMonoBehaviour<BusyWindow>.Instance.Close();
                if (start)
                {
                    ResetData();
                }
            }
        }
        // ------------------- 心跳逻辑 -------------------
        private void OnHeartBeat()
        {
            // Each heartbeat reply cancels one send, so the counter holds how many sends are still
            // unanswered.
            mSendHeartBeatCounts--;
        }

        /// 回放播放速度（1.0, 0.5, 2.0, 4.0）
        private float playbackSpeedValue = 1;
        private float PlaybackSpeedValue
        {
            get { return playbackSpeedValue; }
            set {
                playbackSpeedValue = value;
            }
        }
        /// 回放播放标志位(播放 暂停)
        private FightHandlerBase.PLAYBACKFLAG playbackFlag = FightHandlerBase.PLAYBACKFLAG.PLAY;
        public FightHandlerBase.PLAYBACKFLAG PlaybackFlag
        {
            get { return playbackFlag; }
            set { 
                playbackFlag = value;

                // Assigns the field directly and bypasses the Start setter, so pausing or resuming
                // playback leaves the heartbeat subscription, busy state and timelines untouched.
                start = playbackFlag == FightHandlerBase.PLAYBACKFLAG.PLAY;
            }
        }
        /// 回放播放速度
        private FightHandlerBase.PLAYBACKSPEED playbackSpeed = FightHandlerBase.PLAYBACKSPEED.ONE;
        public FightHandlerBase.PLAYBACKSPEED PlaybackSpeed
        {
            get { return playbackSpeed; }
            set
            {
                playbackSpeed = value;
                // A value outside these four cases keeps the previous multiplier.
                switch (playbackSpeed) {
                    case FightHandlerBase.PLAYBACKSPEED.ONE:
                        PlaybackSpeedValue = 1;
                        break;
                    case FightHandlerBase.PLAYBACKSPEED.TWO:
                        PlaybackSpeedValue = 2;
                        break;
                    case FightHandlerBase.PLAYBACKSPEED.FOUR:
                        PlaybackSpeedValue = 4;
                        break;
                    case FightHandlerBase.PLAYBACKSPEED.HALF:
                        PlaybackSpeedValue = 0.5f;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime is the fixed timestep, so each call advances the
        /// clocks by the same amount.
        /// </summary>
        private void FixedUpdate()
        {
            //20150816 追帧时候也在发送心跳
            if (RunMode.Play == FightMgr.Instance.RtsFrameSyncFightHandler.mode) //回放模式下不需要心跳检测
            {
                // 如果非启动属性启动 调用 心跳逻辑相关
                mHeartBeatTime += Time.deltaTime;
                if (mHeartBeatTime >= HeartbeatTimeInterval)
                {
                    // 减去这个时间差, 不直接归0, 这样做可能不准确, 但不会累计误差
                    mHeartBeatTime -= HeartbeatTimeInterval;

                    // 发送心跳数据
                    SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerHeartbeatSend();
                    mSendHeartBeatCounts++; // 发送次数加1
                }
            }

            // The heartbeat above runs even while stopped; everything below needs Start.
            if (!Start) return;

            // While Chase drains the cache, its coroutine calls GameTurn itself, so this timed
            // path adds no time.
            if (false == IsChase)
            {
                if (RunMode.Play == FightMgr.Instance.RtsFrameSyncFightHandler.mode)
                {
                    clientTimeLine += Time.deltaTime;
                    mLogicTempTime += Time.deltaTime; //增加渲染时间
                }
                else if (RunMode.Playback == FightMgr.Instance.RtsFrameSyncFightHandler.mode)
                {
                    // In Playback the clocks run scaled: at FOUR each tick adds four times its
                    // length, so steps fire four times as often.
                    clientTimeLine += Time.deltaTime * PlaybackSpeedValue;
                    mLogicTempTime += Time.deltaTime * PlaybackSpeedValue;
                }

                if (mLogicTempTime >= LockStep.RenderFrameUpdateTime && Start)
                {
                    // lockstep 猜测
                    // 自己追帧上去的数据已经够渲染的数据, 直接渲染
                    // 服务器的逻辑帧跟上自己, 所以从busy窗口变成渲染
                    if (active || SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.ContainNextSeverlFrame(LockStep.RenderFrameCache))
                    {
                        active = true;
                        if (busy)
                        {
                            StopCoroutine("ShowBusy");
                            if (SingletonMonoBehaviour<BusyWindow>.Instance.gameObject.activeSelf)
                                SingletonMonoBehaviour<BusyWindow>.Instance.Close();
                            busy = false;
                        }
                    }
                    // Only a frame boundary can stall: when GameFrameInTurn is not 0, the current
                    // frame still has a step left and needs no new frame. This check runs after
                    // the one above, so it overrides it when both hold.
                    if (!SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.IsNextFrameTurn() && GameFrameInTurn == 0)
                    {

                        active = false;


                        if (!busy)
                        {
                            // Started by name so that StopCoroutine("ShowBusy") elsewhere can
                            // cancel it; the busy flag keeps it from being started twice.
                            StartCoroutine("ShowBusy");
                            busy = true;
                        }
                    }

                    // Returning here skips the subtraction at the end, so the accumulator keeps
                    // growing while stalled. After resuming, one step per FixedUpdate runs until
                    // the accumulator drops below 0.025.
                    if (!active)
                        return;

                    int times = 1;
                    if (RunMode.Play == FightMgr.Instance.RtsFrameSyncFightHandler.mode) //回放模式下不需要快速播放
                    {
                        // Catch-up: with more than RenderFrameCache frames cached, the expression
                        // reduces to the excess. For 10 cached frames, 0.1 / (0.1 / 6) = 6, so
                        // GameTurn runs 6 times in this tick, each a 0.025s step.
                        if (SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount() <= LockStep.RenderFrameCache)
                            times = 1;
                        else
                            times = Mathf.CeilToInt(LockStep.FastProcessTime / (LockStep.FastProcessTime / (SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount() - LockStep.RenderFrameCache)));
                    }

                    times = Mathf.Max(times, 1);
                    for(int i = 0; i < times; i++)
                    {
                        GameTurn();
                    }


                    // Checked once per tick after all batched steps, so serverTimeLine can pass
                    // roomCountdown by a few steps. Setting Start to false goes through the
                    // setter, which removes the heartbeat handler and does not reset anything.
                    if (serverTimeLine >= ConstantRefMgr.Get().roomCountdown)
                    {
                        Start = false;
                        if (timeOutCallback != null)
                            timeOutCallback();
                    }


                    // Only one step's worth is subtracted even when several steps ran, so catch-up
                    // steps use no render time.
                    mLogicTempTime -= LockStep.RenderFrameUpdateTime;
                }
            }
        }

        /// <summary>
        /// 逻辑帧的处理
        /// </summary>
        private void GameTurn()
        {
            // At a frame boundary a frame must be locked first. If LockFrameTurn fails, the call
            // does nothing: no update step and no timeline advance. A locked frame with a null
            // body still counts and still gets its steps.
            if (GameFrameInTurn == 0)
            {
                pbFightRound frame = null;
                if (SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.LockFrameTurn(ref frame))
                {
                    if (frame != null)
                    {
                        SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.MsgHandle(frame);
                    }
                    GameFrameInTurn++;
                    UpdateEvent();
                }
            }
            else
            {
                UpdateEvent();
            }
        }

        /// <summary>
        /// 逻辑帧处理范围内的处理
        /// </summary>
        private void UpdateEvent()
        {
            // Every step passes the fixed 0.025s rather than elapsed time, so the fight handler
            // sees the same step size at any speed or frame rate.
            SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.Update(RenderFrameUpdateTime);
            // GameTurn sets the counter to 1 before the first step, which takes it to 2 and the next
            // back to 0, so each server frame takes RenderFrameCount = 2 steps of 0.025s, or
            // 0.05s of serverTimeLine.
            if (GameFrameInTurn == RenderFrameCount)
                GameFrameInTurn = 0;
            else
                GameFrameInTurn++;
            serverTimeLine += RenderFrameUpdateTime;
            if (serverTimeLineChangeCallback != null)
                serverTimeLineChangeCallback(ConstantRefMgr.Get().roomCountdown - serverTimeLine);
        }

        /// <summary>
        /// 忙碌窗口
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowBusy()
        {
            // The busy window appears after 3 seconds without frames, and the session is abandoned
            // after 12. Setting Start, a frame arriving in FixedUpdate or the end of Chase stops
            // this coroutine earlier.
            yield return new WaitForSeconds(3f);
            SingletonMonoBehaviour<BusyWindow>.Instance.Open();
            yield return new WaitForSeconds(9f);

            // 不处于追帧模式下才会调用
            Start = false;
            SingletonMonoBehaviour<BusyWindow>.Instance.Close();
            // Both callbacks of message 3003 run the same teardown: clear the fight handler,
            // destroy pooled objects, close the service connection, clear init data and switch to
            // LoginState.
            SingletonWindow<MessageBox>.Instance.Open(3003, delegate(List<object> objs)
            {

                // 主动退出房间，释放战斗模块***
                SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.Clear();
                // 对象池释放销毁
                PathologicalGames.PoolManager.Pools.DestroyAll();
                Framework.Instance.GetService().Close();
                Framework.Instance.GetService().ResetTimeout();

                SingletonMonoBehaviour<BusyWindow>.Instance.Close();
                SingletonSpawningMonoBehaviour<PvZInitData>.Instance.Clear();
                SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(typeof(LoginState).ToString());

            }, null, () => {
                // 主动退出房间，释放战斗模块***
                SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.Clear();
                // 对象池释放销毁
                PathologicalGames.PoolManager.Pools.DestroyAll();
                Framework.Instance.GetService().Close();
                Framework.Instance.GetService().ResetTimeout();

                SingletonMonoBehaviour<BusyWindow>.Instance.Close();
                SingletonSpawningMonoBehaviour<PvZInitData>.Instance.Clear();
                SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(typeof(LoginState).ToString());
            });
        }
        /// <summary>
        /// GameFrameInTurn, mLogicTempTime, the heartbeat counter and the PlaybackSpeed enum are
        /// not cleared here; only the speed multiplier goes back to 1.
        /// </summary>
        private void ResetData()
        {
            active = false;
            busy = false;
            serverTimeLine = 0;
            clientTimeLine = 0;

            timeOutCallback = null;
            serverTimeLineChangeCallback = null;

            playbackSpeedValue = 1;

            // socket 心跳检测相关
            mHeartBeatTime = 0.0f;
        }

        // 锁住逻辑帧处理数据

        /// <summary>
        /// 锁住一帧逻辑帧数据完毕后计数
        /// </summary>
        private int GameFrameInTurn = 0;

        public bool IsChase;
        // 此方法可以设置为自动追帧
        public IEnumerator Chase(System.Action cb)
        {
            // Set first, so FixedUpdate stops its timed stepping while this coroutine drives
            // GameTurn; the heartbeat keeps running.
            IsChase = true;
            // 用来做追帧计算
            int total = SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount();

            // total is read just before this line, so the first progress is 0; an empty cache
            // divides by 1, not 0.
            SingletonMonoBehaviour<LoadingWindow>.Instance.SetProgress((total - SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount()) * 100 / Mathf.Max(total, 1));
            SingletonMonoBehaviour<LoadingWindow>.Instance.SetTotalCurMax(total - SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount(), total);
            // Yields once so the loading window draws before the first batch.
            yield return new WaitForEndOfFrame();

            // 检测追帧断掉的逻辑帧，向服务器请求JL_ACK
            int lostFrame = SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetLostFrame();
            // Missing frames are requested again before replay starts; the same check runs again
            // once the cache is empty.
            if (lostFrame > 0)
            {
                SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetAllFightRoundListSend(lostFrame);
            }



            while (true)
            {
                // Batch size for each rendered frame is a third of the cache, and at least 50
                // steps; with 300 frames cached that is 100 steps.
                int turnCount = Mathf.Max(SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount() / 3, 50);

                for (int i = 0; i < turnCount; i++)
                {

                    if (SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount() > 0)
                    {
                        // GameTurn only takes a frame every second call, so a batch of turnCount
                        // steps uses about half as many cached frames.
                        GameTurn();
                    }
                    else
                    {
                        // An empty cache means the client has caught up: the busy state and the
                        // unanswered-heartbeat count are cleared, and cb runs before the coroutine
                        // ends.
                        IsChase = false;
                        // 如果追帧结束则调用处理从新查看是否检测逻辑丢失帧处理，重新调用

                        StopCoroutine("ShowBusy");
                        busy = false;
                        mSendHeartBeatCounts = 0;

                        lostFrame = SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetLostFrame();
                        if (lostFrame > 0)
                        {
                            SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetAllFightRoundListSend(lostFrame);
                        }
                        if(null != cb)
                            cb();
                        yield break;
                    }
                }

                // Frames that arrive during the chase can make the cache larger than total, so
                // progress is clamped at 0.
                int curTotal = Mathf.Max(0, total - SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.GetFrameCacheCount());
                SingletonMonoBehaviour<LoadingWindow>.Instance.SetProgress(curTotal * 100 / Mathf.Max(total, 1));
                SingletonMonoBehaviour<LoadingWindow>.Instance.SetTotalCurMax(curTotal, total);

                yield return new WaitForEndOfFrame();
            }
        }
    }
}
