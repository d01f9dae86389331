/*
 * Encodes and decodes Lorvenex3 frames, which are a 32-byte header of eight little-endian 32-bit
 * fields, an optional payload and a trailing 16-bit CRC. CreateLorvenex3Message builds outgoing
 * command frames. ReadLorvenex3EventMessage splits a received frame into header and payload and
 * checks its CRC. TryReadLorvenex3Header parses a header on its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Lorvenex.Instruments;

internal static class DCLWrapperProtocolData
{
    /// <summary>
    /// Accepts only a buffer of exactly 32 bytes, the header alone; any longer or shorter buffer
    /// returns false without reading.
    /// </summary>
    public static bool TryReadLorvenex3Header(byte[] data, [NotNullWhen(true)] out Lorvenex3ProtocolHeader? header)
    {
        if (data.Length != 32)
        {
            header = null;
            return false;
        }

        using var stream = new MemoryStream(data);
        using var reader = new BinaryReader(stream);

        header = ReadHeader(reader);
        return true;
    }

    /// <summary>
    /// Everything between the header and the last two bytes is payload, so a 40-byte frame yields 6
    /// payload bytes. A frame of 32 to 34 bytes yields an empty payload and skips the CRC check
    /// entirely. A frame under 32 bytes makes the header read throw.
    /// </summary>
    public static Lorvenex3ProtocolMessage ReadLorvenex3EventMessage(byte[] data)
    {
        using var stream = new MemoryStream(data);
        using var reader = new BinaryReader(stream);
        var header = ReadHeader(reader);
        var remainingLengthWithoutCrc = (int) (stream.Length - stream.Position - sizeof(ushort));

        byte[] eventData;

        if (remainingLengthWithoutCrc > 0)
        {
            eventData = reader.ReadBytes(remainingLengthWithoutCrc);

            var crc16 = reader.ReadUInt16();
            if (header.IsCrcDisabled)
            {
                if (crc16 != 0)
                {
                    throw new InvalidDataException("CRC16 disabled but not 0.");
                }
            }
            else
            {
                // The CRC is run over the whole frame, including its own two CRC bytes, and the
                // result is expected to be zero.
                var crc16Check = CrcUtil.Crc16XModem(data);
                if (crc16Check != 0)
                {
                    throw new InvalidDataException("CRC16 mismatch");
                }
            }
        }
        else
        {
            eventData = Array.Empty<byte>();
        }

        return new Lorvenex3ProtocolMessage(header, eventData);
    }

    /// <summary>
    /// The frame length is 32 + data.Length + 2, and the CRC over header and payload is appended
    /// high byte first.
    /// </summary>
    public static byte[] CreateLorvenex3Message(byte[] data, uint commandId, uint destinationId, bool isXml)
    {
        var bufferWithHeader = WriteHeaderWithData(data, commandId, destinationId, isXml);

        var crc16 = CrcUtil.Crc16XModem(bufferWithHeader);
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);
        writer.Write(bufferWithHeader);
        writer.Write((byte) (crc16 >> 8));
        writer.Write((byte) (crc16 & 0xFF));
        return stream.ToArray();
    }

    private static Lorvenex3ProtocolHeader ReadHeader(BinaryReader binaryReader)
    {
        return new Lorvenex3ProtocolHeader
        {
            Identifier = binaryReader.ReadUInt32(),
            Status = binaryReader.ReadUInt32(),
            SourceId = binaryReader.ReadUInt32(),
            DestinationId = binaryReader.ReadUInt32(),
            Timeout = binaryReader.ReadUInt32(),
            CommandId = binaryReader.ReadUInt32(),
            Undefined = binaryReader.ReadUInt32(),
            DataClassification = binaryReader.ReadUInt32()
        };
    }

    /// <summary>
    /// Fields are written in the same order ReadHeader reads them back. The last field holds
    /// uint.MaxValue for XML payloads and the payload length otherwise, e.g. 5 for a 5-byte binary
    /// payload.
    /// </summary>
    private static byte[] WriteHeaderWithData(byte[] data, uint commandId, uint destinationId, bool isXml)
    {
        const uint magicLorvenex3Number = 0x00034247;
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);

        writer.Write(magicLorvenex3Number);
        writer.Write(0); //source
        writer.Write(1); //device type (control)
        writer.Write(destinationId);
        writer.Write(0); // timeout
        writer.Write(commandId);
        writer.Write(0); // undefined
        writer.Write(isXml ? uint.MaxValue : (uint) data.Length);
        if (data.Length != 0)
        {
            writer.Write(data);
        }

        return stream.ToArray();
    }
}
