/*
 * Reads a byte block as text, extracts a family code and a subfamily code, and resolves both
 * through FamilyTypes.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("84D87F31-EBF5-4266-A4B5-F3FE319F546B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HardwareIdentifier
    {
        [DispId(1)]
        public FamilyType FamilyType { get; private set; }
        [DispId(2)]
        public SubfamilyType SubfamilyType { get; private set; }

        public HardwareIdentifier(byte[] data)
        {
            Guard.ThrowArgumentNullException(data);

            // Each byte becomes one char directly, so the text is read as single-byte characters.
            var input = new string(data.Select(b => (char) b).ToArray());
            // The match must end at the end of the text or just before a final newline. "FT: 3,
            // SFT: 7" gives 3 and 7, but any other trailing bytes lead to a FormatException.
            var regex = new Regex(@"FT:\s*([0-9]+), SFT: ([0-9]+)$");
            var matches = regex.Match(input);

            if (!matches.Success || matches.Groups.Count != 3)
                throw new FormatException();

            // int.Parse throws OverflowException for digit runs beyond the int range.
            var ft = int.Parse(matches.Groups[1].Value);
            var sft = int.Parse(matches.Groups[2].Value);

            FamilyType = FamilyTypes.GetFamily((uint) ft);
            // If GetFamily returns null, the subfamily is left null as well.
            SubfamilyType = FamilyType?.GetSubfamily((uint) sft);
        }
    }
}
