/*
 * Limits a test to given instruments: construction registers them with the shared test context, if
 * one is set, and Dispose unregisters them.
 */
namespace Lorvenex.Instruments.UnitTests
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using Lorvenex.Data.Communication;

    public class InstrumentTestContoller : IDisposable
    {
        private List<InstrumentEntry> instruments;

        public InstrumentTestContoller(IEnumerable<InstrumentEntry> instruments)
        {
            // A null sequence leaves the list null, and registration then does nothing.
            this.instruments = instruments?.ToList();
            InstrumentManagerTestContext.Instance?.RegisterInstruments(this.instruments);
        }

        public InstrumentTestContoller(InstrumentEntry instrument)
        {
            this.instruments = new List<InstrumentEntry>();
            if (instrument != null)
            {
                this.instruments.Add(instrument);
            }
            InstrumentManagerTestContext.Instance?.RegisterInstruments(this.instruments);
        }

        public void Dispose()
        {
            if (this.instruments != null)
            {
                InstrumentManagerTestContext.Instance?.UnregisterInstruments(this.instruments);
            }
            // Clearing the field makes a second Dispose do nothing.
            this.instruments = null;
        }
    }
}
