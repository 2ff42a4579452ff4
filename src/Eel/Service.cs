using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.lormenia.game.protobuf.cmd;
using com.lormenia.game.protobuf.data;
using Eel.UGUI;
using ProtoBuf;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// The game server connection, over NetTcp. The first send connects and logs in as playerId;
    /// a lost connection is tried again, and reconnectFailed is raised when the tries run out.
    /// Socket threads queue what comes in; Process hands it to the module handlers that
    /// CmdCode names, on the main thread.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Tries of one connect, each given ConnectTimeout seconds.
        /// </summary>
        private const int ConnectTries = 3;
        private const float ConnectTimeout = 2f;

        /// <summary>
        /// The local player; set before the first send.
        /// </summary>
        public int playerId;
        /// <summary>
        /// Set when the player logged in elsewhere: sends are dropped, so this client does not
        /// connect again and take the place back.
        /// </summary>
        public bool stopped;
        public event Action reconnectFailed;

        /// <summary>
        /// The server's address: Assets/StreamingAssets/config.json, ip and TCP port t.
        /// </summary>
        private config m_config = new config { ip = "127.0.0.1", t = 8844 };
        private PackageBase m_package = new PackageBase();
        private Queue<CmdData> m_received = new Queue<CmdData>();
        /// <summary>
        /// Messages sent while not connected, sent on connect.
        /// </summary>
        private List<CmdData> m_unsent = new List<CmdData>();
        private bool m_connected;
        private bool m_connecting;
        private int m_tries;
        private float m_tryStart;

        public Service()
        {
            string file = Application.streamingAssetsPath + "/config.json";
            if (File.Exists(file))
            {
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), m_config);
            }
        }

        /// <summary>
        /// Called from socket threads.
        /// </summary>
        public void CmdDatasTsEnQueue(CmdData data)
        {
            lock (m_received)
            {
                m_received.Enqueue(data);
            }
        }

        public void Send(int code, object data)
        {
            if (stopped)
            {
                return;
            }
            MessageSend send = CmdCode.Instance.messageSendDict[code];
            if (send.type != null && !send.type.IsInstanceOfType(data))
            {
                Logger.Error("{0}.{1} sends {2}, not {3}", send.module.GetType().Name, send.methodName, send.type.Name, data);
                return;
            }
            CmdData cmd = new CmdData();
            cmd.cmd = code;
            if (data != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Serializer.NonGeneric.Serialize(stream, data);
                    cmd.data = stream.ToArray();
                }
            }
            if (m_connected)
            {
                NetTcp.Send(cmd);
                return;
            }
            m_unsent.Add(cmd);
            if (!m_connecting)
            {
                m_tries = 0;
                Connect();
            }
        }

        private void Connect()
        {
            m_connecting = true;
            m_tries++;
            m_tryStart = Time.realtimeSinceStartup;
            // NetTcp calls the first back on its socket thread and queues the second itself.
            NetTcp.Connect(m_config.ip, m_config.t, m_package, () => Framework.Instance.AddTsCall(OnConnected), OnDisconnect);
        }

        private void OnConnected()
        {
            if (!m_connecting)
            {
                return;
            }
            m_connecting = false;
            m_connected = true;
            pbLoginRequest login = new pbLoginRequest();
            login.player_id = playerId;
            CacheData.Instance.userModule.LoginMessageSend(login);
            foreach (CmdData cmd in m_unsent)
            {
                NetTcp.Send(cmd);
            }
            m_unsent.Clear();
        }

        private void OnDisconnect()
        {
            if (!m_connected)
            {
                return;
            }
            m_connected = false;
            Logger.Warning("Connection to {0}:{1} lost, reconnecting", m_config.ip, m_config.t);
            m_tries = 0;
            Connect();
        }

        public void Process()
        {
            if (m_connecting && Time.realtimeSinceStartup - m_tryStart > ConnectTimeout)
            {
                if (m_tries < ConnectTries)
                {
                    Connect();
                }
                else
                {
                    Close();
                    if (reconnectFailed != null)
                        reconnectFailed();
                }
            }

            CmdData[] received;
            lock (m_received)
            {
                received = m_received.ToArray();
                m_received.Clear();
            }
            foreach (CmdData cmd in received)
            {
                MessageDispatch dispatch;
                if (!CmdCode.Instance.messageDispatchDict.TryGetValue(cmd.cmd, out dispatch))
                {
                    Logger.Warning("No handler for message {0}", cmd.cmd);
                    continue;
                }
                object[] args = null;
                if (dispatch.type != null)
                {
                    using (MemoryStream stream = new MemoryStream(cmd.data ?? new byte[0]))
                    {
                        args = new object[] { Serializer.NonGeneric.Deserialize(dispatch.type, stream) };
                    }
                }
                try
                {
                    dispatch.method.Invoke(dispatch.module, args);
                }
                catch (TargetInvocationException e)
                {
                    // One failing handler does not hold up the messages behind it.
                    Debug.LogException(e.InnerException);
                }
            }
        }

        /// <summary>
        /// Drops the connection and what waits to be sent; the next send connects again.
        /// </summary>
        public void Close()
        {
            m_connected = false;
            m_connecting = false;
            m_unsent.Clear();
            NetTcp.Close();
        }

        /// <summary>
        /// The next connect gets all its tries again.
        /// </summary>
        public void ResetTimeout()
        {
            m_tries = 0;
        }
    }
}
