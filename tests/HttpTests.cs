using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Eel;
using UnityEngine;
using UnityStandIn;
using WebServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 18: HttpSession with GameDispatch against the course web server stand-in.</summary>
    public class HttpTests : SceneTest
    {
        /// <summary>
        /// Handle double that keeps every packet for its action and reports each one as handled by
        /// returning true.
        /// </summary>
        private sealed class Recorder : HttpHandleBase
        {
            private readonly string m_action;
            public readonly List<HttpPacketBase> Packets = new List<HttpPacketBase>();
            public Recorder(string action) { m_action = action; }
            public override bool Excute(HttpPacketBase packet) { Packets.Add(packet); return true; }
            public override string GetAction() { return m_action; }
        }

        /// <summary>
        /// Counts calls to the two failure hooks instead of acting on them.
        /// </summary>
        private sealed class Dispatch : GameDispatch
        {
            public int DataErrors, Disconnects;
            public override void OnDataError() { DataErrors++; }
            public override void OnDisconnect() { Disconnects++; }
        }

        /// <summary>
        /// Returns the same Dispatch on every call, so the test can register handles on it and read
        /// its counters.
        /// </summary>
        private sealed class Factory : IHttpDispatchFactory
        {
            public readonly Dispatch Made = new Dispatch();
            public HttpDispatch Create(HttpSession session) { return Made; }
        }

        /// <summary>
        /// Polls every 10 ms with an Update between checks. It returns the final value of done, so
        /// a timeout reaches the caller's Assert as false.
        /// </summary>
        private static bool Pump(HttpSession session, Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 10)
            {
                session.Update();
                Thread.Sleep(10);
            }
            return done();
        }

        [Fact]
        public void HttpTestsSyncTimeReachesItsHandle()
        {
            var logs = new List<string>();
            // The HttpTest component reports through logging, so the test collects every log
            // message. The list is locked on each access so that adding and reading never overlap.
            Application.LogCallback record = (message, stack, type) => { lock (logs) logs.Add(message); };
            Application.logMessageReceived += record;
            try
            {
                using var setting = new WebSetting();
                using var server = new CourseServer(setting.Port);
                PlayerLoop.BuildScene(Host.BootScene.Build);
                new GameObject("HttpTest").AddComponent<HttpTest>();
                // First waits for the handle's marker line. Then some logged message must parse as
                // Unix milliseconds within a minute of now, which is the server time that was
                // received.
                Assert.True(PlayerLoop.RunUntil(() => { lock (logs) return logs.Contains("SyncTimePktAck ack = packet as SyncTimePktAck"); }, 10f));
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                lock (logs) Assert.Contains(logs, m => long.TryParse(m, out long t) && Math.Abs(now - t) < 60000);
            }
            finally
            {
                Application.logMessageReceived -= record;
            }
        }

        [Fact]
        public void RankRepliesReachTheirPacketsAndErrorsTheirHooks()
        {
            using var setting = new WebSetting();
            var factory = new Factory();
            var session = new HttpSession(factory);
            var rank = new Recorder("rank/get?");
            var send = new Recorder("rank/send?");
            factory.Made.RegisterHandle(rank);
            factory.Made.RegisterHandle(send);

            // Sent while no server is listening, the request is expected to fail and call
            // OnDisconnect exactly once.
            session.Send(new GetRankInfoPktReq { id = "7" });
            Assert.True(Pump(session, () => factory.Made.Disconnects == 1));

            using (var server = new CourseServer(setting.Port))
            {
                // When 120 is sent for id 7 it is the only score, so it is ranked 1. After 300 is
                // sent for id 8, the rank query for id 7 is expected to give 2.
                session.Send(new SendScorePktReq { id = "7", score = 120, name = "A", player_id_1 = 1, player_id_2 = 2, player_id_3 = 3 });
                Assert.True(Pump(session, () => send.Packets.Count == 1));
                session.Send(new SendScorePktReq { id = "8", score = 300, name = "B" });
                Assert.True(Pump(session, () => send.Packets.Count == 2));
                session.Send(new GetRankInfoPktReq { id = "7" });
                Assert.True(Pump(session, () => rank.Packets.Count == 1));
                // Called directly, a dispatch for an action with no registered handle must count
                // as one data error.
                factory.Made.Dispatch("no-such-action", "{}");
            }
            Assert.Equal(1, ((SendScorePktAck)send.Packets[0]).player_rank);
            Assert.Equal(2, ((GetRankInfoPktAck)rank.Packets[0]).player_rank);
            Assert.Equal(1, factory.Made.DataErrors);
        }
    }
}
