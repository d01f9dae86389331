using Lorvenex.Data.Communication;
using System.Net.Http.Json;
using System.Text.Json;

namespace Lorvenex.Instruments;

/// <summary>
/// Event arguments for an event that is triggered by an instrument.
/// </summary>
/// <remarks>
/// The instrument info is passed in the event arguments.
/// </remarks>
public class DCLWrapperInstrumentEventArgs(InstrumentInfo info) : EventArgs
{
    public InstrumentInfo InstrumentInfo { get; private set; } = info;
}

/// <summary>
/// Carries the event parameter together with the instrument info, so handlers receive both the
/// instrument and its event data.
/// </summary>
public class DclWrapperInstrumentEventParameterEventArgs(
    InstrumentInfo info,
    InstrumentEventParameter parameter)
    : DCLWrapperInstrumentEventArgs(info)
{
    public InstrumentEventParameter Parameter { get; private set; } = parameter;
}
