using Lorvenex.Data.Communication;
using Lorvenex.Instruments;

namespace Lorvenex
{
    /// <summary>
    /// Registers instrument components.
    /// </summary>
    public class RegisterInstrumentModule : InstrumentModule
    {
        /// <summary>
        /// Registers instruments in the instrument factory.
        /// </summary>
        public override void RegisterInstruments(InstrumentFactory factory)
        {
            // The base registrations run first, then the generic constructor is added on top of
            // them.
            base.RegisterInstruments(factory);

            // Registered at Customer priority; how it ranks against other registrations is decided
            // by the factory.
            factory.RegisterGenericInstrumentConstructor<GenericInstrument>(
                (m, e) => new GenericInstrument(m, e),
                InstrumentFactoryPriority.Customer);
        }
    }
}
