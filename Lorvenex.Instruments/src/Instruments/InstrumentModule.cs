namespace Lorvenex.Instruments
{
    /// <summary>
    /// The instrument module for module based instrument factories.
    /// </summary>
    public class InstrumentModule
    {
        /// <summary>
        /// Module function for registering instrument entries within a <see cref="InstrumentFactory"/> with a <see cref="IInstrumentProvider"/>.
        /// </summary>
        /// <param name="factory">The instrument factory.</param>
        public virtual void RegisterInstruments(InstrumentFactory factory)
        {
        }
    }
}
