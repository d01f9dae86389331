/*
 * Checks Lorvenex3ProtocolPartialMessage, which is fed a frame in chunks and ends Finished or in
 * Error with an ErrorState. Frames come from DCLWrapperProtocolData.CreateLorvenex3Message, and
 * some are altered before being fed: a header bit set, a byte flipped, or too many data bytes.
 * Where a test changes a header bit on purpose it recomputes the CRC, so only the intended rule is
 * exercised.
 */
using Lorvenex.Instruments;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// The Lorvenex3 framing that Lorvenex.Instruments.DCL's DCL websocket sends and reads: a 32-byte header, the data
    /// and a CRC16 (XModem) over both.
    /// </summary>
    public class Lorvenex3FramingTests
    {
        /// <summary>
        /// Feeds a frame as header, data and CRC in three chunks; for 5 data bytes the frame is 39
        /// bytes, split as 0 to 31, 32 to 36 and 37 to 38.
        /// </summary>
        private static Lorvenex3ProtocolPartialMessage Read(byte[] frame)
        {
            var message = new Lorvenex3ProtocolPartialMessage();
            message.Process(frame.AsMemory(0, 32));
            message.Process(frame.AsMemory(32, frame.Length - 34));
            message.Process(frame.AsMemory(frame.Length - 2));
            return message;
        }

        [Fact]
        public void BinaryFrameIsParsedBack()
        {
            var frame = DCLWrapperProtocolData.CreateLorvenex3Message(new byte[] { 1, 2, 3, 4, 5 }, 0x55u, 17u, false);

            var message = Read(frame);

            Assert.Equal(Lorvenex3ProtocolPartialMessage.State.Finished, message.CurrentState);
            var read = message.GetLorvenex3Message();
            Assert.Equal((true, false, false, 0x55u, 17u, 5u), (read.Header.IsValidHeader, read.Header.IsXml, read.Header.IsEvent, read.Header.CommandId, read.Header.DestinationId, read.Header.DataLength));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, read.Data.ToArray());
        }

        [Fact]
        public void FrameWithTopBitInDataClassificationEndsAtItsDataLength()
        {
            var frame = DCLWrapperProtocolData.CreateLorvenex3Message(new byte[] { 1, 2, 3 }, 0x55u, 17u, false);
            // Sets the top bit of header byte 31, the last header byte.
            frame[31] |= 0x80;
            // The CRC covers the changed header too, so it is rewritten over all but the last two
            // bytes; otherwise the frame would fail on its CRC instead.
            var crc = CrcUtil.Crc16XModem(frame.Take(frame.Length - 2));
            frame[^2] = (byte)(crc >> 8);
            frame[^1] = (byte)(crc & 0xFF);

            var message = Read(frame);

            Assert.Equal(Lorvenex3ProtocolPartialMessage.State.Finished, message.CurrentState);
            Assert.Equal(new byte[] { 1, 2, 3 }, message.GetLorvenex3Message().Data.ToArray());
        }

        [Fact]
        public void XmlFrameEndsOnlyWithItsLastElement()
        {
            // The 11-byte XML data makes a 45-byte frame: header 0 to 31, data 32 to 42, CRC 43 to
            // 44.
            var frame = DCLWrapperProtocolData.CreateLorvenex3Message("<a><b/></a>"u8.ToArray(), 0x55u, 17u, true);
            var message = new Lorvenex3ProtocolPartialMessage();
            message.Process(frame.AsMemory(0, 32));
            // These 7 bytes are "<a><b/>", a complete element but not the outer one, so the reader
            // must still be reading data.
            message.Process(frame.AsMemory(32, 7));
            Assert.Equal(Lorvenex3ProtocolPartialMessage.State.ReadingData, message.CurrentState);
            // The last 4 data bytes "</a>" close the outer element; the final chunk is the 2-byte
            // CRC.
            message.Process(frame.AsMemory(39, 4));
            message.Process(frame.AsMemory(43));

            Assert.Equal(Lorvenex3ProtocolPartialMessage.State.Finished, message.CurrentState);
            Assert.Equal("<a><b/></a>", System.Text.Encoding.UTF8.GetString(message.GetLorvenex3Message().Data.Span));
        }

        [Fact]
        public void BadFramesEndInTheirError()
        {
            // Each corrupted frame is built fresh, so the changes never add up in one array.
            byte[] Frame() => DCLWrapperProtocolData.CreateLorvenex3Message(new byte[] { 1, 2, 3, 4, 5 }, 0x55u, 17u, false);
            var crc = Frame();
            // Index 33 lies in the data (32 to 36 for this 39-byte frame), so the header stays
            // valid and only the stored CRC stops matching.
            crc[33] ^= 0x40;
            var magic = Frame();
            // Flips the lowest bit of the first header byte.
            magic[0] ^= 0x01;
            var tooLong = new Lorvenex3ProtocolPartialMessage();
            tooLong.Process(Frame().AsMemory(0, 32));
            // The header announces 5 data bytes; a single 6-byte chunk after it must end in Error
            // with InvalidData.
            tooLong.Process(new byte[6]);

            Assert.Equal(Lorvenex3ProtocolPartialMessage.ErrorState.InvalidCrc, Read(crc).Error);
            Assert.Equal(Lorvenex3ProtocolPartialMessage.ErrorState.InvalidHeader, Read(magic).Error);
            Assert.Equal((Lorvenex3ProtocolPartialMessage.State.Error, Lorvenex3ProtocolPartialMessage.ErrorState.InvalidData), (tooLong.CurrentState, tooLong.Error));
        }
    }
}
