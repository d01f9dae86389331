/*
 * Parses the reply bytes of binary command 10 into a System.Version: each byte becomes one
 * character, and a regular expression takes the four numeric parts that follow "Version:" at the
 * end of the text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetVersionCommand : InstrumentBinaryCommand<Version>
    {
        public GetVersionCommand(Instrument instrument) : base(instrument, 10, "CCommandGetVersion")
        {
        }

        public Version Run()
        {
            return DoRunWithReturn();
        }

        protected override Version GetResult(byte[] result)
        {
            // Each byte maps directly to the char with the same code (0–255), with no text
            // encoding applied.
            var s = new string(result.Select(b => (char)b).ToArray());
            var r = new Regex(@"Version:\s*([0-9]+).([0-9]+).([0-9]+).([0-9]+)$");
            var m = r.Match(s);
            if(!m.Success || m.Groups.Count!=5)
            {
                throw new FormatException();
            }

            return new Version(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value));
        }
    }
}
