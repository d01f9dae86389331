/*
 * Decodes a fixed-layout byte block into text fields and one number. The constructor moves an
 * offset through consecutive fields of 16, 8, 44, 8, 64, 4 and 16 bytes, 160 in all. It turns each
 * text field into a string by dropping zero bytes and mapping every remaining byte to the char
 * with the same code.
 */
using System;
using System.Linq;
using Lorvenex.Internal;
using Microsoft.Extensions.Logging;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("0C45C085-6DC5-4756-94CB-254F789B048B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ExtendedInfoBlock
    {
        #region Properties
        [DispId(1)]
        public string Username { get; private set; }
        [DispId(2)]
        public string Configuration { get; private set; }
        [DispId(3)]
        public string CommitId { get; private set; }
        [DispId(4)]
        public string BranchStatus { get; private set; }
        [DispId(5)]
        public string BranchName { get; private set; }
        [DispId(6)]
        public uint VersionMagicBytesExtended { get; private set; }
        [DispId(7)]
        public string Reserved { get; private set; }
        #endregion Properties

        ///<summary>This constructor expects the raw extended info block.</summary>
        ///<exception cref="ArgumentNullException"></exception>
        public ExtendedInfoBlock(byte[] data)
        {
            Guard.ThrowArgumentNullException(data);

            // Take stops at the end of the array, so a short block yields shorter or empty
            // strings. BitConverter throws if fewer than 4 bytes remain at offset 140.
            var idx = 0;
            Username = ToString(data.Skip(idx).Take(16).ToArray());
            idx += 16;
            Configuration = ToString(data.Skip(idx).Take(8).ToArray());
            idx += 8;
            CommitId = ToString(data.Skip(idx).Take(44).ToArray());
            idx += 44;
            BranchStatus = ToString(data.Skip(idx).Take(8).ToArray());
            idx += 8;
            BranchName = ToString(data.Skip(idx).Take(64).ToArray());
            idx += 64;
            // Reads the four bytes at offsets 140 to 143 in the machine's byte order.
            VersionMagicBytesExtended = BitConverter.ToUInt32(data.Skip(idx).Take(4).ToArray(), 0);
            idx += 4;
            Reserved = ToString(data.Skip(idx).Take(16).ToArray());
        }

        private string ToString(byte[] data)
        {
            // Zero bytes are removed wherever they appear, not only at the end, so the bytes 'A',
            // 0, 'B' give "AB".
            return new string(data.Where(b => b != 0).Select(b => (char)b).ToArray());
        }
    }
}
