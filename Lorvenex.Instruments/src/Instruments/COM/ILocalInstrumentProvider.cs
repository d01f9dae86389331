/*
 * Provider COM interface that adds Run, taking user, password and address strings, and redeclares
 * Stop under the same DispId 1 as its base.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("D8A43C6D-F3C4-4434-A351-F77C2EB43F05")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILocalInstrumentProvider : IInstrumentProvider
    {
        [DispId(1)]
        void Stop();

        [DispId(2)]
        void Run(string user, string password, string address);
    }
}
