using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using com.lormenia.game.protobuf.cmd;

namespace Eel
{
    // State object for reading client data asynchronously
    public class AsyncSocketUDPState
    {
        // Size of receive buffer.
        public const int BufferSize = 1024 * 1024;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        public StringBuilder sb = new StringBuilder();
        public Socket workSocket = null;
        public EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
    }

    public class NetUdp
    {
        // UDP socket.
        private static Socket client = null;
        //IP
        private static string ip = "127.0.0.1";
        //发送端口
        private static int sendPort = 8544;
        //接收端口
        private static int receivePort = 8545;
        //协议打包器
        private static PackageBase package;
        /// <summary>
        /// 开启客户端
        /// </summary>
        private static void StartClient()
        {
            client = new Socket(AddressFamily.InterNetwork,
                          SocketType.Dgram, ProtocolType.Udp);
            // The local receive socket is bound to the same ip as the remote target, so ip must be
            // a local address.
            client.Bind(new IPEndPoint(IPAddress.Parse(ip), receivePort));
            AsyncSocketUDPState s = new AsyncSocketUDPState();
            s.workSocket = client;
            // Begin receiving the data from the remote device.
            client.BeginReceiveFrom(s.buffer, 0, s.buffer.Length,
                SocketFlags.None, ref s.remote, new AsyncCallback(OnAsyncReceive), s);

        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="byteData"></param>
        public static void Send(byte[] byteData)
        {
            try
            {
                // Begin sending the data to the remote device.
                client.BeginSendTo(byteData, 0, byteData.Length, SocketFlags.None,
                    new IPEndPoint(IPAddress.Parse(ip), sendPort), new AsyncCallback(OnAsyncSend), client);
            }
            catch (Exception e)
            {
                Logger.Error("Send exception: {0}", e.Message);
            }
        }


        public static void Send(CmdData data)
        {
            Send(package.Serialize(data));
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="ar"></param>
        private static void OnAsyncSend(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;
            // The socket sends unconnected, so each send is completed here and its error logged.
            try
            {
                socket.EndSendTo(ar);
            }
            catch (Exception e)
            {
                Logger.Error("OnAsyncSend exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="ar"></param>
        private static void OnAsyncReceive(IAsyncResult ar)
        {
            //接收数据
            AsyncSocketUDPState state = ar.AsyncState as AsyncSocketUDPState;
            if (null == state || null == state.workSocket) return;

            int bytesRead = -1;
            try
            {
                //接收消息
                bytesRead = state.workSocket.EndReceiveFrom(ar, ref state.remote);
                int length;
                int prefixLength;
                // Each datagram must hold exactly one complete message; any other size is dropped
                // silently.
                if (package.ReadLengthPrefix(state.buffer, 0, bytesRead, out length, out prefixLength) && length + prefixLength == bytesRead)
                {
                    var serverMsg = package.Deserialize(state.buffer, 0, length + prefixLength);
                    Framework.Instance.GetService().CmdDatasTsEnQueue(serverMsg);
                }
                // Get the rest of the data.
                client.BeginReceiveFrom(state.buffer, 0, state.buffer.Length,
                    SocketFlags.None, ref state.remote, new AsyncCallback(OnAsyncReceive), state);
            }
            catch (Exception e)
            {
                Logger.Error("OnAsyncReceive exception: {0}", e.Message);
                // A bad datagram or a socket error such as a reset leaves the socket open, so the
                // next receive is still posted; on a closed socket it fails and receiving ends.
                try
                {
                    state.workSocket.BeginReceiveFrom(state.buffer, 0, state.buffer.Length,
                        SocketFlags.None, ref state.remote, new AsyncCallback(OnAsyncReceive), state);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Init does not close an earlier socket, so calling it twice leaves a receive port still
        /// bound.
        /// </summary>
        public static void Init(string ip, int sendport, int receivePort, PackageBase package)
        {
            NetUdp.ip = ip;
            sendPort = sendport;
            NetUdp.receivePort = receivePort;
            NetUdp.package = package;
            NetUdp.StartClient();
        }

        public static void Close()
        {
            if (null == client)
            {
                return;
            }

            if (client.Connected)
            {
                client.Shutdown(SocketShutdown.Both);
            }
            client.Close();
            client = null;
        }
    }
}
