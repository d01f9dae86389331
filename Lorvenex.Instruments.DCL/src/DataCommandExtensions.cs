using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments;

internal static class DataCommandExtensions
{
    /// <summary>
    /// The command's XML as the instrument with this info reads it.
    /// </summary>
    public static string ToXmlWithInstrumentInfo(this DataCommand command, InstrumentInfo info, bool instrumentFormat)
        => XmlDocumentOperations.ToXmlWithEntry(command, new InstrumentEntry(info, null), instrumentFormat);
}
