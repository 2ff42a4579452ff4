/*
 * Wraps a static KCP session for a polling caller. Init connects, and Send only queues serialized
 * commands. Each Update ticks the session, writes the queued buffers, and reads at most one
 * message into a shared 1 MB buffer. That message goes to the framework service as a CmdData when
 * its length prefix matches. Failed sends or reads schedule the disconnect callback through
 * Framework.AddTsCall.
 */
using com.lormenia.game.protobuf.cmd;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eel.V2
{
    class NetKcp
    {
        static KcpProject.UDPSession connection = null;
        static byte[] buffer = new byte[1024 * 1024];//1M buffer
        static PackageBase package;
        static List<byte[]> sendBuffers = new List<byte[]>();
        static bool hasConnect = false;
        static Action disconnectCallBack;

        public static void Init(string host, int port, uint conv, PackageBase pk,Action disconnectCB)
        {
            package = pk;
            disconnectCallBack = disconnectCB;
            connection = new KcpProject.UDPSession();
            connection.AckNoDelay = true;
            connection.WriteDelay = false;
            connection.Connect(host, port, conv);
            // Marked connected right after Connect returns; Update also waits for IsConnected
            // before doing anything.
            hasConnect = true;
        }

        public static void Close()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }

            hasConnect = false;
        }

        static void Send(byte[] buf)
        {
            sendBuffers.Add(buf);
        }

        /// <summary>
        /// Commands sent before Init or after Close are dropped.
        /// </summary>
        public static void Send(CmdData data)
        {
            if (hasConnect && connection != null)
            {
                Send(package.Serialize(data));
            }
        }

        public static void Update()
        {
            if (hasConnect && connection != null && connection.IsConnected)
            {

                connection.Update();

                // Each buffer with a negative send result schedules the disconnect callback once,
                // and the list is cleared even then.
                for (int i = 0; i < sendBuffers.Count; i++)
                {
                    if (connection.Send(sendBuffers[i], 0, sendBuffers[i].Length) < 0)
                    {
                        Framework.Instance.AddTsCall(() => { disconnectCallBack?.Invoke(); });
                    }
                }
                sendBuffers.Clear();

                if (hasConnect && connection != null && connection.IsConnected)
                {
                    // Only one Recv happens per Update, so at most one message is handled per
                    // call.
                    int count = connection.Recv(buffer, 0, buffer.Length);
                    if (count > 0)
                    {
                        int bodyLenght = 0;
                        int intSize = 0;
                        if (package.ReadLengthPrefix(buffer, 0, count, out bodyLenght, out intSize))
                        {
                            // A message is accepted only when prefix plus body equal the bytes
                            // read, such as 4 + 60 = 64; otherwise it is dropped.
                            if (bodyLenght + intSize == count)
                            {
                                CmdData cmdData = package.Deserialize(buffer, 0, bodyLenght + intSize);

                                if (Framework.Instance != null && Framework.Instance.GetService() != null)
                                {
                                    Framework.Instance.GetService().CmdDatasTsEnQueue(cmdData);
                                }
                            }
                        }
                    }
                    else if (count < 0)
                    {
                        // A negative count schedules the disconnect callback.
                        Framework.Instance.AddTsCall(() => { disconnectCallBack?.Invoke(); });
                    }


                }
            }
        }
    }
}
