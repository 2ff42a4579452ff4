/*
 * Runs a KCP client over a connected UdpClient. The UDP receive callback pushes each datagram into
 * mRecvQueue. A background task then, every 5 ms, feeds queued datagrams to Kcp.Input, calls
 * Update and drains TryRecv into Handle.Receive, whose Recv handler turns each complete message
 * into a CmdData for the framework service. Outgoing commands are serialized by the PackageBase
 * and passed to Kcp.Send, whose output reaches the socket through Handle.Out. The constructor
 * starts all of this, and Close stops the loop and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Sockets.Kcp;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Eel.Kcp_V3
{
    public class NetKcp
    {
        private PackageBase package;
        private UdpClient mUdpClient;

        private const int size = 1024 * 1024; //1M buffer
        /// <summary>
        /// Each NetKcp instance has its own receive queue, endpoint and Kcp, so closing one leaves
        /// another's connection alone.
        /// </summary>
        private SwitchQueue<byte[]> mRecvQueue = new SwitchQueue<byte[]>(128);
        private IPEndPoint mSvrEndPoint;
        /// <summary>
        /// Null before StartClient and after Close; the public Send checks it and drops commands
        /// while it is null.
        /// </summary>
        private Kcp mKcp = null;
        private CancellationTokenSource tokenSource;
        private CancellationToken ct;

        string host;
        int port;
        uint conv;

        /// <summary>
        /// Connection work happens in the constructor, so host lookup and socket creation run here
        /// and can throw here.
        /// </summary>
        public NetKcp(string host, int port, uint conv, PackageBase pk)
        {
            this.host = host;
            this.port = port;
            this.conv = conv;
            this.package = pk;
            StartClient();
        }

        void StartClient()
        {
            Debug.Log("net kcp StartClient");
            if (!IPAddress.TryParse(host, out var address))
            {
                // A host that is not an IP literal is resolved by DNS, and the first returned
                // address is used.
                address = Dns.GetHostEntry(host).AddressList[0];
            }

            mSvrEndPoint = new IPEndPoint(address, port);
            mUdpClient = new UdpClient(host, port);
            // Connecting fixes the remote endpoint, so Send needs no address and the socket only
            // receives datagrams from that server.
            mUdpClient.Connect(mSvrEndPoint);
            // Receiving starts before Kcp and the loop exist; datagrams that arrive in the
            // meantime wait in mRecvQueue.
            mUdpClient.BeginReceive(ReceiveCallback, this);

            var handle = new Handle();
            mKcp = new Kcp(conv, handle);
            // No-delay mode, a 10 ms internal interval, fast resend after 2 skipped acks, and
            // congestion control off.
            mKcp.NoDelay(1, 10, 2, 1);
            mKcp.WndSize(1024, 1024);
            mKcp.SetMtu(1400);

            handle.Out += (buffer) =>
            {
                // The buffer is copied here, as it goes back to the pool when Out returns, and
                // then sent as one datagram on a worker thread.
                var bytes = buffer.ToArray();
                Task.Run(() =>
                {
                    mUdpClient.Send(bytes, bytes.Length);
                });
            };
            handle.Recv += (buffer) =>
            {
                var bodyLenght = 0;
                var intSize = 0;
                // A message is accepted only when its length prefix plus body fill the buffer
                // exactly. For example, a 2-byte prefix announcing 100 bytes needs a 102-byte
                // buffer; anything else is dropped.
                if (package.ReadLengthPrefix(buffer, 0, buffer.Length, out bodyLenght, out intSize))
                {
                    if (bodyLenght + intSize == buffer.Length)
                    {
                        var cmdData = package.Deserialize(buffer, 0, bodyLenght + intSize);
                        // If the framework or its service is absent, the command is discarded.
                        if (Framework.Instance != null && Framework.Instance.GetService() != null)
                        {
                            Framework.Instance.GetService().CmdDatasTsEnQueue(cmdData);
                        }
                    }
                }
            };
            RunTask(handle);
        }

        private void RunTask(Handle handle)
        {
            tokenSource = new CancellationTokenSource();
            ct = tokenSource.Token;
            Task.Run(async () =>
            {
                try
                {
                    ct.ThrowIfCancellationRequested();
                    while (true)
                    {
                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }

                        mRecvQueue.Switch();
                        while (!mRecvQueue.Empty())
                        {
                            var datagram = mRecvQueue.Pop();
                            try
                            {
                                // A datagram that Kcp rejects with an exception is dropped without
                                // stopping the loop.
                                mKcp.Input(datagram);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Update drives retransmission and flushing, whose output reaches the
                        // socket through Handle.Out.
                        mKcp.Update(DateTime.UtcNow);
                        int nsize;
                        do
                        {
                            // TryRecv is called until it reports length 0. Each message is copied
                            // into an exactly sized array, so the Recv handler sees only that
                            // message's bytes.
                            var (buffOwner, avalidLength) = mKcp.TryRecv();
                            nsize = avalidLength;
                            if (buffOwner != null)
                            {
                                byte[] buff = new byte[nsize];
                                buffOwner.Memory.Slice(0, nsize).CopyTo(buff);
                                handle.Receive(buff);
                            }
                        } while (nsize > 0);

                        await Task.Delay(5);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }, tokenSource.Token);
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            // Close disposes the client and clears the field from another thread, so a copy is
            // used.
            var udpClient = mUdpClient;
            if (udpClient != null)
            {
                try
                {
                    // StartClient sets mSvrEndPoint before the first BeginReceive, so the
                    // EndReceive branch completes the pending receive and writes the sender into
                    // the field.
                    var buf = mSvrEndPoint == null
                        ? udpClient.Receive(ref mSvrEndPoint)
                        : udpClient.EndReceive(ar, ref mSvrEndPoint);

                    if (buf != null && buf.Length > 0)
                    {
                        if (mRecvQueue != null)
                        {
                            mRecvQueue.Push(buf);
                        }
                    }
                }
                catch (SocketException)
                {
                    // A socket error such as a reset loses this receive only.
                }
                catch (ObjectDisposedException)
                {
                    // Close has disposed the client, which ends receiving.
                    return;
                }

                // Receiving is re-armed after every datagram, including after a SocketException,
                // so one error does not stop input.
                try
                {
                    udpClient.BeginReceive(ReceiveCallback, this);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private void Send(byte[] buf)
        {
            mKcp.Send(buf);
        }

        public void Send(com.lormenia.game.protobuf.cmd.CmdData data)
        {
            if (mKcp != null)
            {
                Send(package.Serialize(data));
            }
        }

        /// <summary>
        /// Clears the queue, cancels the loop, drops Kcp and closes the socket; the pending receive
        /// callback then finds the client disposed or the field null.
        /// </summary>
        public void Close()
        {
            mRecvQueue.Clear();
            tokenSource.Cancel();
            tokenSource.Dispose();
            if (mKcp != null)
            {
                mKcp = null;
            }
            if (mUdpClient != null)
            {
                mUdpClient.Close();
            }

            mUdpClient = null;
        }
    }
}
