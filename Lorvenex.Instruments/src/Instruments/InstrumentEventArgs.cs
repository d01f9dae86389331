/*
 * Event data that hands one Instrument to handlers; the setter is private, so the reference is
 * fixed once the object is constructed.
 */
using System;

namespace Lorvenex.Instruments
{
    public class InstrumentEventArgs : EventArgs
    {
        public Instrument Instrument
        {
            get;
            private set;
        }

        public InstrumentEventArgs(Instrument instrument)
        {
            Instrument = instrument;
        }
    }
}
