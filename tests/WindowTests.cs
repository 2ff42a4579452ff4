/*
 * Drives the game's UGUI windows through its states against a game server started in the same
 * process. The constructor starts the server, points the client's setting at the port it returns,
 * boots the scene and waits for the pre-match form of the Login state, and Dispose undoes these
 * steps in reverse. Tests act only through TextScreen, which types into and clicks widgets by path
 * and prints the UI as path lines, and through RunUntil, which steps frames until a condition
 * holds.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using com.lormenia.game.protobuf.data;
using Eel;
using Eel.LocalData;
using Eel.UGUI;
using Path = System.IO.Path;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 1, 3, 4, 5, 13 and the windows of 14 and 16: the UGUI windows by state.</summary>
    public class WindowTests : SceneTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server and rooms do
        /// not carry over.
        /// </summary>
        private readonly server::GameServer.Server m_server = new server::GameServer.Server();
        private readonly Setting m_setting;

        /// <summary>The client's setting points at the game server; then the game starts in
        /// Login.</summary>
        public WindowTests()
        {
            // The server starts on port 0, and the port it reports is written into the client's
            // setting before the scene boots, so the client connects to this server.
            m_setting = Setting.GameServerAt(m_server.Start(0));
            PlayerLoop.BuildScene(Host.BootScene.Build);
            Assert.True(RunUntil(() => SingletonWindow<PreMatchWindow>.Instance != null && SingletonWindow<PreMatchWindow>.Instance.IsOpened));
        }

        public override void Dispose()
        {
            // Teardown reverses setup: the scene and loop go first, then the server, then the
            // setting that pointed at it.
            base.Dispose();
            m_server.Stop();
            m_setting.Dispose();
        }

        private static bool RunUntil(Func<bool> done)
        {
            // Frames run for up to 10 seconds, and the result is false if the condition never
            // held, which fails the calling assert.
            return PlayerLoop.RunUntil(done, 10f);
        }

        private static void EnterLogin()
        {
            GameStateMgr.Instance.ChangeState(GameStateDef.Login);
            Assert.True(RunUntil(() => SingletonWindow<PreMatchWindow>.Instance != null && SingletonWindow<PreMatchWindow>.Instance.IsOpened));
        }

        /// <summary>Types a row of the form; the placeholder's widgets sit at the paths the view's
        /// fields spell.</summary>
        private static void Type(string row, string text)
        {
            // A found widget answers with its path under the UI root, so the prefix shows the row
            // existed and took the text.
            Assert.StartsWith("UIRoot", TextScreen.Execute("type " + row + "/inputfield " + text));
        }

        private static void FillForm(string chapter)
        {
            // The chapter is the only parameter, so a test can enter a value that is not a number;
            // study info is left empty.
            Type("list/id", "1001");
            Type("list/tid", "9");
            Type("list/bookid", "b1");
            Type("list/chapter", chapter);
            Type("list/section", "3");
            Type("list/gameid", "3");
            Type("list/name", "Lily");
            Type("list/vip", "1");
            Type("list/score", "100");
            Type("list/teamname", "A");
            Type("list/studyinfo", "");
            Type("list/courseid", "c7");
            Type("list/lessonsid", "L42");
            Type("teamaname", "红队");
            Type("teamascore", "0");
            Type("teambname", "蓝队");
            Type("teambscore", "0");
        }

        [Fact]
        public void LoginRegistersItsWindowsAndOpensThePreMatchFormInItsLayer()
        {
            Assert.Equal(GameStateDef.Login, SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.CurrentStateName);
            foreach (string name in new[] { "PreMatchWindow", "MatchWindow", "MessageBox", "TinyTip" })
            {
                Assert.NotNull(WindowManager.Instance.Find("Eel.UGUI." + name));
            }
            Assert.Equal("UIBaseLayer", SingletonWindow<PreMatchWindow>.Instance.Wnd.transform.parent.name);
            Assert.False(SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf);
            // Buttons are listed as their path under the layer, followed by [button].
            Assert.Contains("UIBaseLayer/PreMatchWindow(Clone)/matchbutton: [button]", TextScreen.Show());
        }

        [Fact]
        public void ReenteringAStateRegistersItsWindowsOnceAndLeavingDropsThem()
        {
            List<string> warnings = new List<string>();
            // Every log message is recorded, so a warning that a window is already registered
            // shows up after the states are entered again.
            UnityEngine.Application.LogCallback record = (message, stack, type) => warnings.Add(message);
            UnityEngine.Application.logMessageReceived += record;
            try
            {
                GameStateMgr.Instance.ChangeState(GameStateDef.Main);
                Assert.True(RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened));
                EnterLogin();
            }
            finally
            {
                // The event is static, so the handler is removed in finally; without that it would
                // keep recording into later tests.
                UnityEngine.Application.logMessageReceived -= record;
            }
            Assert.DoesNotContain(warnings, m => m.Contains("is registered"));
            // A destroyed window has no name left; none stays registered.
            Assert.Null(WindowManager.Instance.Find(""));
            string screen = TextScreen.Show();
            // The form is open, so the button appears at least once, and equal first and last
            // positions mean it appears exactly once.
            Assert.Equal(screen.IndexOf("PreMatchWindow(Clone)/matchbutton"), screen.LastIndexOf("PreMatchWindow(Clone)/matchbutton"));
            // Removing the pre-match name first keeps its own "MatchWindow(Clone)" substring from
            // counting.
            Assert.DoesNotContain("MatchWindow(Clone)", screen.Replace("PreMatchWindow(Clone)", ""));
        }

        [Fact]
        public void PreMatchTellsABadNumberThenSendsTheFormAndShowsTheRoom()
        {
            FillForm("two");
            TextScreen.Execute("click matchbutton");
            // The non-numeric chapter stops the send with a tip, and no game data is stored.
            Assert.Contains("TipsLayer/TinyTip(Clone)/Tip/lab_text: \"Chapter请填写数字\"", TextScreen.Show());
            Assert.Null(PvZInitData.Instance.GameData);

            Type("list/chapter", "2");
            TextScreen.Execute("set ist/toggle on");
            TextScreen.Execute("click matchbutton");
            Assert.True(RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened && TextScreen.Show().Contains("MatchWindow(Clone)/number: \"1/50\"")));

            // The server's room holds the form as this player's fight info.
            BookGameFightInfo sent = new BookGameFightInfo();
            // The first room entry's user data is decoded back into fight info to check what
            // reached the server.
            sent.Load(CacheData.Instance.rtsFrameSyncFightModule.pbRoomInfos[0].user_data);
            Assert.Equal(1001, sent.userId);
            Assert.Equal("Lily", sent.playerName);
            Assert.Equal(2, sent.chapter);
            Assert.Equal("蓝队", sent.teamBName);
            // The form is split: the lesson id goes to the teacher data, no student data is made,
            // and the game data keeps the chapter as text.
            Assert.Equal("L42", PvZInitData.Instance.TeacherData.LessonsId);
            Assert.Null(PvZInitData.Instance.StudentData);
            Assert.Equal("2", PvZInitData.Instance.GameData.Chapter);
        }

        [Fact]
        public void MatchRoomQuitsOnTheServersWordAndItsStartEntersTheFightState()
        {
            FillForm("2");
            TextScreen.Execute("click matchbutton");
            Assert.True(RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened));

            TextScreen.Execute("click MatchWindow(Clone)/btn_quit");
            // Quitting waits for the server: the window stays open after the click and closes on a
            // later frame.
            Assert.True(SingletonWindow<MatchWindow>.Instance.IsOpened);
            Assert.True(RunUntil(() => !SingletonWindow<MatchWindow>.Instance.IsOpened));

            // The form keeps its values, so the same click sends it again without refilling.
            TextScreen.Execute("click matchbutton");
            Assert.True(RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened));
            TextScreen.Execute("click MatchWindow(Clone)/btn_start");
            Assert.True(RunUntil(() => GameStateMgr.Instance.CurrentStateName == GameStateDef.RtsFrameSyncFight));
            Assert.True(SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf);
            // Entering the fight shows the loading window and drops the Login state's windows.
            Assert.Null(WindowManager.Instance.Find("Eel.UGUI.PreMatchWindow"));
        }

        [Fact]
        public void LoadingWindowShowsItsSubProgressWhenAsked()
        {
            LoadingWindow loading = SingletonMonoBehaviour<LoadingWindow>.Instance;
            UnityEngine.GameObject panel = loading.transform.Find("subprogress_").gameObject;
            loading.ShowSubProgress(true);
            Assert.True(panel.activeSelf);
            loading.ShowSubProgress(false);
            Assert.False(panel.activeSelf);
        }

        /// <summary>A window that rings one of its own methods later.</summary>
        private class RingWindow : Window
        {
            /// <summary>
            /// Ring is private and is reached only by its name, through Invoke.
            /// </summary>
            public bool rung;
            public override string Bundle { get { return "TinyTip"; } }
            private void Ring() { rung = true; }
            protected override void OnStart() { }
            protected override void OnActive(bool active) { }
            protected override void OnUpdate() { }
            protected override void OnDestroy() { }
        }

        [Fact]
        public void AWindowsInvokeCallsItsOwnMethodLater()
        {
            RingWindow window = new RingWindow();
            // The call is delayed by 0.1 s, so nothing has rung right after it.
            window.Invoke("Ring", 0.1f);
            Assert.False(window.rung);
            Assert.True(RunUntil(() => window.rung));
        }

        [Fact]
        public void MessageBoxShowsATipsRowAndItsOkRunsTheHandlerThenCloses()
        {
            List<object> got = null;
            bool cancelled = false;
            // 3001 selects the tips row, the list is handed back to the ok handler, and the last
            // delegate is not run on ok.
            SingletonWindow<MessageBox>.Instance.Open(3001, args => got = args, new List<object> { "swap" }, () => cancelled = true);

            string screen = TextScreen.Show();
            Assert.Contains("DialogLayer/MessageBox(Clone)/lab_title: \"交换位置\"", screen);
            Assert.Contains("MessageBox(Clone)/lab_text: \"确定要和这棵植物交换位置吗？\"", screen);
            // The row's two labels ask a question: sure and cancel show, the lone sure2 does not.
            Assert.Contains("MessageBox(Clone)/btn_sure/text: \"确定\"", screen);
            Assert.Contains("MessageBox(Clone)/btn_cancel/text: \"取消\"", screen);
            Assert.DoesNotContain("MessageBox(Clone)/btn_sure2", screen);

            TextScreen.Execute("click MessageBox(Clone)/btn_sure");
            // OK hands back the list given at open, leaves the cancel delegate unrun and closes
            // the box.
            Assert.Equal(new List<object> { "swap" }, got);
            Assert.False(cancelled);
            Assert.False(SingletonWindow<MessageBox>.Instance.IsOpened);
        }

        [Fact]
        public void ResultShowsTheLocalPlayersOutcomeAndReturnsToTheMainStatesMatchWindow()
        {
            // ResultWindow is registered here directly, so it can open from the Login state the
            // test starts in.
            WindowManager.Instance.Register(new WindowData("ResultWindow", WindowDef.NGuiAnchorType.AnchorCenter, false, false));
            FightHandlerBase fight = FightMgr.Instance.RtsFrameSyncFightHandler;
            PVSZFightPlayer player = new PVSZFightPlayer();
            player.info = new BookGameFightInfo();
            player.camp = PVSZFightPlayer.Camp.B;
            // The service's player id marks 1001 as the local player, and its camp B together with
            // winner 2 gives the win label.
            Framework.Instance.GetService().playerId = 1001;
            fight.AddPlayer(1001, player);
            pbFightOverAck result = new pbFightOverAck();
            result.winner = 2;

            SingletonWindow<ResultWindow>.Instance.Open(fight, result);
            string screen = TextScreen.Show();
            Assert.Contains("UIPopLayer/ResultWindow(Clone)/Win: \"胜利\"", screen);
            Assert.DoesNotContain("ResultWindow(Clone)/Lost", screen);
            Assert.Empty(fight.players);

            TextScreen.Execute("click ResultWindow(Clone)/btn_return");
            // The state changes at once on the click, but the match window opens only over later
            // frames.
            Assert.Equal(GameStateDef.Main, GameStateMgr.Instance.CurrentStateName);
            Assert.True(RunUntil(() => SingletonWindow<MatchWindow>.Instance.IsOpened));
            Assert.False(SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf);
            Assert.Contains("UIBaseLayer/MatchWindow(Clone)/number: \"0/0\"", TextScreen.Show());
        }
    }
}
