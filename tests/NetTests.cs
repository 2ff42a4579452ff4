extern alias server;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lormenia.game.protobuf.cmd;
using com.lormenia.game.protobuf.data;
using Eel;
using ProtoBuf;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 4, 5, 7, 13, 15, 16, 17: the protocol, Service and its modules, the
    /// transports, against the game server stand-in or a bare peer.</summary>
    public class NetTests : SceneTest
    {
        private readonly server::GameServer.Server m_server = new server::GameServer.Server();
        private readonly int m_port;
        /// <summary>
        /// Setting override from StartService or GameServerAt, disposed when the test ends.
        /// </summary>
        private IDisposable m_setting;

        public NetTests()
        {
            m_port = m_server.Start(0);
        }

        public override void Dispose()
        {
            // Framework.Instance can be null when a test never built one.
            if (Framework.Instance != null)
            {
                Framework.Instance.Dispose();
            }
            m_server.Stop();
            if (m_setting != null)
            {
                m_setting.Dispose();
            }
            base.Dispose();
        }

        /// <summary>A Service whose setting points at the port, as the game makes it.</summary>
        private Service StartService(int port, int playerId)
        {
            // The setting is put in place before Initialize builds the service. playerId is set
            // afterwards, and the tests expect it in the first login message.
            m_setting = Setting.GameServerAt(port);
            new Framework().Initialize();
            Framework.Instance.GetService().playerId = playerId;
            return Framework.Instance.GetService();
        }

        /// <summary>
        /// Fails the test unless done holds within the time, running Framework.Update every frame
        /// meanwhile.
        /// </summary>
        private static void Pump(Func<bool> done, float seconds = 5f)
        {
            Assert.True(PlayerLoop.RunUntil(done, seconds, () => Framework.Instance.Update()));
        }

        /// <summary>
        /// Shortcut to the fight module that receives the frame-sync commands.
        /// </summary>
        private static RtsFrameSyncFightModule Fight => CacheData.Instance.rtsFrameSyncFightModule;

        [Fact]
        public void PackageBaseFramesACmdDataBehindALowFirstLength()
        {
            pbFightRound round = new pbFightRound();
            round.frame = 7;
            CmdData cmd = RawPeer.Cmd(CmdCode.RTSFRAMESYNC_ALLPLAYERLOGICFRAMES, round);
            PackageBase package = new PackageBase();
            byte[] bytes = package.Serialize(cmd);

            int body, prefix;
            // Three bytes are too few to hold the length prefix. With the whole buffer, the body
            // length equals the first four bytes read by BitConverter, and body + prefix equals
            // the buffer length.
            Assert.False(package.ReadLengthPrefix(bytes, 0, 3, out body, out prefix));
            Assert.True(package.ReadLengthPrefix(bytes, 0, bytes.Length, out body, out prefix));
            Assert.Equal(bytes.Length, body + prefix);
            Assert.Equal(body, BitConverter.ToInt32(bytes, 0));
            CmdData back = package.Deserialize(bytes, 0, bytes.Length);
            Assert.Equal(CmdCode.RTSFRAMESYNC_ALLPLAYERLOGICFRAMES, back.cmd);
            Assert.Equal(7, RawPeer.Read<pbFightRound>(back).frame);
        }

        [Fact]
        public void ServiceSendsThroughCmdCodeAndDispatchesTheAnswerToItsHandler()
        {
            // Port 0 lets the OS pick a free port; the test plays the server side itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StartService(((IPEndPoint)listener.LocalEndpoint).Port, 7);
            pbId32 sent = new pbId32();
            sent.id = 42;
            // This is queued before any connection exists, yet the peer expects it after the
            // login. The service is therefore expected to hold it until it has connected and
            // logged in.
            CacheData.Instance.templateModule.TemplateMessage2Send(sent);

            // Accept runs frames while it waits, which gives the service the chance to connect.
            using (RawPeer peer = RawPeer.Accept(listener, () => Framework.Instance.Update()))
            {
                Assert.Equal(7, peer.Expect<pbLoginRequest>(CmdCode.LOGINMESSAGE).player_id);
                Assert.Equal(42, peer.Expect<pbId32>(CmdCode.TEMPLATEMESSAGE2).id);
                pbId32 total = new pbId32();
                total.id = 3;
                // The reply carries the total player count, which the module is expected to store
                // and pass to its event.
                peer.Send(CmdCode.RTSFRAMESYNC_ENTERFIGHTROOMMATCH, total);
                pbId32 got = null;
                Fight.enterFightRoomMatchEvent += data => got = data;
                Pump(() => got != null);
                Assert.Equal(3, got.id);
                Assert.Equal(3, Fight.totalPlayerCount);
            }
            listener.Stop();
        }

        [Fact]
        public void MatchRoomFillsAndTheRoomLoadsTheFight()
        {
            EnterRoomWithPeer(out RawPeer other);
            using (other)
            {
                // Both players are in room "r" and loading has begun. The fight infos are listed
                // with user 2 and team B first.
                Assert.Equal(2, Fight.totalPlayerCount);
                Assert.Equal(2, Fight.pbRoomInfos.Count);
                Assert.True(Fight.isLoading);
                Assert.Equal(new[] { 2, 1 }, Fight.fightInfoBaseList.ConvertAll(i => i.userId));
                Assert.Equal("B", ((BookGameFightInfo)Fight.fightInfoBaseList[0]).TeamName);

                bool allLoaded = false;
                // The callback must wait for every player. After 0.2 s with only this client
                // loaded it has not fired; it fires once the peer sends its own finish-loading.
                Fight.SendPlayerHasFinishLoading(() => allLoaded = true);
                PlayerLoop.RunFor(0.2f, () => Framework.Instance.Update());
                Assert.False(allLoaded);
                other.Send(CmdCode.RTSFRAMESYNC_PLAYERHASFINISHLOADING, null);
                Pump(() => allLoaded);
                Assert.False(Fight.isLoading);
            }
        }

        [Fact]
        public void RoundsReachTheFrameQueueInFrameOrder()
        {
            EnterRoomWithPeer(out RawPeer other);
            using (other)
            {
                Fight.SendPlayerHasFinishLoading(null);
                other.Send(CmdCode.RTSFRAMESYNC_PLAYERHASFINISHLOADING, null);
                // Player 2 sends one bean command, which the server is expected to place in round
                // 1. Rounds keep arriving until five are queued.
                pbFightCmd cmd = new pbFightCmd();
                cmd.user_id = 2;
                cmd.cmd_id = (int)NetActionType.PVSZ_BEAN;
                other.Send(CmdCode.RTSFRAMESYNC_PLAYERLOGICFRAME, cmd);
                Pump(() => Fight.ContainNextSeverlFrame(5));

                pbFightRound round = null;
                // LockFrameTurn hands out the queued rounds one at a time in frame order, 1 to 5,
                // and every command inside carries its round's frame.
                for (int frame = 1; frame <= 5; frame++)
                {
                    Assert.True(Fight.LockFrameTurn(ref round));
                    Assert.Equal(frame, round.frame);
                    Assert.All(round.cmds, c => Assert.Equal(frame, c.frame));
                    if (frame == 1)
                    {
                        Assert.Equal((int)NetActionType.PVSZ_BEAN, round.cmds[0].cmd_id);
                    }
                }
                // After taking rounds 1 to 5 in order, no frame counts as lost.
                Assert.Equal(0, Fight.GetLostFrame());
            }
        }

        [Fact]
        public void HeartbeatPauseAndGameEndAreAnswered()
        {
            EnterRoomWithPeer(out RawPeer other);
            using (other)
            {
                bool beat = false, paused = false;
                pbFightOverAck result = null;
                Fight.heartBeat += () => beat = true;
                Fight.gamePause += () => paused = true;
                Fight.gameEnd += ack => result = ack;
                // Heartbeat and pause each come back as an event, and the pause is also relayed to
                // the other player.
                Fight.PlayerHeartbeatSend();
                Pump(() => beat);
                Fight.PauseSend();
                Pump(() => paused);
                other.Expect<pbId32>(CmdCode.RTSFRAMESYNC_PAUSE);

                PlayerResult player = new PlayerResult();
                player.sid = 1;
                // A game end with one player result and no answers is expected to be answered with
                // a pbFightOverAck.
                Fight.GameEndSend("lesson", 1, "A", 2, "B", 2, new System.Collections.Generic.List<PlayerResult> { player }, new System.Collections.Generic.List<AnswerResult>(), 3);
                Pump(() => result != null);
            }
        }

        [Fact]
        public void ALostConnectionComesBackAndAsksForTheRoundsItMissed()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StartService(((IPEndPoint)listener.LocalEndpoint).Port, 5);
            // The heartbeat makes the service connect, so the peer sees the login first.
            Fight.PlayerHeartbeatSend();
            using (RawPeer peer = RawPeer.Accept(listener, () => Framework.Instance.Update()))
            {
                peer.Expect<pbLoginRequest>(CmdCode.LOGINMESSAGE);
                // Round 1 arrives, and Pump waits until it is the next turn.
                peer.Send(CmdCode.RTSFRAMESYNC_ALLPLAYERLOGICFRAMES, Round(1));
                Pump(() => Fight.IsNextFrameTurn());
            }
            // Closing the first peer dropped the connection. The service is expected to connect
            // again by itself and log in as the same player.
            using (RawPeer peer = RawPeer.Accept(listener, () => Framework.Instance.Update()))
            {
                Assert.Equal(5, peer.Expect<pbLoginRequest>(CmdCode.LOGINMESSAGE).player_id);
                peer.Send(CmdCode.RTSFRAMESYNC_ALLPLAYERLOGICFRAMES, Round(3));
                // It asks for every round it has not run yet.
                Assert.Equal(1, peer.Expect<pbId32>(CmdCode.RTSFRAMESYNC_GETALLFIGHTROUNDLIST).id);
                // Sending the missed round 2 closes the gap, so rounds 1 to 3 are all queued.
                pbFightRoundList missed = new pbFightRoundList();
                missed.rounds.Add(Round(2));
                peer.Send(CmdCode.RTSFRAMESYNC_GETALLFIGHTROUNDLIST, missed);
                Pump(() => Fight.ContainNextSeverlFrame(3));
            }
            listener.Stop();
        }

        /// <summary>
        /// Builds a round with no commands for the given frame.
        /// </summary>
        private static pbFightRound Round(int frame)
        {
            pbFightRound round = new pbFightRound();
            round.frame = frame;
            return round;
        }

        [Fact]
        public void FailedReconnectRaisesReconnectFailed()
        {
            EnterRoomWithPeer(out RawPeer other);
            other.Dispose();
            bool failed = false;
            Framework.Instance.GetService().reconnectFailed += () => failed = true;
            m_server.Stop();
            Pump(() => failed, 10f);
        }

        [Fact]
        public void ServerNoticesOpenTheirWindows()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Only the setting is set here; the boot scene is expected to build the Framework. The
            // two notice windows are registered by hand so they can open.
            m_setting = Setting.GameServerAt(((IPEndPoint)listener.LocalEndpoint).Port);
            PlayerLoop.BuildScene(Host.BootScene.Build);
            WindowManager.Instance.Register(new WindowData("MessageBox", WindowDef.NGuiAnchorType.AnchorCenter, false, false));
            WindowManager.Instance.Register(new WindowData("TinyTip", WindowDef.NGuiAnchorType.AnchorCenter, false, false));
            // The heartbeat makes the service connect to the listener.
            CacheData.Instance.rtsFrameSyncFightModule.PlayerHeartbeatSend();
            using (RawPeer peer = RawPeer.Accept(listener, () => Framework.Instance.Update()))
            {
                pbIdStringR box = new pbIdStringR();
                box.ids.AddRange(new[] { "维护通知", "服务器十分钟后维护。" });
                peer.Send(CmdCode.SERVERMESSAGEBOX, box);
                pbIdString tip = new pbIdString();
                tip.id = "欢迎";
                peer.Send(CmdCode.SERVERTINYTIP, tip);
                // The tip is sent last, so seeing its text means both notices have been handled.
                // The box's title and text must be on screen by then.
                Pump(() => TextScreen.Show().Contains("欢迎"));
                string screen = TextScreen.Show();
                Assert.Contains("MessageBox(Clone)/lab_title: \"维护通知\"", screen);
                Assert.Contains("MessageBox(Clone)/lab_text: \"服务器十分钟后维护。\"", screen);

                // Logged in elsewhere: the box, and no send connects again.
                TextScreen.Click("MessageBox(Clone)/btn_sure2");
                peer.Send(CmdCode.RELOGINELSEWHERE, null);
                Pump(() => TextScreen.Show().Contains("下线通知"));
                CacheData.Instance.rtsFrameSyncFightModule.PlayerHeartbeatSend();
                // No new connection may reach the listener within a second after the heartbeat;
                // Pending is polled while frames run.
                Assert.False(PlayerLoop.RunUntil(listener.Pending, 1f, () => Framework.Instance.Update()));
            }
            listener.Stop();
        }

        [Fact]
        public void NetTcpExchangesCmdDataAndReportsTheDisconnect()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // StartService here only builds the Framework and fight module. Its port is not the
            // listener's, since NetTcp connects to the listener directly below.
            StartService(1, 1);
            bool connected = false, disconnected = false, beat = false;
            NetTcp.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, new PackageBase(), () => connected = true, () => disconnected = true);
            using (RawPeer peer = RawPeer.Accept(listener, () => Framework.Instance.Update()))
            {
                Pump(() => connected);
                // A command sent through NetTcp reaches the peer, and a heartbeat from the peer
                // reaches the fight module's event.
                NetTcp.Send(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PAUSE, null));
                peer.Expect<pbId32>(CmdCode.RTSFRAMESYNC_PAUSE);
                Fight.heartBeat += () => beat = true;
                peer.Send(CmdCode.RTSFRAMESYNC_PLAYERHEARTBEAT, null);
                Pump(() => beat);
            }
            // Leaving the using block closed the peer, and the disconnect callback is expected to
            // follow.
            Pump(() => disconnected);
            listener.Stop();
        }

        [Fact]
        public void NetTcpReportsAResetARefusedConnectAndAnUnknownHost()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            StartService(1, 1);
            bool connected = false, disconnected = false;
            NetTcp.Connect("127.0.0.1", port, new PackageBase(), () => connected = true, () => disconnected = true);
            using (Socket peer = listener.AcceptSocket())
            {
                Pump(() => connected);
                // Closed at once with no lingering, the peer resets the connection.
                peer.LingerState = new LingerOption(true, 0);
            }
            Pump(() => disconnected);
            listener.Stop();

            // With the listener stopped its port refuses connections, and a name under .invalid
            // cannot resolve. Both attempts must end in the disconnect callback.
            foreach (string host in new[] { "127.0.0.1", "no-such-host.invalid" })
            {
                // Reset before each attempt so each callback is checked on its own.
                disconnected = false;
                NetTcp.Connect(host, port, new PackageBase(), () => connected = true, () => disconnected = true);
                Pump(() => disconnected);
            }
        }

        [Fact]
        public void NetUdpExchangesCmdDataPastABadDatagram()
        {
            StartService(1, 1);
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int peerPort = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
                // A port that was free a moment ago, for the client to bind; the probe socket is
                // already closed.
                int clientPort = FreeUdpPort();
                NetUdp.Init("127.0.0.1", peerPort, clientPort, new PackageBase());
                PackageBase package = new PackageBase();
                NetUdp.Send(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PAUSE, null));
                IPEndPoint from = null;
                // Receive blocks for up to 5 s, then throws, which fails the test instead of
                // hanging it.
                peer.Client.ReceiveTimeout = 5000;
                byte[] datagram = peer.Receive(ref from);
                Assert.Equal(CmdCode.RTSFRAMESYNC_PAUSE, package.Deserialize(datagram, 0, datagram.Length).cmd);

                bool beat = false;
                Fight.heartBeat += () => beat = true;
                // A framed datagram whose body is not a CmdData is dropped; the next one comes in.
                byte[] bad = { 1, 0, 0, 0, 0xFF };
                peer.Send(bad, bad.Length, new IPEndPoint(IPAddress.Loopback, clientPort));
                byte[] answer = package.Serialize(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PLAYERHEARTBEAT, null));
                peer.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, clientPort));
                Pump(() => beat);
                NetUdp.Close();
            }
        }

        [Fact]
        public void KcpV3ExchangesCmdDataPastAReset()
        {
            StartService(1, 1);
            // Binds port 0 only to learn a free port number.
            UdpClient gone = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)gone.Client.LocalEndPoint).Port;
            Eel.Kcp_V3.NetKcp kcp = new Eel.Kcp_V3.NetKcp("127.0.0.1", port, 1, new PackageBase());
            // Sent to a port nobody listens on, the datagram comes back as a reset on receive.
            gone.Dispose();
            kcp.Send(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PAUSE, null));
            // Frames run while the bounced send comes back, so the transport meets the reset
            // before the real peer appears.
            PlayerLoop.RunFor(0.3f, () => Framework.Instance.Update());
            // Rebinding the same port gives a real peer, and the transport is expected to keep
            // working and deliver all 20 messages.
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                PackageBase package = new PackageBase();
                for (int i = 1; i <= 20; i++)
                {
                    pbId32 id = new pbId32();
                    id.id = i;
                    kcp.Send(RawPeer.Cmd(CmdCode.TEMPLATEMESSAGE2, id));
                }
                IPEndPoint from = null;
                peer.Client.ReceiveTimeout = 5000;
                int sum = 0;
                for (int i = 1; i <= 20; i++)
                {
                    byte[] datagram = peer.Receive(ref from);
                    sum += RawPeer.Read<pbId32>(package.Deserialize(datagram, 0, datagram.Length)).id;
                }
                // The ids 1 to 20 must add up to 20·21/2 = 210.
                Assert.Equal(210, sum);

                bool beat = false;
                Fight.heartBeat += () => beat = true;
                byte[] answer = package.Serialize(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PLAYERHEARTBEAT, null));
                // Replying to the address of the last datagram reaches the client's socket.
                peer.Send(answer, answer.Length, from);
                Pump(() => beat);
                kcp.Close();
            }
        }

        [Fact]
        public void KcpV2ExchangesCmdDataAndReportsTheDisconnect()
        {
            StartService(1, 1);
            bool disconnected = false, beat = false;
            PackageBase package = new PackageBase();
            UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            // V2 is driven statically. Update is called after Send so the datagram goes out before
            // Receive blocks.
            Eel.V2.NetKcp.Init("127.0.0.1", ((IPEndPoint)peer.Client.LocalEndPoint).Port, 1, package, () => disconnected = true);
            Eel.V2.NetKcp.Send(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PAUSE, null));
            Eel.V2.NetKcp.Update();
            IPEndPoint from = null;
            peer.Client.ReceiveTimeout = 5000;
            byte[] datagram = peer.Receive(ref from);
            Assert.Equal(CmdCode.RTSFRAMESYNC_PAUSE, package.Deserialize(datagram, 0, datagram.Length).cmd);

            Fight.heartBeat += () => beat = true;
            byte[] answer = package.Serialize(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PLAYERHEARTBEAT, null));
            peer.Send(answer, answer.Length, from);
            Pump(() => { Eel.V2.NetKcp.Update(); return beat; });

            // Sending to a port nobody listens on any more fails the session.
            peer.Dispose();
            // Keeps sending and updating until the failure surfaces through the disconnect
            // callback.
            Pump(() =>
            {
                Eel.V2.NetKcp.Send(RawPeer.Cmd(CmdCode.RTSFRAMESYNC_PAUSE, null));
                Eel.V2.NetKcp.Update();
                return disconnected;
            });
            Eel.V2.NetKcp.Close();
        }

        /// <summary>
        /// Binds port 0 to get a free port number from the OS, then releases it before returning.
        /// </summary>
        private static int FreeUdpPort()
        {
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        /// <summary>Player 2 (a bare peer) waits in room "r" for two; the game's player 1 joins it
        /// through the fight module and the room goes to loading.</summary>
        private void EnterRoomWithPeer(out RawPeer other)
        {
            other = RawPeer.Login(m_port, 2);
            other.Send(CmdCode.RTSFRAMESYNC_ENTERFIGHTROOMMATCH, Ready("r", 2, 2, "B"));
            other.Expect<pbRoomInfoChange>(CmdCode.RTSFRAMESYNC_FIGHTROOMDATAINIT);

            // Only now does the game's service start, as player 1; its join fills the room.
            StartService(m_port, 1);
            int roomChanges = 0;
            pbFightInfo loading = null;
            Fight.fightRoomDataChangeEvent += infos => roomChanges++;
            Fight.enterFightRoomLoadingEvent += info => loading = info;
            pbFightReady mine = Ready("r", 2, 1, "A");
            Fight.EnterFightRoomMatchSend(mine.room_id, mine.user_count, mine.unit);
            Pump(() => loading != null);
            // Exactly one room change is expected, coming from the join that fills the room.
            Assert.Equal(1, roomChanges);
            // The peer must also be sent the loading info.
            other.Expect<pbKcpFightInfo>(CmdCode.RTSFRAMESYNC_ENTERFIGHTROOMLOADING);
        }

        /// <summary>
        /// Packs a room request whose unit is the fight info serialized by Save.
        /// </summary>
        private static pbFightReady Ready(string room, int count, int userId, string team)
        {
            BookGameFightInfo info = new BookGameFightInfo();
            info.userId = userId;
            info.TeamName = team;
            pbFightReady ready = new pbFightReady();
            ready.room_id = room;
            ready.user_count = count;
            ready.unit = info.Save();
            return ready;
        }
    }

    /// <summary>A bare protocol peer over TCP that collects what comes in: a client of the
    /// server stand-in, or the server side of a client under test.</summary>
    public sealed class RawPeer : IDisposable
    {
        private readonly TcpClient m_client;
        private readonly PackageBase m_package = new PackageBase();
        /// <summary>
        /// Filled by the reader thread and drained by Expect; BlockingCollection lets the two
        /// threads share it without a lock.
        /// </summary>
        private readonly BlockingCollection<CmdData> m_received = new BlockingCollection<CmdData>();
        private readonly Action m_wait;

        private RawPeer(TcpClient client, Action wait)
        {
            m_client = client;
            m_wait = wait;
            // A background thread, so a reader still blocked in Read does not keep the test
            // process alive.
            new Thread(Read) { IsBackground = true }.Start();
        }

        /// <summary>Logs in to the server as the player.</summary>
        public static RawPeer Login(int port, int playerId)
        {
            // Login waits for the server's answer, so the peer it returns is already logged in.
            RawPeer peer = new RawPeer(new TcpClient("127.0.0.1", port), null);
            pbLoginRequest login = new pbLoginRequest();
            login.player_id = playerId;
            peer.Send(CmdCode.LOGINMESSAGE, login);
            peer.Expect<pbLoginRespond>(CmdCode.LOGINMESSAGE);
            return peer;
        }

        /// <summary>Accepts a client, running frames (wait) meanwhile.</summary>
        public static RawPeer Accept(TcpListener listener, Action wait)
        {
            // Accepting asynchronously keeps the thread free to run frames, during which the game
            // client connects.
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(PlayerLoop.RunUntil(() => accept.IsCompleted, 5f, wait));
            return new RawPeer(accept.Result, wait);
        }

        public static CmdData Cmd(int code, object payload)
        {
            CmdData cmd = new CmdData();
            cmd.cmd = code;
            // A null payload leaves data unset. Read treats null data as an empty stream, which
            // gives a default message.
            if (payload != null)
            {
                MemoryStream stream = new MemoryStream();
                Serializer.NonGeneric.Serialize(stream, payload);
                cmd.data = stream.ToArray();
            }
            return cmd;
        }

        public static T Read<T>(CmdData cmd)
        {
            return Serializer.Deserialize<T>(new MemoryStream(cmd.data ?? new byte[0]));
        }

        public void Send(int code, object payload)
        {
            byte[] bytes = m_package.Serialize(Cmd(code, payload));
            m_client.GetStream().Write(bytes, 0, bytes.Length);
        }

        /// <summary>The next message of the code, skipping others; fails after 5 s.</summary>
        public T Expect<T>(int code)
        {
            CmdData cmd = null;
            // Messages of other codes are dropped, and each take gets its own 5 s wait.
            do
            {
                bool got = false;
                if (m_wait == null)
                {
                    got = m_received.TryTake(out cmd, 5000);
                }
                else
                {
                    PlayerLoop.RunUntil(() => got = m_received.TryTake(out cmd), 5f, m_wait);
                }
                Assert.True(got, "no message " + code);
            }
            while (cmd.cmd != code);
            return Read<T>(cmd);
        }

        private void Read()
        {
            byte[] buffer = new byte[1 << 20];
            int length = 0, body, prefix;
            // Any error, including the one raised when the client is closed, ends the thread
            // quietly.
            try
            {
                int read;
                // Each read is appended after any partial frame left over. Every complete frame is
                // decoded and queued, then the rest is moved to the front. For example, 30 bytes
                // holding a 12-byte frame (4 + 8) and 18 of a 20-byte frame queue one frame and
                // leave length 18.
                while ((read = m_client.GetStream().Read(buffer, length, buffer.Length - length)) > 0)
                {
                    length += read;
                    int offset = 0;
                    while (m_package.ReadLengthPrefix(buffer, offset, length - offset, out body, out prefix) && body + prefix <= length - offset)
                    {
                        m_received.Add(m_package.Deserialize(buffer, offset, body + prefix));
                        offset += body + prefix;
                    }
                    Buffer.BlockCopy(buffer, offset, buffer, 0, length - offset);
                    length -= offset;
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Closing the client also ends the reader thread's blocking Read.
            m_client.Close();
        }
    }
}
