/*
 * Hands out connected instruments for an instrument entry. It first reuses what the instrument
 * manager already holds for that entry and otherwise creates one through the factory. Generic and
 * non-generic instruments are looked up separately. Instruments created here are tracked in
 * currentInstruments, and DisonnectAndDisposeOtherInstruments disconnects, disposes and drops each
 * tracked one that belongs to a different entry.
 */
using Lorvenex.Internal;
using Lorvenex.Instruments.Diagnostics.Common.Configuration;
using Lorvenex.Instruments.Diagnostics.Common.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class InstrumentService
    {
        /// <summary>
        /// Taken by both Get methods, so two callers cannot each create an instrument for the same
        /// entry at once.
        /// </summary>
        private object lockItem;
        private List<Instrument> currentInstruments;
        private readonly InstrumentManager instrumentManager;
        private readonly InstrumentFactory instrumentFactory;

        public InstrumentService(InstrumentManager instrumentManager, InstrumentFactory instrumentFactory)
        {
            currentInstruments = new List<Instrument>();
            lockItem=new object();
            this.instrumentManager = instrumentManager;
            this.instrumentFactory = instrumentFactory;
        }

        public IEnumerable<Data.Communication.InstrumentEntry> InstrumentEntries
            => instrumentManager.InstrumentEntries; 

        public void DisonnectAndDisposeOtherInstruments(Data.Communication.InstrumentEntry entry)
        {
            // GetOtherCurrentInstruments returns a copy, so removing from currentInstruments here
            // does not break the enumeration.
            foreach(var instrument in GetOtherCurrentInstruments(entry))
            {
                instrument.Disconnect();
                instrument.Dispose();
                currentInstruments.Remove(instrument);

            }
        }

        public GenericInstrument GetGenericInstrument(Data.Communication.InstrumentEntry entry)
        {
            lock (lockItem)
            {
                Guard.ThrowArgumentNullException(entry);
                // Only instruments of type GenericInstrument are considered, and the first one is
                // taken.
                var instrument = instrumentManager.GetInstruments(entry).OfType<GenericInstrument>().FirstOrDefault();
                if (instrument == null)
                {
                    instrument = instrumentFactory.GetGenericInstrumentInstance(instrumentManager, entry) as GenericInstrument;
                    AddToCurrent(instrument);
                    // A newly created generic instrument is connected at once, with no IsAvailable
                    // check.
                    instrument.Connect();
                    return instrument;
                }

                if (instrument.IsAvailable && !instrument.IsConnected)
                {
                    instrument.Connect();
                }

                return instrument;
            }
        }
        
        public Instrument GetInstrument(Data.Communication.InstrumentEntry entry)
        {
            lock (lockItem)
            {
                Guard.ThrowArgumentNullException(entry);
                // The first non-generic instrument the manager holds for the entry wins.
                var instrument = instrumentManager.GetInstruments(entry).Where(i=>i is not GenericInstrument).FirstOrDefault();
                if (instrument == null)
                {
                    instrument = instrumentFactory.GetInstrumentInstance(instrumentManager,entry);
                    // The factory may return nothing for this entry; in that case nothing is
                    // tracked and null goes back to the caller.
                    if (instrument == null)
                    {
                        return null;
                    }

                    AddToCurrent(instrument);
                }
                
                // Existing or new instruments connect only when available and not yet connected;
                // an unavailable one is returned as is.
                if(instrument.IsAvailable &&  !instrument.IsConnected)
                {
                    instrument.Connect();                   
                }
                
                return instrument;
            }
        }

        private void AddToCurrent(Instrument instrument)
        {
            // The Contains check keeps an instrument from being tracked twice.
            if(!currentInstruments.Contains(instrument))
                  currentInstruments.Add(instrument); 
        }

        private List<Instrument> GetOtherCurrentInstruments(Data.Communication.InstrumentEntry entry)
        {
            // A null entry matches no instrument, so every tracked instrument counts as "other"
            // and is disposed.
            if(entry == null)
                return  currentInstruments.ToList();

            return currentInstruments.Where(i=>!CompareOperations.Equal(entry, i.InstrumentEntry)).ToList();
        }

    }
}
