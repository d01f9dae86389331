/*
 * In-memory container model with a revision, two reserved blocks the constructor sizes to four
 * bytes each, a record list and a standard GUID; ToString prints the revision and then each
 * record's text, one per line.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvenex.Instruments.Pelt.Native.Parser;

public class Ca2
{
    public float Revision { get; set; }
    public byte[] Reserved1 { get; set; }
    public byte[] Reserved2 { get; set; }
    public List<Ca2Record> Records { get; set; } = new List<Ca2Record>();
    public Guid StandardGuid { get; set; }

    public Ca2()
    {
        Reserved1 = new byte[4];
        Reserved2 = new byte[4];
    }
    public override string ToString()
    {
        var sb = new StringBuilder();

        sb.AppendLine($"Revision: {Revision}");

        foreach (var r in Records)
        {
            sb.AppendLine(r.ToString());
        }

        return sb.ToString();
    }
}
