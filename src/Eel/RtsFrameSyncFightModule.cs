using System;
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// The frame-sync fight messages: the match room, the loading handshake, the rounds of player
    /// commands (queued by frame for LockStep), heartbeat, pause and game end.
    /// </summary>
    public class RtsFrameSyncFightModule : ModuleBase
    {
        public event Action<pbId32> enterFightRoomMatchEvent;
        public event Action<pbId32> quitFightRoomMatchEvent;
        /// <summary>
        /// Raised with pbRoomInfos after each change.
        /// </summary>
        public event Action<List<pbRoomInfo>> fightRoomDataChangeEvent;
        public event Action<pbFightInfo> enterFightRoomLoadingEvent;
        public event Action heartBeat;
        public event Action<pbFightOverAck> gameEnd;
        public event Action gamePause;

        /// <summary>
        /// The members of the room, one entry per player.
        /// </summary>
        public List<pbRoomInfo> pbRoomInfos = new List<pbRoomInfo>();
        /// <summary>
        /// The number of players the room waits for.
        /// </summary>
        public int totalPlayerCount;
        public pbFightInfo fightInfo;
        /// <summary>
        /// Each member's BookGameFightInfo, read from the fight info.
        /// </summary>
        public List<FightInfoBase> fightInfoBaseList = new List<FightInfoBase>();
        /// <summary>
        /// True from the start of loading until every player has finished loading.
        /// </summary>
        public bool isLoading;
        /// <summary>
        /// Time.realtimeSinceStartup when loading started.
        /// </summary>
        public float entreLoadingTime;
        /// <summary>
        /// Rounds received and not yet taken by LockFrameTurn, by frame.
        /// </summary>
        public Dictionary<int, pbFightRound> pbFightRoundDict = new Dictionary<int, pbFightRound>();

        /// <summary>
        /// The frame LockFrameTurn takes next; server frames count up from 1.
        /// </summary>
        private int m_nextFrame = 1;
        private Action m_finishLoading;

        private static void Send(int code, object data)
        {
            Framework.Instance.GetService().Send(code, data);
        }

        // ------------------- Match room -------------------
        public void EnterFightRoomMatchSend(string roomId, int userCount, byte[] unit)
        {
            pbFightReady data = new pbFightReady();
            data.room_id = roomId;
            data.user_count = userCount;
            data.unit = unit;
            Send(CmdCode.RTSFRAMESYNC_ENTERFIGHTROOMMATCH, data);
        }

        /// <summary>
        /// id is the number of players the room waits for.
        /// </summary>
        public void EnterFightRoomMatchHandle(pbId32 data)
        {
            totalPlayerCount = data.id;
            if (enterFightRoomMatchEvent != null)
                enterFightRoomMatchEvent(data);
        }

        public void QuitFightRoomMatchSend()
        {
            Send(CmdCode.RTSFRAMESYNC_QUITFIGHTROOMMATCH, null);
        }

        public void QuitFightRoomMatchHandle(pbId32 data)
        {
            pbRoomInfos.Clear();
            if (quitFightRoomMatchEvent != null)
                quitFightRoomMatchEvent(data);
        }

        public void FightRoomDataInitHandle(pbRoomInfoChange data)
        {
            pbRoomInfos.Clear();
            pbRoomInfos.AddRange(data.update_list);
            if (fightRoomDataChangeEvent != null)
                fightRoomDataChangeEvent(pbRoomInfos);
        }

        public void FightRoomDataChangeHandle(pbRoomInfoChange data)
        {
            foreach (pbRoomInfo info in data.delete_list)
            {
                pbRoomInfos.RemoveAll(r => r.player_id == info.player_id);
            }
            foreach (pbRoomInfo info in data.update_list)
            {
                pbRoomInfos.RemoveAll(r => r.player_id == info.player_id);
                pbRoomInfos.Add(info);
            }
            if (fightRoomDataChangeEvent != null)
                fightRoomDataChangeEvent(pbRoomInfos);
        }

        public void EnforceStartFightRoomSend()
        {
            Send(CmdCode.RTSFRAMESYNC_ENFORCESTARTFIGHTROOM, null);
        }

        public void EnforceStartFightRoomHandle()
        {
        }

        // ------------------- Loading -------------------
        /// <summary>
        /// A new fight: its players' infos, and an empty round queue.
        /// </summary>
        public void EnterFightRoomLoadingHandle(pbKcpFightInfo data)
        {
            fightInfo = data.fight_info;
            fightInfoBaseList.Clear();
            foreach (pbRoomInfo player in fightInfo.players)
            {
                BookGameFightInfo info = new BookGameFightInfo();
                info.Load(player.user_data);
                fightInfoBaseList.Add(info);
            }
            pbFightRoundDict.Clear();
            m_nextFrame = 1;
            isLoading = true;
            entreLoadingTime = Time.realtimeSinceStartup;
            if (enterFightRoomLoadingEvent != null)
                enterFightRoomLoadingEvent(fightInfo);
        }

        /// <summary>
        /// Reports this client loaded; callBack runs once every player has.
        /// </summary>
        public void SendPlayerHasFinishLoading(Action callBack)
        {
            m_finishLoading = callBack;
            PlayerHasFinishLoadingSend();
        }

        public void PlayerHasFinishLoadingSend()
        {
            Send(CmdCode.RTSFRAMESYNC_PLAYERHASFINISHLOADING, null);
        }

        public void PlayerHasFinishLoadingHandle()
        {
        }

        /// <summary>
        /// Everyone is in: the server timeline starts, and with it the rounds.
        /// </summary>
        public void AllPlayersHasFinishLoadingHandle()
        {
            isLoading = false;
            StartServerTimeLineSend();
            Action callBack = m_finishLoading;
            m_finishLoading = null;
            if (callBack != null)
                callBack();
        }

        public void StartServerTimeLineSend()
        {
            Send(CmdCode.RTSFRAMESYNC_STARTSERVERTIMELINE, null);
        }

        public void StartServerTimeLineHandle()
        {
        }

        // ------------------- Rounds -------------------
        public void AllPlayerLogicFramesHandle(pbFightRound data)
        {
            if (data.frame < m_nextFrame)
                return;
            pbFightRoundDict[data.frame] = data;
            // The first round after a gap (a lost connection) asks for the missed ones.
            if (data.frame > m_nextFrame && !pbFightRoundDict.ContainsKey(data.frame - 1))
                GetAllFightRoundListSend(m_nextFrame);
        }

        /// <summary>
        /// Asks for every round from frame on.
        /// </summary>
        public void GetAllFightRoundListSend(int frame)
        {
            pbId32 data = new pbId32();
            data.id = frame;
            Send(CmdCode.RTSFRAMESYNC_GETALLFIGHTROUNDLIST, data);
        }

        public void GetAllFightRoundListHandle(pbFightRoundList data)
        {
            foreach (pbFightRound round in data.rounds)
            {
                if (round.frame >= m_nextFrame)
                    pbFightRoundDict[round.frame] = round;
            }
        }

        /// <summary>
        /// Takes the next round in frame order; false while it has not come.
        /// </summary>
        public bool LockFrameTurn(ref pbFightRound round)
        {
            if (!pbFightRoundDict.TryGetValue(m_nextFrame, out round))
                return false;
            pbFightRoundDict.Remove(m_nextFrame);
            m_nextFrame++;
            return true;
        }

        public bool IsNextFrameTurn()
        {
            return pbFightRoundDict.ContainsKey(m_nextFrame);
        }

        /// <summary>
        /// True when the next count rounds have all come.
        /// </summary>
        public bool ContainNextSeverlFrame(int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!pbFightRoundDict.ContainsKey(m_nextFrame + i))
                    return false;
            }
            return true;
        }

        public int GetFrameCacheCount()
        {
            return pbFightRoundDict.Count;
        }

        /// <summary>
        /// The next frame when later rounds came without it, else 0.
        /// </summary>
        public int GetLostFrame()
        {
            return pbFightRoundDict.Count > 0 && !IsNextFrameTurn() ? m_nextFrame : 0;
        }

        /// <summary>
        /// Sends a command of this player; it comes back, with everyone's, in the next round.
        /// </summary>
        public void PlayerLogicFrameSend(NetAction action)
        {
            pbFightCmd cmd = new pbFightCmd();
            action.SaveTo(cmd);
            Send(CmdCode.RTSFRAMESYNC_PLAYERLOGICFRAME, cmd);
        }

        // ------------------- Heartbeat, pause, game end -------------------
        public void PlayerHeartbeatSend()
        {
            Send(CmdCode.RTSFRAMESYNC_PLAYERHEARTBEAT, null);
        }

        public void PlayerHeartbeatHandle()
        {
            if (heartBeat != null)
                heartBeat();
        }

        public void PauseSend()
        {
            Send(CmdCode.RTSFRAMESYNC_PAUSE, null);
        }

        public void PauseHandle()
        {
            if (gamePause != null)
                gamePause();
        }

        public void GameEndSend(string lessonId, int teamA, string teamAName, int teamB, string teamBName, int winner, List<PlayerResult> players, List<AnswerResult> answers, int gameId)
        {
            pbFightOverReq data = new pbFightOverReq();
            data.lesson_id = lessonId;
            data.team_a = teamA;
            data.team_a_name = teamAName;
            data.team_b = teamB;
            data.team_b_name = teamBName;
            data.winner = winner;
            data.players.AddRange(players);
            data.answers.AddRange(answers);
            data.game_id = gameId;
            Send(CmdCode.RTSFRAMESYNC_GAMEEND, data);
        }

        public void GameEndHandle(pbFightOverAck data)
        {
            if (gameEnd != null)
                gameEnd(data);
        }

        public override void Clear()
        {
            pbRoomInfos.Clear();
            totalPlayerCount = 0;
            fightInfo = null;
            fightInfoBaseList.Clear();
            isLoading = false;
            pbFightRoundDict.Clear();
            m_nextFrame = 1;
            m_finishLoading = null;
        }
    }
}
