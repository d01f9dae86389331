/*
 * Lets a provider add extra service commands, as plain lists, binary lists, and per-device lists
 * keyed by an integer. It also provides OnSendReceive, a hook that receives the entry, command id,
 * input bytes, destination id and instrument. The hook returns bytes and reports through "handled"
 * whether it took the call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Native;
using Lorvenex.Instruments.Pelt.Native.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Provider
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Nuget distributed APIs may not be changed.")]
    internal interface IPeltInstrumentProviderAddition
    {
        IEnumerable<PeltInstrumentCommand> GetServiceCommands();
        IEnumerable<PeltBinaryInstrumentCommand> GetBinaryServiceCommands();
        IEnumerable<Tuple<int, List<PeltInstrumentCommand>>> GetDeviceSpecificServiceCommands();
        byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId, NativePeltInstrument instrument, out bool handled);
    }
}
