/*
 * Pairs an instrument's info with a connection id string.
 */
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments;

internal class DCLWrapperInstrumentInfo
{
    public InstrumentInfo InstrumentInfo { get; set; }
    public string ConnectionId { get; set; }
}
