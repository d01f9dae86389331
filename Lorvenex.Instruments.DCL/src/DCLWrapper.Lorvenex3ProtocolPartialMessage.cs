/*
 * Rebuilds one frame from successive chunks using a state machine. The first chunk is taken whole
 * as the header. Data chunks follow until the declared length is reached or, for XML, the document
 * closes. The next chunk is treated as the CRC and checked over the header, data and CRC together.
 * Only in Finished does GetLorvenex3Message return a message; Error and Finished ignore further
 * chunks, so a new instance is needed per frame.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Lorvenex.Instruments
{
    internal class Lorvenex3ProtocolPartialMessage
    {
        private Lorvenex3ProtocolHeader header;
        /// <summary>
        /// Kept as raw bytes because the CRC is computed over exactly what was received.
        /// </summary>
        private byte[]? headerBytes;
        /// <summary>
        /// Capacity can exceed the filled part. dataLength marks how many bytes are valid.
        /// </summary>
        private Memory<byte> buffer;
        private int dataLength;
        /// <summary>
        /// Time of the previous data chunk, used to detect a gap of more than 30 seconds.
        /// </summary>
        private DateTime? lastData;

        public State CurrentState { get; private set; } = State.ReadingHeader;
        public ErrorState Error { get; private set; } = ErrorState.NoError;

        public void Process(ReadOnlyMemory<byte> readOnlyMemory)
        {
            switch (CurrentState)
            {
                case State.ReadingHeader:
                    // The whole chunk becomes the header and also goes into the CRC, so the caller
                    // must pass exactly the header bytes.
                    headerBytes = readOnlyMemory.ToArray();
                    if (DCLWrapperProtocolData.TryReadLorvenex3Header(headerBytes,
                        out var lorvenex3Header))
                    {
                        header = lorvenex3Header.Value;
                        if (!header.IsValidHeader)
                        {
                            CurrentState = State.Error;
                            Error = ErrorState.InvalidHeader;
                            return;
                        }

                        // XML size is unknown, so the buffer starts at 4096 bytes and grows as
                        // needed.
                        if (header.IsXml)
                        {
                            buffer = new Memory<byte>(new byte[4096]);
                            CurrentState = State.ReadingData;
                            return;
                        }

                        // An empty payload skips the data state. The next chunk is taken as the
                        // CRC.
                        if (header.DataLength == 0)
                        {
                            buffer = default;
                            dataLength = 0;
                            CurrentState = State.ReadingCrc;
                            return;
                        }
                        buffer = new Memory<byte>(new byte[header.DataLength]);
                        CurrentState = State.ReadingData;
                    }
                    else
                    {
                        CurrentState = State.Error;
                        Error = ErrorState.InvalidHeader;
                    }
                    break;
                case State.ReadingData:
                    var finished = AddData(readOnlyMemory);
                    // The gap is checked only when a chunk arrives and is measured from the
                    // previous chunk. The first data chunk never times out, and a chunk that
                    // completes the payload is accepted however late it is.
                    if (!finished && lastData != null && DateTime.Now - lastData.Value > TimeSpan.FromSeconds(30))
                    {
                        CurrentState = State.Error;
                        Error = ErrorState.InvalidData;
                    }
                    else if (!header.IsXml && dataLength > header.DataLength)
                    {
                        CurrentState = State.Error;
                        Error = ErrorState.InvalidData;
                    }
                    else if (finished)
                    {
                        CurrentState = State.ReadingCrc;
                    }
                    // Updated even on the chunk that caused an error, though no further data is
                    // read after that.
                    lastData = DateTime.Now;
                    break;
                case State.ReadingCrc:
                    // The sender's CRC is appended high byte first, so an intact frame gives 0.
                    var crcCheck = CrcUtil.Crc16XModem(
                        headerBytes!.Concat(MemoryMarshal.ToEnumerable<byte>(buffer.Slice(0, dataLength)))
                            .Concat(readOnlyMemory.ToArray()));
                    if (crcCheck == 0)
                    {
                        CurrentState = State.Finished;
                    }
                    else
                    {
                        CurrentState = State.Error;
                        Error = ErrorState.InvalidCrc;
                    }
                    break;
                case State.Finished:
                    break;
                case State.Error:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public Lorvenex3ProtocolMessage GetLorvenex3Message()
        {
            if (CurrentState != State.Finished)
            {
                throw new InvalidOperationException("Can not retrieve message from state " + CurrentState);
            }

            // The returned data is a slice of the internal buffer, not a copy.
            return new Lorvenex3ProtocolMessage(header, buffer.Slice(0, dataLength));
        }

        private bool AddData(ReadOnlyMemory<byte> data)
        {
            // Grows the buffer first so the copy always fits, then advances the fill mark.
            var requiredBufferLength = dataLength + data.Length;
            EnsureBufferSize(requiredBufferLength);
            data.CopyTo(buffer[dataLength..]);
            dataLength += data.Length;
            if (header.IsXml)
            {
                Memory<byte> xmlBuffer = buffer[..dataLength];

                // The whole accumulated text is decoded and parsed again on every chunk. A
                // multibyte UTF-8 character split across chunks decodes correctly once its
                // remaining bytes arrive.
                var reader = XmlReader.Create(new StringReader(Encoding.UTF8.GetString(xmlBuffer.ToArray())));
                int openElems = 0;
                bool success = false;
                try
                {
                    // Incomplete XML throws at end of input. For example, "<a><b/>" fails, and
                    // after "</a>" arrives the element count is 0 and parsing succeeds.
                    while (reader.Read())
                    {
                        success = true;
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Self-closing elements have no end element, so counting them would
                            // leave openElems above zero.
                            if(reader.IsEmptyElement == false)
                                openElems++;
                        }
                        else if(reader.NodeType == XmlNodeType.EndElement)
                        {
                            openElems--;
                        }
                    }
                }catch(XmlException)
                {
                    success = false;
                }
                // Input with no nodes at all counts as unfinished.
                return success && openElems == 0;
            }
            // Binary data is complete only at exactly the declared length.
            return dataLength == header.DataLength;
        }

        /// <summary>
        /// Capacity doubles until it fits; for example, 4096 needing 5000 becomes 8192. Existing
        /// bytes are copied over.
        /// </summary>
        private void EnsureBufferSize(int requiredSize)
        {
            if (buffer.Length < requiredSize)
            {
                var size = buffer.Length;
                while (size < requiredSize)
                {
                    size *= 2;
                }

                Memory<byte> newBuffer = new byte[size];
                buffer.Span.CopyTo(newBuffer.Span);
                buffer = newBuffer;
            }
        }

        /// <summary>
        /// Normal order is ReadingHeader, ReadingData, ReadingCrc, then Finished. Any step can go
        /// to Error.
        /// </summary>
        public enum State
        {
            ReadingHeader,
            ReadingData,
            ReadingCrc,
            Finished,
            Error
        }

        /// <summary>
        /// InvalidData covers both a chunk gap of more than 30 seconds and binary data longer than
        /// declared.
        /// </summary>
        public enum ErrorState
        {
            NoError,
            InvalidHeader,
            InvalidData,
            InvalidCrc
        }
    }
}
