/*
 * Reads the serial number of the white standard and returns it as a string.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetWhiteStandardSerialnumberCommand : InstrumentXmlCommand<string, DataValueCollection>
    {
        public GetWhiteStandardSerialnumberCommand(Instrument instrument)
            : base(instrument, 511, "GetWhiteStandardSerialnumber")
        {
        }

        public string Run()
        {
            return DoRun();
        }

        protected override string HandleResultReturn(DataValueCollection items)
        {
            // The Result entry goes to ThrowResultNOK before the serial number is read, so an
            // exception there means no value is returned.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items.GetValueString("WhiteStandardSerialnumber");
        }
    }
}
