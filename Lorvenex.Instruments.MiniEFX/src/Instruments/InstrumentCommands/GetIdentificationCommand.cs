/*
 * Reads the instrument's Identification string through the GetIdentification command. The value is
 * returned as GetValueString gives it, and no Result entry is checked.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetIdentificationCommand : InstrumentXmlCommand<string, DataValueCollection>
    {
        public GetIdentificationCommand(Instrument instrument) : base(instrument, 532, "GetIdentification")
        {
        }

        public string Run()
        {
            return DoRun();
        }

        protected override string HandleResultReturn(DataValueCollection items)
        {
            return items.GetValueString("Identification");
        }
    }
}
