/*
 * COM view of a task: Result and Receive both return object, which COM marshals as a VARIANT.
 */
using System.Runtime.InteropServices;

using Lorvenex.Data;
using Lorvenex;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("3CE0087E-8264-40D0-9174-9751D300FB82")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrumentTask
    {
        [DispId(1)]
        object Result { get; }

        [DispId(2)]
        object Receive();
    }
}
