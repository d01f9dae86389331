/*
 * Sets the instrument clock with command 35, either from a DateTimeOffset alone or with a time
 * zone and a daylight-saving flag, and passes the result string to ThrowResultNOK.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class SetDateTimeCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetDateTimeCommand(Instrument instrument)
            : base(instrument, 35, "SetDateTime")
        {
        }

        public void Run(DateTimeOffset value)
        {
            DoRun(new ParameterDateTime("NewTime", value));
        }

        public void Run(DateTimeOffset value, Lorvenex.Data.TimeZone timeZone, bool isDaylightSaving)
        {
            // The zone is sent as its Int32 TimeZoneIndex, so timeZone must be non-null.
            DoRun(new ParameterDateTime("NewTime", value), new ParameterInt32("TimeZone", timeZone.TimeZoneIndex), new ParameterBool("IsDaylightSaving", isDaylightSaving));
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
