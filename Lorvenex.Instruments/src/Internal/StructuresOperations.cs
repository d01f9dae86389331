using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Instruments.InstrumentCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Lorvenex.Internal
{
    /// <summary>
    /// Binary helpers for device structures, GUIDs and fixed-length ASCII strings.
    /// </summary>
    public static class StructuresOperations
    {
        /// <summary>
        /// Converts a Net Guid instance to a COM compatible System.Guid structure.
        /// </summary>
        /// <param name="guid"> The Net Guid instance to convert.</param>
        /// <returns> A system.Guid structure.</returns>
        public static Byte[] ToDeviceGuidBytes(this Guid guid)
        {
            return ReverseGuidBytes(guid.ToByteArray());
        }

        /// <summary>
        /// Swaps the byte order of the first three GUID fields (4, 2 and 2 bytes) and keeps the
        /// last 8 bytes. Doing it twice gives the original order, so it serves both directions.
        /// </summary>
        private static byte[] ReverseGuidBytes(byte[] netBytes)
        {
            return new byte[] {
                netBytes[3], netBytes[2], netBytes[1], netBytes[0],
                netBytes[5], netBytes[4], netBytes[7], netBytes[6],
                netBytes[8], netBytes[9], netBytes[10], netBytes[11],
                netBytes[12], netBytes[13], netBytes[14], netBytes[15] };
        }

        /// <summary>
        /// Converts a System.Guid structure to a Net Guid instance.
        /// </summary>
        /// <param name="guidBytes"> A System.Guid strucure to convert.</param>
        /// <returns> A .NET Guid instance.</returns>
        public static Guid FromDeviceGuidBytesToGuid(this Byte[] guidBytes)
        {
            // The input must have at least 16 bytes, otherwise indexing throws; extra bytes are
            // ignored.
            return new Guid(ReverseGuidBytes(guidBytes));
        }

        /// <summary>
        /// Converts an COM-compatible structure instance to it's equivalent binary representation to send it to Device.
        /// </summary>
        /// <typeparam name="T">The structure type to obtain the binary data from.</typeparam>
        /// <param name="item">The structure instance to send to Device.</param>
        public static Byte[] ToBinary<T>(T item)
        {
            // The buffer size is the marshalled size, which can differ from the managed size.
            var marshalSize = Marshal.SizeOf(typeof(T));
            var memory = Marshal.AllocHGlobal(marshalSize);
            // fDeleteOld is false because the memory is uninitialized, so there is no earlier
            // structure to destroy.
            Marshal.StructureToPtr(item, memory, false);
            var data = new Byte[marshalSize];
            Marshal.Copy(memory, data, 0, marshalSize);
            // If an exception is thrown earlier, this free is skipped.
            Marshal.FreeHGlobal(memory);
            return data;
        }

        /// <summary>
        /// Convert data bytes received from the instrument into a specifed structure.
        /// </summary>
        /// <typeparam name="T">The structure type to convert the binary data to.</typeparam>
        /// <param name="bytes">The binary response from the instrument.</param>
        /// <param name="command">The command instance, which responsible for the operation.</param>
        public static T FromBinary<T>(byte[] bytes, InstrumentCommand command = null)
        {
            Guard.ThrowArgumentNullException(bytes);
            var marshalSize = Marshal.SizeOf(typeof(T));
            // The length must match exactly; on a mismatch, a device error reply is surfaced first
            // when possible.
            if (bytes.Length != marshalSize)
            {
                ThrowBinaryMissmatchException(bytes, marshalSize, command);
            }

            var memory = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var structure = (T)Marshal.PtrToStructure(memory.AddrOfPinnedObject(), typeof(T));
            memory.Free();
            return structure;
        }

        private static void ThrowBinaryMissmatchException(byte[] bytes, Int32 marshalSize, InstrumentCommand command = null)
        {
            TryToThrowInstrumentException(bytes, command);
            // The message includes the payload as ASCII text to help with diagnosing it.
            throw new ArgumentException(String.Format("Invalid size '{0}' bytes found: expect '{1}' bytes.", bytes.Length, marshalSize) + Environment.NewLine + "In text it reads: " + Encoding.ASCII.GetString(bytes), "bytes");

        }

        /// <summary>
        /// If the bytes parse as a command result with an Error, they throw
        /// InstrumentCommandException; any other parse failure returns quietly.
        /// </summary>
        public static void TryToThrowInstrumentException(Byte[] bytes, InstrumentCommand command)
        {
            try
            {
                var result = XmlDocumentOperations.Load<DataCommandResult>(Encoding.UTF8.GetString(bytes));
                if (result?.Error != null)
                {
                    throw new InstrumentCommandException(command, result.Error);
                }
            }
            catch (InstrumentCommandException)
            {
                throw;
            }
            catch (Exception)
            {
                //>Ignore any other xml parsing problem
            }
        }

        /// <summary>
        /// Convert data bytes received from the instrument into a specifed structure.
        /// </summary>
        /// <typeparam name="T">The structure type to convert the binary data to.</typeparam>
        /// <param name="reader">A binary reader to fetch the data from.</param>
        public static T FromBinary<T>(System.IO.BinaryReader reader)
        {
            Guard.ThrowArgumentNullException(reader);
            var marshalSize = Marshal.SizeOf(typeof(T));
            // ReadBytes may return fewer bytes at the end of the stream, which is then caught by
            // the exact size check.
            return FromBinary<T>(reader.ReadBytes(marshalSize));
        }

        /// <summary>
        /// Convert data bytes received from the instrument into an enumeration of the specifed structure.
        /// </summary>
        /// <typeparam name="T">The structure type to convert the binary data to.</typeparam>
        /// <param name="bytes">The binary response from the instrument.</param>
        /// <param name="command">The command instance, which responsible for the operation.</param>
        public static IEnumerable<T> ManyFromBinary<T>(byte[] bytes, InstrumentCommand command = null)
        {
            // A null or empty input gives an empty sequence instead of an error.
            if (bytes != null)
            {
                if (bytes.Length == 0)
                {
                    yield break;
                }

                var marshalSize = Marshal.SizeOf(typeof(T));
                // The payload must be a whole multiple of the structure size; for example 24 bytes
                // with an 8-byte structure give 3 items.
                if (bytes.Length < marshalSize || bytes.Length % marshalSize != 0)
                {
                    ThrowBinaryMissmatchException(bytes, marshalSize, command);
                }

                var count = bytes.Length / marshalSize;
                using (var stream = new System.IO.MemoryStream(bytes))
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    for (var i = 0; i < count; i++)
                    {
                        var item = FromBinary<T>(reader);
                        yield return item;
                    }
                }
            }
        }

        public static String GetString(Byte[] bytes)
        {
            // Reads up to the first zero byte; the bytes are not checked for null before use.
            return Encoding.ASCII.GetString(bytes.TakeWhile(b => b != 0).ToArray());
        }

        /// <summary>
        /// Fixed-width field with zero padding; at most length-1 bytes fit, keeping a terminator. A
        /// null value gives all zeros.
        /// </summary>
        public static Byte[] GetBytes(String value, Int32 length)
        {
            var result = new Byte[length];
            if (value == null)
            {
                return result;
            }

            var valueBytes = Encoding.ASCII.GetBytes(value);
            if (valueBytes.Length > (length - 1))
            {
                throw new ArgumentException(String.Format("string length '{0}' exceeded.", length - 1));
            }

            for (var i = 0; i < valueBytes.Length; i++)
            {
                result[i] = valueBytes[i];
            }

            return result;
        }



        /// <summary>
        /// Calls the factory count times; zero or a negative count gives nothing.
        /// </summary>
        public static IEnumerable<T> CreateStructure<T>(int count, Func<T> predicate)
        {
            if (count <= 0)
            {
                yield break;
            }

            for (var i = 0; i < count; i++)
            {
                yield return predicate();
            }
        }
    }
}
