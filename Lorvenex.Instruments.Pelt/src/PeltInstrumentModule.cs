/*
 * Registers a constructor that builds PeltInstrument from a manager and entry, keyed to the PELT
 * family type at low factory priority.
 */
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.Pelt
{
    public class PeltInstrumentModule : InstrumentModule
    {
        public override void RegisterInstruments(InstrumentFactory factory)
        {
            factory.RegisterInstrumentConstructor<PeltInstrument>(PeltInstrumentFamilyTypes.Pelt,
                (m, e) => new PeltInstrument(m, e), InstrumentFactoryPriority.Low);
        }
    }
}
