/*
 * Carries a single instrument entry as event data, and is exposed to COM with a fixed GUID and a
 * dual class interface so COM clients can read the entry.
 */
using Lorvenex.Data.Communication;
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments
{
    [ComVisible(true)]
    [Guid("FC203EAA-A9BD-4F8F-855A-B4F2D14CCCFA")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InstrumentEntryEventArgs : EventArgs
    {
        [DispId(1)]
        public InstrumentEntry InstrumentEntry
        {
            get;
            private set;
        }

        public InstrumentEntryEventArgs(InstrumentEntry entry)
        {
            InstrumentEntry = entry;
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", GetType(), InstrumentEntry);
        }
    }

}
