/*
 * Answers the firmware version command from entry.InstrumentInfo and never uses the instrument
 * parameter. The inherited RunNative hands that Version to the description's
 * FillDataCommandResult. A null InstrumentInfo throws NullReferenceException.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// This command requests the instrument about its firmware version.
    /// </summary>
    internal class GetFirmwareVersionCommand : DescriptionBasedPeltInstrumentCommand<Version, DataValueInt32Collection>
    {
        public GetFirmwareVersionCommand() : base(new GetFirmwareVersionDescription())
        {

        }
        protected override Version RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            return entry.InstrumentInfo.FirmwareVersion;
        }
    }
}
