/*
 * Reads the firmware version with command 8 from four Int32 values and turns them into a
 * System.Version.
 */
using Lorvenex.Data;
using System;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetFirmwareVersionCommand : InstrumentXmlCommand<Version, DataValueInt32Collection>
    {                
        public GetFirmwareVersionCommand(Instrument instrument) : base(instrument, 8, "GetFirmwareVersion")
        {
        }

        public System.Version Run()
        {
            return this.DoRun();
        }
        
        /// <summary>
        /// System.Version rejects negative parts, so -1 in the sub, build or revision part becomes
        /// 0; for example 3, -1, -1, -1 gives 3.0.0.0. MainVersion is not mapped and must be
        /// non-negative.
        /// </summary>
        protected override Version HandleResultReturn(DataValueInt32Collection items)
        {
            return new Version(
                items.GetItem("MainVersion").Value,
                items.GetItem("SubVersion").Value == -1 ? 0 : items.GetItem("SubVersion").Value,
                items.GetItem("BuildVersion").Value == -1 ? 0 : items.GetItem("BuildVersion").Value,
                items.GetItem("RevisionVersion").Value == -1 ? 0 : items.GetItem("RevisionVersion").Value);
        }
    }
}
