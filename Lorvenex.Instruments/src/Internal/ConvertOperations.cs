/*
 * Turns raw instrument byte payloads into typed numeric sequences and back, and converts between
 * float arrays and DataValueFloatCollection. The array readers check that the payload length is a
 * whole multiple of the element size, and optionally that it holds exactly the expected element
 * count. When a check fails they raise InstrumentBinaryDataCommandException with the command and
 * the rejected bytes. Values are read with BitConverter, so the byte order is that of the running
 * machine. Strings become bytes with a trailing zero terminator.
 */
using Lorvenex.Data;
using Lorvenex.Instruments;
using Lorvenex.Instruments.InstrumentCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorvenex.Internal
{
    public class ConvertOperations
    {
        /// <summary>
        /// Gets an unsigned int16 collection from the binary payload.
        /// </summary>
        /// <param name="command">The command instance, which responsible for the operation.</param>
        /// <param name="items">The binary response from the instrument.</param>
        /// <returns>An unsigned int16 collection from the binary payload.</returns>
        public static IEnumerable<UInt16> GetUInt16Array(InstrumentCommand command, Byte[] items)
        {
            // Because this method is an iterator, the null check and the length check run only
            // when enumeration begins, not at the call. A caller that never enumerates sees no
            // exception.
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 2) != 0)
            {
                // An odd length such as 5 bytes fails here, since the last byte could not form a
                // whole value.
                throw new InstrumentBinaryDataCommandException(command, items, "n x 2");
            }

            var size = items.Length;
            // Each step consumes two bytes: a 6-byte payload yields three values, from offsets 0,
            // 2 and 4.
            for (Int32 i = 0; i < size; i += 2)
            {
                yield return BitConverter.ToUInt16(items, i);
            }
        }

        public static IEnumerable<UInt16> GetUInt16Array(InstrumentCommand command, Byte[] items, Int32 expectedCount)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 2) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 2");
            }

            // Example: 8 bytes with expectedCount 4 passes, while expectedCount 3 throws and
            // passes the expected byte length 6.
            if ((items.Length / 2) != expectedCount)
            {
                throw new InstrumentBinaryDataCommandException(command, items, (expectedCount * 2));
            }

            var size = items.Length;
            for (Int32 i = 0; i < size; i += 2)
            {
                yield return BitConverter.ToUInt16(items, i);
            }
        }

        public static IEnumerable<Int16> GetInt16Array(InstrumentCommand command, Byte[] items)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 2) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 2");
            }

            var size = items.Length;
            for (Int32 i = 0; i < size; i += 2)
            {
                // Same layout as the unsigned reader, but each pair is read as a signed
                // two's-complement value.
                yield return BitConverter.ToInt16(items, i);
            }
        }

        public static IEnumerable<UInt32> GetUInt32Array(InstrumentCommand command, Byte[] items)
        {
            Guard.ThrowArgumentNullException(items);
            // Four-byte elements: 12 bytes give three values, and 10 bytes fail here.
            if ((items.Length % 4) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 4");
            }

            var size = items.Length;
            for (Int32 i = 0; i < size; i += 4)
            {
                yield return BitConverter.ToUInt32(items, i);
            }
        }

        public static IEnumerable<UInt32> GetUInt32Array(InstrumentCommand command, Byte[] items, Int32 expectedCount)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 4) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 4");
            }

            // A payload of 16 bytes satisfies only expectedCount 4.
            if ((items.Length / 4) != expectedCount)
            {
                throw new InstrumentBinaryDataCommandException(command, items, (expectedCount * 4));
            }

            var size = items.Length;
            for (Int32 i = 0; i < size; i += 4)
            {
                yield return BitConverter.ToUInt32(items, i);
            }
        }

        public static IEnumerable<Int32> GetInt32Array(InstrumentCommand command,Byte[] items)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 4) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 4");
            }

            var size = items.Length;
            for (Int32 i = 0; i < size; i += 4)
            {
                yield return BitConverter.ToInt32(items, i);
            }
        }

        public static IEnumerable<Single> GetFloatArray(InstrumentCommand command, Byte[] items)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 4) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 4");
            }

            var size = items.Length;
            for (var i = 0; i < size; i += 4)
            {
                // Each four bytes are read as an IEEE 754 single-precision float.
                yield return BitConverter.ToSingle(items, i);
            }
        }

        public static IEnumerable<Single> GetFloatArray(InstrumentCommand command, Byte[] items, Int32 expectedCount)
        {
            Guard.ThrowArgumentNullException(items);
            if ((items.Length % 4) != 0)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "n x 4");
            }

            if ((items.Length / 4) != expectedCount)
            {
                throw new InstrumentBinaryDataCommandException(command, items, (expectedCount * 4));
            }

            var size = items.Length;
            for (var i = 0; i < size; i += 4)
            {
                yield return BitConverter.ToSingle(items, i);
            }
        }

        public static float GetFloat(InstrumentCommand command, Byte[] items)
        {
            Guard.ThrowArgumentNullException(items);
            // Unlike the array readers this is not an iterator, so a payload of any length other
            // than exactly 4 bytes throws at the call.
            if (items.Length != 4)
            {
                throw new InstrumentBinaryDataCommandException(command, items, "4");
            }

            return BitConverter.ToSingle(items, 0);
        }

        /// <summary>
        /// Converts a string text to byte array based on the encoding code page.
        /// </summary>
        /// <param name="command">The command instance, which responsible for the operation.</param>
        /// <param name="encoding"> Specify the code page representation.</param>
        public static Byte[] GetBytes(InstrumentCommand command, Encoding encoding, String value)
        {
            Guard.ThrowArgumentNullException(encoding);
            Guard.ThrowArgumentNullException(value);

            // The encoding adds no terminator, so the bytes are copied into an array one longer
            // whose last byte stays zero. Example: "AB" in ASCII becomes three bytes ending in 0,
            // and an empty string becomes a single zero byte.
            var text = encoding.GetBytes(value);
            var result = new Byte[text.Length + 1];

            int index = 0;
            foreach (byte b in text)
            {
                result[index++] = b;
            }

            result[index] = 0;
            return result;
        }

        public static float[] GetArray(InstrumentCommand command, DataValueFloatCollection collection)
        {
            Guard.ThrowArgumentNullException(collection);
            // OfType drops any item that is not a DataValueFloat, so the array can be shorter than
            // Items without error.
            return collection.Items.OfType<DataValueFloat>().Select(v => v.Value).ToArray();
        }

        public static float[] GetArray(InstrumentCommand command, DataValueFloatCollection collection, Int32 expectedCount)
        {
            // The count is checked after that filtering, so items dropped by it make the length
            // fall short and throw here.
            var result = GetArray(command, collection);
            if (result.Length != expectedCount)
            {
                throw new InstrumentCommandException(command, String.Format("Wrong result array size: size '{0}' expected.", expectedCount));
            }

            return result;
        }

        public static DataValueFloatCollection GetDataArray(float[] values)
        {
            Guard.ThrowArgumentNullException(values);
            // Each float becomes its own DataValueFloat in input order; an empty array gives an
            // empty collection.
            var result = new DataValueFloatCollection();
            foreach (var value in values)
            {
                result.Items.Add(new DataValueFloat { Value = value });
            }

            return result;
        }

        public static DataValueFloatCollection GetDataArray(float[] values, String name)
        {
            var dataValue = GetDataArray(values);
            // Name is set after filling, on the same collection instance the other overload built.
            dataValue.Name = name;
            return dataValue;
        }
    }
}
