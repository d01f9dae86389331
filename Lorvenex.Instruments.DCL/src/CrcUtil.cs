/*
 * Computes the CRC-16/XMODEM checksum: polynomial 0x1021, initial value 0, no reflection and no
 * final XOR. A static constructor builds a 256-entry lookup table once, and Crc16XModem uses it to
 * process input one byte per step.
 */
using System.Collections.Generic;

namespace Lorvenex.Instruments
{
    public static class CrcUtil
    {
        /// <summary>
        /// Entry n is the CRC remainder of byte n shifted into the high byte. Crc16XModem combines
        /// entries so it never has to loop over bits.
        /// </summary>
        private static readonly ushort[] tableXModem;
        const ushort initialValueXModem = 0;

        /// <summary>
        /// Each table value comes from eight bit-at-a-time steps. When the top bit of temp XOR a is
        /// set, the shifted value is XORed with 0x1021.
        /// </summary>
        static CrcUtil()
        {
            ushort[] table = new ushort[256];
            for (int value = 0; value < table.Length; ++value)
            {
                ushort temp = 0;
                ushort a = (ushort)(value << 8);
                for (int i = 0; i < 8; ++i)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                    {
                        temp = (ushort)((temp << 1) ^ 0x1021);
                    }
                    else
                    {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                table[value] = temp;
            }
            tableXModem = table;
        }

        public static ushort Crc16XModem(IEnumerable<byte> bytes)
        {
            ushort crc = initialValueXModem;
            var tableCrcXModem = tableXModem;
            foreach (byte b in bytes)
            {
                // The table index is the current high CRC byte XOR the input byte. Empty input
                // returns 0. If the message is followed by its own CRC sent high byte first, the
                // result is 0, which is how Lorvenex3ProtocolPartialMessage checks frames.
                crc = (ushort)((crc << 8) ^ tableCrcXModem[((crc >> 8) ^ (0xff & b))]);
            }
            return crc;
        }
    }
}
