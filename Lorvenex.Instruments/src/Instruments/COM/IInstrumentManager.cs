/*
 * COM interface of the component that tracks known instruments. Entries are read by index or as a
 * collection, and providers are registered and unregistered. Two wait calls each return a bool,
 * and one of them takes a timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("4DB127DC-5375-4D4C-A7BF-97AFC8ADA2CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrumentManager 
    {
        [DispId(1)]
        InstrumentEntry GetInstrumentEntry(Int32 index);

        [DispId(2)]
        ICollection InstrumentEntries { get; }

        [DispId(3)]
        void RegisterProvider(InstrumentProvider provider);

        [DispId(4)]
        void UnregisterProvider(InstrumentProvider provider);

        [DispId(5)]
        bool WaitForInstrument();

        /// <summary>
        /// The timeout arrives as separate minute, second and millisecond counts rather than as a
        /// TimeSpan.
        /// </summary>
        [DispId(6)]
        bool WaitForInstrumentWithTimeout(Int32 minutes, Int32 seconds, Int32 milliseconds);
    }
}
