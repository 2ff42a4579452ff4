/*
 * Protobuf-net option enums and extension contracts. DataFormat picks a member's wire encoding and
 * PrefixStyle picks a length prefix. IExtensible exposes an IExtension whose streams are opened by
 * Begin calls and handed back to the matching End calls.
 */
using System.IO;

namespace ProtoBuf
{
    public enum DataFormat
    {
        Default,
        /// <summary>
        /// Zigzag maps signed values so small magnitudes stay short: 0 becomes 0, -1 becomes 1, 1
        /// becomes 2.
        /// </summary>
        ZigZag,
        /// <summary>
        /// Plain varint of the two's-complement value, so any negative 32-bit number takes ten
        /// bytes on the wire.
        /// </summary>
        TwosComplement,
        FixedSize,
        Group,
    }

    public interface IExtensible
    {
        IExtension GetExtensionObject(bool createIfMissing);
    }

    public interface IExtension
    {
        Stream BeginAppend();
        void EndAppend(Stream stream, bool commit);
        Stream BeginQuery();
        void EndQuery(Stream stream);
        int GetLength();
    }

    public enum ImplicitFields
    {
        None = 0,
        AllPublic = 1,
        AllFields = 2,
    }

    public enum PrefixStyle
    {
        None = 0,
        Base128 = 1,
        Fixed32 = 2,
        Fixed32BigEndian = 3,
    }

    enum TimeSpanScale
    {
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        MinMax = 15,
    }
}
