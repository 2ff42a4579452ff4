using System.IO;
using com.lormenia.game.protobuf.cmd;
using ProtoBuf;

namespace Eel
{
    /// <summary>
    /// Packs a CmdData as [length][body]: the length is 4 bytes, low byte first
    /// (CustomMacros.CODER_FORM_LOW_TO_HIGH), and counts the body only.
    /// </summary>
    public class PackageBase
    {
        private const PrefixStyle Style = PrefixStyle.Fixed32;
        private const int PrefixLength = 4;

        public byte[] Serialize(CmdData data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.SerializeWithLengthPrefix(stream, data, Style);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// False while fewer bytes than the prefix are buffered.
        /// </summary>
        public bool ReadLengthPrefix(byte[] buffer, int offset, int count, out int bodyLength, out int prefixLength)
        {
            prefixLength = PrefixLength;
            bodyLength = 0;
            return count >= PrefixLength && Serializer.TryReadLengthPrefix(buffer, offset, count, Style, out bodyLength);
        }

        /// <summary>
        /// totalLength counts the prefix and the body.
        /// </summary>
        public CmdData Deserialize(byte[] buffer, int offset, int totalLength)
        {
            using (MemoryStream stream = new MemoryStream(buffer, offset, totalLength))
            {
                return Serializer.DeserializeWithLengthPrefix<CmdData>(stream, Style);
            }
        }
    }
}
