/*
 * Adapts Kcp's output and delivery to owner-set delegates: Output passes Out the buffer's first
 * avalidLength bytes, and Receive hands each message to Recv.
 */
using System;
using System.Buffers;
using System.Net.Sockets;
using System.Net.Sockets.Kcp;
using System.Runtime.InteropServices;
using com.lormenia.game.protobuf.cmd;
using Debug = UnityEngine.Debug;

namespace Eel.Kcp_V3
{
    public class Handle : IKcpCallback
    {
        public Action<Memory<byte>> Out;
        public Action<byte[]> Recv;

        public Handle()
        {
        }

        public void Receive(byte[] buffer)
        {
            Recv(buffer);
        }

        public IMemoryOwner<byte> RentBuffer(int lenght)
        {
            return null;
        }

        public void Output(IMemoryOwner<byte> buffer, int avalidLength)
        {
            // The slice is valid only while Out runs, because the buffer is disposed when this
            // block ends.
            using (buffer)
            {
                Out(buffer.Memory.Slice(0, avalidLength));
            }
        }
    }
}
