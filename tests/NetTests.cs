extern alias server;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using com.lormenia.game.protobuf.cmd;
using com.lormenia.game.protobuf.data;
using Eel;
using ProtoBuf;
using Xunit;
using Codes = server::GameServer.Codes;

namespace Game.Tests
{
    /// <summary>Jobs 4, 5, 7, 13, 15, 16, 17: the protocol, the transports and the game server.</summary>
    public class NetTests : SceneTest
    {
        private readonly server::GameServer.Server m_server = new server::GameServer.Server();
        private readonly int m_port;

        public NetTests()
        {
            m_port = m_server.Start(0);
        }

        public override void Dispose()
        {
            m_server.Stop();
            base.Dispose();
        }

        [Fact]
        public void PackageBaseFramesACmdDataBehindALowFirstLength()
        {
            pbFightRound round = new pbFightRound();
            round.frame = 7;
            CmdData cmd = RawClient.Cmd(Codes.ALLPLAYERLOGICFRAMES, round);
            PackageBase package = new PackageBase();
            byte[] bytes = package.Serialize(cmd);

            int body, prefix;
            Assert.False(package.ReadLengthPrefix(bytes, 0, 3, out body, out prefix));
            Assert.True(package.ReadLengthPrefix(bytes, 0, bytes.Length, out body, out prefix));
            Assert.Equal(bytes.Length, body + prefix);
            Assert.Equal(body, BitConverter.ToInt32(bytes, 0));
            CmdData back = package.Deserialize(bytes, 0, bytes.Length);
            Assert.Equal(Codes.ALLPLAYERLOGICFRAMES, back.cmd);
            Assert.Equal(7, RawClient.Read<pbFightRound>(back).frame);
        }

        [Fact]
        public void ServerTakesARoomFromMatchToLoadingAndRelaysRounds()
        {
            using (RawClient a = new RawClient(m_port, 1), b = new RawClient(m_port, 2))
            {
                a.Send(Codes.ENTERFIGHTROOMMATCH, Ready("r", 2, "A"));
                Assert.Equal(2, a.Expect<pbId32>(Codes.ENTERFIGHTROOMMATCH).id);
                Assert.Single(a.Expect<pbRoomInfoChange>(Codes.FIGHTROOMDATAINIT).update_list);

                b.Send(Codes.ENTERFIGHTROOMMATCH, Ready("r", 2, "B"));
                Assert.Equal(2, b.Expect<pbRoomInfoChange>(Codes.FIGHTROOMDATAINIT).update_list.Count);
                Assert.Equal(2, a.Expect<pbRoomInfoChange>(Codes.FIGHTROOMDATACHANGE).update_list[0].player_id);
                pbFightInfo info = b.Expect<pbKcpFightInfo>(Codes.ENTERFIGHTROOMLOADING).fight_info;
                Assert.Equal(new[] { "A", "B" }, info.players.ConvertAll(p => System.Text.Encoding.UTF8.GetString(p.user_data)));
                a.Expect<pbKcpFightInfo>(Codes.ENTERFIGHTROOMLOADING);

                a.Send(Codes.PLAYERHASFINISHLOADING, null);
                b.Send(Codes.PLAYERHASFINISHLOADING, null);
                a.Expect<pbId32>(Codes.ALLPLAYERSHASFINISHLOADING);
                a.Send(Codes.STARTSERVERTIMELINE, null);
                pbFightCmd cmd = new pbFightCmd();
                cmd.user_id = 1;
                cmd.cmd_id = 5;
                a.Send(Codes.PLAYERLOGICFRAME, cmd);
                pbFightRound first = a.Expect<pbFightRound>(Codes.ALLPLAYERLOGICFRAMES);
                Assert.Equal(1, first.frame);
                Assert.Equal(1, first.cmds[0].frame);
                Assert.Equal(2, a.Expect<pbFightRound>(Codes.ALLPLAYERLOGICFRAMES).frame);

                pbId32 from = new pbId32();
                from.id = 1;
                b.Send(Codes.GETALLFIGHTROUNDLIST, from);
                Assert.Equal(5, b.Expect<pbFightRoundList>(Codes.GETALLFIGHTROUNDLIST).rounds[0].cmds[0].cmd_id);
            }
        }

        private static pbFightReady Ready(string room, int count, string unit)
        {
            pbFightReady ready = new pbFightReady();
            ready.room_id = room;
            ready.user_count = count;
            ready.unit = System.Text.Encoding.UTF8.GetBytes(unit);
            return ready;
        }
    }

    /// <summary>A bare protocol peer over TCP: it logs in as a player and collects what comes in.</summary>
    public sealed class RawClient : IDisposable
    {
        private readonly TcpClient m_client;
        private readonly PackageBase m_package = new PackageBase();
        private readonly BlockingCollection<CmdData> m_received = new BlockingCollection<CmdData>();

        public RawClient(int port, int playerId)
        {
            m_client = new TcpClient("127.0.0.1", port);
            new Thread(Read) { IsBackground = true }.Start();
            pbLoginRequest login = new pbLoginRequest();
            login.player_id = playerId;
            Send(Codes.LOGINMESSAGE, login);
            Expect<pbLoginRespond>(Codes.LOGINMESSAGE);
        }

        public static CmdData Cmd(int code, object payload)
        {
            CmdData cmd = new CmdData();
            cmd.cmd = code;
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
            CmdData cmd;
            do
            {
                Assert.True(m_received.TryTake(out cmd, 5000), "no message " + code);
            }
            while (cmd.cmd != code);
            return Read<T>(cmd);
        }

        private void Read()
        {
            byte[] buffer = new byte[1 << 20];
            int length = 0, body, prefix;
            try
            {
                int read;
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
            m_client.Close();
        }
    }
}
