using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// This command requests the instrument for its different versions of firmware, each instrument has.
    /// </summary>
    internal class GetVersionInfoCommand : DescriptionBasedPeltInstrumentCommand<VersionInfo, DataValueCollection>
    {
        public GetVersionInfoCommand() : base(new GetVersionInfoDescription())
        {

        }
        /// <summary>
        /// Queried live from the instrument rather than from the cached entry info, so the
        /// connection must be open.
        /// </summary>
        protected override VersionInfo RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            return instrument.GetVersionInfo();
        }
    }
}
