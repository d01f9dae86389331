/*
 * Keeps the instruments a test run is limited to, plus a static Instance that test controllers
 * register with. An empty set means no restriction. Adding and removing use the list's own
 * equality, while ForTest matches with CompareOperations.Equal.
 */
namespace Lorvenex.Instruments.UnitTests
{
    using System.Collections.Generic;
    using System.Linq;

    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Internal;

    public class InstrumentManagerTestContext
    {
        private List<InstrumentEntry> testInstruments;
        
        public static InstrumentManagerTestContext Instance { get; private set; }

        public InstrumentManager Manager { get; set; }

        public InstrumentManagerTestContext(InstrumentManager manager)
        {
            this.testInstruments = new List<InstrumentEntry>();
            this.Manager = manager;
        }

        /// <summary>
        /// With nothing registered every entry passes, null included; otherwise null fails, and an
        /// entry passes only if some registered entry compares equal.
        /// </summary>
        public bool ForTest(InstrumentEntry instrument)
        {
            if(this.testInstruments == null || !this.testInstruments.Any())
            {
                return true;
            }
            if(instrument == null)
            {
                return false;
            }
            return this.testInstruments.Any(i => CompareOperations.Equal(i, instrument));
        }

        public void RegisterInstrument(InstrumentEntry instrument)
        {
            // Removing first keeps at most one copy of the same entry in the list.
            UnregisterInstrument(instrument);
            this.testInstruments.Add(instrument);
        }

        public void RegisterInstruments(IEnumerable<InstrumentEntry> instrument)
        {
            if (instrument == null) return;
            foreach (InstrumentEntry instr in instrument)
            {
                RegisterInstrument(instr);
            }
        }

        public void UnregisterInstruments(IEnumerable<InstrumentEntry> instrument)
        {
            if (instrument == null) return;
            foreach (InstrumentEntry instr in instrument)
            {
                UnregisterInstrument(instr);
            }
        }

        /// <summary>
        /// Entries that are not in the list are ignored.
        /// </summary>
        public void UnregisterInstrument(InstrumentEntry info)
        {
            if(this.testInstruments.Contains(info))
            {
                this.testInstruments.Remove(info);
            }
        }

        /// <summary>
        /// Replaces the shared instance; null makes controllers skip registration.
        /// </summary>
        public static void RegisterInstance(InstrumentManagerTestContext context)
        {
            Instance = context;
        }
    }
}
