/*
 * Contracts for a KCP session. IKcpCallback receives outgoing packets in IMemoryOwner buffers, and
 * IKcpIO moves data between raw packets and application messages. IKcpUpdate is given the current
 * time, IRentable supplies buffers, and ISegmentManager allocates and frees segments.
 */
using System.Buffers;
using System.Threading.Tasks;

namespace System.Net.Sockets.Kcp
{
    public interface IKcpCallback
    {
        /// <summary>
        /// avalidLength is how many leading bytes of buffer hold data; the owner's Memory can be
        /// longer, since pooled rentals may exceed the requested size.
        /// </summary>
        void Output(IMemoryOwner<byte> buffer, int avalidLength);
    }

    public interface IKcpIO
    {
        int Input(ReadOnlySpan<byte> span);
        int Input(ReadOnlySequence<byte> span);
        ValueTask Recv(IBufferWriter<byte> writer, object option = null);
        int Send(ReadOnlySpan<byte> span, object option = null);
        int Send(ReadOnlySequence<byte> span, object option = null);
        ValueTask Output(IBufferWriter<byte> writer, object option = null);
    }

    public interface IKcpUpdate
    {
        void Update(in DateTime time);
    }

    public interface IRentable
    {
        IMemoryOwner<byte> RentBuffer(int length);
    }

    public interface ISegmentManager<Segment> where Segment : IKcpSegment
    {
        Segment Alloc(int appendDateSize);
        void Free(Segment seg);
    }
}
