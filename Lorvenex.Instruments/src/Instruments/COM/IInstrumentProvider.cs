/*
 * Minimal COM interface for an instrument provider, whose only member is Stop.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("AF024723-4DAF-4918-9461-2E43C8658D22")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrumentProvider
    {
        [DispId(1)]
        void Stop();
    }
}
