// Stand-in for KcpProject.UDPSession: a client session over a real UDP socket connected to the
// server, as a plain pass-through with no KCP layer: each Send is one datagram and each Recv
// returns one received datagram. A socket failure closes the session and gives a negative result.
using System;
using System.Net;
using System.Net.Sockets;

namespace KcpProject
{
    public class UDPSession
    {
        private Socket m_socket;

        /// <summary>Accepted; a pass-through sends no acknowledgements.</summary>
        public bool AckNoDelay { get; set; }

        /// <summary>Accepted; every Send goes out at once.</summary>
        public bool WriteDelay { get; set; }

        public bool IsConnected => m_socket != null;

        /// <summary>Opens a UDP socket to host:port; conv names the conversation, which a
        /// pass-through does not carry.</summary>
        public void Connect(string host, int port, uint conv)
        {
            Close();
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            IPAddress address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            var socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(new IPEndPoint(address, port));
            socket.Blocking = false;
            m_socket = socket;
        }

        /// <summary>Nothing to flush or resend in a pass-through.</summary>
        public void Update()
        {
        }

        /// <summary>Sends bytes [index, index + length) as one datagram: the count sent, or -1.</summary>
        public int Send(byte[] data, int index, int length)
        {
            if (m_socket == null)
            {
                return -1;
            }
            try
            {
                return m_socket.Send(data, index, length, SocketFlags.None);
            }
            catch (SocketException)
            {
                Close();
                return -1;
            }
        }

        /// <summary>Copies the next received datagram to data at index: its length, 0 when none
        /// has come, -1 when the session failed or the datagram does not fit.</summary>
        public int Recv(byte[] data, int index, int length)
        {
            if (m_socket == null)
            {
                return -1;
            }
            try
            {
                return m_socket.Receive(data, index, length, SocketFlags.None);
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.WouldBlock)
            {
                return 0;
            }
            catch (SocketException)
            {
                Close();
                return -1;
            }
        }

        public void Close()
        {
            m_socket?.Close();
            m_socket = null;
        }
    }
}
