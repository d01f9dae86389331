/*
 * COM factory that builds an IInstrument from a given InstrumentManager and InstrumentEntry.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("89927A9E-2A5F-4FCA-8589-6A3F2AC143DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrumentFactory
    {
        [DispId(1)]
        IInstrument CreateInstrument(InstrumentManager manager, InstrumentEntry entry);
    }
}
