using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using com.lormenia.game.protobuf.cmd;

namespace Eel
{
    // State object for receiving data from remote device.采用异步传输
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 1024 * 1024 * 10;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        // Client socket.
        public Socket workSocket = null;
    }

    public class NetTcp
    {
        private  static string ip = "127.0.0.1";
        private  static int port = 8844;

        private static Action connectSucceedCallBack;
        public static Action disconnectCallBack;

        // The response from the remote device.
        private static String response = String.Empty;

        // Create a TCP/IP socket.
        private static Socket client = null;

        /// <summary>
        /// package and the read cursors are static, so only one TCP connection can be parsed at a
        /// time.
        /// </summary>
        private static PackageBase package;
        private TcpClient tcpClient;
        // Recieve message max byte
        private const int MAX_NET_BUFFER_SIZE = 2048;
        private byte[] recvBuffer = new byte[MAX_NET_BUFFER_SIZE];
        // length of data in socketData
        private static int bytesLength = 0;
        // read point of socketData
        private static int readPoint = 0;

        private static async void StartClient()
        {
            UnityEngine.Debug.Log("tcp StartClient");
            try
            {
                // Establish the remote endpoint for the socket.
                IPAddress ipAddress;
                if (!IPAddress.TryParse(ip, out ipAddress)) {
                    // If server ip is not a parsable type, connect it as a domain name
                    IPHostEntry ipHostInfo = await Dns.GetHostEntryAsync(ip);
                    // Only the first resolved address is used.
                    ipAddress = ipHostInfo.AddressList[0];
                }
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

                // Create a TCP/IP socket.
                IPAddress[] sAddr = Dns.GetHostAddresses(ip);
                // The socket family follows the first address from a second lookup, so it must
                // match the family of remoteEP chosen above.
                if (sAddr[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    client = new Socket(AddressFamily.InterNetworkV6,
                          SocketType.Stream, ProtocolType.Tcp);
                }
                else if (sAddr[0].AddressFamily == AddressFamily.InterNetwork)
                {
                    client = new Socket(AddressFamily.InterNetwork,
                         SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    client = new Socket(AddressFamily.InterNetwork,
                        SocketType.Stream, ProtocolType.Tcp);
                }


                // Connect to the remote endpoint.
                client.BeginConnect(remoteEP,
                    new AsyncCallback(ConnectCallback), client);
            }
            catch (Exception)
            {
                // A host that cannot be resolved, or resolves to no address, is reported as a
                // disconnect.
                Action callBack = disconnectCallBack;
                Framework.Instance.AddTsCall(() =>
                {
                    if (null != callBack)
                        callBack();
                });
            }
        }

        private static void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete the connection; a connect that did not succeed throws here, and the
                // catch reports it.
                client.EndConnect(ar);

                if (null == client || !client.Connected)
                {
                    return;
                }

                Logger.Debug(ColorStr.Yellow("Socket connected to {0}"),  ((IPEndPoint)client.RemoteEndPoint).ToString());

                Receive(client);
                Console.WriteLine("Response received : {0}", response);
                if (null != connectSucceedCallBack)
                    connectSucceedCallBack();
            }
            catch (Exception)
            {
                // A refused or timed-out connect of the current socket is reported as a
                // disconnect; one that Connect has since replaced is not.
                if ((Socket)ar.AsyncState != NetTcp.client)
                {
                    return;
                }
                Action callBack = disconnectCallBack;
                Close();
                Framework.Instance.AddTsCall(() =>
                {
                    if (null != callBack)
                        callBack();
                });
            }
        }

        private static void Receive(Socket client)
        {
            try
            {
                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = client;

                // Begin receiving the data from the remote device.
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception)
            {
            }
        }

        private static void ReceiveCallback( IAsyncResult ar)
        {
            try
            {
                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                // A socket that Connect has since replaced no longer speaks for this connection.
                // Connected is not checked: a reset clears it before this runs, and EndReceive
                // then throws, which the catch reports.
                if (null == client || client != NetTcp.client)
                {
                    return;
                }

                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);

                // Received bytes add to bytesLength, but each read starts at offset bytesLength in
                // the buffer, so data buffered after compaction stays in place.
                if (0 < bytesRead)
                {
                    bytesLength += bytesRead;
                    int length = 0;
                    int prefixLength = 0;
                    do
                    {
                        if (package.ReadLengthPrefix(state.buffer, readPoint, bytesLength - readPoint, out length, out prefixLength))
                        {
                            // A message is taken only when its whole body is buffered; a partial
                            // one is moved to the start of the buffer to wait for more bytes.
                            if (length + prefixLength <= bytesLength - readPoint)
                            {
                                var serverMsg = package.Deserialize(state.buffer, readPoint, length + prefixLength);
                                Framework.Instance.GetService().CmdDatasTsEnQueue(serverMsg);
                                readPoint += (length + prefixLength);
                            }
                            else
                            {
                                ResetBytes(state);
                                break;
                            }
                        }
                        else
                        {
                            ResetBytes(state);
                            break;
                        }
                    } while (bytesLength - readPoint > 0);
                    // Compacts the buffer after the loop so the next read appends right after the
                    // leftover bytes; the 10 MB buffer limits how much can be held.
                    ResetBytes(state);
                    // Get the rest of the data.
                    client.BeginReceive(state.buffer, bytesLength, StateObject.BufferSize
                        - bytesLength, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // A zero-byte read means the peer closed the connection.
                    if (state.buffer.Length > 1)
                    {
                        response = state.buffer.ToString();
                    }

                    // 21745## 缺少以下两行，导致用户被踢出去之后，centerSever没有做清理, 但是TCP线程还存在.
                    // Close clears the callback, so it is taken first.
                    Action callBack = disconnectCallBack;
                    Close();
                    // The disconnect callback is queued through AddTsCall instead of being run on
                    // the socket thread.
                    Framework.Instance.AddTsCall(() =>
                    {
                        if (null != callBack)
                            callBack();
                    });
                }
            }
            catch (Exception e)
            {
                if (((StateObject)ar.AsyncState).workSocket != NetTcp.client)
                {
                    return;
                }
                Logger.Error("OnAsyncReceive exception: {0}", e.Message);
                Action callBack = disconnectCallBack;
                Close();
                Framework.Instance.AddTsCall(() =>
               {
                   if (null != callBack)
                       callBack();
               });

            }
        }

        private static void ResetBytes(StateObject state)
        {
            // Runs only after at least one message is used; it moves the rest to the front, e.g.
            // 30 bytes with 20 read leaves 10 bytes at 0.
            if (bytesLength >= readPoint && readPoint > 0)
            {
                // Block copy all bytes left in data to the beginning of the buffer
                if (bytesLength - readPoint > 0)
                {
                    Buffer.BlockCopy(state.buffer, readPoint, state.buffer, 0, bytesLength - readPoint);
                }

                bytesLength -= readPoint;
                readPoint = 0;
            }
        }

        private  static void Send(byte[] byteData)
        {
            // Close may clear the field from the socket thread, so it is read once.
            Socket client = NetTcp.client;
            if (null == client || !client.Connected)
            {
                return;
            }

            // Begin sending the data to the remote device.
            client.BeginSend(byteData, 0, byteData.Length, 0,new AsyncCallback(SendCallback), client);
        }

        public static void Send(CmdData data)
        {
            Send(package.Serialize(data));
        }

        private  static void SendCallback( IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                client.EndSend(ar);
            }
            catch (Exception)
            {
            }
        }

        public static void Connect(string ip, int port, PackageBase package, System.Action connectSucceedCallBack, System.Action disconnectCallBack)
        {
            // Close clears the callbacks, so it comes before they are stored.
            NetTcp.Close();
            NetTcp.ip = ip;
            NetTcp.port = port;
            NetTcp.package = package;
            NetTcp.connectSucceedCallBack = connectSucceedCallBack;
            NetTcp.disconnectCallBack = disconnectCallBack;
            // The parse cursors are reset before reconnecting so old partial data is not mixed
            // into the new stream.
            bytesLength = 0;
            readPoint = 0;
            NetTcp.StartClient();
        }

        public static void Close()
        {
            UnityEngine.Debug.Log("Tcp Close");
            // Clearing the callbacks on every Close means a disconnect after Close raises no
            // event.
            connectSucceedCallBack = null;
            disconnectCallBack = null;
            if (null == client)
            {
                return;
            }

            // The field is cleared before the socket closes, so the callbacks that closing it
            // completes see a replaced socket and report nothing.
            Socket socket = client;
            client = null;
            if (socket.Connected)
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            socket.Close();
        }

        public static bool IsConnected()
        {
            if (null == client || !client.Connected)
            {
                return false;
            }
            return true;
        }
    }
}
