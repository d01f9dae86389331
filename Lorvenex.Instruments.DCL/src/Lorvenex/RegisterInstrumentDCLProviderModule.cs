namespace Lorvenex
{
    /// <summary>
    /// Register module for DclProvider as an NAC
    /// </summary>
    public class RegisterInstrumentDCLProviderModule : Lorvenex.Instruments.InstrumentModule
    {

        /// <inheritdoc />
        public RegisterInstrumentDCLProviderModule()
        {
        }

    }
}
