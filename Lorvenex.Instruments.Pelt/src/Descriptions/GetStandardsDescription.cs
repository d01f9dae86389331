/*
 * Describes command 102, named "GetStandards", whose reply is a StandardGroup. ParseResult and
 * GetResultData both return the group as they receive it, so no conversion takes place here.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    internal class GetStandardsDescription : 
        ClassicCommandDescription<StandardGroup, StandardGroup>
    {
        public GetStandardsDescription()
            : base(102, "GetStandards")
        {
        }

        public override StandardGroup ParseResult(InstrumentCommand command, StandardGroup data)
        {
            return data;
        }

        protected override StandardGroup GetResultData(StandardGroup result)
        {
            return result;
        }
    }
}
