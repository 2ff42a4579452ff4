// Game server stand-in: the TCP listener and one session per client connection. Each session
// reads length-prefixed CmdData frames (the client's PackageBase) and hands them to the rooms;
// every piece of game state is touched under one lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.lormenia.game.protobuf.cmd;
using Eel;
using ProtoBuf;

namespace GameServer
{
    public class Server
    {
        /// <summary>
        /// One server frame every 50 ms.
        /// </summary>
        public const int FrameMilliseconds = 50;

        internal readonly object m_lock = new object();
        internal readonly PackageBase m_package = new PackageBase();
        private TcpListener m_listener;
        private Thread m_ticker;
        private volatile bool m_running;
        private readonly List<Session> m_sessions = new List<Session>();
        internal readonly Rooms m_rooms;

        public Server()
        {
            m_rooms = new Rooms(this);
        }

        /// <summary>
        /// Listens on loopback; port 0 takes a free one. Returns the port.
        /// </summary>
        public int Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            m_running = true;
            new Thread(Accept) { IsBackground = true, Name = "GameServer accept" }.Start();
            m_ticker = new Thread(Tick) { IsBackground = true, Name = "GameServer frames" };
            m_ticker.Start();
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_running = false;
            m_listener.Stop();
            lock (m_lock)
            {
                foreach (Session session in m_sessions.ToArray())
                {
                    session.Close();
                }
            }
        }

        private void Accept()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(this, client);
                lock (m_lock)
                {
                    m_sessions.Add(session);
                }
                new Thread(session.Read) { IsBackground = true, Name = "GameServer session" }.Start();
            }
        }

        private void Tick()
        {
            long next = Environment.TickCount64 + FrameMilliseconds;
            while (m_running)
            {
                long wait = next - Environment.TickCount64;
                if (wait > 0)
                {
                    Thread.Sleep((int)wait);
                }
                next += FrameMilliseconds;
                lock (m_lock)
                {
                    m_rooms.Tick();
                }
            }
        }

        /// <summary>
        /// Sends a message to every connected client; returns how many.
        /// </summary>
        public int SendAll(int code, object payload)
        {
            lock (m_lock)
            {
                foreach (Session session in m_sessions)
                {
                    session.Send(code, payload);
                }
                return m_sessions.Count;
            }
        }

        internal void Received(Session session, CmdData cmd)
        {
            lock (m_lock)
            {
                m_rooms.Handle(session, cmd);
            }
        }

        internal void Closed(Session session)
        {
            lock (m_lock)
            {
                m_sessions.Remove(session);
                m_rooms.Closed(session);
            }
        }
    }

    public class Session
    {
        private readonly Server m_server;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private int m_closed;

        /// <summary>
        /// The player id of the last login on this connection; 0 before it.
        /// </summary>
        public int playerId;

        public Session(Server server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_client.NoDelay = true;
            m_stream = client.GetStream();
        }

        public void Read()
        {
            byte[] buffer = new byte[1024 * 1024];
            int length = 0;
            try
            {
                while (true)
                {
                    int read = m_stream.Read(buffer, length, buffer.Length - length);
                    if (read <= 0)
                    {
                        break;
                    }
                    length += read;
                    int offset = 0;
                    int body;
                    int prefix;
                    while (m_server.m_package.ReadLengthPrefix(buffer, offset, length - offset, out body, out prefix) && body + prefix <= length - offset)
                    {
                        CmdData cmd = m_server.m_package.Deserialize(buffer, offset, body + prefix);
                        offset += body + prefix;
                        m_server.Received(this, cmd);
                    }
                    Buffer.BlockCopy(buffer, offset, buffer, 0, length - offset);
                    length -= offset;
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        public void Send(int code, object payload)
        {
            CmdData cmd = new CmdData();
            cmd.cmd = code;
            if (payload != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Serializer.NonGeneric.Serialize(stream, payload);
                    cmd.data = stream.ToArray();
                }
            }
            byte[] bytes = m_server.m_package.Serialize(cmd);
            try
            {
                lock (this)
                {
                    m_stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref m_closed, 1) == 0)
            {
                m_client.Close();
                m_server.Closed(this);
            }
        }
    }
}
