/*
 * Drives a fight scene with a loopback TcpListener acting as the game server. Start opens the
 * listener, points Setting at its port, builds the fight through the FightScene base and accepts
 * this client's connection as a RawPeer. Relay reads what the client sent, wraps it in a
 * pbFightRound and hands it to Handler.MsgHandle the way the server would echo it back. Other
 * rounds are injected directly with Round and From, and the UI is read and pressed through
 * TextScreen.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.lormenia.game.protobuf.data;
using Eel;
using Eel.RtsFrameSync;
using Eel.UGUI;
using UnityEngine;
using UnityStandIn;
using Xunit;
using Camp = Eel.PVSZFightPlayer.Camp;
using QuestionType = Eel.RtsFrameSync.PVSZFightHandler.QuestionType;

namespace Game.Tests
{
    /// <summary>Jobs 7, 9 and 11: questions, catching up and the fight's controls, each sent by
    /// this client and relayed back in a round as the server would; a raw peer plays the
    /// server.</summary>
    public class FightControlTests : FightScene
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Start reads the chosen one from LocalEndpoint
        /// after listening.
        /// </summary>
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        private Setting m_setting;
        private RawPeer m_server;

        private void Start(int me, params (int, Camp, int)[] students)
        {
            m_listener.Start();
            // This is set before StartFight, and the client's connection is then taken from this
            // listener by Accept.
            m_setting = Setting.GameServerAt(((IPEndPoint)m_listener.LocalEndpoint).Port);
            StartFight(me, students);
            // What the pre-match form leaves for the fight.
            Eel.LocalData.PvZInitData.Instance.GameData = new Eel.LocalData.GameData { Bookid = "1", Chapter = "1", Section = "1" };
            m_server = RawPeer.Accept(m_listener, () => { });
        }

        /// <summary>The next command this client sends, relayed back in a round.</summary>
        private pbFightCmd Relay(NetActionType type)
        {
            pbFightCmd cmd;
            // Commands of other types are read and dropped until one of the wanted type arrives.
            do
            {
                cmd = m_server.Expect<pbFightCmd>(CmdCode.RTSFRAMESYNC_PLAYERLOGICFRAME);
            }
            while (cmd.cmd_id != (int)type);
            pbFightRound round = new pbFightRound();
            round.cmds.Add(cmd);
            // The command takes effect in the fight only when this round is handled, as it would
            // when the server relays it.
            Handler.MsgHandle(round);
            return cmd;
        }

        private static string Screen() => TextScreen.Show();

        /// <summary>
        /// m_server and m_setting stay null if a test ends before Start, hence the null checks.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_server?.Dispose();
            m_listener.Stop();
            m_setting?.Dispose();
        }

        [Fact]
        public void AfterQuestionTimeTheStudentAsksAndTheBankGivesAWordInTheTeachersType()
        {
            Start(2, (2, Camp.A, 0));
            FightPlant plant = Summon<FightPlant>(100101, 1, 2, true, 2);
            Handler.MyActorId = plant.ActorId;
            ReservePlantCells();
            EndPreparation();
            // Waiting questionTime seconds after preparation makes the student send its first
            // question request.
            Seconds(ConfigTable.ConstantRefMgr.Get().questionTime);

            Relay(NetActionType.PVSZ_CREATEQUESTION);
            Topic topic = Player(2).topic;
            // The bank key "1-1-1" is the Bookid, Chapter and Section set in Start.
            Assert.Contains(topic, QBManager.Instance.DicQuestionBank["1-1-1"].topics);
            Assert.Contains("AnswerQuestion/tip: \"" + topic.WordInfo.word + "\"", Screen());
            // answers is a shuffle of 0 to 3; the button at the position holding 0 shows the
            // topic's own translation.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Player(2).answers.OrderBy(i => i));
            Assert.Contains("AnswerQuestion/Hor/" + Player(2).answers.IndexOf(0) + "/Text: \"" + topic.WordInfo.translate + "\"", Screen());

            // The teacher's switch reaches every client; the next word asks for its English.
            Round(From(Teacher, new ChangeQuestionAction((int)QuestionType.CH)));
            Assert.Equal(QuestionType.CH, Handler.questionType);
            Round(From(2, new CreateQuestionAction("1", 1, 1)));
            topic = Player(2).topic;
            Assert.Contains("AnswerQuestion/tip: \"" + topic.WordInfo.translate + "\"", Screen());
            Assert.Contains("AnswerQuestion/Hor/" + Player(2).answers.IndexOf(0) + "/Text: \"" + topic.WordInfo.word + "\"", Screen());
        }

        [Fact]
        public void AStudentWhoseBankIsMissingIsToldOnce()
        {
            Start(2, (2, Camp.A, 0));
            // With book 9 the bank key becomes 9-1-1, which the message box then names.
            Player(2).info.bookId = "9";
            Handler.MyActorId = Summon<FightPlant>(100101, 1, 2, true, 2).ActorId;
            ReservePlantCells();
            EndPreparation();
            // Three turns pass, yet one click on the confirm button clears the message box, so it
            // was shown only once.
            Turns(3);

            Assert.Contains("MessageBox(Clone)/lab_text: \"读取的书本不存在9-1-1\"", Screen());
            TextScreen.Click("MessageBox(Clone)/btn_sure2");
            Assert.DoesNotContain("MessageBox(Clone)", Screen());
        }

        [Fact]
        public void AStudentCatchingUpWhenTheFightBeginsAsksForTheFirstQuestionOnceCaughtUp()
        {
            Start(2, (2, Camp.A, 0));
            Handler.MyActorId = Summon<FightPlant>(100101, 1, 2, true, 2).ActorId;
            ReservePlantCells();
            // IsChase is true when preparation ends, so the first question request is held back.
            LockStep.Instance.IsChase = true;
            EndPreparation();
            LockStep.Instance.IsChase = false;
            // One turn after catching up stops lets the held request go out.
            Turns(1);

            // The request comes before a command sent after that turn.
            Module.PlayerLogicFrameSend(new BeanAction(Handler.MyActorId));
            Assert.Equal((int)NetActionType.PVSZ_CREATEQUESTION, m_server.Expect<pbFightCmd>(CmdCode.RTSFRAMESYNC_PLAYERLOGICFRAME).cmd_id);
        }

        [Fact]
        public void CatchingUpWithNoRoundsCachedEndsAtOnce()
        {
            Start(Teacher, (2, Camp.A, 0));
            bool done = false;
            // Chase runs as a coroutine and calls back when it finishes; with no rounds cached it
            // must end within 5 seconds and leave IsChase false.
            LockStep.Instance.StartCoroutine(LockStep.Instance.Chase(() => done = true));
            Assert.True(PlayerLoop.RunUntil(() => done, 5f));
            Assert.False(LockStep.Instance.IsChase);
        }

        [Fact]
        public void TheStudentsBeanSwapAndTeamPanelControlsActThroughTheirRounds()
        {
            Start(2, (2, Camp.A, 0), (3, Camp.A, 0));
            FightPlant mine = Summon<FightPlant>(100101, 1, 2, true, 2);
            FightPlant ai = Summon<FightPlant>(100101, 2, 4, true);
            Summon<FightZombie>(500101, 9, 2, false);
            Handler.MyActorId = mine.ActorId;
            ReservePlantCells();
            EndPreparation();

            Round(From(2, new CreateQuestionAction("1", 1, 1)));
            // Bean is set to 1 so the student has one to spend, and the bean button then sends
            // PVSZ_BEAN.
            Player(2).Bean = 1;
            TextScreen.Click("AnswerQuestion/beanbutton");
            Relay(NetActionType.PVSZ_BEAN);
            Turns(1);
            // One turn after the bean round there is a projectile owned by the student's plant.
            Assert.Contains(Handler.projectiles.Values, p => p.ActorId == mine.ActorId);

            // A press on the own camp's AI plant asks 3001 first.
            Vector3 cell = GameMgr.Instance.mainCamera.WorldToScreenPoint(ai.Pos);
            // Click also takes screen coordinates as "x,y" text; invariant formatting keeps a dot
            // as the decimal separator.
            TextScreen.Click(FormattableString.Invariant($"{cell.x},{cell.y}"));
            Assert.Contains("MessageBox(Clone)/lab_title: \"交换位置\"", Screen());
            TextScreen.Click("MessageBox(Clone)/btn_sure");
            Relay(NetActionType.PVSZ_CHANGEPOS);
            // After the swap the plants have traded cells: mine moves from (1,2) to (2,4) and the
            // AI plant the other way.
            Assert.Equal((new Vector2Int(2, 4), new Vector2Int(1, 2)), (mine.PosInt, ai.PosInt));

            TextScreen.Click("teama/teamabutton");
            Assert.Contains("\"p3\"", Screen());
        }

        [Fact]
        public void TheTeachersSoundPauseAndEndControlsActThroughTheServer()
        {
            Start(Teacher, (2, Camp.A, 0));
            EndPreparation();

            TextScreen.Click("teacherui/soundbutton");
            // The sliders take 0.3 and 0.6; once relayed they arrive as 30 and 60.
            TextScreen.Execute("set soundsetting/bg/ver/bg 0.3");
            TextScreen.Execute("set soundsetting/bg/ver/word 0.6");
            TextScreen.Click("soundsetting/bg/savebutton");
            Relay(NetActionType.PVSZ_SETTINGSOUND);
            Assert.Equal((30, 60), (AudioManager._musicVolumeSetting, GameMgr.Instance.wordSound));

            TextScreen.Click("teacherui/pausebutton");
            // Pause is sent to the server as its own message, not as a command in a round.
            m_server.Expect<pbId32>(CmdCode.RTSFRAMESYNC_PAUSE);

            TextScreen.Click("teacherui/ebutton");
            Relay(NetActionType.PVSZ_ENDGAME);
            Assert.Equal(StateBase.Name.GameOver, Handler.state.CurrentState.name);
            // Once the end round has put the state into GameOver, the client sends a game-end
            // request with team_a 1.
            Assert.Equal(1, m_server.Expect<pbFightOverReq>(CmdCode.RTSFRAMESYNC_GAMEEND).team_a);
        }
    }
}
