// The gauge's own file formats are not part of this source. The parsers in this folder read and
// write a plain layout of exactly the fields of their record classes; this class holds the field
// encodings they share. All numbers are little-endian.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// Field encodings: a text or byte field is a presence byte (0 for null) followed by an int32
    /// length and the bytes (UTF-8 for text); a date is the int64 of DateTime.ToBinary; a waveform
    /// is an int32 sample count (-1 for null) followed by int16 samples.
    /// </summary>
    internal static class BinaryLayout
    {
        public static void WriteBytes(BinaryWriter writer, byte[] value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value.Length);
                writer.Write(value);
            }
        }

        public static byte[] ReadBytes(BinaryReader reader)
        {
            if (!reader.ReadBoolean())
            {
                return null;
            }

            var length = reader.ReadInt32();
            var value = reader.ReadBytes(length);
            if (value.Length != length)
            {
                throw new EndOfStreamException();
            }

            return value;
        }

        public static void WriteString(BinaryWriter writer, string value)
        {
            WriteBytes(writer, value == null ? null : Encoding.UTF8.GetBytes(value));
        }

        public static string ReadString(BinaryReader reader)
        {
            var bytes = ReadBytes(reader);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static void WriteDateTime(BinaryWriter writer, DateTime value)
        {
            writer.Write(value.ToBinary());
        }

        public static DateTime ReadDateTime(BinaryReader reader)
        {
            return DateTime.FromBinary(reader.ReadInt64());
        }

        public static void WriteSamples(BinaryWriter writer, List<short> samples)
        {
            writer.Write(samples?.Count ?? -1);
            foreach (var sample in samples ?? new List<short>())
            {
                writer.Write(sample);
            }
        }

        public static List<short> ReadSamples(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            if (count < 0)
            {
                return null;
            }

            var samples = new List<short>(count);
            for (var i = 0; i < count; i++)
            {
                samples.Add(reader.ReadInt16());
            }

            return samples;
        }
    }
}
