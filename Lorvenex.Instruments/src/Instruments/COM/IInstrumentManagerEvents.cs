/*
 * Dispatch-only event interface for COM clients: DispId 1 is InstrumentAdded and DispId 2 is
 * InstrumentRemoved, and both carry InstrumentEntryEventArgs.
 */
using System.Runtime.InteropServices;
using Lorvenex.Data;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("6FC0C824-B047-46D9-B538-3981012836B2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInstrumentManagerEvents
    {
        [DispId(1)]
        void InstrumentAdded(object sender, InstrumentEntryEventArgs args);

        [DispId(2)]
        void InstrumentRemoved(object sender, InstrumentEntryEventArgs args);
    }
}
