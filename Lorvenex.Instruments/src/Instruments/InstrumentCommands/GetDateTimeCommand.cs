/*
 * Reads the instrument clock with command 36; the reply is a single date-time item whose value is
 * returned unchanged.
 */
using Lorvenex.Data;
using System;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class GetDateTimeCommand : InstrumentXmlCommand<DateTimeOffset, DataValueDateTime>
    {        
        public GetDateTimeCommand(Instrument instrument) : base(instrument, 36, "GetDateTime")
        {
        }

        public DateTimeOffset Run()
        {
            return this.DoRun();
        }
        
        protected override DateTimeOffset HandleResultReturn(DataValueDateTime items)
        {
            return items.Value;
        }
    }
}
