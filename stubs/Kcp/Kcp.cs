// Stand-in for the C# KCP library's Kcp class and IKcpSegment (namespace System.Net.Sockets.Kcp;
// the interfaces it works with are in src/System/Net/Sockets/Kcp/KcpInterfaces.cs, which is why
// this is compiled into Game). A plain pass-through with no reliability layer: Send hands the
// bytes to the callback's Output as one datagram in a rented buffer that the callback owns and
// disposes, Input queues a received datagram, TryRecv returns the next one. Safe to use from the
// network thread and the main thread at once.
using System.Buffers;
using System.Collections.Generic;

namespace System.Net.Sockets.Kcp
{
    /// <summary>A KCP segment, as the segment managers handle them.</summary>
    public interface IKcpSegment
    {
    }

    public class Kcp
    {
        private readonly IKcpCallback m_callback;
        private readonly Queue<byte[]> m_received = new Queue<byte[]>();

        /// <summary>conv is the conversation id; a pass-through carries no header to put it in.</summary>
        public Kcp(uint conv, IKcpCallback callback)
        {
            m_callback = callback ?? throw new ArgumentNullException(nameof(callback));
        }

        /// <summary>Accepted; a pass-through has no timers or resends to tune.</summary>
        public int NoDelay(int nodelay, int interval, int resend, int nc)
        {
            return 0;
        }

        /// <summary>Accepted; a pass-through has no windows.</summary>
        public int WndSize(int sndwnd, int rcvwnd)
        {
            return 0;
        }

        /// <summary>Accepted; a pass-through sends each message as one datagram whatever its size.</summary>
        public int SetMtu(int mtu)
        {
            return 0;
        }

        /// <summary>Hands the bytes to Output as one datagram; the byte count, or -1 when empty.</summary>
        public int Send(ReadOnlySpan<byte> span)
        {
            if (span.IsEmpty)
            {
                return -1;
            }
            IMemoryOwner<byte> buffer = MemoryPool<byte>.Shared.Rent(span.Length);
            span.CopyTo(buffer.Memory.Span);
            m_callback.Output(buffer, span.Length);
            return span.Length;
        }

        /// <summary>Queues one received datagram; -1 when empty.</summary>
        public int Input(ReadOnlySpan<byte> span)
        {
            if (span.IsEmpty)
            {
                return -1;
            }
            lock (m_received)
            {
                m_received.Enqueue(span.ToArray());
            }
            return 0;
        }

        /// <summary>The next received datagram and its length, or (null, 0) when there is none.</summary>
        public (IMemoryOwner<byte> buffer, int avalidLength) TryRecv()
        {
            byte[] data;
            lock (m_received)
            {
                if (m_received.Count == 0)
                {
                    return (null, 0);
                }
                data = m_received.Dequeue();
            }
            IMemoryOwner<byte> buffer = MemoryPool<byte>.Shared.Rent(data.Length);
            data.CopyTo(buffer.Memory.Span);
            return (buffer, data.Length);
        }

        /// <summary>Nothing to flush or resend in a pass-through.</summary>
        public void Update(in DateTime time)
        {
        }
    }
}
