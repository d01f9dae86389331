// The gauge's own file formats are not part of this source; Wv3Parser reads and writes a plain
// layout of exactly these fields.
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// A measure series file (.wv3) of the gauge: its header and one record per measurement.
    /// </summary>
    public class Wv3
    {
        public Wv3Header Header { get; set; } = new Wv3Header();

        public List<Wv3Record> Records { get; set; } = new List<Wv3Record>();
    }

    public class Wv3Header
    {
        public int Version { get; set; }

        public int RecordCount { get; set; }
    }
}
