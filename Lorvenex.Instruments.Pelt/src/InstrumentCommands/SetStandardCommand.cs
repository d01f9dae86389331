/*
 * Binds the set-standard description to an XML command whose argument holds a Standard, a
 * MeasureValue and an optional int.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class SetStandardCommand : DescriptionBasedInstrumentXmlCommand<System.Tuple<Standard, MeasureValue, int?>>
    {
        public SetStandardCommand(Instrument instrument)
            : base(instrument, new SetStandardDescription())
        {
        }
    }
}
