/*
 * Runs the boot scene against an in-process game server, reached through the server extern alias,
 * on a port that server chooses. Each test first fills the pre-match form, then a RawPeer logged
 * in as player 9 joins the room, so the fight loads its 26 actors and waits for that player. The
 * tests then either check that rounds run commands, or stop the server to check the stall, the
 * message and the return to login. Dispose clears the fight handler before the scene and the
 * server are torn down.
 */
extern alias server;
using System.Linq;
using com.lormenia.game.protobuf.data;
using Eel;
using Eel.RtsFrameSync;
using Eel.UGUI;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 6, 7 and 16: a fight loaded from the match room with a second player, its
    /// rounds, and losing the server, against the game server stand-in.</summary>
    public class FightFlowTests : SceneTest
    {
        private readonly server::GameServer.Server m_server = new server::GameServer.Server();
        private readonly int m_port;
        private readonly Setting m_setting;
        private RawPeer m_other;

        private static PVSZFightHandler Handler => (PVSZFightHandler)FightMgr.Instance.RtsFrameSyncFightHandler;

        public FightFlowTests()
        {
            // Start(0) lets the server pick any free port and returns it; Setting then points the
            // client there.
            m_port = m_server.Start(0);
            m_setting = Setting.GameServerAt(m_port);
            PlayerLoop.BuildScene(Host.BootScene.Build);
            Assert.True(PlayerLoop.RunUntil(() => SingletonWindow<PreMatchWindow>.Instance != null && SingletonWindow<PreMatchWindow>.Instance.IsOpened, 10f));
        }

        public override void Dispose()
        {
            m_other?.Dispose();
            Handler.Clear();
            base.Dispose();
            m_server.Stop();
            m_setting.Dispose();
        }

        /// <summary>Player 102 matches through the form, player 9 joins raw, 102 starts; the
        /// fight loads and waits for 9.</summary>
        private void LoadWithASecondPlayer()
        {
            // Each pair fills one row of the form; lessonsid LF is the room player 9 joins below.
            foreach (var (row, text) in new[] { ("id", "102"), ("tid", "900"), ("bookid", "1"), ("chapter", "1"), ("section", "1"), ("gameid", "3"),
                ("name", "Lily"), ("vip", "0"), ("score", "500"), ("teamname", "A"), ("lessonsid", "LF"), ("teamaname", "A"), ("teamascore", "0"),
                ("teambname", "B"), ("teambscore", "0") })
            {
                TextScreen.Type("list/" + row + "/inputfield", text);
            }
            TextScreen.Click("matchbutton");
            Assert.True(PlayerLoop.RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened, 10f));
            m_other = RawPeer.Login(m_port, 9);
            pbFightReady ready = new pbFightReady();
            ready.room_id = "LF";
            // user_count 50 becomes the denominator in the match window's "2/50".
            ready.user_count = 50;
            ready.unit = new BookGameFightInfo(9, "Tom", "", 3, 900, "1", 1, 1, 0, 0, "B", "", "", "LF", "A", 0, "B", 0).Save();
            m_other.Send(CmdCode.RTSFRAMESYNC_ENTERFIGHTROOMMATCH, ready);
            Assert.True(PlayerLoop.RunUntil(() => TextScreen.Show().Contains("MatchWindow(Clone)/number: \"2/50\""), 10f));
            TextScreen.Click("MatchWindow(Clone)/btn_start");
            // 26 actors are the 10 towers, 10 nuts and 6 factories checked in the first test.
            Assert.True(PlayerLoop.RunUntil(() => Handler.actors.Count == 26 && LoadingText().StartsWith("等待玩家加入("), 10f));
        }

        private static string LoadingText() => SingletonMonoBehaviour<LoadingWindow>.Instance.GetCurmaxText();

        [Fact]
        public void TheFightLoadsWaitsForEveryPlayerThenRunsEachRoundsCommands()
        {
            LoadWithASecondPlayer();
            Assert.Equal(GameStateDef.RtsFrameSyncFight, GameStateMgr.Instance.CurrentStateName);
            Assert.Equal(PVSZFightPlayer.Camp.A, ((PVSZFightPlayer)Handler.GetPlayer(102)).camp);
            Assert.Equal(PVSZFightPlayer.Camp.B, ((PVSZFightPlayer)Handler.GetPlayer(9)).camp);
            Assert.Equal(10, Handler.actors.Values.Count(a => a is FightTower));
            Assert.Equal(10, Handler.actors.Values.Count(a => a is FightNut));
            Assert.Equal(6, Handler.actors.Values.Count(a => a is FightFactory));
            Assert.True(SingletonWindow<PVSZFightWindow>.Instance.IsOpened);
            Assert.True(SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf);
            Assert.False(LockStep.Instance.Start);

            int beats = 0;
            Handler.fightModule.heartBeat += () => beats++;
            // A null body is enough: once the server is told player 9 has loaded, the lock step
            // starts and the loading window hides.
            m_other.Send(CmdCode.RTSFRAMESYNC_PLAYERHASFINISHLOADING, null);
            Assert.True(PlayerLoop.RunUntil(() => LockStep.Instance.Start && !SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf, 10f));

            // Player 9's command comes back in a round and runs through its registered action.
            FightActorBase nut = Handler.GetActor(new Vector2Int(13, 2));
            pbFightCmd cmd = new pbFightCmd();
            // The action is saved into a command sent as player 9's; when its round comes back, it
            // takes the nut at cell (13, 2) to zero hp.
            new TestAction(nut.ActorId).SaveTo(cmd);
            cmd.user_id = 9;
            m_other.Send(CmdCode.RTSFRAMESYNC_PLAYERLOGICFRAME, cmd);
            Assert.True(PlayerLoop.RunUntil(() => nut.Hp == 0, 10f));
            // A server timeline past zero shows that rounds have arrived; heartbeats may come
            // later, so they get their own wait.
            Assert.True(LockStep.Instance.ServerTimeLine > 0f);
            Assert.True(PlayerLoop.RunUntil(() => beats > 0, 10f));
        }

        [Fact]
        public void LosingTheServerInAFightStallsItThenTellsAndGoesBackToLogin()
        {
            LoadWithASecondPlayer();
            m_other.Send(CmdCode.RTSFRAMESYNC_PLAYERHASFINISHLOADING, null);

            // Once rounds flow, a stop of them is a stall.
            Assert.True(PlayerLoop.RunUntil(() => LockStep.Instance.ServerTimeLine > 0.2f, 10f));
            // With the server stopped the rounds stop, the busy window marks the stall, and the
            // message box follows within 15 seconds.
            m_server.Stop();
            Assert.True(PlayerLoop.RunUntil(() => SingletonMonoBehaviour<BusyWindow>.Instance.gameObject.activeSelf, 10f));
            Assert.True(PlayerLoop.RunUntil(() => TextScreen.Show().Contains("MessageBox(Clone)/lab_title: \"连接失败\""), 15f));
            // Confirming the message box sends the game back to the login state, where the
            // pre-match form opens again.
            TextScreen.Click("MessageBox(Clone)/btn_sure2");
            Assert.Equal(GameStateDef.Login, GameStateMgr.Instance.CurrentStateName);
            Assert.True(PlayerLoop.RunUntil(() => SingletonWindow<PreMatchWindow>.Instance != null && SingletonWindow<PreMatchWindow>.Instance.IsOpened, 10f));
        }
    }
}
